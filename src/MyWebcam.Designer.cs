namespace MyWebcam
{
    partial class MyWebcam
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxWebcam = new System.Windows.Forms.PictureBox();
            this.buttonStartVideo = new System.Windows.Forms.Button();
            this.buttonStopVideo = new System.Windows.Forms.Button();
            this.panelWebcam = new System.Windows.Forms.Panel();
            this.labelCanvasWidth = new System.Windows.Forms.Label();
            this.textBoxCanvasWidth = new System.Windows.Forms.TextBox();
            this.labelCanvasHeight = new System.Windows.Forms.Label();
            this.textBoxCanvasHeight = new System.Windows.Forms.TextBox();
            this.buttonResizeCanvas = new System.Windows.Forms.Button();
            this.panelSetup = new System.Windows.Forms.Panel();
            this.labelArchiveDirectory = new System.Windows.Forms.Label();
            this.textBoxArchiveDirectory = new System.Windows.Forms.TextBox();
            this.buttonSelectArchiveDirectory = new System.Windows.Forms.Button();
            this.textBoxFilenameToSave = new System.Windows.Forms.TextBox();
            this.labelFileToSave = new System.Windows.Forms.Label();
            this.panelVideoControlPanel = new System.Windows.Forms.Panel();
            this.buttonStopRecord = new System.Windows.Forms.Button();
            this.buttonRecordVideo = new System.Windows.Forms.Button();
            this.tabControlWebcam = new System.Windows.Forms.TabControl();
            this.tabPageSetup = new System.Windows.Forms.TabPage();
            this.panelMicrophone = new System.Windows.Forms.Panel();
            this.labelMicrophoneChoice = new System.Windows.Forms.Label();
            this.comboBoxMicrophoneChoice = new System.Windows.Forms.ComboBox();
            this.panelCamera = new System.Windows.Forms.Panel();
            this.comboBoxPixelFormat = new System.Windows.Forms.ComboBox();
            this.labelPixelFormat = new System.Windows.Forms.Label();
            this.comboBoxFPS = new System.Windows.Forms.ComboBox();
            this.labelFPS = new System.Windows.Forms.Label();
            this.comboBoxWebcamResolution = new System.Windows.Forms.ComboBox();
            this.labelWebcamResolution = new System.Windows.Forms.Label();
            this.comboBoxWebcamChoice = new System.Windows.Forms.ComboBox();
            this.labelWebcamChoice = new System.Windows.Forms.Label();
            this.tabPageWebcam = new System.Windows.Forms.TabPage();
            this.checkBoxLogging = new System.Windows.Forms.CheckBox();
            this.textBoxLogTextFile = new System.Windows.Forms.TextBox();
            this.labelLogTextFile = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWebcam)).BeginInit();
            this.panelWebcam.SuspendLayout();
            this.panelSetup.SuspendLayout();
            this.panelVideoControlPanel.SuspendLayout();
            this.tabControlWebcam.SuspendLayout();
            this.tabPageSetup.SuspendLayout();
            this.panelMicrophone.SuspendLayout();
            this.panelCamera.SuspendLayout();
            this.tabPageWebcam.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxWebcam
            // 
            this.pictureBoxWebcam.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxWebcam.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxWebcam.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pictureBoxWebcam.Name = "pictureBoxWebcam";
            this.pictureBoxWebcam.Size = new System.Drawing.Size(961, 671);
            this.pictureBoxWebcam.TabIndex = 0;
            this.pictureBoxWebcam.TabStop = false;
            // 
            // buttonStartVideo
            // 
            this.buttonStartVideo.Location = new System.Drawing.Point(14, 17);
            this.buttonStartVideo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonStartVideo.Name = "buttonStartVideo";
            this.buttonStartVideo.Size = new System.Drawing.Size(88, 50);
            this.buttonStartVideo.TabIndex = 1;
            this.buttonStartVideo.Text = "Start Video";
            this.buttonStartVideo.UseVisualStyleBackColor = true;
            this.buttonStartVideo.Click += new System.EventHandler(this.buttonStartVideo_Click);
            // 
            // buttonStopVideo
            // 
            this.buttonStopVideo.Location = new System.Drawing.Point(124, 17);
            this.buttonStopVideo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buttonStopVideo.Name = "buttonStopVideo";
            this.buttonStopVideo.Size = new System.Drawing.Size(88, 50);
            this.buttonStopVideo.TabIndex = 2;
            this.buttonStopVideo.Text = "Stop Video";
            this.buttonStopVideo.UseVisualStyleBackColor = true;
            this.buttonStopVideo.Click += new System.EventHandler(this.buttonStopVideo_Click);
            // 
            // panelWebcam
            // 
            this.panelWebcam.AutoScroll = true;
            this.panelWebcam.BackColor = System.Drawing.SystemColors.Window;
            this.panelWebcam.Controls.Add(this.pictureBoxWebcam);
            this.panelWebcam.Location = new System.Drawing.Point(17, 6);
            this.panelWebcam.Name = "panelWebcam";
            this.panelWebcam.Size = new System.Drawing.Size(961, 671);
            this.panelWebcam.TabIndex = 3;
            // 
            // labelCanvasWidth
            // 
            this.labelCanvasWidth.AutoSize = true;
            this.labelCanvasWidth.Location = new System.Drawing.Point(4, 130);
            this.labelCanvasWidth.Name = "labelCanvasWidth";
            this.labelCanvasWidth.Size = new System.Drawing.Size(134, 13);
            this.labelCanvasWidth.TabIndex = 4;
            this.labelCanvasWidth.Text = "Canvas Width (pixels):";
            // 
            // textBoxCanvasWidth
            // 
            this.textBoxCanvasWidth.Location = new System.Drawing.Point(144, 123);
            this.textBoxCanvasWidth.Name = "textBoxCanvasWidth";
            this.textBoxCanvasWidth.Size = new System.Drawing.Size(72, 20);
            this.textBoxCanvasWidth.TabIndex = 5;
            // 
            // labelCanvasHeight
            // 
            this.labelCanvasHeight.AutoSize = true;
            this.labelCanvasHeight.Location = new System.Drawing.Point(4, 156);
            this.labelCanvasHeight.Name = "labelCanvasHeight";
            this.labelCanvasHeight.Size = new System.Drawing.Size(138, 13);
            this.labelCanvasHeight.TabIndex = 6;
            this.labelCanvasHeight.Text = "Canvas Height (pixels):";
            // 
            // textBoxCanvasHeight
            // 
            this.textBoxCanvasHeight.Location = new System.Drawing.Point(144, 153);
            this.textBoxCanvasHeight.Name = "textBoxCanvasHeight";
            this.textBoxCanvasHeight.Size = new System.Drawing.Size(74, 20);
            this.textBoxCanvasHeight.TabIndex = 7;
            // 
            // buttonResizeCanvas
            // 
            this.buttonResizeCanvas.Location = new System.Drawing.Point(3, 172);
            this.buttonResizeCanvas.Name = "buttonResizeCanvas";
            this.buttonResizeCanvas.Size = new System.Drawing.Size(75, 58);
            this.buttonResizeCanvas.TabIndex = 8;
            this.buttonResizeCanvas.Text = "Resize Canvas";
            this.buttonResizeCanvas.UseVisualStyleBackColor = true;
            this.buttonResizeCanvas.Click += new System.EventHandler(this.buttonResizeCanvas_Click);
            // 
            // panelSetup
            // 
            this.panelSetup.BackColor = System.Drawing.Color.GreenYellow;
            this.panelSetup.Controls.Add(this.textBoxLogTextFile);
            this.panelSetup.Controls.Add(this.labelLogTextFile);
            this.panelSetup.Controls.Add(this.checkBoxLogging);
            this.panelSetup.Controls.Add(this.textBoxFilenameToSave);
            this.panelSetup.Controls.Add(this.labelFileToSave);
            this.panelSetup.Controls.Add(this.buttonSelectArchiveDirectory);
            this.panelSetup.Controls.Add(this.textBoxArchiveDirectory);
            this.panelSetup.Controls.Add(this.labelArchiveDirectory);
            this.panelSetup.Location = new System.Drawing.Point(17, 15);
            this.panelSetup.Name = "panelSetup";
            this.panelSetup.Size = new System.Drawing.Size(619, 138);
            this.panelSetup.TabIndex = 9;
            // 
            // labelArchiveDirectory
            // 
            this.labelArchiveDirectory.AutoSize = true;
            this.labelArchiveDirectory.Location = new System.Drawing.Point(13, 15);
            this.labelArchiveDirectory.Name = "labelArchiveDirectory";
            this.labelArchiveDirectory.Size = new System.Drawing.Size(107, 13);
            this.labelArchiveDirectory.TabIndex = 0;
            this.labelArchiveDirectory.Text = "Archive directory:";
            // 
            // textBoxArchiveDirectory
            // 
            this.textBoxArchiveDirectory.Location = new System.Drawing.Point(138, 12);
            this.textBoxArchiveDirectory.Name = "textBoxArchiveDirectory";
            this.textBoxArchiveDirectory.Size = new System.Drawing.Size(378, 20);
            this.textBoxArchiveDirectory.TabIndex = 1;
            // 
            // buttonSelectArchiveDirectory
            // 
            this.buttonSelectArchiveDirectory.Location = new System.Drawing.Point(531, 9);
            this.buttonSelectArchiveDirectory.Name = "buttonSelectArchiveDirectory";
            this.buttonSelectArchiveDirectory.Size = new System.Drawing.Size(72, 23);
            this.buttonSelectArchiveDirectory.TabIndex = 2;
            this.buttonSelectArchiveDirectory.Text = "...";
            this.buttonSelectArchiveDirectory.UseVisualStyleBackColor = true;
            this.buttonSelectArchiveDirectory.Click += new System.EventHandler(this.buttonSelectArchiveDirectory_Click);
            // 
            // textBoxFilenameToSave
            // 
            this.textBoxFilenameToSave.Location = new System.Drawing.Point(138, 42);
            this.textBoxFilenameToSave.Name = "textBoxFilenameToSave";
            this.textBoxFilenameToSave.Size = new System.Drawing.Size(378, 20);
            this.textBoxFilenameToSave.TabIndex = 4;
            // 
            // labelFileToSave
            // 
            this.labelFileToSave.AutoSize = true;
            this.labelFileToSave.Location = new System.Drawing.Point(13, 49);
            this.labelFileToSave.Name = "labelFileToSave";
            this.labelFileToSave.Size = new System.Drawing.Size(113, 13);
            this.labelFileToSave.TabIndex = 3;
            this.labelFileToSave.Text = "Filename To Save:";
            // 
            // panelVideoControlPanel
            // 
            this.panelVideoControlPanel.BackColor = System.Drawing.Color.LawnGreen;
            this.panelVideoControlPanel.Controls.Add(this.buttonStopRecord);
            this.panelVideoControlPanel.Controls.Add(this.buttonRecordVideo);
            this.panelVideoControlPanel.Controls.Add(this.buttonStartVideo);
            this.panelVideoControlPanel.Controls.Add(this.buttonStopVideo);
            this.panelVideoControlPanel.Controls.Add(this.textBoxCanvasHeight);
            this.panelVideoControlPanel.Controls.Add(this.buttonResizeCanvas);
            this.panelVideoControlPanel.Controls.Add(this.textBoxCanvasWidth);
            this.panelVideoControlPanel.Controls.Add(this.labelCanvasHeight);
            this.panelVideoControlPanel.Controls.Add(this.labelCanvasWidth);
            this.panelVideoControlPanel.Location = new System.Drawing.Point(994, 22);
            this.panelVideoControlPanel.Name = "panelVideoControlPanel";
            this.panelVideoControlPanel.Size = new System.Drawing.Size(286, 233);
            this.panelVideoControlPanel.TabIndex = 10;
            // 
            // buttonStopRecord
            // 
            this.buttonStopRecord.Location = new System.Drawing.Point(124, 73);
            this.buttonStopRecord.Name = "buttonStopRecord";
            this.buttonStopRecord.Size = new System.Drawing.Size(88, 44);
            this.buttonStopRecord.TabIndex = 10;
            this.buttonStopRecord.Text = "Stop Record";
            this.buttonStopRecord.UseVisualStyleBackColor = true;
            this.buttonStopRecord.Click += new System.EventHandler(this.buttonStopRecord_Click);
            // 
            // buttonRecordVideo
            // 
            this.buttonRecordVideo.Location = new System.Drawing.Point(14, 73);
            this.buttonRecordVideo.Name = "buttonRecordVideo";
            this.buttonRecordVideo.Size = new System.Drawing.Size(88, 45);
            this.buttonRecordVideo.TabIndex = 9;
            this.buttonRecordVideo.Text = "Record";
            this.buttonRecordVideo.UseVisualStyleBackColor = true;
            this.buttonRecordVideo.Click += new System.EventHandler(this.buttonRecordVideo_Click);
            // 
            // tabControlWebcam
            // 
            this.tabControlWebcam.Controls.Add(this.tabPageSetup);
            this.tabControlWebcam.Controls.Add(this.tabPageWebcam);
            this.tabControlWebcam.Location = new System.Drawing.Point(12, 12);
            this.tabControlWebcam.Name = "tabControlWebcam";
            this.tabControlWebcam.SelectedIndex = 0;
            this.tabControlWebcam.Size = new System.Drawing.Size(1304, 841);
            this.tabControlWebcam.TabIndex = 11;
            // 
            // tabPageSetup
            // 
            this.tabPageSetup.Controls.Add(this.panelMicrophone);
            this.tabPageSetup.Controls.Add(this.panelCamera);
            this.tabPageSetup.Controls.Add(this.panelSetup);
            this.tabPageSetup.Location = new System.Drawing.Point(4, 22);
            this.tabPageSetup.Name = "tabPageSetup";
            this.tabPageSetup.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSetup.Size = new System.Drawing.Size(1296, 815);
            this.tabPageSetup.TabIndex = 0;
            this.tabPageSetup.Text = "Setup";
            this.tabPageSetup.UseVisualStyleBackColor = true;
            // 
            // panelMicrophone
            // 
            this.panelMicrophone.BackColor = System.Drawing.Color.Tomato;
            this.panelMicrophone.Controls.Add(this.labelMicrophoneChoice);
            this.panelMicrophone.Controls.Add(this.comboBoxMicrophoneChoice);
            this.panelMicrophone.Location = new System.Drawing.Point(17, 403);
            this.panelMicrophone.Name = "panelMicrophone";
            this.panelMicrophone.Size = new System.Drawing.Size(619, 195);
            this.panelMicrophone.TabIndex = 11;
            // 
            // labelMicrophoneChoice
            // 
            this.labelMicrophoneChoice.AutoSize = true;
            this.labelMicrophoneChoice.Location = new System.Drawing.Point(7, 20);
            this.labelMicrophoneChoice.Name = "labelMicrophoneChoice";
            this.labelMicrophoneChoice.Size = new System.Drawing.Size(119, 13);
            this.labelMicrophoneChoice.TabIndex = 2;
            this.labelMicrophoneChoice.Text = "Microphone choice:";
            // 
            // comboBoxMicrophoneChoice
            // 
            this.comboBoxMicrophoneChoice.FormattingEnabled = true;
            this.comboBoxMicrophoneChoice.Location = new System.Drawing.Point(149, 12);
            this.comboBoxMicrophoneChoice.Name = "comboBoxMicrophoneChoice";
            this.comboBoxMicrophoneChoice.Size = new System.Drawing.Size(219, 21);
            this.comboBoxMicrophoneChoice.TabIndex = 3;
            // 
            // panelCamera
            // 
            this.panelCamera.BackColor = System.Drawing.Color.BurlyWood;
            this.panelCamera.Controls.Add(this.comboBoxPixelFormat);
            this.panelCamera.Controls.Add(this.labelPixelFormat);
            this.panelCamera.Controls.Add(this.comboBoxFPS);
            this.panelCamera.Controls.Add(this.labelFPS);
            this.panelCamera.Controls.Add(this.comboBoxWebcamResolution);
            this.panelCamera.Controls.Add(this.labelWebcamResolution);
            this.panelCamera.Controls.Add(this.comboBoxWebcamChoice);
            this.panelCamera.Controls.Add(this.labelWebcamChoice);
            this.panelCamera.Location = new System.Drawing.Point(17, 173);
            this.panelCamera.Name = "panelCamera";
            this.panelCamera.Size = new System.Drawing.Size(619, 204);
            this.panelCamera.TabIndex = 10;
            // 
            // comboBoxPixelFormat
            // 
            this.comboBoxPixelFormat.FormattingEnabled = true;
            this.comboBoxPixelFormat.Location = new System.Drawing.Point(161, 83);
            this.comboBoxPixelFormat.Name = "comboBoxPixelFormat";
            this.comboBoxPixelFormat.Size = new System.Drawing.Size(121, 21);
            this.comboBoxPixelFormat.TabIndex = 9;
            this.comboBoxPixelFormat.SelectedIndexChanged += new System.EventHandler(this.comboBoxPixelFormat_SelectedIndexChanged);
            // 
            // labelPixelFormat
            // 
            this.labelPixelFormat.AutoSize = true;
            this.labelPixelFormat.Location = new System.Drawing.Point(13, 91);
            this.labelPixelFormat.Name = "labelPixelFormat";
            this.labelPixelFormat.Size = new System.Drawing.Size(77, 13);
            this.labelPixelFormat.TabIndex = 8;
            this.labelPixelFormat.Text = "Pixel format:";
            // 
            // comboBoxFPS
            // 
            this.comboBoxFPS.FormattingEnabled = true;
            this.comboBoxFPS.Location = new System.Drawing.Point(161, 117);
            this.comboBoxFPS.Name = "comboBoxFPS";
            this.comboBoxFPS.Size = new System.Drawing.Size(91, 21);
            this.comboBoxFPS.TabIndex = 7;
            // 
            // labelFPS
            // 
            this.labelFPS.AutoSize = true;
            this.labelFPS.Location = new System.Drawing.Point(14, 120);
            this.labelFPS.Name = "labelFPS";
            this.labelFPS.Size = new System.Drawing.Size(118, 13);
            this.labelFPS.TabIndex = 6;
            this.labelFPS.Text = "Frames per second:";
            // 
            // comboBoxWebcamResolution
            // 
            this.comboBoxWebcamResolution.FormattingEnabled = true;
            this.comboBoxWebcamResolution.Location = new System.Drawing.Point(161, 51);
            this.comboBoxWebcamResolution.Name = "comboBoxWebcamResolution";
            this.comboBoxWebcamResolution.Size = new System.Drawing.Size(219, 21);
            this.comboBoxWebcamResolution.TabIndex = 5;
            this.comboBoxWebcamResolution.SelectedIndexChanged += new System.EventHandler(this.comboBoxWebcamResolution_SelectedIndexChanged);
            // 
            // labelWebcamResolution
            // 
            this.labelWebcamResolution.AutoSize = true;
            this.labelWebcamResolution.Location = new System.Drawing.Point(13, 59);
            this.labelWebcamResolution.Name = "labelWebcamResolution";
            this.labelWebcamResolution.Size = new System.Drawing.Size(119, 13);
            this.labelWebcamResolution.TabIndex = 4;
            this.labelWebcamResolution.Text = "Webcam resolution:";
            // 
            // comboBoxWebcamChoice
            // 
            this.comboBoxWebcamChoice.FormattingEnabled = true;
            this.comboBoxWebcamChoice.Location = new System.Drawing.Point(161, 20);
            this.comboBoxWebcamChoice.Name = "comboBoxWebcamChoice";
            this.comboBoxWebcamChoice.Size = new System.Drawing.Size(219, 21);
            this.comboBoxWebcamChoice.TabIndex = 1;
            this.comboBoxWebcamChoice.SelectedIndexChanged += new System.EventHandler(this.comboBoxWebcamChoice_SelectedIndexChanged);
            // 
            // labelWebcamChoice
            // 
            this.labelWebcamChoice.AutoSize = true;
            this.labelWebcamChoice.Location = new System.Drawing.Point(13, 23);
            this.labelWebcamChoice.Name = "labelWebcamChoice";
            this.labelWebcamChoice.Size = new System.Drawing.Size(102, 13);
            this.labelWebcamChoice.TabIndex = 0;
            this.labelWebcamChoice.Text = "Webcam choice:";
            // 
            // tabPageWebcam
            // 
            this.tabPageWebcam.Controls.Add(this.panelWebcam);
            this.tabPageWebcam.Controls.Add(this.panelVideoControlPanel);
            this.tabPageWebcam.Location = new System.Drawing.Point(4, 22);
            this.tabPageWebcam.Name = "tabPageWebcam";
            this.tabPageWebcam.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageWebcam.Size = new System.Drawing.Size(1296, 815);
            this.tabPageWebcam.TabIndex = 1;
            this.tabPageWebcam.Text = "Webcam";
            this.tabPageWebcam.UseVisualStyleBackColor = true;
            // 
            // checkBoxLogging
            // 
            this.checkBoxLogging.AutoSize = true;
            this.checkBoxLogging.Location = new System.Drawing.Point(423, 87);
            this.checkBoxLogging.Name = "checkBoxLogging";
            this.checkBoxLogging.Size = new System.Drawing.Size(120, 17);
            this.checkBoxLogging.TabIndex = 5;
            this.checkBoxLogging.Text = "Logging enabled";
            this.checkBoxLogging.UseVisualStyleBackColor = true;
            // 
            // textBoxLogTextFile
            // 
            this.textBoxLogTextFile.Location = new System.Drawing.Point(138, 88);
            this.textBoxLogTextFile.Name = "textBoxLogTextFile";
            this.textBoxLogTextFile.Size = new System.Drawing.Size(242, 20);
            this.textBoxLogTextFile.TabIndex = 7;
            // 
            // labelLogTextFile
            // 
            this.labelLogTextFile.AutoSize = true;
            this.labelLogTextFile.Location = new System.Drawing.Point(14, 91);
            this.labelLogTextFile.Name = "labelLogTextFile";
            this.labelLogTextFile.Size = new System.Drawing.Size(75, 13);
            this.labelLogTextFile.TabIndex = 6;
            this.labelLogTextFile.Text = "Log .txt file:";
            // 
            // MyWebcam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1328, 865);
            this.Controls.Add(this.tabControlWebcam);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "MyWebcam";
            this.Text = "MyWebcam";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MyWebcam_FormClosing);
            this.Load += new System.EventHandler(this.MyWebcam_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWebcam)).EndInit();
            this.panelWebcam.ResumeLayout(false);
            this.panelSetup.ResumeLayout(false);
            this.panelSetup.PerformLayout();
            this.panelVideoControlPanel.ResumeLayout(false);
            this.panelVideoControlPanel.PerformLayout();
            this.tabControlWebcam.ResumeLayout(false);
            this.tabPageSetup.ResumeLayout(false);
            this.panelMicrophone.ResumeLayout(false);
            this.panelMicrophone.PerformLayout();
            this.panelCamera.ResumeLayout(false);
            this.panelCamera.PerformLayout();
            this.tabPageWebcam.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxWebcam;
        private System.Windows.Forms.Button buttonStartVideo;
        private System.Windows.Forms.Button buttonStopVideo;
        private System.Windows.Forms.Panel panelWebcam;
        private System.Windows.Forms.Label labelCanvasWidth;
        private System.Windows.Forms.TextBox textBoxCanvasWidth;
        private System.Windows.Forms.Label labelCanvasHeight;
        private System.Windows.Forms.TextBox textBoxCanvasHeight;
        private System.Windows.Forms.Button buttonResizeCanvas;
        private System.Windows.Forms.Panel panelSetup;
        private System.Windows.Forms.TextBox textBoxFilenameToSave;
        private System.Windows.Forms.Label labelFileToSave;
        private System.Windows.Forms.Button buttonSelectArchiveDirectory;
        private System.Windows.Forms.TextBox textBoxArchiveDirectory;
        private System.Windows.Forms.Label labelArchiveDirectory;
        private System.Windows.Forms.Panel panelVideoControlPanel;
        private System.Windows.Forms.Button buttonRecordVideo;
        private System.Windows.Forms.Button buttonStopRecord;
        private System.Windows.Forms.TabControl tabControlWebcam;
        private System.Windows.Forms.TabPage tabPageSetup;
        private System.Windows.Forms.TabPage tabPageWebcam;
        private System.Windows.Forms.Panel panelCamera;
        private System.Windows.Forms.Label labelWebcamChoice;
        private System.Windows.Forms.Label labelMicrophoneChoice;
        private System.Windows.Forms.ComboBox comboBoxWebcamChoice;
        private System.Windows.Forms.ComboBox comboBoxMicrophoneChoice;
        private System.Windows.Forms.ComboBox comboBoxWebcamResolution;
        private System.Windows.Forms.Label labelWebcamResolution;
        private System.Windows.Forms.Label labelFPS;
        private System.Windows.Forms.ComboBox comboBoxFPS;
        private System.Windows.Forms.Panel panelMicrophone;
        private System.Windows.Forms.ComboBox comboBoxPixelFormat;
        private System.Windows.Forms.Label labelPixelFormat;
        private System.Windows.Forms.CheckBox checkBoxLogging;
        private System.Windows.Forms.TextBox textBoxLogTextFile;
        private System.Windows.Forms.Label labelLogTextFile;
    }
}
