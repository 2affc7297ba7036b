/*
 * Describes one image for upload or display: method, name, original and thumbnail URLs, image data
 * and a path.
 */
using Android.Graphics;
using Newtonsoft.Json;

namespace Canteen.Droid
{
	public class UploadImageInfo
	{
		//上传方式
		public string UploadMethod
		{
			get;
			set;
		}

		//图片名称
		public string ImageName
		{
			get;
			set;
		}

		//图片原始URL
		public string ImageUrl
		{
			get;
			set;
		}

		//图片缩略图URL
		public string ImageThumUrl
		{
			get;
			set;
		}

		//图片数据
		public string ImageData
		{
			get;
			set;
		}

		public string Path
		{
			get;
			set;
		}

		/// <summary>
		/// ResId and Bitmap are skipped by Json.NET, so they never appear in serialized requests
		/// and stay client-side only.
		/// </summary>
		[JsonIgnore]
		public int ResId
		{
			get;
			set;
		}

		[JsonIgnore]
		public Bitmap Bitmap
		{
			get;
			set;
		}
	}
}
