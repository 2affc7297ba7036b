/*
 * Keeps a list of view bindings and drops each one when it raises its Removed event. Add
 * subscribes the manager to that event, and OnRemoved unsubscribes before removing the binding.
 */
namespace Canteen.Droid
{
    using System.Collections.Generic;

    public class ViewBindingManager
    {
        public List<IViewBinding> Bindings { get; private set; }

        public ViewBindingManager()
        {
            this.Bindings = new List<IViewBinding>();
        }

        public IViewBinding this[int index]
        {
            get { return this.Bindings[index]; }
        }

        public virtual void Add(IViewBinding item)
        {
            item.Removed += OnRemoved;
            this.Bindings.Add(item);
        }

        public virtual void OnRemoved(IViewBinding item)
        {
            item.Removed -= OnRemoved;
            this.Bindings.Remove(item);
        }

        /// <summary>
        /// Empties the list directly and does not unsubscribe from the Removed events.
        /// </summary>
        public virtual void Clear()
        {
            this.Bindings.Clear();
        }
    }
}
