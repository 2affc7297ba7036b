/*
 * Maps a measure code to a number by exact, case-sensitive string comparison, checked in a fixed
 * order. A null code throws NullReferenceException at the first Equals.
 */
using System;

namespace Canteen.Droid.Libs
{
    public class MeasureHelper
    {
        public static int GetMeasureValue(string measureCode)
        {
            if (measureCode.Equals("Kg"))
            {
                return 1000;
            }
            if (measureCode.Equals("HKg"))
            {
                return 500;
            }
            if (measureCode.Equals("50g"))
            {
                return 50;
            }
            if (measureCode.Equals("1000ml"))
            {
                return 1000;
            }
            if (measureCode.Equals("ml"))
            {
                return 1;
            }
            if (measureCode.Equals("g"))
            {
                return 1;
            }
            // Any unlisted code, including a differently cased one such as "kg", falls through to
            // 500, the same value returned for "HKg".
            return 500;

        }
    }
}
