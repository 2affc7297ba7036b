/*
 * Hosts the four main tabs. The radio group's CheckedChange handler maps the checked id to a new
 * fragment and replaces whatever is in the Content container with it. RadioCheck and ClearCheck
 * let other code drive the group, and OnCreate checks the home radio so that the home tab shows
 * first.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace Canteen.Droid
{
    /// <summary>
    /// Tab host: each radio of the group puts its fragment into Content.
    /// </summary>
    [Activity]
    public class MainActivity : BaseActivity
    {
        private RadioGroup radioGroup;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Main);
            radioGroup = FindViewById<RadioGroup>(Resource.Id.MainRadioGroup);
            // The handler is hooked before the first RadioCheck, so that call already fills
            // Content.
            radioGroup.CheckedChange += CheckedChange;
            RadioCheck(Resource.Id.RadioHome);
        }

        public void RadioCheck(int id)
        {
            radioGroup.Check(id);
        }

        /// <summary>
        /// The group reports -1, which leaves Content as it is.
        /// </summary>
        public void ClearCheck()
        {
            radioGroup.ClearCheck();
        }

        private void CheckedChange(object sender, RadioGroup.CheckedChangeEventArgs e)
        {
            Fragment fragment;
            switch (e.CheckedId)
            {
                case Resource.Id.RadioHome:
                    // Every change builds a new fragment rather than reusing the one shown earlier
                    // for that tab.
                    fragment = new HomeFragment();
                    break;
                case Resource.Id.RadioCanteen:
                    fragment = new FeedingFragment();
                    break;
                case Resource.Id.RadioCookbook:
                    fragment = new CookbookFragment();
                    break;
                case Resource.Id.RadioMe:
                    fragment = new MeFragment();
                    break;
                default:
                    return;
            }
            // Replace takes out the fragment already in Content before adding the new one.
            var transaction = this.FragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.Content, fragment);
            transaction.Commit();
        }
    }
}
