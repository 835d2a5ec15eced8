using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyWebcam.Tests
{
    /// <summary>
    /// Drives the MyWebcam form as Program creates it, with the stand-ins of stubs/ as its devices.
    /// Its controls and handlers are private, so they are reached by their names.
    /// </summary>
    public class FormTests : IDisposable
    {
        /// <summary>
        /// Each test starts and ends with no saved settings.
        /// </summary>
        public FormTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\MyWebcam", false);
        }

        [Fact]
        public void StartListsTheDevicesAndTheFirstCamerasModes()
        {
            using (MyWebcam form = Open())
            {
                Assert.Equal(new[] { "Stand-in Camera", "Second Camera" }, Items(form, "comboBoxWebcamChoice"));
                Assert.Equal("Stand-in Camera", Get<ComboBox>(form, "comboBoxWebcamChoice").Text);
                Assert.Equal(new[] { "Stand-in Microphone", "Line In" }, Items(form, "comboBoxMicrophoneChoice"));
                Assert.Equal("Stand-in Microphone", Get<ComboBox>(form, "comboBoxMicrophoneChoice").Text);
                Assert.Equal(new[] { "640x480", "1280x720" }, Items(form, "comboBoxWebcamResolution"));
                Assert.Equal(new[] { "yuyv422" }, Items(form, "comboBoxPixelFormat"));
                Assert.Equal(new[] { "5", "10", "15", "20", "25", "30" }, Items(form, "comboBoxFPS"));
            }
        }

        internal static T Get<T>(Form form, string name)
        {
            return (T)typeof(MyWebcam).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static MyWebcam Open()
        {
            MyWebcam form = new MyWebcam();
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static string[] Items(Form form, string comboBox)
        {
            return Get<ComboBox>(form, comboBox).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }
    }
}
