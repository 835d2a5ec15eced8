/*
 * Opens the MyWebcam form the way Program does and drives it through reflection. Get reads private
 * fields, Call invokes private methods, and Click calls a handler with a null sender and empty
 * EventArgs, as a button would. Open shows the form and pumps its queued messages once. WaitFor
 * keeps pumping so that work sent from background threads reaches the UI thread. The constructor
 * clears the settings key and makes a fresh folder, and Dispose removes both; parallel runs are
 * off for the assembly because every test uses the same registry key.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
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
        /// The archive directory of the recording and logging tests.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// Each test starts and ends with no saved settings.
        /// </summary>
        public FormTests()
        {
            // The false argument makes a missing key no error, so a first run and a key left by a
            // failed test both end up with no saved settings.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\MyWebcam", false);
            // GetRandomFileName gives a fresh name under the temp path, so each test's folder
            // starts empty.
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\MyWebcam", false);
            // The true argument also deletes the recordings and log files the tests leave inside.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void StartListsTheDevicesAndTheFirstCamerasModes()
        {
            using (MyWebcam form = Open())
            {
                // Both lists follow the order of the lines in devices.txt, and the first entry of
                // each is selected.
                Assert.Equal(new[] { "Stand-in Camera", "Second Camera" }, Items(form, "comboBoxWebcamChoice"));
                Assert.Equal("Stand-in Camera", Get<ComboBox>(form, "comboBoxWebcamChoice").Text);
                Assert.Equal(new[] { "Stand-in Microphone", "Line In" }, Items(form, "comboBoxMicrophoneChoice"));
                Assert.Equal("Stand-in Microphone", Get<ComboBox>(form, "comboBoxMicrophoneChoice").Text);
                // Only the sizes of the camera's modes are listed, not the 1920x1080 that
                // GetCameraResolutions also reports; 640x480 is selected, so the next lists hold
                // its one format, yuyv422, and its 5-30 range in steps of five.
                Assert.Equal(new[] { "640x480", "1280x720" }, Items(form, "comboBoxWebcamResolution"));
                Assert.Equal(new[] { "yuyv422" }, Items(form, "comboBoxPixelFormat"));
                Assert.Equal(new[] { "5", "10", "15", "20", "25", "30" }, Items(form, "comboBoxFPS"));
            }
        }

        [Fact]
        public void ChoosingACameraResolutionOrPixelFormatRefillsTheListsBelow()
        {
            using (MyWebcam form = Open())
            {
                // Setting SelectedItem raises the change event, so the handlers refill the lists
                // below as a user's choice would.
                Get<ComboBox>(form, "comboBoxWebcamResolution").SelectedItem = "1280x720";
                // 1280x720 has both an nv12 and a yuyv422 mode, and the sorted list puts nv12
                // first.
                Assert.Equal(new[] { "nv12", "yuyv422" }, Items(form, "comboBoxPixelFormat"));

                Get<ComboBox>(form, "comboBoxPixelFormat").SelectedItem = "yuyv422";
                // The camera's 1280x720 yuyv422 mode runs 5-10 fps, which gives only 5 and 10.
                Assert.Equal(new[] { "5", "10" }, Items(form, "comboBoxFPS"));

                Get<ComboBox>(form, "comboBoxWebcamChoice").SelectedItem = "Second Camera";
                // Second Camera has the single mode 320x240.
                Assert.Equal(new[] { "320x240" }, Items(form, "comboBoxWebcamResolution"));
            }
        }

        [Fact]
        public void StartVideoShowsFramesAndStopVideoEndsFfmpeg()
        {
            using (MyWebcam form = Open())
            {
                PictureBox picture = Get<PictureBox>(form, "pictureBoxWebcam");
                Click(form, "buttonStartVideo_Click");
                // The id is read while ffmpeg runs, so its end can be checked after Stop.
                int ffmpeg = Get<Process>(form, "ffmpeg").Id;
                // Frames arrive from a reader thread through Invoke, so WaitFor must pump messages
                // or Image stays null.
                Assert.True(WaitFor(() => picture.Image != null));
                Assert.Equal(new Size(640, 480), picture.Image.Size);

                Click(form, "buttonStopVideo_Click");
                // GetProcessById throws ArgumentException when no process has that id, so this
                // checks that ffmpeg has exited once the handler returns.
                Assert.Throws<ArgumentException>(() => Process.GetProcessById(ffmpeg));
                Assert.False(Get<bool>(form, "previewRunning"));
            }
        }

        [Fact]
        public void RecordThenStopRecordLeavesAnMp4WithPictureAndSound()
        {
            using (MyWebcam form = Open())
            {
                // The recording goes into the archive directory as clip.mp4.
                Get<TextBox>(form, "textBoxArchiveDirectory").Text = folder;
                Get<TextBox>(form, "textBoxFilenameToSave").Text = "clip";
                Click(form, "buttonRecordVideo_Click");
                // A frame on screen shows the recording is running before it is stopped.
                Assert.True(WaitFor(() => Get<PictureBox>(form, "pictureBoxWebcam").Image != null));

                Click(form, "buttonStopRecord_Click");
                // recording turns false only later, so the test pumps messages until it does
                // before it probes the file.
                Assert.True(WaitFor(() => !Get<bool>(form, "recording")));
            }
            // This runs after the using block, once the form is disposed. ffprobe, which must be
            // on PATH, prints one csv line per stream with codec_type, width and height; p=0 drops
            // the section name.
            string streams = Run("ffprobe", "-v error -show_entries stream=codec_type,width,height -of csv=p=0 \"" + Path.Combine(folder, "clip.mp4") + "\"");
            Assert.Equal(new[] { "video,640,480", "audio" }, streams.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));

            // Disposed without closing, the form leaves stopping unset, as it is for a frame that
            // passed that check just before the form closed: the next frames meet a form that is
            // gone, and Stop Record must still end the recording.
            MyWebcam gone = Open();
            Get<TextBox>(gone, "textBoxArchiveDirectory").Text = folder;
            Click(gone, "buttonRecordVideo_Click");
            Assert.True(WaitFor(() => Get<PictureBox>(gone, "pictureBoxWebcam").Image != null));
            // Dispose without Close leaves the form destroyed while ffmpeg is still recording.
            gone.Dispose();
            // The pause lets frames arrive while the form is gone.
            Thread.Sleep(1000);
            // Reflection can still call the handler on the disposed form.
            Click(gone, "buttonStopRecord_Click");
            Assert.True(WaitFor(() => !Get<bool>(gone, "recording")));
        }

        [Fact]
        public void LoggingWritesFfmpegsLinesToTheLogFile()
        {
            // The log file gets the name in textBoxLogTextFile plus .txt, inside the archive
            // directory.
            string log = Path.Combine(folder, "log.txt");
            using (MyWebcam form = Open())
            {
                Get<TextBox>(form, "textBoxArchiveDirectory").Text = folder;
                Get<TextBox>(form, "textBoxLogTextFile").Text = "log";
                Get<CheckBox>(form, "checkBoxLogging").Checked = true;
                Click(form, "buttonStartVideo_Click");
                // ffmpeg writes "Output #0" on stderr once its output is set up, so finding it
                // shows that stderr lines reach the file.
                Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("Output #0")));
                Click(form, "buttonStopVideo_Click");
            }

            // Into a folder that doesn't exist the lines are lost, but the preview runs and stops.
            // Stop Video waits for the end of ffmpeg's stderr, which never comes once a failed
            // write has ended the reading, so it gets a time limit.
            using (MyWebcam form = Open())
            {
                // With no log name typed, only the missing folder is under test here.
                Get<TextBox>(form, "textBoxArchiveDirectory").Text = Path.Combine(folder, "missing");
                Get<CheckBox>(form, "checkBoxLogging").Checked = true;
                Click(form, "buttonStartVideo_Click");
                Assert.True(WaitFor(() => Get<PictureBox>(form, "pictureBoxWebcam").Image != null));
                // Task.Run moves the click off the test thread, so Wait can give up after ten
                // seconds and return false instead of blocking the test.
                Assert.True(Task.Run(() => Click(form, "buttonStopVideo_Click")).Wait(10000));
            }
        }

        [Fact]
        public void ResizeCanvasGivesThePanelTheTypedSize()
        {
            using (MyWebcam form = Open())
            {
                Get<TextBox>(form, "textBoxCanvasWidth").Text = "640";
                Get<TextBox>(form, "textBoxCanvasHeight").Text = "400";
                Click(form, "buttonResizeCanvas_Click");
                // 640 by 400 must become the panel's Size exactly.
                Assert.Equal(new Size(640, 400), Get<Panel>(form, "panelWebcam").Size);
            }
        }

        [Fact]
        public void ClosingSavesTheSetupAndANewFormRestoresIt()
        {
            using (MyWebcam form = Open())
            {
                Get<TextBox>(form, "textBoxArchiveDirectory").Text = "old";
                // Close, not Dispose alone, raises the closing events, and settings are saved
                // there.
                form.Close();
            }
            using (MyWebcam form = Open())
            {
                // A blank directory must overwrite the saved "old" and come back as an empty
                // string.
                Get<TextBox>(form, "textBoxArchiveDirectory").Text = " ";
                Get<TextBox>(form, "textBoxFilenameToSave").Text = "clip";
                // The camera is chosen first because choosing it refills the resolution list that
                // 320x240 is then picked from.
                Get<ComboBox>(form, "comboBoxWebcamChoice").SelectedItem = "Second Camera";
                Get<ComboBox>(form, "comboBoxWebcamResolution").SelectedItem = "320x240";
                Get<ComboBox>(form, "comboBoxMicrophoneChoice").SelectedItem = "Line In";
                form.Close();
            }
            using (MyWebcam form = Open())
            {
                Assert.Equal("", Get<TextBox>(form, "textBoxArchiveDirectory").Text);
                Assert.Equal("clip", Get<TextBox>(form, "textBoxFilenameToSave").Text);
                Assert.Equal("Second Camera", Get<ComboBox>(form, "comboBoxWebcamChoice").Text);
                Assert.Equal("Line In", Get<ComboBox>(form, "comboBoxMicrophoneChoice").Text);
                Assert.Equal(new[] { "320x240" }, Items(form, "comboBoxWebcamResolution"));
                // Second Camera's mode runs 7-30 fps, so the rates go 7, 12, 17, 22, 27; the next
                // step, 32, would pass 30.
                Assert.Equal(new[] { "7", "12", "17", "22", "27" }, Items(form, "comboBoxFPS"));
            }
        }

        internal static T Get<T>(Form form, string name)
        {
            // A wrong name gives a null FieldInfo and so a NullReferenceException; a wrong T gives
            // an InvalidCastException.
            return (T)typeof(MyWebcam).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        internal static object Call(object form, string name, params object[] args)
        {
            // Both static and instance methods are found, so form may be null for a static one; an
            // overloaded name makes GetMethod throw AmbiguousMatchException.
            return typeof(MyWebcam).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance).Invoke(form, args);
        }

        private static void Click(Form form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        private static MyWebcam Open()
        {
            MyWebcam form = new MyWebcam();
            // Show creates the window handle, which a background thread's Invoke needs in order to
            // reach the form.
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Pumps the form's messages, so the reader thread's Invoke gets through, until the
        /// condition holds or the time is up.
        /// </summary>
        private static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // The condition is checked once more after the loop, so one that becomes true at the
            // deadline still counts; the default 20 seconds allows about a thousand 20 ms polls.
            return condition();
        }

        private static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments)
            {
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            using (Process process = Process.Start(info))
            {
                // All of stdout is read before WaitForExit; waiting first could hang if the output
                // filled the pipe buffer.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        private static string[] Items(Form form, string comboBox)
        {
            // Each item is turned into its text, so the lists compare as strings.
            return Get<ComboBox>(form, comboBox).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }
    }
}
