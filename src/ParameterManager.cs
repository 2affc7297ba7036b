/*
 * Static lookup lists, each read lazily from a JSON asset file. On its first read a property opens
 * its asset, deserializes the whole file into a list, caches it in a static field and returns that
 * one list on every later read, so changes a caller makes to a list are seen by all later callers.
 * If an asset fails to open or parse, the exception reaches the caller and nothing is cached, so
 * the next read tries again.
 */
using System.Collections.Generic;
using System.IO;
using Android.Content.Res;
using Android.Media;
using Android.OS;
using Newtonsoft.Json;

namespace Canteen.Droid
{
	//////////////////////////////////////////////////////////////////////////////////////////////
	public static class ParameterManager
	{
		/// <summary>
		/// Cache for Units; stays null until the first successful read.
		/// </summary>
		static private List<ParameterModel> units;
		static public List<ParameterModel> Units
		{
			// Opens "Units.js" only while the cache is null; if the file deserializes to null, the
			// cache stays null and the asset is read again on the next access.
			get
			{
				if (units == null)
				{
					using (Stream stream = Android.App.Application.Context.Assets.Open("Units.js"))
					using (StreamReader reader = new StreamReader(stream))
					{
						units = JsonConvert.DeserializeObject<List<ParameterModel>>(reader.ReadToEnd());
					}
				}

				return units;
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		static private List<ParameterModel> gender;
		static public List<ParameterModel> Gender
		{
			// Loads "Gender.js" on the first read, then returns the cached list; the using blocks
			// close the reader and the asset stream even if parsing throws.
			get
			{
				if (gender == null)
				{
					using (Stream stream = Android.App.Application.Context.Assets.Open("Gender.js"))
					using (StreamReader reader = new StreamReader(stream))
					{
						gender = JsonConvert.DeserializeObject<List<ParameterModel>>(reader.ReadToEnd());
					}
				}

				return gender;
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		static private List<ParameterModel> materialType;
		static public List<ParameterModel> MaterialType
		{
			// Loads "MaterialType.js" on the first read and returns that same list instance
			// afterwards.
			get
			{
				if (materialType == null)
				{
					using (Stream stream = Android.App.Application.Context.Assets.Open("MaterialType.js"))
					using (StreamReader reader = new StreamReader(stream))
					{
						materialType = JsonConvert.DeserializeObject<List<ParameterModel>>(reader.ReadToEnd());
					}
				}

				return materialType;
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		static private List<ParameterModel> purchaseModel;
		static public List<ParameterModel> PurchaseModel
		{
			// Loads "PurchaseModel.js" on the first read; a null result is not cached and leads to
			// another read next time.
			get
			{
				if (purchaseModel == null)
				{
					using (Stream stream = Android.App.Application.Context.Assets.Open("PurchaseModel.js"))
					using (StreamReader reader = new StreamReader(stream))
					{
						purchaseModel = JsonConvert.DeserializeObject<List<ParameterModel>>(reader.ReadToEnd());
					}
				}

				return purchaseModel;
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		static private List<ParameterModel> cookbookMode;
		static public List<ParameterModel> CookbookMode
		{
			// Loads "CookbookMode.js" on the first read and returns that same list instance
			// afterwards.
			get
			{
				if (cookbookMode == null)
				{
					using (Stream stream = Android.App.Application.Context.Assets.Open("CookbookMode.js"))
					using (StreamReader reader = new StreamReader(stream))
					{
						cookbookMode = JsonConvert.DeserializeObject<List<ParameterModel>>(reader.ReadToEnd());
					}
				}

				return cookbookMode;
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		static private List<ParameterModel> cookbookType;
		static public List<ParameterModel> CookbookType
		{
			// Loads "CookbookType.js" on the first read and returns that same list instance
			// afterwards.
			get
			{
				if (cookbookType == null)
				{
					using (Stream stream = Android.App.Application.Context.Assets.Open("CookbookType.js"))
					using (StreamReader reader = new StreamReader(stream))
					{
						cookbookType = JsonConvert.DeserializeObject<List<ParameterModel>>(reader.ReadToEnd());
					}
				}

				return cookbookType;
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		static private List<ParameterModel> feedingType;
		static public List<ParameterModel> FeedingType
		{
			// Loads "FeedingType.js" on the first read and returns that same list instance
			// afterwards.
			get
			{
				if (feedingType == null)
				{
					using (Stream stream = Android.App.Application.Context.Assets.Open("FeedingType.js"))
					using (StreamReader reader = new StreamReader(stream))
					{
						feedingType = JsonConvert.DeserializeObject<List<ParameterModel>>(reader.ReadToEnd());
					}
				}

				return feedingType;
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////////////
		static private List<AreaModel> areas;
		/// <summary>
		/// Unlike the other properties, deserializes "Areas.js" into AreaModel items, with the same
		/// lazy caching.
		/// </summary>
		static public List<AreaModel> Areas
		{
			get
			{
				if (areas == null)
				{
					using (Stream stream = Android.App.Application.Context.Assets.Open("Areas.js"))
					using (StreamReader reader = new StreamReader(stream))
					{
						areas = JsonConvert.DeserializeObject<List<AreaModel>>(reader.ReadToEnd());
					}
				}

				return areas;
			}

		}
	}
}
