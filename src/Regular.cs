/*
 * Static validators, each matching the whole input against one fixed pattern anchored with ^ and
 * $. A null input makes Regex.IsMatch throw ArgumentNullException instead of returning false.
 */
using System.Text.RegularExpressions;

namespace Canteen.Droid
{
	public static class Regular
	{
		////////////////////////////////////////////////////////////////////////////////////////////////
		static readonly string PHONE = @"^(\(\d{3,4}\)|\d{3,4}-)?\d{7,8}(-\d{1,4})?$";
		static readonly string PHONEAREA = @"^\d{3,4}$";
		static readonly string PHONEEXT = @"^\d{1,4}$";
		static readonly string PHONETEL = @"^\d{7,8}$";
		/// <summary>
		/// Exactly 11 digits with a leading 1, e.g. "13812345678"; a 10- or 12-digit string fails.
		/// </summary>
		static readonly string MOBILE = @"^1[0-9][0-9]{9}$";
		static readonly string EMAIL = @"^([a-zA-Z0-9_\.\-])+\@(([a-zA-Z0-9\-])+\.)+([a-zA-Z0-9]{2,})$";

		////////////////////////////////////////////////////////////////////////////////////////////////
		static public bool Phone(string input)
		{
			return Regex.IsMatch(input, PHONE);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		static public bool PhoneArea(string input)
		{
			return Regex.IsMatch(input, PHONEAREA);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		static public bool PhoneExt(string input)
		{
			return Regex.IsMatch(input, PHONEEXT);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		static public bool PhoneTel(string input)
		{
			return Regex.IsMatch(input, PHONETEL);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		static public bool Mobile(string input)
		{
			return Regex.IsMatch(input, MOBILE);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////
		static public bool Email(string input)
		{
			return Regex.IsMatch(input, EMAIL);
		}
	}
}
