/*
 * Base class tying an inflated row view to a model of type T, with a caption text view and a
 * delete button looked up in that view. Both constructors set Context, View and Model before
 * calling the subclass's OnBinding, so OnBinding can fill the row from Model. Deleting detaches
 * the view from its parent and raises Removed, which subscribers can also reach through
 * IViewBinding.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Runtime;

namespace Canteen.Droid
{
    public abstract class ViewBinding<T> : IViewBinding
    {
        protected abstract void OnBinding();
        private Action<ViewBinding<T>> removed;
        public event Action<ViewBinding<T>> Removed
        {
            add { removed += value; }
            remove { removed -= value; }
        }

        /// <summary>
        /// Handlers added through the interface go into the same list as typed ones and receive
        /// this binding.
        /// </summary>
        event Action<IViewBinding> IViewBinding.Removed
        {
            add { Removed += value; }
            remove { Removed -= value; }
        }

        public T Model { get; private set; }
        public Activity Context { get; private set; }
        public View View { get; private set; }
        /// <summary>
        /// A subclass sets this before it starts an activity, so the host can tell which binding a
        /// result belongs to, as CookbookEditActivity does.
        /// </summary>
        public bool Clickable { get; set; }

        public IViewBinding Parent { get; set; }

        private TextView txtCaption;
        public string Caption
        {
            get { return txtCaption.Text; }
            set { txtCaption.Text = value; }
        }
        private View btnDel;

        public ViewBinding(Activity context, View view)
        {
            Context = context;
            View = view;
            txtCaption = View.FindViewById<TextView>(Resource.Id.txtCaption);
            btnDel = View.FindViewById(Resource.Id.btnDel);
            btnDel.Click += OnDelClick;
            // T needs a public parameterless constructor.
            Model = System.Activator.CreateInstance<T>();
            // OnBinding runs inside the base constructor: after the subclass's field initializers,
            // before its constructor body.
            OnBinding();
        }

        public ViewBinding(Activity context, View view, T model)
        {
            Context = context;
            View = view;
            Model = model;
            txtCaption = View.FindViewById<TextView>(Resource.Id.txtCaption);
            btnDel = View.FindViewById(Resource.Id.btnDel);
            if (btnDel != null) btnDel.Click += OnDelClick;
            OnBinding();
        }

        /// <summary>
        /// The view is removed from its parent first, then listeners are told; with no subscribers
        /// nothing is raised.
        /// </summary>
        protected virtual void OnDelClick(object sender, EventArgs e)
        {
            (View.Parent as ViewGroup).RemoveView(View);
            if (removed != null) removed(this);
        }

        public virtual void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Android.Content.Intent data)
        { }

        public virtual void OnDestroy()
        { }
    }
}
