/*
 * Runs ffmpeg as a child process to preview a DirectShow webcam in the form, or to record camera
 * and microphone to an MP4 file while still showing the picture. On load, the saved settings are
 * restored from HKCU\SOFTWARE\MyWebcam and the camera and microphone lists are filled. ffmpeg is
 * then asked for the camera's modes, which fill the resolution, pixel format and frame-rate lists
 * in that order. Start Video and Record each launch one ffmpeg process that writes raw BGR24
 * frames to its standard output. A background thread reads those frames whole, turns each into a
 * Bitmap and hands it to the UI thread. The process, the reader thread and three volatile flags
 * are shared by the UI thread and the reader, and they keep preview and recording from running at
 * the same time. Closing the form sends ffmpeg its quit key and writes the settings back to the
 * registry.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using OpenCvSharp;
using AForge.Video.DirectShow;
using NAudio.CoreAudioApi;
using Microsoft.Win32;
using System.Text.RegularExpressions;

namespace MyWebcam
{
    public partial class MyWebcam : Form
    {
        /// <summary>
        /// Frame size in pixels. Start Video and Record overwrite it from the resolution combo
        /// before starting a reader. The reader's lambda reads these fields when the thread runs,
        /// and each frame is width*height*3 bytes: 1280x720 gives 2,764,800 bytes.
        /// </summary>
        private int previewWidth = 1280;
        private int previewHeight = 720;

        /// <summary>
        /// Written by setRegistryKeyValue in place of a blank or whitespace-only setting, so the
        /// value name still exists in the key.
        /// </summary>
        private string defaultFill = "";

        /// <summary>
        /// The reader thread started last, either PreviewLoop or CameraLoop. PreviewLoop compares
        /// itself with this field before clearing previewRunning.
        /// </summary>
        private Thread previewThread;
        /// <summary>
        /// These three flags are written on the UI thread and read on the reader thread, hence
        /// volatile. previewRunning spans a preview, recording spans a recording, and stopping
        /// suppresses frame display while ffmpeg is being ended.
        /// </summary>
        volatile bool previewRunning = false;
        volatile bool recording = false;
        volatile bool stopping = false;
        /// <summary>
        /// The single live ffmpeg process. Each start disposes the previous Process object before
        /// replacing it.
        /// </summary>
        Process ffmpeg;
        /// <summary>
        /// Set to the base stream of the recording process's standard input when recording starts.
        /// </summary>
        Stream ffmpegIn;

        public MyWebcam()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Makes a value fit inside double quotes on the ffmpeg command line. Every double quote is
        /// removed, because it would end the quoted argument. Trailing backslashes are removed,
        /// because a backslash just before the closing quote would escape it. For example, My
        /// "Cam"\ becomes My Cam. Null gives an empty string.
        /// </summary>
        private static string SanitizeArgument(string value)
        {
            if (value == null) return "";
            return value.Replace("\"", "").TrimEnd('\\');
        }

        /// <summary>
        /// Stores the value as a string. A blank or whitespace-only value is stored as defaultFill
        /// instead, so each setting name is always written.
        /// </summary>
        private void setRegistryKeyValue(ref RegistryKey key, string name, string value)
        {
            if (!String.IsNullOrWhiteSpace(value))
            {
                key.SetValue(name, value);
            }
            else
            {
                key.SetValue(name, defaultFill);
            }
            return;
        }

        /// <summary>
        /// Returns the stored value trimmed. It returns an empty string when the name is empty or
        /// the value is missing, so callers can assign the result straight to a Text property.
        /// </summary>
        private string getRegistryKeyValue(RegistryKey key, string name)
        {
            string result = "";
            if (!String.IsNullOrEmpty(name))
            {
                object keyValue = key.GetValue(name);
                if (keyValue != null)
                {
                    result = keyValue.ToString().Trim();
                }
                else
                {
                    result = "";
                }
            }
            else
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Fills the combo with the names of the DirectShow video input devices. When devices exist
        /// and the combo text is blank, the first device is selected. A restored name is kept as it
        /// is, even if it is not in the list. Selecting an index on the camera combo raises
        /// comboBoxWebcamChoice_SelectedIndexChanged, which runs ffmpeg to list modes. Returns
        /// false only when no device is found.
        /// </summary>
        private bool LoadCameras(ComboBox comboBox)
        {
            bool result = true;
            comboBox.Items.Clear();
            var devices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            foreach (FilterInfo device in devices)
                comboBox.Items.Add(device.Name);

            if (comboBox.Items.Count > 0)
            {
                if (String.IsNullOrWhiteSpace(comboBox.Text.Trim()))
                {
                    comboBox.SelectedIndex = 0;
                    comboBox.Text = comboBox.Items[comboBox.SelectedIndex].ToString();
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Lists active Core Audio capture endpoints by friendly name. That name is later passed to
        /// ffmpeg as the DirectShow audio device. The first item is selected only when nothing was
        /// restored from the registry.
        /// </summary>
        private void LoadMicrophones(ComboBox comboBox)
        {
            comboBox.Items.Clear();
            var enumerator = new NAudio.CoreAudioApi.MMDeviceEnumerator();
            foreach (NAudio.CoreAudioApi.MMDevice device in enumerator.EnumerateAudioEndPoints(NAudio.CoreAudioApi.DataFlow.Capture,
                                                                                               NAudio.CoreAudioApi.DeviceState.Active))
            {
                comboBox.Items.Add(device.FriendlyName);
            }
            if ((comboBox.Items.Count > 0) && (String.IsNullOrWhiteSpace(comboBox.Text.Trim())))
            {
                comboBox.SelectedIndex = 0;
                comboBox.Text = comboBox.Items[comboBox.SelectedIndex].ToString();
            }
        }

        /// <summary>
        /// Settings are restored before the lists are filled, because the Load* and Populate*
        /// methods choose a first item only for a field that is still blank. A saved choice
        /// therefore wins over the default. Any exception, including a missing ffmpeg.exe or an
        /// unparsable resolution, ends up in the catch below.
        /// </summary>
        private void MyWebcam_Load(object sender, EventArgs e)
        {
            try
            {
                // Pick up the last set used.
                RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\MyWebcam");
                if (rk != null)
                {
                    textBoxCanvasWidth.Text = getRegistryKeyValue(rk, "MyWebcamCanvasWidth");
                    textBoxCanvasHeight.Text = getRegistryKeyValue(rk, "MyWebcamCanvasHeight");
                    textBoxArchiveDirectory.Text = getRegistryKeyValue(rk, "MyWebcamArchiveDirectory");
                    textBoxFilenameToSave.Text = getRegistryKeyValue(rk, "MyWebcamFileToSave");
                    comboBoxWebcamChoice.Text = getRegistryKeyValue(rk, "MyWebcamWebcamCoice");
                    comboBoxMicrophoneChoice.Text = getRegistryKeyValue(rk, "MyWebcamMicrophoneChoice");
                    comboBoxWebcamResolution.Text = getRegistryKeyValue(rk, "MyWebcamResolution");
                    comboBoxFPS.Text = getRegistryKeyValue(rk, "MyWebcamFPS");
                    comboBoxPixelFormat.Text = getRegistryKeyValue(rk, "MyWebcamPixelFormat");
                    textBoxLogTextFile.Text = getRegistryKeyValue(rk, "MyWebcamLogTextFile");
                    rk.Close();
                }

                if (LoadCameras(comboBoxWebcamChoice))
                {
                    LoadMicrophones(comboBoxMicrophoneChoice);

                    // The resolution list is rebuilt here from ffmpeg's mode listing, even if the
                    // camera selection handler already filled it.
                    comboBoxWebcamResolution.Items.Clear();
                    List<CameraMode> modes = GetCameraModes(comboBoxWebcamChoice.Text);

                    // Each mode becomes a "WxH" string, deduplicated in the order ffmpeg listed
                    // the modes. Several pixel formats usually share one size.
                    var resolutions = modes
                                      .Select(m => $"{m.Width}x{m.Height}")
                                      .Distinct();
                    foreach (string resolution in resolutions)
                    {
                        comboBoxWebcamResolution.Items.Add(resolution);
                        // Only a blank field takes the first item, so a restored resolution such
                        // as 1920x1080 stays selected.
                        if (String.IsNullOrWhiteSpace(comboBoxWebcamResolution.Text.Trim()))
                        {
                            comboBoxWebcamResolution.Text = comboBoxWebcamResolution.Items[0].ToString();
                        }
                    }
                    // Assuming comboBoxWebcamResolution.Text and comboBoxPixelFormat.Text are set
                    string[] parts = comboBoxWebcamResolution.Text.Trim().Split('x');
                    // "1280x720" splits into "1280" and "720". When the resolution text is blank,
                    // the first part is empty, so int.Parse throws and the outer catch shows its
                    // message.
                    int selectedWidth = int.Parse(parts[0]);
                    int selectedHeight = int.Parse(parts[1]);

                    // Populate pixel formats for currently selected resolution
                    PopulatePixelFormats(modes, selectedWidth, selectedHeight, comboBoxPixelFormat);

                    // Then populate FPS for current format
                    // Frame rates depend on both size and pixel format, so the pixel format list
                    // must be filled first.
                    PopulateFpsRanges(modes, selectedWidth, selectedHeight, comboBoxPixelFormat.Text.Trim(), comboBoxFPS);

                }
                else
                {
                    MessageBox.Show("No connected camera was found.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("❌ Webcam is likely in use by another app.\n\nError:\n" + ex.Message);
            }

        }

        /// <summary>
        /// Starts a preview only when no recording is running, and returns silently if a preview is
        /// already running. ffmpeg opens the camera at the chosen size, rate and input pixel
        /// format. It writes uncompressed BGR24 frames to standard output for PreviewLoop. A blank
        /// rate defaults to 30 and a blank pixel format to yuv420p.
        /// </summary>
        private void buttonStartVideo_Click(object sender, EventArgs e)
        {
            try
            {
                if (!recording)               // Prevent buttonStartVideo_Click status changing with button state.
                {
                    if (previewRunning)
                    {
                        return;
                    }

                    string webcamName = comboBoxWebcamChoice.Text.Trim();
                    string resolution = comboBoxWebcamResolution.Text.Trim();

                    if (!String.IsNullOrWhiteSpace(webcamName) && !String.IsNullOrWhiteSpace(resolution))
                    {
                        // The raw combo text is split here; the trimmed copy is used only for the
                        // blank check above.
                        string[] parts = comboBoxWebcamResolution.Text.Split('x');
                        previewWidth = int.Parse(parts[0]);
                        previewHeight = int.Parse(parts[1]);

                        string fps = comboBoxFPS.Text.Trim();
                        int frameRate = 30;
                        if( !String.IsNullOrWhiteSpace(fps))
                        {
                            // A non-numeric rate makes Convert.ToInt32 throw FormatException,
                            // which the outer catch reports. In that case no process is started.
                            frameRate = System.Convert.ToInt32(comboBoxFPS.Text.Trim());
                        }

                        string pixelFormat = comboBoxPixelFormat.Text.Trim();
                        string webcamPixelFormat = "yuv420p";
                        if (!String.IsNullOrWhiteSpace(pixelFormat))
                        {
                            webcamPixelFormat = comboBoxPixelFormat.Text.Trim();
                        }

                        // For example, with 1280x720, 30 fps, yuv420p and camera Cam, the
                        // arguments are: -y -f dshow -video_size 1280x720 -r 30 -pix_fmt "yuv420p"
                        // -i video="Cam" -map 0:v -f rawvideo -pix_fmt bgr24 pipe:1. Standard
                        // input is not redirected, so this process is ended with Kill in
                        // buttonStopVideo_Click. Standard error is redirected and always drained
                        // through BeginErrorReadLine, so ffmpeg's log output cannot fill the pipe
                        // and stall the process.
                        ProcessStartInfo psi = new ProcessStartInfo
                        {
                            FileName = "ffmpeg.exe",
                            Arguments =
                                $"-y -f dshow -video_size {previewWidth}x{previewHeight} -r {frameRate} " +
                                $"-pix_fmt \"{SanitizeArgument(webcamPixelFormat)}\" -i video=\"{SanitizeArgument(webcamName)}\" " +
                                "-map 0:v -f rawvideo -pix_fmt bgr24 pipe:1",
                            RedirectStandardOutput = true,
                            RedirectStandardError = true,
                            UseShellExecute = false,
                            CreateNoWindow = true
                        };

                        ffmpeg?.Dispose();
                        ffmpeg = new Process { StartInfo = psi };
                        ffmpeg.Start();

                        // The flags are set before the thread starts, so the reader never sees a
                        // stale stopping value from an earlier stop.
                        previewRunning = true;
                        stopping = false;

                        // The lambda reads previewWidth and previewHeight when the thread body
                        // runs, not when the lambda is created.
                        previewThread = new Thread(() => PreviewLoop(previewWidth, previewHeight))
                        {
                            IsBackground = true
                        };
                        previewThread.Start();
                        // Logging, if the checkbox exist.
                        if (checkBoxLogging.Checked)
                        {
                            // The log path is fixed at start from the archive directory and the
                            // log name plus ".txt". For example, C:\Videos and run give
                            // C:\Videos\run.txt. Lines are appended, so earlier runs stay in the
                            // file.
                            string folder = textBoxArchiveDirectory.Text.Trim();
                            string fileNameNoExt = textBoxLogTextFile.Text.Trim();
                            string txtFileToUse = fileNameNoExt + ".txt";
                            string fileToUse = Path.Combine(folder, txtFileToUse);

                            // The handler must be attached before BeginErrorReadLine; lines read
                            // before it was attached would be missed.
                            ffmpeg.ErrorDataReceived += (s, ea) =>
                            {
                                if (!string.IsNullOrWhiteSpace(ea.Data))
                                {
                                    // A line that can't be written, as in a folder that doesn't
                                    // exist, is lost; an exception on this thread would end the
                                    // program.
                                    try
                                    {
                                        File.AppendAllText(fileToUse, ea.Data + Environment.NewLine);
                                    }
                                    catch { }
                                }
                            };
                            ffmpeg.BeginErrorReadLine();
                        }
                        else
                        {
                            // Without logging, standard error is still read asynchronously and the
                            // lines are discarded, which keeps the pipe from filling.
                            ffmpeg.BeginErrorReadLine();
                        }
                    }
                    else
                    {
                        MessageBox.Show("A camera and the active resolution must be provided.");
                    }
                }
                else
                {
                    MessageBox.Show("Recording is taking place.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Sends q, ffmpeg's interactive quit key, so a recording ends with the MP4 file finalised
        /// rather than cut off by a kill. It does not wait: CameraLoop sees the output pipe close
        /// and then clears recording and stopping. Setting stopping first stops frames being shown
        /// in the meantime. For a preview process, whose standard input is not redirected,
        /// StandardInput throws and the catch ignores it.
        /// </summary>
        private void StopRecording()
        {
            if (ffmpeg == null) return;

            stopping = true;

            try
            {
                ffmpeg.StandardInput.WriteLine("q");
            }
            catch { }
        }

        /// <summary>
        /// Acts only when no recording is running. Killing ffmpeg closes its output pipe, so
        /// PreviewLoop's Read returns 0 or throws, and either way the loop ends. WaitForExit makes
        /// sure the process is gone before its object is disposed. previewRunning is cleared here
        /// so Start Video can run again at once.
        /// </summary>
        private void buttonStopVideo_Click(object sender, EventArgs e)
        {
            if (!recording)
            {
                if (!previewRunning || ffmpeg == null)
                {
                    return;
                }

                stopping = true;

                try
                {
                    ffmpeg.Kill();
                }
                catch { }

                ffmpeg.WaitForExit();
                ffmpeg.Dispose();
                ffmpeg = null;

                previewRunning = false;
                stopping = false;
                return;
            }
            MessageBox.Show("Recording is taking place");
        }

        /// <summary>
        /// Any running recording is asked to finish first. The ten settings are then written under
        /// the same value names Load reads, and CreateSubKey creates the key on the first run.
        /// </summary>
        private void MyWebcam_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                StopRecording();

                // Save current settings
                RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\MyWebcam");
                if (rk != null)
                {
                    setRegistryKeyValue(ref rk, "MyWebcamCanvasWidth", textBoxCanvasWidth.Text.Trim());
                    setRegistryKeyValue(ref rk, "MyWebcamCanvasHeight", textBoxCanvasHeight.Text.Trim());
                    setRegistryKeyValue(ref rk, "MyWebcamArchiveDirectory", textBoxArchiveDirectory.Text.Trim());
                    setRegistryKeyValue(ref rk, "MyWebcamFileToSave", textBoxFilenameToSave.Text.Trim());
                    setRegistryKeyValue(ref rk, "MyWebcamWebcamCoice", comboBoxWebcamChoice.Text.Trim());
                    setRegistryKeyValue(ref rk, "MyWebcamMicrophoneChoice", comboBoxMicrophoneChoice.Text.Trim());
                    setRegistryKeyValue(ref rk, "MyWebcamResolution", comboBoxWebcamResolution.Text.Trim());
                    setRegistryKeyValue(ref rk, "MyWebcamFPS", comboBoxFPS.Text.Trim());
                    setRegistryKeyValue(ref rk, "MyWebcamPixelFormat", comboBoxPixelFormat.Text.Trim());
                    setRegistryKeyValue(ref rk, "MyWebcamLogTextFile", textBoxLogTextFile.Text.Trim());
                    rk.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Resizes only the scrolling panel. The picture box inside it is sized to each preview
        /// frame, so a canvas smaller than the frame shows scrollbars, since the panel's AutoScroll
        /// is on. Text that is not an integer raises FormatException, which is shown as a message.
        /// </summary>
        private void buttonResizeCanvas_Click(object sender, EventArgs e)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace((textBoxCanvasWidth.Text)) &&
                    !String.IsNullOrWhiteSpace((textBoxCanvasHeight.Text)))
                {
                    panelWebcam.Width = System.Convert.ToInt32(textBoxCanvasWidth.Text);
                    panelWebcam.Height = System.Convert.ToInt32(textBoxCanvasHeight.Text);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The archive directory text changes only when the dialog returns OK.
        /// </summary>
        private void buttonSelectArchiveDirectory_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog dlg = new FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;
                if (dlg.ShowDialog() == DialogResult.OK)
                    textBoxArchiveDirectory.Text = dlg.SelectedPath;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Format24bppRgb stores each pixel in memory as blue, green, red, which is the byte order
        /// of ffmpeg's bgr24, so bytes are copied without reordering. The caller owns the returned
        /// bitmap; the UI thread disposes it when the next frame replaces it.
        /// </summary>
        private Bitmap Bgr24ToBitmap(byte[] buffer, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            System.Drawing.Imaging.BitmapData data =
                bmp.LockBits(new Rectangle(0, 0, width, height),
                             System.Drawing.Imaging.ImageLockMode.WriteOnly,
                             bmp.PixelFormat);

            // Each bitmap row is padded to Stride, a multiple of four bytes, so the rows are copied
            // one at a time.
            for (int y = 0; y < height; y++)
            {
                // Row y starts at y*width*3 in the tightly packed buffer and at y*Stride in the
                // bitmap. A width of 1278 gives 3834 source bytes per row against a stride of
                // 3836.
                Marshal.Copy(buffer, y * width * 3, data.Scan0 + y * data.Stride, width * 3);
            }
            bmp.UnlockBits(data);

            return bmp;
        }
        /// <summary>
        /// Runs on the background thread for a preview. Each pass fills exactly one frame, looping
        /// because a pipe Read may return fewer bytes than asked. A Read of 0 means ffmpeg closed
        /// its output, and a partial last frame is dropped. Invoke blocks until the UI thread has
        /// swapped in the image, so only one new bitmap is pending at a time. Any exception, such
        /// as the stream closing under Kill or Invoke after the form closes, ends the loop
        /// silently.
        /// </summary>
        private void PreviewLoop(int lpreviewWidth, int lpreviewHeight)
        {
            // For example, 640x480 gives 921,600 bytes per frame. The buffer is reused for every
            // frame, because Bgr24ToBitmap copies the bytes out.
            int frameSize = lpreviewWidth * lpreviewHeight * 3;
            byte[] buffer = new byte[frameSize];

            try
            {
                // Read inside the try, as Stop Video may already have cleared ffmpeg.
                Stream stdout = ffmpeg.StandardOutput.BaseStream;
                bool endOfStream = false;
                while (!endOfStream)
                {
                    int read = 0;
                    while (read < frameSize)
                    {
                        int r = stdout.Read(buffer, read, frameSize - read);
                        if (r == 0)
                        {
                            endOfStream = true;
                            break;
                        }
                        read += r;
                    }
                    if (endOfStream) break;

                    // Update UI on main thread
                    if (!stopping)
                    {
                        Bitmap bmp = Bgr24ToBitmap(buffer, lpreviewWidth, lpreviewHeight);

                        pictureBoxWebcam.Invoke(new Action(() =>
                        {
                            // The old image is disposed on the UI thread, the thread that uses it
                            // for painting.
                            pictureBoxWebcam.Image?.Dispose();
                            pictureBoxWebcam.Image = bmp;
                            // Sizing the picture box to the frame lets the auto-scrolling panel
                            // scroll over the whole image.
                            pictureBoxWebcam.Width = bmp.Width;
                            pictureBoxWebcam.Height = bmp.Height;
                        }));
                    }

                }
            }
            catch { }

            // Cleared only once ffmpeg ends its output, so a new preview cannot start until the
            // old pipe has ended. A reader left from a stopped preview leaves the flag of the
            // preview started after it alone.
            if (previewThread == Thread.CurrentThread)
            {
                previewRunning = false;
            }
        }

        /// <summary>
        /// Reads frames from the recording process's second output, with the same whole-frame
        /// framing as PreviewLoop. The loop keeps reading even while stopping hides frames. The
        /// pipe therefore stays drained until ffmpeg closes it after q, so ffmpeg is not held up
        /// writing to it while it finishes the file. Unlike the preview, the picture box size is
        /// left as it is.
        /// </summary>
        private void CameraLoop(int lpreviewWidth, int lpreviewHeight)
        {
            int frameSize = lpreviewWidth * lpreviewHeight * 3;
            byte[] buffer = new byte[frameSize];

            Stream stdout = ffmpeg.StandardOutput.BaseStream;

            bool endOfStream = false;
            while (!endOfStream)
            {
                int read = 0;
                while (read < frameSize)
                {
                    int r = stdout.Read(buffer, read, frameSize - read);
                    if (r == 0)
                    {
                        endOfStream = true;
                        break;
                    }
                    read += r;
                }
                if (endOfStream) break;

                // Update UI on main thread, displays the image during recording.
                if (!stopping)
                {
                    Bitmap bmp = Bgr24ToBitmap(buffer, lpreviewWidth, lpreviewHeight);

                    try
                    {
                        pictureBoxWebcam.Invoke(new Action(() =>
                        {
                            pictureBoxWebcam.Image?.Dispose();
                            pictureBoxWebcam.Image = bmp;
                        }));
                    }
                    catch (InvalidOperationException)
                    {
                        // The form was closed while this frame was on its way. The frame is
                        // dropped and reading goes on, so ffmpeg can still finish the file.
                    }
                }
            }

            // Cleared only once ffmpeg has closed its output. Until then Record and Start Video
            // refuse to start, so a new process cannot replace this one mid-shutdown.
            recording = false;
            stopping = false;
        }

        /// <summary>
        /// Runs only when no preview is running; a repeated click while recording returns silently.
        /// One ffmpeg process opens camera and microphone as a single DirectShow input and writes
        /// two outputs: an H.264/AAC MP4 at archive directory plus filename plus ".mp4" (C:\Videos
        /// and clip give C:\Videos\clip.mp4), and raw BGR24 frames on standard output for
        /// CameraLoop.
        /// </summary>
        private void buttonRecordVideo_Click(object sender, EventArgs e)
        {
            try
            {
                if (!previewRunning)
                {
                    if (recording)                            // Block double start.
                    {
                        return;
                    }

                    string[] resolution = comboBoxWebcamResolution.Text.Split('x');
                    previewWidth = int.Parse(resolution[0]);
                    previewHeight = int.Parse(resolution[1]);

                    string outFile = textBoxFilenameToSave.Text.Trim() + ".mp4";
                    string folder = textBoxArchiveDirectory.Text.Trim();
                    if (!String.IsNullOrWhiteSpace(folder) && !String.IsNullOrWhiteSpace(outFile))
                    {
                        string outputPath = Path.Combine(folder, outFile);

                        string webcamName = comboBoxWebcamChoice.Text.Trim();
                        string microphoneName = comboBoxMicrophoneChoice.Text.Trim();

                        if (!String.IsNullOrWhiteSpace(webcamName) && !String.IsNullOrWhiteSpace(microphoneName))
                        {
                            string fps = comboBoxFPS.Text.Trim();
                            int frameRate = 30;
                            if (!String.IsNullOrWhiteSpace(fps))
                            {
                                // A non-numeric rate throws here, before any file or process is
                                // created, and the outer catch reports it.
                                frameRate = System.Convert.ToInt32(comboBoxFPS.Text.Trim());
                            }

                            string pixelFormat = comboBoxPixelFormat.Text.Trim();
                            string webcamPixelFormat = "yuv420p";
                            if (!String.IsNullOrWhiteSpace(pixelFormat))
                            {
                                webcamPixelFormat = comboBoxPixelFormat.Text.Trim();
                            }

                            // An existing file is left in place, and -y in the arguments lets
                            // ffmpeg overwrite it without prompting.
                            if (!File.Exists(outputPath))
                                File.Create(outputPath).Dispose();

                            // Options before each output name apply to that output.
                            // -use_wallclock_as_timestamps stamps input packets with the system
                            // clock. -r with -fps_mode cfr duplicates or drops frames to a
                            // constant rate. aresample with async=1 pads or trims audio to follow
                            // the timestamps, correcting hard once the drift reaches 0.1 s. The
                            // video is encoded with libx264 ultrafast as yuv420p, and the audio as
                            // AAC at 128 kb/s and 48 kHz. The second -map 0:v feeds the display
                            // pipe. Standard input is redirected so StopRecording can send q.
                            ProcessStartInfo psi = new ProcessStartInfo
                            {
                                FileName = "ffmpeg.exe",
                                Arguments = "-y -f dshow " +
                                            $"-video_size {previewWidth}x{previewHeight} " +
                                            $"-r {frameRate} " +
                                            $"-pix_fmt \"{SanitizeArgument(webcamPixelFormat)}\" " +
                                            "-use_wallclock_as_timestamps 1 " + 
                                            $"-i video=\"{SanitizeArgument(webcamName)}\":audio=\"{SanitizeArgument(microphoneName)}\" " + 
                                            $"-r {frameRate} " +
                                            "-map 0:v " +
                                            "-map 0:a " +
                                            "-fps_mode cfr " +
                                            "-af aresample=async=1:min_hard_comp=0.100 " +
                                            "-c:v libx264 -preset ultrafast -pix_fmt yuv420p " +
                                            "-c:a aac -b:a 128k -ar 48000 " + 
                                            $"\"{outputPath}\" " + 
                                            "-map 0:v -f rawvideo -pix_fmt bgr24 pipe:1",
                                RedirectStandardInput = true,     // Added for safe stop.
                                RedirectStandardOutput = true,
                                UseShellExecute = false,
                                CreateNoWindow = true
                            };
                            psi.RedirectStandardError = true;

                            ffmpeg?.Dispose();
                            ffmpeg = new Process();
                            ffmpeg.StartInfo = psi;
                            ffmpeg.Start();

                            ffmpegIn = ffmpeg.StandardInput.BaseStream;   // Added for proper recording cancellation.

                            // Set before the reader starts, so Start Video and a second Record are
                            // refused from this point on.
                            recording = true;

                            // As with the preview, the lambda reads the frame size fields when the
                            // thread runs.
                            previewThread = new Thread(() => CameraLoop(previewWidth, previewHeight))
                            {

                                IsBackground = true
                            };
                            previewThread.Start();

                            // Logging, if the checkbox exist.
                            if (checkBoxLogging.Checked)
                            {
                                // Same logging as the preview. Each non-blank stderr line is
                                // appended to archive directory plus log name plus ".txt", and
                                // write failures are ignored.
                                string logFolder = textBoxArchiveDirectory.Text.Trim();
                                string fileNameNoExt = textBoxLogTextFile.Text.Trim();
                                string txtFileToUse = fileNameNoExt + ".txt";
                                string fileToUse = Path.Combine(logFolder, txtFileToUse);

                                ffmpeg.ErrorDataReceived += (s, ea) =>
                                {
                                    if (!string.IsNullOrWhiteSpace(ea.Data))
                                    {
                                        try
                                        {
                                            File.AppendAllText(fileToUse, ea.Data + Environment.NewLine);
                                        }
                                        catch { }
                                    }
                                };
                                ffmpeg.BeginErrorReadLine();
                            }
                            else
                            {
                                ffmpeg.BeginErrorReadLine();
                            }
                        }
                        else
                        {
                            MessageBox.Show("The camera or the microphone do not exist");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Either a valid archive directory or output file must be provided.");
                    }
                }
                else
                {
                    MessageBox.Show("You must stop the preview first.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Acts only when no preview is running and a recording is, and then sends q through
        /// StopRecording. The click returns before the file is finished; recording stays true until
        /// CameraLoop sees the pipe close.
        /// </summary>
        private void buttonStopRecord_Click(object sender, EventArgs e)
        {
            try
            {
                if (!previewRunning)             // Let it end the function only if in record mode.
                {
                    if (recording)
                    {
                        StopRecording();
                    }
                }
                else
                {
                    MessageBox.Show("The preview is already running.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Uses the first mode matching both size and pixel format, and lists rates from MinFps
        /// upward in steps of 5 while they do not pass MaxFps. A mode of 5 to 30 gives 5, 10, 15,
        /// 20, 25, 30; one of 7 to 30 gives 7, 12, 17, 22, 27, so 30 is not offered. With no
        /// matching mode, the list stays empty and the text is unchanged.
        /// </summary>
        private void PopulateFpsRanges(List<CameraMode> modes, 
            int width, int height, 
            string pixelFormat, 
            System.Windows.Forms.ComboBox comboBoxFps)
        {
            comboBoxFps.Items.Clear();

            CameraMode mode = modes.FirstOrDefault(m =>
                m.Width == width &&
                m.Height == height &&
                m.PixelFormat == pixelFormat);
            if (mode == null)
                return;

            for (int f = mode.MinFps; f <= mode.MaxFps; f += 5)
            {
                comboBoxFps.Items.Add(f);
            }

            // Items are integers, so the first one is converted to text. A restored rate is kept
            // even if it is not in the new list.
            if ((comboBoxFps.Items.Count > 0) && (String.IsNullOrWhiteSpace(comboBoxFps.Text.Trim())))
            {
                comboBoxFps.SelectedIndex = 0;
                comboBoxFps.Text = comboBoxFps.Items[0].ToString();
            }
        }

        /// <summary>
        /// Lists each pixel format the camera reports for the chosen size once, in alphabetical
        /// order. Selecting the first item raises comboBoxPixelFormat_SelectedIndexChanged, which
        /// refills the frame-rate list. A resolution change therefore reaches the frame rates only
        /// when the format field was blank.
        /// </summary>
        private void PopulatePixelFormats(List<CameraMode> modes, 
            int selectedWidth, 
            int selectedHeight, 
            System.Windows.Forms.ComboBox comboBoxPixelFormat)
        {

            comboBoxPixelFormat.Items.Clear();

            var pixelFormats = modes
                .Where(m => m.Width == selectedWidth && m.Height == selectedHeight)
                .Select(m => m.PixelFormat)
                .Distinct()
                .OrderBy(f => f);

            foreach (string pf in pixelFormats)
            {
                comboBoxPixelFormat.Items.Add(pf);
            }

            if ((comboBoxPixelFormat.Items.Count > 0) && (String.IsNullOrWhiteSpace(comboBoxPixelFormat.Text.Trim())))
            {
                comboBoxPixelFormat.SelectedIndex = 0;
                comboBoxPixelFormat.Text = comboBoxPixelFormat.Items[0].ToString();
            }
        }

        /// <summary>
        /// Runs ffmpeg's device option listing for the camera. It collects every width-by-height
        /// pair of 3 to 5 digits per side from the listing on standard error. The HashSet removes
        /// repeats, so the order of the returned list is not defined.
        /// </summary>
        public static List<(int Width, int Height)> GetCameraResolutions(string cameraName)
        {
            HashSet<(int, int)> uniqueResolutions = new HashSet<(int, int)>();

            ProcessStartInfo ffmpegInfo = new ProcessStartInfo
            {
                FileName = "ffmpeg.exe",
                Arguments = $"-f dshow -list_options true -i video=\"{SanitizeArgument(cameraName)}\"",
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (Process process = Process.Start(ffmpegInfo))
            {
                // Standard error is read to the end before WaitForExit, so ffmpeg cannot block on
                // a full pipe while this thread waits for it to exit.
                string output = process.StandardError.ReadToEnd();
                process.WaitForExit();

                // Extract resolution-like patterns: e.g. 1920x1080
                Regex resRegex = new Regex(@"(\d{3,5})x(\d{3,5})");

                foreach (Match match in resRegex.Matches(output))
                {
                    int w = int.Parse(match.Groups[1].Value);
                    int h = int.Parse(match.Groups[2].Value);
                    uniqueResolutions.Add((w, h));
                }
            }

            return new List<(int Width, int Height)>(uniqueResolutions);
        }
        /// <summary>
        /// Runs ffmpeg to list the camera's modes and parses one CameraMode per listing line. It
        /// runs on the calling thread, which is the UI thread from the combo handlers, and blocks
        /// until ffmpeg exits. The same size and format can appear on several lines, so callers
        /// deduplicate.
        /// </summary>
        public static List<CameraMode> GetCameraModes(string cameraName)
        {

            List<CameraMode> modes = new List<CameraMode>();

            ProcessStartInfo ffmpegInfo = new ProcessStartInfo
            {
                FileName = "ffmpeg.exe",
                Arguments = $"-f dshow -list_options true -i video=\"{SanitizeArgument(cameraName)}\"",
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using (Process process = Process.Start(ffmpegInfo))
            {
                string output = process.StandardError.ReadToEnd();
                process.WaitForExit();

                // Regex extracts supported modes
                Regex regex = new Regex(
      @"pixel_format=(\w+).*?min s=(\d+)x(\d+)\s+fps=(\d+).*?max s=(\d+)x(\d+)\s+fps=(\d+)",
      RegexOptions.Multiline);

                foreach (Match m in regex.Matches(output))
                {
                    // The size comes from the min s= groups, and groups 5 and 6, the max size, are
                    // not used.
                    modes.Add(new CameraMode
                    {
                        PixelFormat = m.Groups[1].Value,
                        Width = int.Parse(m.Groups[2].Value),
                        Height = int.Parse(m.Groups[3].Value),
                        MinFps = int.Parse(m.Groups[4].Value),
                        MaxFps = int.Parse(m.Groups[7].Value)
                    });
                }
            }

            return modes;
        }

        /// <summary>
        /// Relists the modes by running ffmpeg again, then refills the pixel formats for the size
        /// chosen in the combo.
        /// </summary>
        private void comboBoxWebcamResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] parts = comboBoxWebcamResolution.Text.Split('x');
            int selectedWidth = int.Parse(parts[0]);
            int selectedHeight = int.Parse(parts[1]);

            List<CameraMode> modes = GetCameraModes(comboBoxWebcamChoice.Text);

            PopulatePixelFormats(modes, selectedWidth, selectedHeight, comboBoxPixelFormat);
        }

        /// <summary>
        /// Refills the frame rates for the current size and pixel format, again from a fresh ffmpeg
        /// mode listing.
        /// </summary>
        private void comboBoxPixelFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            string[] parts = comboBoxWebcamResolution.Text.Split('x');
            int selectedWidth = int.Parse(parts[0]);
            int selectedHeight = int.Parse(parts[1]);

            List<CameraMode> modes = GetCameraModes(comboBoxWebcamChoice.Text);

            PopulateFpsRanges(modes, selectedWidth, selectedHeight, comboBoxPixelFormat.Text.Trim(), comboBoxFPS);
        }

        /// <summary>
        /// Rebuilds the resolution list for the newly chosen camera. The first resolution is set
        /// only when the resolution text is blank, in the same way as in MyWebcam_Load.
        /// </summary>
        private void comboBoxWebcamChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBoxWebcamResolution.Items.Clear();

            // With a blank camera name, no ffmpeg is run and the resolution list stays empty.
            if (!String.IsNullOrWhiteSpace(comboBoxWebcamChoice.Text.Trim()))
            {
                List<CameraMode> modes = GetCameraModes(comboBoxWebcamChoice.Text.Trim());

                var resolutions = modes
                                  .Select(m => $"{m.Width}x{m.Height}")
                                  .Distinct();
                foreach (string resolution in resolutions)
                {
                    comboBoxWebcamResolution.Items.Add(resolution);
                    if (String.IsNullOrWhiteSpace(comboBoxWebcamResolution.Text.Trim()))
                    {
                        comboBoxWebcamResolution.Text = comboBoxWebcamResolution.Items[0].ToString();
                    }
                }
            }
        }
    }
}
