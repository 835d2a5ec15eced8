/*
 * Tests MyWebcam's static readers of a camera's modes and its private list-filling methods. Fill
 * runs a method through FormTests.Call on a form that is never shown, with the ComboBox as the
 * last argument, then reads back the box's items as strings. Modes is the fixed list given to the
 * fill methods.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MyWebcam.Tests
{
    /// <summary>
    /// The rules that the form's jobs rest on: the parsing of ffmpeg's mode listing, the lists
    /// built from the modes, and the quoting of ffmpeg's arguments.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Two 1280x720 yuyv422 entries with different ranges show that the first match wins: 7-30
        /// comes before 5-10.
        /// </summary>
        private static readonly List<CameraMode> Modes = new List<CameraMode>
        {
            new CameraMode { PixelFormat = "yuyv422", Width = 640, Height = 480, MinFps = 5, MaxFps = 30 },
            new CameraMode { PixelFormat = "yuyv422", Width = 1280, Height = 720, MinFps = 7, MaxFps = 30 },
            new CameraMode { PixelFormat = "nv12", Width = 1280, Height = 720, MinFps = 5, MaxFps = 30 },
            new CameraMode { PixelFormat = "yuyv422", Width = 1280, Height = 720, MinFps = 5, MaxFps = 10 }
        };

        private static string[] Fill(string method, params object[] args)
        {
            // The ComboBox lives outside the form, so its items can still be read after the form
            // is disposed.
            ComboBox comboBox = (ComboBox)args.Last();
            using (MyWebcam form = new MyWebcam())
            {
                FormTests.Call(form, method, args);
            }
            return comboBox.Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        private static string[] Fps(int width, int height, string pixelFormat, ComboBox comboBox)
        {
            return Fill("PopulateFpsRanges", Modes, width, height, pixelFormat, comboBox);
        }

        [Fact]
        public void GetCameraModesAndResolutionsListTheStandInCamera()
        {
            var modes = MyWebcam.GetCameraModes("Stand-in Camera")
                .Select(m => $"{m.PixelFormat} {m.Width}x{m.Height} {m.MinFps}-{m.MaxFps}");
            // The three modes come in the order of the listing.
            Assert.Equal(new[] { "yuyv422 640x480 5-30", "yuyv422 1280x720 5-10", "nv12 1280x720 5-30" }, modes);

            var sizes = MyWebcam.GetCameraResolutions("Stand-in Camera").OrderBy(r => r.Width);
            // 1920x1080 appears here though no listed mode has it; the sizes are sorted because
            // their order isn't checked.
            Assert.Equal(new[] { (640, 480), (1280, 720), (1920, 1080) }, sizes);
        }

        [Fact]
        public void GetCameraModesKeepsWholeFpsAndFindsNoneForAnUnknownCamera()
        {
            CameraMode mode = Assert.Single(MyWebcam.GetCameraModes("Second Camera"));
            // The minimum stays 7 and is not moved to a step of five.
            Assert.Equal((320, 240, 7, 30), (mode.Width, mode.Height, mode.MinFps, mode.MaxFps));
            // An unknown camera name gives an empty list.
            Assert.Empty(MyWebcam.GetCameraModes("No Such Camera"));
        }

        [Fact]
        public void FpsRangesStepByFiveFromTheFirstMatchingMode()
        {
            Assert.Equal(new[] { "5", "10", "15", "20", "25", "30" }, Fps(640, 480, "yuyv422", new ComboBox()));
            // The first 1280x720 yuyv422 entry, 7-30, is used, so the rates are 7, 12, 17, 22, 27.
            Assert.Equal(new[] { "7", "12", "17", "22", "27" }, Fps(1280, 720, "yuyv422", new ComboBox()));
            // No mode is 640x480 in nv12, so the list is empty.
            Assert.Empty(Fps(640, 480, "nv12", new ComboBox()));

            // A chosen rate that is still offered is kept after the refill.
            ComboBox chosen = new ComboBox { Text = "15" };
            Fps(640, 480, "yuyv422", chosen);
            Assert.Equal("15", chosen.Text);
        }

        [Fact]
        public void PixelFormatsAreListedOnceSortedAndAChosenOneIsKept()
        {
            ComboBox comboBox = new ComboBox { Text = "yuyv422" };
            // The three 1280x720 entries give nv12 once and yuyv422 once, sorted.
            Assert.Equal(new[] { "nv12", "yuyv422" }, Fill("PopulatePixelFormats", Modes, 1280, 720, comboBox));
            Assert.Equal("yuyv422", comboBox.Text);
        }

        [Fact]
        public void SanitizeArgumentDropsQuotesAndTrailingBackslashes()
        {
            // Cam"1 with two trailing backslashes becomes Cam1, because a quote or a trailing
            // backslash in the value would upset the quoting of ffmpeg's arguments.
            Assert.Equal("Cam1", FormTests.Call(null, "SanitizeArgument", "Cam\"1\\\\"));
            // The null is wrapped in an array so it is passed as one argument and not taken as the
            // params array itself; null gives an empty string.
            Assert.Equal("", FormTests.Call(null, "SanitizeArgument", new object[] { null }));
        }
    }
}
