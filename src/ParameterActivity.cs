/*
 * Lets the user pick one or several ParameterModel entries from a list and returns the choice as
 * JSON to the caller. The list comes from DataSource, chosen by the "Name" extra, and is handed
 * once to a CheckBoxAdapter; the selection lives in each model's Checked flag. In single mode the
 * action bar is hidden, the "Key" entry starts checked, and a tap returns "Parameter" at once. In
 * multiple mode the "Ids" entries start checked, taps toggle them, and Ok returns every checked
 * entry as "Models". OnDestroy clears all flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;

namespace Canteen.Droid {

    [Activity]
    public class ParameterActivity : FrameActivity {

        private ListView listview;
        private CheckBoxAdapter<ParameterModel> adapter;
        private bool multiple;
        private View actionBar;

        protected override void OnCreate(Bundle bundle) {

            base.OnCreate(bundle);
            SetContent(Resource.Layout.Parameter);
            Caption = Intent.GetStringExtra("Caption");

            listview = FindViewById<ListView>(Resource.Id.listview);
            listview.ItemClick += ItemClick;

            actionBar = FindViewById(Resource.Id.actionBar);

            adapter = new CheckBoxAdapter<ParameterModel> {
                Context = this,
                DataSource = DataSource
            };

            multiple = Intent.GetBooleanExtra("Multiple", false);
            if (multiple) {
                // Ids is a comma-separated list of keys; empty entries are dropped and keys with
                // no matching entry are ignored.
                string[] ids = Intent.GetStringExtra("Ids").Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string id in ids) {
                    var model = adapter.DataSource.FirstOrDefault(m => m.Key == id);
                    if (model != null) {
                        model.Checked = true;
                    }
                }

                var lblCancel = actionBar.FindViewById(Resource.Id.lblCancel);
                // OnLeft comes from FrameActivity, and no result is set here for cancel.
                lblCancel.Click += OnLeft;

                var lblOk = actionBar.FindViewById(Resource.Id.lblOk);
                lblOk.Click += CompleteClick;

            } else {
                actionBar.Visibility = ViewStates.Gone;
                string key = Intent.GetStringExtra("Key");
                var model = adapter.DataSource.FirstOrDefault(m => m.Key == key);
                if (model != null) {
                    model.Checked = true;
                }
            }

            listview.Adapter = adapter;
        }

        void CompleteClick(object sender, EventArgs e) {
            // Where is lazy, but the query runs at once when it is serialised below, so the
            // checked set is captured before OnDestroy clears the flags.
            var models = adapter.DataSource.Where(m => m.Checked);
            var intent = new Android.Content.Intent();
            intent.PutExtra("Models", JsonConvert.SerializeObject(models));
            SetResult(Result.Ok, intent);
            Finish();
            FinishAnimation();
        }

        /// <summary>
        /// Named lists are returned as ParameterManager gives them, so the Checked flags set here
        /// land on those lists, and OnDestroy resets them. Any other name reads the list from the
        /// "Json" extra, which builds a new list on each read, so the code uses adapter.DataSource
        /// rather than this property.
        /// </summary>
        public List<ParameterModel> DataSource {
            get {
                switch (Intent.GetStringExtra("Name")) {
                    case "Units":
                        return ParameterManager.Units;
                    case "Gender":
                        return ParameterManager.Gender;
                    case "MaterialType":
                        return ParameterManager.MaterialType;
                    case "CookbookMode":
                        return ParameterManager.CookbookMode;
                    case "CookbookType":
                        return ParameterManager.CookbookType;
                    case "FeedingType":
                        return ParameterManager.FeedingType;
                    case "PurchaseModel":
                        return ParameterManager.PurchaseModel;
                    default:
                        return JsonConvert.DeserializeObject<List<ParameterModel>>(Intent.GetStringExtra("Json"));
                }
            }
        }

        protected override void OnDestroy() {
            base.OnDestroy();
            adapter.DataSource.ForEach(m => m.Checked = false);
        }

        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e) {
            if (multiple) {
                var model = adapter.DataSource[e.Position];
                model.Checked = !model.Checked;
                adapter.NotifyDataSetChanged();
            } else {
                // In single mode every flag is cleared so only the tapped entry ends up checked;
                // that entry is then returned as "Parameter" JSON and the screen closes.
                foreach (var m in adapter.DataSource) {
                    m.Checked = false;
                }
                var model = adapter.DataSource[e.Position];
                model.Checked = true;
                adapter.NotifyDataSetChanged();
                var intent = new Android.Content.Intent();
                intent.PutExtra("Parameter", JsonConvert.SerializeObject(model));
                SetResult(Result.Ok, intent);
                Finish();
                FinishAnimation();
            }
        }
    }

    /// <summary>
    /// An entry in the picker: Key is what the "Key" and "Ids" extras are matched against, and
    /// Checked holds its selection state.
    /// </summary>
    public class ParameterModel : IChecked {

        public string Key { get; set; }
        public string Caption { get; set; }
        public bool Checked { get; set; }

    }
}
