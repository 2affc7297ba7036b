/*
 * Wires the home screen's title buttons and tiles, each of which only routes elsewhere. Some start
 * activities, two switch the main tab through MainActivity.RadioCheck, and one swaps
 * MaterialFragment into the Content container.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using FortySevenDeg.SwipeListView;
using Android.Content;

namespace Canteen.Droid 
{
	public class HomeFragment : FrameFragment 
	{
		protected override void InitializeComponent ()
		{
			SetContent (Resource.Layout.HomeFragment);

			Caption = "阳光校餐";

			Left.SetBackgroundResource (Resource.Drawable.TitleBarPerson);
			Left.Click += delegate {
				StartActivity(new Intent(Activity, typeof(ProfileActivity)));
			};

			Right.SetBackgroundResource (Resource.Drawable.TitleBarSet);
			Right.Click += delegate {
				StartActivity(new Intent(Activity, typeof(SettingActivity)));
			};

			var personLayout = FindViewById (Resource.Id.PersonLayout);
			personLayout.Click += delegate {
				// Opens the same profile screen as the left title button, but with the slide-in
				// animation.
				StartActivity(new Intent(Activity, typeof(ProfileActivity)));
				this.Activity.OverridePendingTransition (Resource.Animation.SlideInRight, Resource.Animation.SlideOutLeft);
			};

			var feedingLayout = FindViewById (Resource.Id.FeedingLayout);
			// Switches the main tab by checking its radio button instead of starting a new screen.
			feedingLayout.Click += delegate {
				(this.Activity as MainActivity).RadioCheck (Resource.Id.RadioCanteen);
			};

			var cookbookLayout = FindViewById (Resource.Id.CookbookLayout);
			cookbookLayout.Click += delegate {
				// No back-stack entry is added, so popping the back stack does not bring this
				// fragment back.
				var transaction = this.FragmentManager.BeginTransaction ();
				transaction.Replace (Resource.Id.Content, new MaterialFragment ());
				transaction.Commit ();
			};

			var goodsLayout = FindViewById (Resource.Id.GoodsLayout);
			goodsLayout.Click += delegate {
				(this.Activity as MainActivity).RadioCheck (Resource.Id.RadioMe);
			};

			var libraryLy = FindViewById (Resource.Id.LibraryLayout);
			libraryLy.Click += (sender, e) => 
            {
				this.StartActivity(new Intent(this.Activity,typeof(LibraryTypeActivity)));
			};
			var feedBackLy = FindViewById (Resource.Id.MessageFeedback);
			feedBackLy.Click += (sender, e) => {
				this.StartActivity(new Intent(this.Activity,typeof(MessageFeedbackActivity)));
			};
		}
			
		protected override void OnAttachToMain (MainActivity activity)
		{

		}
	}
}
