/*
 * A GridView that sizes itself to the height of all its rows, so a surrounding ScrollView scrolls
 * the whole grid rather than the grid scrolling inside a fixed height.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Android.Views;

namespace Canteen.Droid
{
    /// <summary>
    /// 自定义的GridView,用于ScrollView嵌套GridView的情况
    /// </summary>
    public class UnchangedGridView : GridView
    {
        /// <summary>
        /// 带参构造方法
        /// </summary>
        /// <param name="context"></param>
        public UnchangedGridView(Context context) : base(context)
        {
        }

        /// <summary>
        /// 带参构造方法
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        public UnchangedGridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// 带参构造方法
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        /// <param name="defStyle"></param>
        public UnchangedGridView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {

            // Replaces the parent's height spec with AtMost and a very large size, so the grid
            // measures every row and reports the full height; the width spec is passed through
            // unchanged.
            int expandSpec = View.MeasureSpec.MakeMeasureSpec(0x1FFFFFFF, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, expandSpec);
        }
    }
}
