using System;
using System.Threading.Tasks;
using Canteen.Droid;
using Canteen.Droid.Libs;
using Xunit;

namespace Canteen.Tests
{
    // The input checks and measure helpers the screens rely on.
    public class HelperTests
    {
        [Fact]
        public void RegularChecksPhoneMobileAndEmail()
        {
            Assert.True(Regular.Mobile("13812345678"));
            Assert.False(Regular.Mobile("23812345678"));
            Assert.True(Regular.Phone("010-12345678"));
            Assert.False(Regular.Phone("12-123"));
            Assert.True(Regular.Email("a.b@c.com"));
            Assert.False(Regular.Email("a@b"));
            // A long last label followed by a character that fails is refused at once.
            var email = Task.Run(() => Regular.Email("li@mail." + new string('a', 60) + "!"));
            Assert.True(email.Wait(TimeSpan.FromSeconds(5)));
            Assert.False(email.Result);
        }

        [Fact]
        public void MeasureValuesAndBounds()
        {
            Assert.Equal(1000, MeasureHelper.GetMeasureValue("Kg"));
            Assert.Equal(50, MeasureHelper.GetMeasureValue("50g"));
            Assert.Equal(1, MeasureHelper.GetMeasureValue("ml"));
            Assert.Equal(500, MeasureHelper.GetMeasureValue("unknown"));
            Assert.False(5.IsBetween(1, 5));
            Assert.True(5.IsBetween(1, 5, false, true));
            Assert.True(1.IsBetween(1, 5, true));
        }
    }

    // ToPixels scales dp by the density of a booted phone's display (3 here), rounding.
    public class DensityTests : PhoneTest
    {
        [Fact]
        public void ToPixelsScalesByTheScreenDensity() => Assert.Equal(30, Android.App.Application.Context.ToPixels(10));
    }
}
