namespace zaltaNia.DvrmsToolbox.DTBVideoEditor
{
    partial class Form1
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
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_play != null)
                {
                    m_play.Dispose();
                }

                try
                {
                    if (filterLoader != null)
                    {
                        filterLoader.Dispose();
                    }

                }
                catch
                {
                }

                m_play = null;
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
            this.components = new System.ComponentModel.Container();
            this.btnPlus60 = new System.Windows.Forms.Button();
            this.btnPlus30 = new System.Windows.Forms.Button();
            this.btnPlus10 = new System.Windows.Forms.Button();
            this.btnBack10 = new System.Windows.Forms.Button();
            this.btnBack60 = new System.Windows.Forms.Button();
            this.btnBack30 = new System.Windows.Forms.Button();
            this.dgvCommSpans = new System.Windows.Forms.DataGridView();
            this.Start = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.startGo = new System.Windows.Forms.DataGridViewButtonColumn();
            this.End = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endGo = new System.Windows.Forms.DataGridViewButtonColumn();
            this.bsCommercials = new System.Windows.Forms.BindingSource(this.components);
            this.btnOpen = new System.Windows.Forms.Button();
            this.lblDuration = new System.Windows.Forms.Label();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnSaveSpan = new System.Windows.Forms.Button();
            this.pictBoxVideo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFileName = new System.Windows.Forms.TextBox();
            this.plViewer = new System.Windows.Forms.Panel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.btnOutFile = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtOutFile = new System.Windows.Forms.TextBox();
            this.cbContainer = new System.Windows.Forms.ComboBox();
            this.tcSettings = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnCreateProfile = new System.Windows.Forms.Button();
            this.chkEmbedMetadata = new System.Windows.Forms.CheckBox();
            this.btnMediaInfo = new System.Windows.Forms.Button();
            this.chkSRT = new System.Windows.Forms.CheckBox();
            this.btnConvert = new System.Windows.Forms.Button();
            this.chkMultFiles = new System.Windows.Forms.CheckBox();
            this.chkUseEDL = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbAudioFormat = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbVideoFormat = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtTargetHeight = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.txtTargetWidth = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.txtCropBottom = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtCropTop = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtCropRight = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtCropLeft = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.chkResize = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tcAudio = new System.Windows.Forms.TabControl();
            this.tabPage16 = new System.Windows.Forms.TabPage();
            this.tcAudioFiles = new System.Windows.Forms.TabControl();
            this.tabPage19 = new System.Windows.Forms.TabPage();
            this.cbWtvCodec = new System.Windows.Forms.ComboBox();
            this.cbWtvLanguage = new System.Windows.Forms.ComboBox();
            this.label53 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.chkForceStereo = new System.Windows.Forms.CheckBox();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.cbAacBitrate = new System.Windows.Forms.ComboBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.cbAACOutput = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cbAACObjectType = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cbAACVersion = new System.Windows.Forms.ComboBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.cbAc3Bitrate = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.cbMp3Bitrate = new System.Windows.Forms.ComboBox();
            this.label49 = new System.Windows.Forms.Label();
            this.cbMp3VBRMax = new System.Windows.Forms.ComboBox();
            this.cbMp3VBRMin = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.cbMP3Mode = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.cbMP3Quality = new System.Windows.Forms.ComboBox();
            this.chkJointStereo = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tvVideo = new System.Windows.Forms.TabControl();
            this.tabPage18 = new System.Windows.Forms.TabPage();
            this.txtFramerate = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.label54 = new System.Windows.Forms.Label();
            this.cbX264Profile = new System.Windows.Forms.ComboBox();
            this.tcX264 = new System.Windows.Forms.TabControl();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.chkBFrameRef = new System.Windows.Forms.CheckBox();
            this.cbX264AdaptiveBFrames = new System.Windows.Forms.ComboBox();
            this.chkMixedRef = new System.Windows.Forms.CheckBox();
            this.chkWeightedPrediction = new System.Windows.Forms.CheckBox();
            this.label37 = new System.Windows.Forms.Label();
            this.cbX264BFrames = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.txtQPMin = new System.Windows.Forms.TextBox();
            this.txtTolerance = new System.Windows.Forms.TextBox();
            this.txtQPConstant = new System.Windows.Forms.TextBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.txtQPMax = new System.Windows.Forms.TextBox();
            this.cbX264RateControl = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.cbX264IntraPartitions = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.cbX264InterPartitions = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cbX264Subpixel = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.chkInterlacedCoding = new System.Windows.Forms.CheckBox();
            this.txtX264MaxKF = new System.Windows.Forms.TextBox();
            this.txtX264MinKF = new System.Windows.Forms.TextBox();
            this.chkCABAC = new System.Windows.Forms.CheckBox();
            this.chkDeblockingFilter = new System.Windows.Forms.CheckBox();
            this.chkAUDelmiters = new System.Windows.Forms.CheckBox();
            this.chkAnnexB = new System.Windows.Forms.CheckBox();
            this.chkParallelEncoding = new System.Windows.Forms.CheckBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.cbX264RefFrames = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbX264Deblocking = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.cbX264Level = new System.Windows.Forms.ComboBox();
            this.txtVideoBitrate = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tabPage17 = new System.Windows.Forms.TabPage();
            this.btnSelectPrx = new System.Windows.Forms.Button();
            this.label50 = new System.Windows.Forms.Label();
            this.txtPrxPath = new System.Windows.Forms.TextBox();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.label47 = new System.Windows.Forms.Label();
            this.txtBlockedFilters = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.txtH264Filter = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.txtMPEGFilter = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.txtVC1Filter = new System.Windows.Forms.TextBox();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.txtDTSFilter = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.txtAC3Filter = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.txtFLACFilter = new System.Windows.Forms.TextBox();
            this.tabPage15 = new System.Windows.Forms.TabPage();
            this.txtMPEGPSFilter = new System.Windows.Forms.TextBox();
            this.txtMPEGTSFilter = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.txtMKVFilter = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSetStart = new System.Windows.Forms.Button();
            this.btnSetEnd = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnGotoEnd = new System.Windows.Forms.Button();
            this.btnNewEndGo = new System.Windows.Forms.Button();
            this.btnNewStartGo = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.txtNewStart = new System.Windows.Forms.TextBox();
            this.txtNewEnd = new System.Windows.Forms.TextBox();
            this.btnPlusFive = new System.Windows.Forms.Button();
            this.btnPlusOne = new System.Windows.Forms.Button();
            this.btnPlusPointFive = new System.Windows.Forms.Button();
            this.btnMinusPointFive = new System.Windows.Forms.Button();
            this.btnMinusFive = new System.Windows.Forms.Button();
            this.btnMinusOne = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCommSpans)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCommercials)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxVideo)).BeginInit();
            this.tcSettings.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tcAudio.SuspendLayout();
            this.tabPage16.SuspendLayout();
            this.tcAudioFiles.SuspendLayout();
            this.tabPage19.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tvVideo.SuspendLayout();
            this.tabPage18.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.tcX264.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.tabPage11.SuspendLayout();
            this.tabPage12.SuspendLayout();
            this.tabPage17.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage13.SuspendLayout();
            this.tabPage14.SuspendLayout();
            this.tabPage15.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPlus60
            // 
            this.btnPlus60.Location = new System.Drawing.Point(867, 416);
            this.btnPlus60.Name = "btnPlus60";
            this.btnPlus60.Size = new System.Drawing.Size(33, 23);
            this.btnPlus60.TabIndex = 34;
            this.btnPlus60.Text = "+60";
            this.toolTip1.SetToolTip(this.btnPlus60, "Seek forwards 60 seconds");
            this.btnPlus60.UseVisualStyleBackColor = true;
            this.btnPlus60.Click += new System.EventHandler(this.btnPlus60_Click);
            // 
            // btnPlus30
            // 
            this.btnPlus30.Location = new System.Drawing.Point(825, 416);
            this.btnPlus30.Name = "btnPlus30";
            this.btnPlus30.Size = new System.Drawing.Size(33, 23);
            this.btnPlus30.TabIndex = 33;
            this.btnPlus30.Text = "+30";
            this.toolTip1.SetToolTip(this.btnPlus30, "Seek forwards 30 seconds");
            this.btnPlus30.UseVisualStyleBackColor = true;
            this.btnPlus30.Click += new System.EventHandler(this.btnPlus30_Click);
            // 
            // btnPlus10
            // 
            this.btnPlus10.Location = new System.Drawing.Point(783, 416);
            this.btnPlus10.Name = "btnPlus10";
            this.btnPlus10.Size = new System.Drawing.Size(33, 23);
            this.btnPlus10.TabIndex = 32;
            this.btnPlus10.Text = "+10";
            this.toolTip1.SetToolTip(this.btnPlus10, "Seek forwards 10 seconds");
            this.btnPlus10.UseVisualStyleBackColor = true;
            this.btnPlus10.Click += new System.EventHandler(this.btnPlus10_Click);
            // 
            // btnBack10
            // 
            this.btnBack10.Location = new System.Drawing.Point(741, 416);
            this.btnBack10.Name = "btnBack10";
            this.btnBack10.Size = new System.Drawing.Size(33, 23);
            this.btnBack10.TabIndex = 31;
            this.btnBack10.Text = "-10";
            this.toolTip1.SetToolTip(this.btnBack10, "Seek backwards 10 seconds");
            this.btnBack10.UseVisualStyleBackColor = true;
            this.btnBack10.Click += new System.EventHandler(this.btnBack10_Click);
            // 
            // btnBack60
            // 
            this.btnBack60.Location = new System.Drawing.Point(657, 416);
            this.btnBack60.Name = "btnBack60";
            this.btnBack60.Size = new System.Drawing.Size(33, 23);
            this.btnBack60.TabIndex = 29;
            this.btnBack60.Text = "-60";
            this.toolTip1.SetToolTip(this.btnBack60, "Seek backwards 60 seconds");
            this.btnBack60.UseVisualStyleBackColor = true;
            this.btnBack60.Click += new System.EventHandler(this.btnBack60_Click);
            // 
            // btnBack30
            // 
            this.btnBack30.Location = new System.Drawing.Point(699, 416);
            this.btnBack30.Name = "btnBack30";
            this.btnBack30.Size = new System.Drawing.Size(33, 23);
            this.btnBack30.TabIndex = 30;
            this.btnBack30.Text = "-30";
            this.toolTip1.SetToolTip(this.btnBack30, "Seek backwards 30 seconds");
            this.btnBack30.UseVisualStyleBackColor = true;
            this.btnBack30.Click += new System.EventHandler(this.btnBack30_Click);
            // 
            // dgvCommSpans
            // 
            this.dgvCommSpans.AllowUserToAddRows = false;
            this.dgvCommSpans.AutoGenerateColumns = false;
            this.dgvCommSpans.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCommSpans.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Start,
            this.startGo,
            this.End,
            this.endGo});
            this.dgvCommSpans.DataSource = this.bsCommercials;
            this.dgvCommSpans.Location = new System.Drawing.Point(657, 39);
            this.dgvCommSpans.Name = "dgvCommSpans";
            this.dgvCommSpans.Size = new System.Drawing.Size(243, 262);
            this.dgvCommSpans.TabIndex = 17;
            this.dgvCommSpans.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgvCommSpans_UserDeletingRow);
            this.dgvCommSpans.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvCommSpans_UserAddedRow);
            this.dgvCommSpans.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCommSpans_CellEndEdit);
            this.dgvCommSpans.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvCommSpans_CellContentClick);
            // 
            // Start
            // 
            this.Start.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Start.DataPropertyName = "Start";
            this.Start.HeaderText = "Start";
            this.Start.MinimumWidth = 70;
            this.Start.Name = "Start";
            this.Start.Width = 70;
            // 
            // startGo
            // 
            this.startGo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.startGo.HeaderText = "Go";
            this.startGo.MinimumWidth = 30;
            this.startGo.Name = "startGo";
            this.startGo.Text = "Go";
            this.startGo.UseColumnTextForButtonValue = true;
            this.startGo.Width = 30;
            // 
            // End
            // 
            this.End.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.End.DataPropertyName = "End";
            this.End.HeaderText = "End";
            this.End.MinimumWidth = 70;
            this.End.Name = "End";
            this.End.Width = 70;
            // 
            // endGo
            // 
            this.endGo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.endGo.HeaderText = "Go";
            this.endGo.MinimumWidth = 30;
            this.endGo.Name = "endGo";
            this.endGo.Text = "Go";
            this.endGo.UseColumnTextForButtonValue = true;
            this.endGo.Width = 30;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(507, 10);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(23, 23);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "...";
            this.toolTip1.SetToolTip(this.btnOpen, "Select a file");
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lblDuration
            // 
            this.lblDuration.AutoSize = true;
            this.lblDuration.Location = new System.Drawing.Point(654, 15);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(72, 13);
            this.lblDuration.TabIndex = 39;
            this.lblDuration.Text = "0.000 / 0.000";
            // 
            // btnPause
            // 
            this.btnPause.Location = new System.Drawing.Point(595, 10);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(53, 23);
            this.btnPause.TabIndex = 11;
            this.btnPause.Text = "Pause";
            this.toolTip1.SetToolTip(this.btnPause, "Pause playback");
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.Location = new System.Drawing.Point(536, 10);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(53, 23);
            this.btnPlay.TabIndex = 10;
            this.btnPlay.Text = "Play";
            this.toolTip1.SetToolTip(this.btnPlay, "Start playback");
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // btnSaveSpan
            // 
            this.btnSaveSpan.Location = new System.Drawing.Point(801, 12);
            this.btnSaveSpan.Name = "btnSaveSpan";
            this.btnSaveSpan.Size = new System.Drawing.Size(99, 23);
            this.btnSaveSpan.TabIndex = 15;
            this.btnSaveSpan.Text = "Save Edits";
            this.toolTip1.SetToolTip(this.btnSaveSpan, "Write EDL or Commercial XML to disk");
            this.btnSaveSpan.UseVisualStyleBackColor = true;
            this.btnSaveSpan.Click += new System.EventHandler(this.btnSaveSpan_Click);
            // 
            // pictBoxVideo
            // 
            this.pictBoxVideo.Location = new System.Drawing.Point(5, 411);
            this.pictBoxVideo.Name = "pictBoxVideo";
            this.pictBoxVideo.Size = new System.Drawing.Size(643, 28);
            this.pictBoxVideo.TabIndex = 35;
            this.pictBoxVideo.TabStop = false;
            this.toolTip1.SetToolTip(this.pictBoxVideo, "Click to change position.");
            this.pictBoxVideo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictBoxVideo_MouseClick);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(2, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 16);
            this.label1.TabIndex = 33;
            this.label1.Text = "Input File:";
            // 
            // tbFileName
            // 
            this.tbFileName.Location = new System.Drawing.Point(66, 12);
            this.tbFileName.Name = "tbFileName";
            this.tbFileName.Size = new System.Drawing.Size(435, 20);
            this.tbFileName.TabIndex = 0;
            this.toolTip1.SetToolTip(this.tbFileName, "Double click to select a file.");
            this.tbFileName.DoubleClick += new System.EventHandler(this.tbFileName_DoubleClick);
            // 
            // plViewer
            // 
            this.plViewer.BackColor = System.Drawing.Color.Black;
            this.plViewer.Location = new System.Drawing.Point(5, 39);
            this.plViewer.Name = "plViewer";
            this.plViewer.Size = new System.Drawing.Size(643, 366);
            this.plViewer.TabIndex = 32;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Video Files|*.ts; *.avi; *.qt; *.mov; *.mpg; *.mpeg; *.m1v; *.mkv; *.wmv; *.dvr-ms" +
                "; *.wtv;*.ifo;*.m2ts|All Files (*.*)|*.*";
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnOutFile
            // 
            this.btnOutFile.Location = new System.Drawing.Point(753, 10);
            this.btnOutFile.Name = "btnOutFile";
            this.btnOutFile.Size = new System.Drawing.Size(23, 23);
            this.btnOutFile.TabIndex = 59;
            this.btnOutFile.Text = "...";
            this.toolTip1.SetToolTip(this.btnOutFile, "Click to set output file name");
            this.btnOutFile.UseVisualStyleBackColor = true;
            this.btnOutFile.Click += new System.EventHandler(this.btnOutFile_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(248, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 16);
            this.label2.TabIndex = 48;
            this.label2.Text = "Out File:";
            // 
            // txtOutFile
            // 
            this.txtOutFile.Location = new System.Drawing.Point(312, 12);
            this.txtOutFile.Name = "txtOutFile";
            this.txtOutFile.Size = new System.Drawing.Size(435, 20);
            this.txtOutFile.TabIndex = 57;
            this.toolTip1.SetToolTip(this.txtOutFile, "Double click to set output file name");
            this.txtOutFile.DoubleClick += new System.EventHandler(this.txtOutFile_DoubleClick);
            // 
            // cbContainer
            // 
            this.cbContainer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbContainer.FormattingEnabled = true;
            this.cbContainer.Location = new System.Drawing.Point(101, 12);
            this.cbContainer.Name = "cbContainer";
            this.cbContainer.Size = new System.Drawing.Size(142, 21);
            this.cbContainer.TabIndex = 50;
            this.toolTip1.SetToolTip(this.cbContainer, "Select a file container for media streams");
            this.cbContainer.SelectedIndexChanged += new System.EventHandler(this.cbContainer_SelectedIndexChanged);
            // 
            // tcSettings
            // 
            this.tcSettings.Controls.Add(this.tabPage1);
            this.tcSettings.Controls.Add(this.tabPage2);
            this.tcSettings.Controls.Add(this.tabPage3);
            this.tcSettings.Controls.Add(this.tabPage4);
            this.tcSettings.Controls.Add(this.tabPage5);
            this.tcSettings.Location = new System.Drawing.Point(6, 445);
            this.tcSettings.Name = "tcSettings";
            this.tcSettings.SelectedIndex = 0;
            this.tcSettings.Size = new System.Drawing.Size(895, 220);
            this.tcSettings.TabIndex = 49;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnCreateProfile);
            this.tabPage1.Controls.Add(this.chkEmbedMetadata);
            this.tabPage1.Controls.Add(this.btnMediaInfo);
            this.tabPage1.Controls.Add(this.chkSRT);
            this.tabPage1.Controls.Add(this.btnConvert);
            this.tabPage1.Controls.Add(this.chkMultFiles);
            this.tabPage1.Controls.Add(this.chkUseEDL);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.btnOutFile);
            this.tabPage1.Controls.Add(this.cbAudioFormat);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.txtOutFile);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.cbVideoFormat);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.cbContainer);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(887, 194);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Basic";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnCreateProfile
            // 
            this.btnCreateProfile.Location = new System.Drawing.Point(782, 66);
            this.btnCreateProfile.Name = "btnCreateProfile";
            this.btnCreateProfile.Size = new System.Drawing.Size(99, 23);
            this.btnCreateProfile.TabIndex = 202;
            this.btnCreateProfile.Text = "Create Profile";
            this.btnCreateProfile.UseVisualStyleBackColor = true;
            this.btnCreateProfile.Click += new System.EventHandler(this.btnCreateProfile_Click);
            // 
            // chkEmbedMetadata
            // 
            this.chkEmbedMetadata.AutoSize = true;
            this.chkEmbedMetadata.Enabled = false;
            this.chkEmbedMetadata.Location = new System.Drawing.Point(619, 41);
            this.chkEmbedMetadata.Name = "chkEmbedMetadata";
            this.chkEmbedMetadata.Size = new System.Drawing.Size(107, 17);
            this.chkEmbedMetadata.TabIndex = 66;
            this.chkEmbedMetadata.Text = "Embed Metadata";
            this.toolTip1.SetToolTip(this.chkEmbedMetadata, "Embed metadata in target file");
            this.chkEmbedMetadata.UseVisualStyleBackColor = true;
            // 
            // btnMediaInfo
            // 
            this.btnMediaInfo.Location = new System.Drawing.Point(782, 39);
            this.btnMediaInfo.Name = "btnMediaInfo";
            this.btnMediaInfo.Size = new System.Drawing.Size(99, 23);
            this.btnMediaInfo.TabIndex = 201;
            this.btnMediaInfo.Text = "Get Media Info";
            this.btnMediaInfo.UseVisualStyleBackColor = true;
            this.btnMediaInfo.Click += new System.EventHandler(this.btnMediaInfo_Click);
            // 
            // chkSRT
            // 
            this.chkSRT.AutoSize = true;
            this.chkSRT.Enabled = false;
            this.chkSRT.Location = new System.Drawing.Point(529, 41);
            this.chkSRT.Name = "chkSRT";
            this.chkSRT.Size = new System.Drawing.Size(84, 17);
            this.chkSRT.TabIndex = 64;
            this.chkSRT.Text = "Extract SRT";
            this.toolTip1.SetToolTip(this.chkSRT, "Extract CC as SRT from source file");
            this.chkSRT.UseVisualStyleBackColor = true;
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(782, 10);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(99, 23);
            this.btnConvert.TabIndex = 200;
            this.btnConvert.Text = "Convert";
            this.toolTip1.SetToolTip(this.btnConvert, "Begin conversion process");
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // chkMultFiles
            // 
            this.chkMultFiles.AutoSize = true;
            this.chkMultFiles.Location = new System.Drawing.Point(402, 41);
            this.chkMultFiles.Name = "chkMultFiles";
            this.chkMultFiles.Size = new System.Drawing.Size(121, 17);
            this.chkMultFiles.TabIndex = 63;
            this.chkMultFiles.Text = "Output Multiple Files";
            this.toolTip1.SetToolTip(this.chkMultFiles, "Output one file per included section of orginal file");
            this.chkMultFiles.UseVisualStyleBackColor = true;
            // 
            // chkUseEDL
            // 
            this.chkUseEDL.AutoSize = true;
            this.chkUseEDL.Checked = true;
            this.chkUseEDL.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseEDL.Location = new System.Drawing.Point(313, 41);
            this.chkUseEDL.Name = "chkUseEDL";
            this.chkUseEDL.Size = new System.Drawing.Size(83, 17);
            this.chkUseEDL.TabIndex = 61;
            this.chkUseEDL.Text = "Use Cut List";
            this.toolTip1.SetToolTip(this.chkUseEDL, "Use the cut list to remove segments from the file during conversion");
            this.chkUseEDL.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 71);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(72, 13);
            this.label5.TabIndex = 56;
            this.label5.Text = "Audio Format:";
            // 
            // cbAudioFormat
            // 
            this.cbAudioFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAudioFormat.FormattingEnabled = true;
            this.cbAudioFormat.Location = new System.Drawing.Point(101, 68);
            this.cbAudioFormat.Name = "cbAudioFormat";
            this.cbAudioFormat.Size = new System.Drawing.Size(142, 21);
            this.cbAudioFormat.TabIndex = 55;
            this.toolTip1.SetToolTip(this.cbAudioFormat, "Select a format for the audio stream");
            this.cbAudioFormat.SelectedIndexChanged += new System.EventHandler(this.cbAudioFormat_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 54;
            this.label4.Text = "Video Format:";
            // 
            // cbVideoFormat
            // 
            this.cbVideoFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideoFormat.FormattingEnabled = true;
            this.cbVideoFormat.Location = new System.Drawing.Point(101, 39);
            this.cbVideoFormat.Name = "cbVideoFormat";
            this.cbVideoFormat.Size = new System.Drawing.Size(142, 21);
            this.cbVideoFormat.TabIndex = 53;
            this.toolTip1.SetToolTip(this.cbVideoFormat, "Select a format for the video stream");
            this.cbVideoFormat.SelectedIndexChanged += new System.EventHandler(this.cbVideoFormat_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 13);
            this.label3.TabIndex = 52;
            this.label3.Text = "Target Container:";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.txtTargetHeight);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.txtTargetWidth);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Controls.Add(this.txtCropBottom);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.txtCropTop);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.txtCropRight);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.txtCropLeft);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.chkResize);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(887, 194);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Resize/Crop";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // txtTargetHeight
            // 
            this.txtTargetHeight.Location = new System.Drawing.Point(378, 62);
            this.txtTargetHeight.Name = "txtTargetHeight";
            this.txtTargetHeight.Size = new System.Drawing.Size(142, 20);
            this.txtTargetHeight.TabIndex = 61;
            this.txtTargetHeight.Text = "240";
            this.txtTargetHeight.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(283, 65);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(75, 13);
            this.label15.TabIndex = 74;
            this.label15.Text = "Target Heigth:";
            // 
            // txtTargetWidth
            // 
            this.txtTargetWidth.Location = new System.Drawing.Point(378, 38);
            this.txtTargetWidth.Name = "txtTargetWidth";
            this.txtTargetWidth.Size = new System.Drawing.Size(142, 20);
            this.txtTargetWidth.TabIndex = 59;
            this.txtTargetWidth.Text = "320";
            this.txtTargetWidth.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(283, 41);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(72, 13);
            this.label14.TabIndex = 72;
            this.label14.Text = "Target Width:";
            // 
            // txtCropBottom
            // 
            this.txtCropBottom.Location = new System.Drawing.Point(104, 117);
            this.txtCropBottom.Name = "txtCropBottom";
            this.txtCropBottom.Size = new System.Drawing.Size(142, 20);
            this.txtCropBottom.TabIndex = 57;
            this.txtCropBottom.Text = "0";
            this.txtCropBottom.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(9, 120);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(68, 13);
            this.label13.TabIndex = 70;
            this.label13.Text = "Crop Bottom:";
            // 
            // txtCropTop
            // 
            this.txtCropTop.Location = new System.Drawing.Point(104, 91);
            this.txtCropTop.Name = "txtCropTop";
            this.txtCropTop.Size = new System.Drawing.Size(142, 20);
            this.txtCropTop.TabIndex = 55;
            this.txtCropTop.Text = "0";
            this.txtCropTop.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(9, 94);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(54, 13);
            this.label12.TabIndex = 68;
            this.label12.Text = "Crop Top:";
            // 
            // txtCropRight
            // 
            this.txtCropRight.Location = new System.Drawing.Point(104, 64);
            this.txtCropRight.Name = "txtCropRight";
            this.txtCropRight.Size = new System.Drawing.Size(142, 20);
            this.txtCropRight.TabIndex = 53;
            this.txtCropRight.Text = "0";
            this.txtCropRight.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(9, 67);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(60, 13);
            this.label11.TabIndex = 66;
            this.label11.Text = "Crop Right:";
            // 
            // txtCropLeft
            // 
            this.txtCropLeft.Location = new System.Drawing.Point(104, 38);
            this.txtCropLeft.Name = "txtCropLeft";
            this.txtCropLeft.Size = new System.Drawing.Size(142, 20);
            this.txtCropLeft.TabIndex = 52;
            this.txtCropLeft.Text = "0";
            this.txtCropLeft.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(9, 41);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 13);
            this.label10.TabIndex = 64;
            this.label10.Text = "Crop Left:";
            // 
            // chkResize
            // 
            this.chkResize.AutoSize = true;
            this.chkResize.Location = new System.Drawing.Point(12, 11);
            this.chkResize.Name = "chkResize";
            this.chkResize.Size = new System.Drawing.Size(58, 17);
            this.chkResize.TabIndex = 50;
            this.chkResize.Text = "Resize";
            this.chkResize.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.tcAudio);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(887, 194);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Audio";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tcAudio
            // 
            this.tcAudio.Controls.Add(this.tabPage16);
            this.tcAudio.Controls.Add(this.tabPage7);
            this.tcAudio.Controls.Add(this.tabPage6);
            this.tcAudio.Controls.Add(this.tabPage8);
            this.tcAudio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcAudio.Location = new System.Drawing.Point(0, 0);
            this.tcAudio.Name = "tcAudio";
            this.tcAudio.SelectedIndex = 0;
            this.tcAudio.Size = new System.Drawing.Size(887, 194);
            this.tcAudio.TabIndex = 50;
            // 
            // tabPage16
            // 
            this.tabPage16.Controls.Add(this.tcAudioFiles);
            this.tabPage16.Controls.Add(this.chkForceStereo);
            this.tabPage16.Location = new System.Drawing.Point(4, 22);
            this.tabPage16.Name = "tabPage16";
            this.tabPage16.Size = new System.Drawing.Size(879, 168);
            this.tabPage16.TabIndex = 3;
            this.tabPage16.Text = "General";
            this.tabPage16.UseVisualStyleBackColor = true;
            // 
            // tcAudioFiles
            // 
            this.tcAudioFiles.Controls.Add(this.tabPage19);
            this.tcAudioFiles.Location = new System.Drawing.Point(13, 36);
            this.tcAudioFiles.Name = "tcAudioFiles";
            this.tcAudioFiles.SelectedIndex = 0;
            this.tcAudioFiles.Size = new System.Drawing.Size(260, 121);
            this.tcAudioFiles.TabIndex = 1;
            // 
            // tabPage19
            // 
            this.tabPage19.Controls.Add(this.cbWtvCodec);
            this.tabPage19.Controls.Add(this.cbWtvLanguage);
            this.tabPage19.Controls.Add(this.label53);
            this.tabPage19.Controls.Add(this.label52);
            this.tabPage19.Location = new System.Drawing.Point(4, 22);
            this.tabPage19.Name = "tabPage19";
            this.tabPage19.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage19.Size = new System.Drawing.Size(252, 95);
            this.tabPage19.TabIndex = 0;
            this.tabPage19.Text = "WTV";
            this.tabPage19.UseVisualStyleBackColor = true;
            // 
            // cbWtvCodec
            // 
            this.cbWtvCodec.FormattingEnabled = true;
            this.cbWtvCodec.Location = new System.Drawing.Point(76, 37);
            this.cbWtvCodec.Name = "cbWtvCodec";
            this.cbWtvCodec.Size = new System.Drawing.Size(162, 21);
            this.cbWtvCodec.TabIndex = 3;
            // 
            // cbWtvLanguage
            // 
            this.cbWtvLanguage.FormattingEnabled = true;
            this.cbWtvLanguage.Location = new System.Drawing.Point(76, 11);
            this.cbWtvLanguage.Name = "cbWtvLanguage";
            this.cbWtvLanguage.Size = new System.Drawing.Size(162, 21);
            this.cbWtvLanguage.TabIndex = 2;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(6, 40);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(64, 13);
            this.label53.TabIndex = 1;
            this.label53.Text = "Audio Type:";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(6, 14);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(58, 13);
            this.label52.TabIndex = 0;
            this.label52.Text = "Language:";
            // 
            // chkForceStereo
            // 
            this.chkForceStereo.AutoSize = true;
            this.chkForceStereo.Location = new System.Drawing.Point(13, 13);
            this.chkForceStereo.Name = "chkForceStereo";
            this.chkForceStereo.Size = new System.Drawing.Size(87, 17);
            this.chkForceStereo.TabIndex = 0;
            this.chkForceStereo.Text = "Force Stereo";
            this.toolTip1.SetToolTip(this.chkForceStereo, "Configure audio decoder to output stereo.  Only works with MPC - Audio Decoder Fi" +
                    "lter (zaltania).");
            this.chkForceStereo.UseVisualStyleBackColor = true;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.cbAacBitrate);
            this.tabPage7.Controls.Add(this.label48);
            this.tabPage7.Controls.Add(this.label18);
            this.tabPage7.Controls.Add(this.cbAACOutput);
            this.tabPage7.Controls.Add(this.label17);
            this.tabPage7.Controls.Add(this.cbAACObjectType);
            this.tabPage7.Controls.Add(this.label16);
            this.tabPage7.Controls.Add(this.cbAACVersion);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(879, 168);
            this.tabPage7.TabIndex = 1;
            this.tabPage7.Text = "AAC";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // cbAacBitrate
            // 
            this.cbAacBitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAacBitrate.FormattingEnabled = true;
            this.cbAacBitrate.Location = new System.Drawing.Point(101, 88);
            this.cbAacBitrate.Name = "cbAacBitrate";
            this.cbAacBitrate.Size = new System.Drawing.Size(142, 21);
            this.cbAacBitrate.TabIndex = 65;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(6, 91);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(72, 13);
            this.label48.TabIndex = 66;
            this.label48.Text = "Bitrate (kbps):";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(6, 65);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(42, 13);
            this.label18.TabIndex = 58;
            this.label18.Text = "Output:";
            // 
            // cbAACOutput
            // 
            this.cbAACOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAACOutput.FormattingEnabled = true;
            this.cbAACOutput.Location = new System.Drawing.Point(101, 62);
            this.cbAACOutput.Name = "cbAACOutput";
            this.cbAACOutput.Size = new System.Drawing.Size(142, 21);
            this.cbAACOutput.TabIndex = 64;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 39);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(68, 13);
            this.label17.TabIndex = 56;
            this.label17.Text = "Object Type:";
            // 
            // cbAACObjectType
            // 
            this.cbAACObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAACObjectType.FormattingEnabled = true;
            this.cbAACObjectType.Location = new System.Drawing.Point(101, 36);
            this.cbAACObjectType.Name = "cbAACObjectType";
            this.cbAACObjectType.Size = new System.Drawing.Size(142, 21);
            this.cbAACObjectType.TabIndex = 62;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 14);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(45, 13);
            this.label16.TabIndex = 54;
            this.label16.Text = "Version:";
            // 
            // cbAACVersion
            // 
            this.cbAACVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAACVersion.FormattingEnabled = true;
            this.cbAACVersion.Location = new System.Drawing.Point(101, 11);
            this.cbAACVersion.Name = "cbAACVersion";
            this.cbAACVersion.Size = new System.Drawing.Size(142, 21);
            this.cbAACVersion.TabIndex = 60;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.cbAc3Bitrate);
            this.tabPage6.Controls.Add(this.label8);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(879, 168);
            this.tabPage6.TabIndex = 0;
            this.tabPage6.Text = "AC-3";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // cbAc3Bitrate
            // 
            this.cbAc3Bitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAc3Bitrate.FormattingEnabled = true;
            this.cbAc3Bitrate.Location = new System.Drawing.Point(101, 11);
            this.cbAc3Bitrate.Name = "cbAc3Bitrate";
            this.cbAc3Bitrate.Size = new System.Drawing.Size(142, 21);
            this.cbAc3Bitrate.TabIndex = 67;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(72, 13);
            this.label8.TabIndex = 68;
            this.label8.Text = "Bitrate (kbps):";
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.cbMp3Bitrate);
            this.tabPage8.Controls.Add(this.label49);
            this.tabPage8.Controls.Add(this.cbMp3VBRMax);
            this.tabPage8.Controls.Add(this.cbMp3VBRMin);
            this.tabPage8.Controls.Add(this.label24);
            this.tabPage8.Controls.Add(this.cbMP3Mode);
            this.tabPage8.Controls.Add(this.label36);
            this.tabPage8.Controls.Add(this.cbMP3Quality);
            this.tabPage8.Controls.Add(this.chkJointStereo);
            this.tabPage8.Controls.Add(this.label20);
            this.tabPage8.Controls.Add(this.label19);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(879, 168);
            this.tabPage8.TabIndex = 2;
            this.tabPage8.Text = "MP3";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // cbMp3Bitrate
            // 
            this.cbMp3Bitrate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMp3Bitrate.FormattingEnabled = true;
            this.cbMp3Bitrate.Location = new System.Drawing.Point(118, 113);
            this.cbMp3Bitrate.Name = "cbMp3Bitrate";
            this.cbMp3Bitrate.Size = new System.Drawing.Size(142, 21);
            this.cbMp3Bitrate.TabIndex = 75;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(13, 116);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(97, 13);
            this.label49.TabIndex = 76;
            this.label49.Text = "CBR Bitrate (kbps):";
            // 
            // cbMp3VBRMax
            // 
            this.cbMp3VBRMax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMp3VBRMax.FormattingEnabled = true;
            this.cbMp3VBRMax.Location = new System.Drawing.Point(118, 37);
            this.cbMp3VBRMax.Name = "cbMp3VBRMax";
            this.cbMp3VBRMax.Size = new System.Drawing.Size(142, 21);
            this.cbMp3VBRMax.TabIndex = 62;
            // 
            // cbMp3VBRMin
            // 
            this.cbMp3VBRMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMp3VBRMin.FormattingEnabled = true;
            this.cbMp3VBRMin.Location = new System.Drawing.Point(118, 11);
            this.cbMp3VBRMin.Name = "cbMp3VBRMin";
            this.cbMp3VBRMin.Size = new System.Drawing.Size(142, 21);
            this.cbMp3VBRMin.TabIndex = 60;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(13, 89);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(37, 13);
            this.label24.TabIndex = 74;
            this.label24.Text = "Mode:";
            // 
            // cbMP3Mode
            // 
            this.cbMP3Mode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMP3Mode.FormattingEnabled = true;
            this.cbMP3Mode.Location = new System.Drawing.Point(118, 86);
            this.cbMP3Mode.Name = "cbMP3Mode";
            this.cbMP3Mode.Size = new System.Drawing.Size(142, 21);
            this.cbMP3Mode.TabIndex = 66;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(13, 64);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(42, 13);
            this.label36.TabIndex = 72;
            this.label36.Text = "Quality:";
            // 
            // cbMP3Quality
            // 
            this.cbMP3Quality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMP3Quality.FormattingEnabled = true;
            this.cbMP3Quality.Location = new System.Drawing.Point(118, 61);
            this.cbMP3Quality.Name = "cbMP3Quality";
            this.cbMP3Quality.Size = new System.Drawing.Size(142, 21);
            this.cbMP3Quality.TabIndex = 64;
            // 
            // chkJointStereo
            // 
            this.chkJointStereo.AutoSize = true;
            this.chkJointStereo.Location = new System.Drawing.Point(312, 13);
            this.chkJointStereo.Name = "chkJointStereo";
            this.chkJointStereo.Size = new System.Drawing.Size(82, 17);
            this.chkJointStereo.TabIndex = 68;
            this.chkJointStereo.Text = "Joint Stereo";
            this.chkJointStereo.UseVisualStyleBackColor = true;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(13, 14);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(84, 13);
            this.label20.TabIndex = 68;
            this.label20.Text = "VBR Min (kbps):";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(13, 40);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(87, 13);
            this.label19.TabIndex = 66;
            this.label19.Text = "VBR Max (kbps):";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.tvVideo);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(887, 194);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Video";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tvVideo
            // 
            this.tvVideo.Controls.Add(this.tabPage18);
            this.tvVideo.Controls.Add(this.tabPage9);
            this.tvVideo.Controls.Add(this.tabPage17);
            this.tvVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvVideo.Location = new System.Drawing.Point(0, 0);
            this.tvVideo.Name = "tvVideo";
            this.tvVideo.SelectedIndex = 0;
            this.tvVideo.Size = new System.Drawing.Size(887, 194);
            this.tvVideo.TabIndex = 50;
            // 
            // tabPage18
            // 
            this.tabPage18.Controls.Add(this.txtFramerate);
            this.tabPage18.Controls.Add(this.label51);
            this.tabPage18.Location = new System.Drawing.Point(4, 22);
            this.tabPage18.Name = "tabPage18";
            this.tabPage18.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage18.Size = new System.Drawing.Size(879, 168);
            this.tabPage18.TabIndex = 3;
            this.tabPage18.Text = "General";
            this.tabPage18.UseVisualStyleBackColor = true;
            // 
            // txtFramerate
            // 
            this.txtFramerate.Location = new System.Drawing.Point(126, 10);
            this.txtFramerate.Name = "txtFramerate";
            this.txtFramerate.Size = new System.Drawing.Size(142, 20);
            this.txtFramerate.TabIndex = 65;
            this.txtFramerate.Text = "0";
            this.toolTip1.SetToolTip(this.txtFramerate, "Override framerate in conversion.  Set to 0 to use source file\'s framerate.");
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(15, 13);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(100, 13);
            this.label51.TabIndex = 66;
            this.label51.Text = "Override Framerate:";
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.label54);
            this.tabPage9.Controls.Add(this.cbX264Profile);
            this.tabPage9.Controls.Add(this.tcX264);
            this.tabPage9.Controls.Add(this.chkInterlacedCoding);
            this.tabPage9.Controls.Add(this.txtX264MaxKF);
            this.tabPage9.Controls.Add(this.txtX264MinKF);
            this.tabPage9.Controls.Add(this.chkCABAC);
            this.tabPage9.Controls.Add(this.chkDeblockingFilter);
            this.tabPage9.Controls.Add(this.chkAUDelmiters);
            this.tabPage9.Controls.Add(this.chkAnnexB);
            this.tabPage9.Controls.Add(this.chkParallelEncoding);
            this.tabPage9.Controls.Add(this.label25);
            this.tabPage9.Controls.Add(this.label26);
            this.tabPage9.Controls.Add(this.label21);
            this.tabPage9.Controls.Add(this.cbX264RefFrames);
            this.tabPage9.Controls.Add(this.label22);
            this.tabPage9.Controls.Add(this.cbX264Deblocking);
            this.tabPage9.Controls.Add(this.label23);
            this.tabPage9.Controls.Add(this.cbX264Level);
            this.tabPage9.Controls.Add(this.txtVideoBitrate);
            this.tabPage9.Controls.Add(this.label9);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(879, 168);
            this.tabPage9.TabIndex = 1;
            this.tabPage9.Text = "x264";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(383, 14);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(39, 13);
            this.label54.TabIndex = 92;
            this.label54.Text = "Profile:";
            // 
            // cbX264Profile
            // 
            this.cbX264Profile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264Profile.FormattingEnabled = true;
            this.cbX264Profile.Items.AddRange(new object[] {
            "Baseline",
            "Main",
            "High"});
            this.cbX264Profile.Location = new System.Drawing.Point(433, 11);
            this.cbX264Profile.Name = "cbX264Profile";
            this.cbX264Profile.Size = new System.Drawing.Size(142, 21);
            this.cbX264Profile.TabIndex = 85;
            // 
            // tcX264
            // 
            this.tcX264.Controls.Add(this.tabPage10);
            this.tcX264.Controls.Add(this.tabPage11);
            this.tcX264.Controls.Add(this.tabPage12);
            this.tcX264.Location = new System.Drawing.Point(592, 6);
            this.tcX264.Name = "tcX264";
            this.tcX264.SelectedIndex = 0;
            this.tcX264.Size = new System.Drawing.Size(281, 159);
            this.tcX264.TabIndex = 90;
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.chkBFrameRef);
            this.tabPage10.Controls.Add(this.cbX264AdaptiveBFrames);
            this.tabPage10.Controls.Add(this.chkMixedRef);
            this.tabPage10.Controls.Add(this.chkWeightedPrediction);
            this.tabPage10.Controls.Add(this.label37);
            this.tabPage10.Controls.Add(this.cbX264BFrames);
            this.tabPage10.Controls.Add(this.label31);
            this.tabPage10.Location = new System.Drawing.Point(4, 22);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage10.Size = new System.Drawing.Size(273, 133);
            this.tabPage10.TabIndex = 0;
            this.tabPage10.Text = "B-Frames";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // chkBFrameRef
            // 
            this.chkBFrameRef.AutoSize = true;
            this.chkBFrameRef.Location = new System.Drawing.Point(154, 60);
            this.chkBFrameRef.Name = "chkBFrameRef";
            this.chkBFrameRef.Size = new System.Drawing.Size(108, 17);
            this.chkBFrameRef.TabIndex = 108;
            this.chkBFrameRef.Text = "Keep B Frame ref";
            this.chkBFrameRef.UseVisualStyleBackColor = true;
            // 
            // cbX264AdaptiveBFrames
            // 
            this.cbX264AdaptiveBFrames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264AdaptiveBFrames.FormattingEnabled = true;
            this.cbX264AdaptiveBFrames.Location = new System.Drawing.Point(120, 33);
            this.cbX264AdaptiveBFrames.Name = "cbX264AdaptiveBFrames";
            this.cbX264AdaptiveBFrames.Size = new System.Drawing.Size(142, 21);
            this.cbX264AdaptiveBFrames.TabIndex = 102;
            // 
            // chkMixedRef
            // 
            this.chkMixedRef.AutoSize = true;
            this.chkMixedRef.Location = new System.Drawing.Point(12, 60);
            this.chkMixedRef.Name = "chkMixedRef";
            this.chkMixedRef.Size = new System.Drawing.Size(112, 17);
            this.chkMixedRef.TabIndex = 104;
            this.chkMixedRef.Text = "Mixed References";
            this.chkMixedRef.UseVisualStyleBackColor = true;
            // 
            // chkWeightedPrediction
            // 
            this.chkWeightedPrediction.AutoSize = true;
            this.chkWeightedPrediction.Location = new System.Drawing.Point(12, 83);
            this.chkWeightedPrediction.Name = "chkWeightedPrediction";
            this.chkWeightedPrediction.Size = new System.Drawing.Size(122, 17);
            this.chkWeightedPrediction.TabIndex = 106;
            this.chkWeightedPrediction.Text = "Weighted Prediction";
            this.chkWeightedPrediction.UseVisualStyleBackColor = true;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(9, 36);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(99, 13);
            this.label37.TabIndex = 87;
            this.label37.Text = "Adaptive B Frames:";
            // 
            // cbX264BFrames
            // 
            this.cbX264BFrames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264BFrames.FormattingEnabled = true;
            this.cbX264BFrames.Location = new System.Drawing.Point(120, 6);
            this.cbX264BFrames.Name = "cbX264BFrames";
            this.cbX264BFrames.Size = new System.Drawing.Size(142, 21);
            this.cbX264BFrames.TabIndex = 100;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(9, 9);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(54, 13);
            this.label31.TabIndex = 85;
            this.label31.Text = "B Frames:";
            // 
            // tabPage11
            // 
            this.tabPage11.Controls.Add(this.txtQPMin);
            this.tabPage11.Controls.Add(this.txtTolerance);
            this.tabPage11.Controls.Add(this.txtQPConstant);
            this.tabPage11.Controls.Add(this.label32);
            this.tabPage11.Controls.Add(this.label33);
            this.tabPage11.Controls.Add(this.label35);
            this.tabPage11.Controls.Add(this.label34);
            this.tabPage11.Controls.Add(this.txtQPMax);
            this.tabPage11.Controls.Add(this.cbX264RateControl);
            this.tabPage11.Controls.Add(this.label29);
            this.tabPage11.Location = new System.Drawing.Point(4, 22);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage11.Size = new System.Drawing.Size(273, 133);
            this.tabPage11.TabIndex = 1;
            this.tabPage11.Text = "Rate Control";
            this.tabPage11.UseVisualStyleBackColor = true;
            // 
            // txtQPMin
            // 
            this.txtQPMin.Location = new System.Drawing.Point(103, 33);
            this.txtQPMin.Name = "txtQPMin";
            this.txtQPMin.Size = new System.Drawing.Size(142, 20);
            this.txtQPMin.TabIndex = 102;
            this.txtQPMin.Text = "6";
            this.txtQPMin.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // txtTolerance
            // 
            this.txtTolerance.Location = new System.Drawing.Point(103, 107);
            this.txtTolerance.Name = "txtTolerance";
            this.txtTolerance.Size = new System.Drawing.Size(142, 20);
            this.txtTolerance.TabIndex = 108;
            this.txtTolerance.Text = "10";
            this.txtTolerance.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // txtQPConstant
            // 
            this.txtQPConstant.Location = new System.Drawing.Point(103, 84);
            this.txtQPConstant.Name = "txtQPConstant";
            this.txtQPConstant.Size = new System.Drawing.Size(142, 20);
            this.txtQPConstant.TabIndex = 106;
            this.txtQPConstant.Text = "23";
            this.txtQPConstant.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(8, 110);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(94, 13);
            this.label32.TabIndex = 96;
            this.label32.Text = "Tolerance (0-100):";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(8, 36);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(45, 13);
            this.label33.TabIndex = 98;
            this.label33.Text = "QP Min:";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(8, 87);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(70, 13);
            this.label35.TabIndex = 102;
            this.label35.Text = "QP Constant:";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(8, 62);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(48, 13);
            this.label34.TabIndex = 100;
            this.label34.Text = "QP Max:";
            // 
            // txtQPMax
            // 
            this.txtQPMax.Location = new System.Drawing.Point(103, 59);
            this.txtQPMax.Name = "txtQPMax";
            this.txtQPMax.Size = new System.Drawing.Size(142, 20);
            this.txtQPMax.TabIndex = 104;
            this.txtQPMax.Text = "51";
            this.txtQPMax.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // cbX264RateControl
            // 
            this.cbX264RateControl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264RateControl.FormattingEnabled = true;
            this.cbX264RateControl.Location = new System.Drawing.Point(103, 6);
            this.cbX264RateControl.Name = "cbX264RateControl";
            this.cbX264RateControl.Size = new System.Drawing.Size(142, 21);
            this.cbX264RateControl.TabIndex = 100;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(8, 9);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(69, 13);
            this.label29.TabIndex = 79;
            this.label29.Text = "Rate Control:";
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.cbX264IntraPartitions);
            this.tabPage12.Controls.Add(this.label28);
            this.tabPage12.Controls.Add(this.cbX264InterPartitions);
            this.tabPage12.Controls.Add(this.label27);
            this.tabPage12.Controls.Add(this.cbX264Subpixel);
            this.tabPage12.Controls.Add(this.label30);
            this.tabPage12.Location = new System.Drawing.Point(4, 22);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Size = new System.Drawing.Size(273, 133);
            this.tabPage12.TabIndex = 2;
            this.tabPage12.Text = "Motion Analysis";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // cbX264IntraPartitions
            // 
            this.cbX264IntraPartitions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264IntraPartitions.FormattingEnabled = true;
            this.cbX264IntraPartitions.Location = new System.Drawing.Point(105, 3);
            this.cbX264IntraPartitions.Name = "cbX264IntraPartitions";
            this.cbX264IntraPartitions.Size = new System.Drawing.Size(142, 21);
            this.cbX264IntraPartitions.TabIndex = 100;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(10, 6);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(77, 13);
            this.label28.TabIndex = 81;
            this.label28.Text = "Intra Partitions:";
            // 
            // cbX264InterPartitions
            // 
            this.cbX264InterPartitions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264InterPartitions.FormattingEnabled = true;
            this.cbX264InterPartitions.Location = new System.Drawing.Point(105, 29);
            this.cbX264InterPartitions.Name = "cbX264InterPartitions";
            this.cbX264InterPartitions.Size = new System.Drawing.Size(142, 21);
            this.cbX264InterPartitions.TabIndex = 102;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(10, 32);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(77, 13);
            this.label27.TabIndex = 83;
            this.label27.Text = "Inter Partitions:";
            // 
            // cbX264Subpixel
            // 
            this.cbX264Subpixel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264Subpixel.FormattingEnabled = true;
            this.cbX264Subpixel.Location = new System.Drawing.Point(106, 54);
            this.cbX264Subpixel.Name = "cbX264Subpixel";
            this.cbX264Subpixel.Size = new System.Drawing.Size(142, 21);
            this.cbX264Subpixel.TabIndex = 104;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(11, 57);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(84, 13);
            this.label30.TabIndex = 87;
            this.label30.Text = "Subpixel Refine:";
            // 
            // chkInterlacedCoding
            // 
            this.chkInterlacedCoding.AutoSize = true;
            this.chkInterlacedCoding.Location = new System.Drawing.Point(268, 57);
            this.chkInterlacedCoding.Name = "chkInterlacedCoding";
            this.chkInterlacedCoding.Size = new System.Drawing.Size(109, 17);
            this.chkInterlacedCoding.TabIndex = 76;
            this.chkInterlacedCoding.Text = "Interlaced Coding";
            this.chkInterlacedCoding.UseVisualStyleBackColor = true;
            // 
            // txtX264MaxKF
            // 
            this.txtX264MaxKF.Location = new System.Drawing.Point(117, 135);
            this.txtX264MaxKF.Name = "txtX264MaxKF";
            this.txtX264MaxKF.Size = new System.Drawing.Size(142, 20);
            this.txtX264MaxKF.TabIndex = 70;
            this.txtX264MaxKF.Text = "125";
            this.txtX264MaxKF.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // txtX264MinKF
            // 
            this.txtX264MinKF.Location = new System.Drawing.Point(118, 110);
            this.txtX264MinKF.Name = "txtX264MinKF";
            this.txtX264MinKF.Size = new System.Drawing.Size(142, 20);
            this.txtX264MinKF.TabIndex = 68;
            this.txtX264MinKF.Text = "15";
            this.txtX264MinKF.TextChanged += new System.EventHandler(this.txtIsNumber_TextChanged);
            // 
            // chkCABAC
            // 
            this.chkCABAC.AutoSize = true;
            this.chkCABAC.Location = new System.Drawing.Point(269, 34);
            this.chkCABAC.Name = "chkCABAC";
            this.chkCABAC.Size = new System.Drawing.Size(61, 17);
            this.chkCABAC.TabIndex = 74;
            this.chkCABAC.Text = "CABAC";
            this.chkCABAC.UseVisualStyleBackColor = true;
            // 
            // chkDeblockingFilter
            // 
            this.chkDeblockingFilter.AutoSize = true;
            this.chkDeblockingFilter.Location = new System.Drawing.Point(269, 80);
            this.chkDeblockingFilter.Name = "chkDeblockingFilter";
            this.chkDeblockingFilter.Size = new System.Drawing.Size(105, 17);
            this.chkDeblockingFilter.TabIndex = 78;
            this.chkDeblockingFilter.Text = "Deblocking Filter";
            this.chkDeblockingFilter.UseVisualStyleBackColor = true;
            // 
            // chkAUDelmiters
            // 
            this.chkAUDelmiters.AutoSize = true;
            this.chkAUDelmiters.Location = new System.Drawing.Point(269, 103);
            this.chkAUDelmiters.Name = "chkAUDelmiters";
            this.chkAUDelmiters.Size = new System.Drawing.Size(89, 17);
            this.chkAUDelmiters.TabIndex = 80;
            this.chkAUDelmiters.Text = "AU Delimiters";
            this.chkAUDelmiters.UseVisualStyleBackColor = true;
            // 
            // chkAnnexB
            // 
            this.chkAnnexB.AutoSize = true;
            this.chkAnnexB.Location = new System.Drawing.Point(269, 126);
            this.chkAnnexB.Name = "chkAnnexB";
            this.chkAnnexB.Size = new System.Drawing.Size(101, 17);
            this.chkAnnexB.TabIndex = 82;
            this.chkAnnexB.Text = "Annex B Output";
            this.chkAnnexB.UseVisualStyleBackColor = true;
            // 
            // chkParallelEncoding
            // 
            this.chkParallelEncoding.AutoSize = true;
            this.chkParallelEncoding.Location = new System.Drawing.Point(269, 13);
            this.chkParallelEncoding.Name = "chkParallelEncoding";
            this.chkParallelEncoding.Size = new System.Drawing.Size(108, 17);
            this.chkParallelEncoding.TabIndex = 72;
            this.chkParallelEncoding.Text = "Parallel Encoding";
            this.chkParallelEncoding.UseVisualStyleBackColor = true;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(6, 138);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(84, 13);
            this.label25.TabIndex = 75;
            this.label25.Text = "Max KF Interval:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 113);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(81, 13);
            this.label26.TabIndex = 73;
            this.label26.Text = "Min KF Interval:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(6, 90);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(97, 13);
            this.label21.TabIndex = 71;
            this.label21.Text = "Reference Frames:";
            // 
            // cbX264RefFrames
            // 
            this.cbX264RefFrames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264RefFrames.FormattingEnabled = true;
            this.cbX264RefFrames.Location = new System.Drawing.Point(117, 87);
            this.cbX264RefFrames.Name = "cbX264RefFrames";
            this.cbX264RefFrames.Size = new System.Drawing.Size(142, 21);
            this.cbX264RefFrames.TabIndex = 66;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 64);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(107, 13);
            this.label22.TabIndex = 69;
            this.label22.Text = "Deblocking Strength:";
            // 
            // cbX264Deblocking
            // 
            this.cbX264Deblocking.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264Deblocking.FormattingEnabled = true;
            this.cbX264Deblocking.Location = new System.Drawing.Point(117, 61);
            this.cbX264Deblocking.Name = "cbX264Deblocking";
            this.cbX264Deblocking.Size = new System.Drawing.Size(142, 21);
            this.cbX264Deblocking.TabIndex = 64;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 39);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(36, 13);
            this.label23.TabIndex = 67;
            this.label23.Text = "Level:";
            // 
            // cbX264Level
            // 
            this.cbX264Level.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbX264Level.FormattingEnabled = true;
            this.cbX264Level.Location = new System.Drawing.Point(117, 36);
            this.cbX264Level.Name = "cbX264Level";
            this.cbX264Level.Size = new System.Drawing.Size(142, 21);
            this.cbX264Level.TabIndex = 62;
            // 
            // txtVideoBitrate
            // 
            this.txtVideoBitrate.Location = new System.Drawing.Point(117, 11);
            this.txtVideoBitrate.Name = "txtVideoBitrate";
            this.txtVideoBitrate.Size = new System.Drawing.Size(142, 20);
            this.txtVideoBitrate.TabIndex = 60;
            this.txtVideoBitrate.Text = "3000";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 14);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(70, 13);
            this.label9.TabIndex = 64;
            this.label9.Text = "Video Bitrate:";
            // 
            // tabPage17
            // 
            this.tabPage17.Controls.Add(this.btnSelectPrx);
            this.tabPage17.Controls.Add(this.label50);
            this.tabPage17.Controls.Add(this.txtPrxPath);
            this.tabPage17.Location = new System.Drawing.Point(4, 22);
            this.tabPage17.Name = "tabPage17";
            this.tabPage17.Size = new System.Drawing.Size(879, 168);
            this.tabPage17.TabIndex = 2;
            this.tabPage17.Text = "WMV";
            this.tabPage17.UseVisualStyleBackColor = true;
            // 
            // btnSelectPrx
            // 
            this.btnSelectPrx.Location = new System.Drawing.Point(517, 6);
            this.btnSelectPrx.Name = "btnSelectPrx";
            this.btnSelectPrx.Size = new System.Drawing.Size(23, 23);
            this.btnSelectPrx.TabIndex = 62;
            this.btnSelectPrx.Text = "...";
            this.toolTip1.SetToolTip(this.btnSelectPrx, "Select a prx file");
            this.btnSelectPrx.UseVisualStyleBackColor = true;
            this.btnSelectPrx.Click += new System.EventHandler(this.btnSelectPrx_Click);
            // 
            // label50
            // 
            this.label50.Location = new System.Drawing.Point(12, 11);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(58, 16);
            this.label50.TabIndex = 36;
            this.label50.Text = "PRX File:";
            // 
            // txtPrxPath
            // 
            this.txtPrxPath.Location = new System.Drawing.Point(76, 8);
            this.txtPrxPath.Name = "txtPrxPath";
            this.txtPrxPath.Size = new System.Drawing.Size(435, 20);
            this.txtPrxPath.TabIndex = 60;
            this.toolTip1.SetToolTip(this.txtPrxPath, "Double click to select a prx file.");
            this.txtPrxPath.DoubleClick += new System.EventHandler(this.txtPrxPath_DoubleClick);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.label47);
            this.tabPage5.Controls.Add(this.txtBlockedFilters);
            this.tabPage5.Controls.Add(this.tabControl1);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(887, 194);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Preferred Filters";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(512, 16);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(79, 13);
            this.label47.TabIndex = 2;
            this.label47.Text = "Blocked Filters:";
            // 
            // txtBlockedFilters
            // 
            this.txtBlockedFilters.Location = new System.Drawing.Point(515, 32);
            this.txtBlockedFilters.Multiline = true;
            this.txtBlockedFilters.Name = "txtBlockedFilters";
            this.txtBlockedFilters.Size = new System.Drawing.Size(355, 146);
            this.txtBlockedFilters.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtBlockedFilters, "Enter CLSID of filters to block, one per line.");
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage13);
            this.tabControl1.Controls.Add(this.tabPage14);
            this.tabControl1.Controls.Add(this.tabPage15);
            this.tabControl1.Location = new System.Drawing.Point(9, 7);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(478, 175);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage13
            // 
            this.tabPage13.Controls.Add(this.txtH264Filter);
            this.tabPage13.Controls.Add(this.label38);
            this.tabPage13.Controls.Add(this.label39);
            this.tabPage13.Controls.Add(this.txtMPEGFilter);
            this.tabPage13.Controls.Add(this.label40);
            this.tabPage13.Controls.Add(this.txtVC1Filter);
            this.tabPage13.Location = new System.Drawing.Point(4, 22);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage13.Size = new System.Drawing.Size(470, 149);
            this.tabPage13.TabIndex = 0;
            this.tabPage13.Text = "Video";
            this.tabPage13.UseVisualStyleBackColor = true;
            // 
            // txtH264Filter
            // 
            this.txtH264Filter.Location = new System.Drawing.Point(55, 13);
            this.txtH264Filter.Name = "txtH264Filter";
            this.txtH264Filter.Size = new System.Drawing.Size(399, 20);
            this.txtH264Filter.TabIndex = 0;
            this.toolTip1.SetToolTip(this.txtH264Filter, "Enter the CLSID or filter name for this type.");
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(8, 16);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(41, 13);
            this.label38.TabIndex = 0;
            this.label38.Text = "h.264:";
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(8, 42);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(41, 13);
            this.label39.TabIndex = 1;
            this.label39.Text = "MPEG:";
            // 
            // txtMPEGFilter
            // 
            this.txtMPEGFilter.Location = new System.Drawing.Point(55, 39);
            this.txtMPEGFilter.Name = "txtMPEGFilter";
            this.txtMPEGFilter.Size = new System.Drawing.Size(399, 20);
            this.txtMPEGFilter.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txtMPEGFilter, "Enter the CLSID or filter name for this type.");
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(8, 68);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(41, 13);
            this.label40.TabIndex = 3;
            this.label40.Text = "VC-1:";
            // 
            // txtVC1Filter
            // 
            this.txtVC1Filter.Location = new System.Drawing.Point(55, 65);
            this.txtVC1Filter.Name = "txtVC1Filter";
            this.txtVC1Filter.Size = new System.Drawing.Size(399, 20);
            this.txtVC1Filter.TabIndex = 4;
            this.toolTip1.SetToolTip(this.txtVC1Filter, "Enter the CLSID or filter name for this type.");
            // 
            // tabPage14
            // 
            this.tabPage14.Controls.Add(this.txtDTSFilter);
            this.tabPage14.Controls.Add(this.label41);
            this.tabPage14.Controls.Add(this.txtAC3Filter);
            this.tabPage14.Controls.Add(this.label44);
            this.tabPage14.Controls.Add(this.label43);
            this.tabPage14.Controls.Add(this.txtFLACFilter);
            this.tabPage14.Location = new System.Drawing.Point(4, 22);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage14.Size = new System.Drawing.Size(470, 149);
            this.tabPage14.TabIndex = 1;
            this.tabPage14.Text = "Audio";
            this.tabPage14.UseVisualStyleBackColor = true;
            // 
            // txtDTSFilter
            // 
            this.txtDTSFilter.Location = new System.Drawing.Point(52, 15);
            this.txtDTSFilter.Name = "txtDTSFilter";
            this.txtDTSFilter.Size = new System.Drawing.Size(393, 20);
            this.txtDTSFilter.TabIndex = 8;
            this.toolTip1.SetToolTip(this.txtDTSFilter, "Enter the CLSID or filter name for this type.");
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(6, 70);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(41, 13);
            this.label41.TabIndex = 5;
            this.label41.Text = "AC-3:";
            // 
            // txtAC3Filter
            // 
            this.txtAC3Filter.Location = new System.Drawing.Point(52, 67);
            this.txtAC3Filter.Name = "txtAC3Filter";
            this.txtAC3Filter.Size = new System.Drawing.Size(393, 20);
            this.txtAC3Filter.TabIndex = 6;
            this.toolTip1.SetToolTip(this.txtAC3Filter, "Enter the CLSID or filter name for this type.");
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(6, 18);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(41, 13);
            this.label44.TabIndex = 7;
            this.label44.Text = "DTS:";
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(6, 44);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(41, 13);
            this.label43.TabIndex = 9;
            this.label43.Text = "FLAC:";
            // 
            // txtFLACFilter
            // 
            this.txtFLACFilter.Location = new System.Drawing.Point(52, 41);
            this.txtFLACFilter.Name = "txtFLACFilter";
            this.txtFLACFilter.Size = new System.Drawing.Size(393, 20);
            this.txtFLACFilter.TabIndex = 10;
            this.toolTip1.SetToolTip(this.txtFLACFilter, "Enter the CLSID or filter name for this type.");
            // 
            // tabPage15
            // 
            this.tabPage15.Controls.Add(this.txtMPEGPSFilter);
            this.tabPage15.Controls.Add(this.txtMPEGTSFilter);
            this.tabPage15.Controls.Add(this.label46);
            this.tabPage15.Controls.Add(this.label42);
            this.tabPage15.Controls.Add(this.txtMKVFilter);
            this.tabPage15.Controls.Add(this.label45);
            this.tabPage15.Location = new System.Drawing.Point(4, 22);
            this.tabPage15.Name = "tabPage15";
            this.tabPage15.Size = new System.Drawing.Size(470, 149);
            this.tabPage15.TabIndex = 2;
            this.tabPage15.Text = "Container";
            this.tabPage15.UseVisualStyleBackColor = true;
            // 
            // txtMPEGPSFilter
            // 
            this.txtMPEGPSFilter.Location = new System.Drawing.Point(76, 14);
            this.txtMPEGPSFilter.Name = "txtMPEGPSFilter";
            this.txtMPEGPSFilter.Size = new System.Drawing.Size(376, 20);
            this.txtMPEGPSFilter.TabIndex = 14;
            this.txtMPEGPSFilter.Text = "{DC257063-045F-4BE2-BD5B-E12279C464F0}";
            this.toolTip1.SetToolTip(this.txtMPEGPSFilter, "Enter the CLSID or filter name for this type.");
            // 
            // txtMPEGTSFilter
            // 
            this.txtMPEGTSFilter.Location = new System.Drawing.Point(76, 40);
            this.txtMPEGTSFilter.Name = "txtMPEGTSFilter";
            this.txtMPEGTSFilter.Size = new System.Drawing.Size(376, 20);
            this.txtMPEGTSFilter.TabIndex = 16;
            this.txtMPEGTSFilter.Text = "{DC257063-045F-4BE2-BD5B-E12279C464F0}";
            this.toolTip1.SetToolTip(this.txtMPEGTSFilter, "Enter the CLSID or filter name for this type.");
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(13, 69);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(47, 13);
            this.label46.TabIndex = 11;
            this.label46.Text = "MKV:";
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(13, 43);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(57, 13);
            this.label42.TabIndex = 15;
            this.label42.Text = "MPEG-TS:";
            // 
            // txtMKVFilter
            // 
            this.txtMKVFilter.Location = new System.Drawing.Point(76, 66);
            this.txtMKVFilter.Name = "txtMKVFilter";
            this.txtMKVFilter.Size = new System.Drawing.Size(376, 20);
            this.txtMKVFilter.TabIndex = 12;
            this.toolTip1.SetToolTip(this.txtMKVFilter, "Enter the CLSID or filter name for this type.");
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(13, 17);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(57, 13);
            this.label45.TabIndex = 13;
            this.label45.Text = "MPEG-PS:";
            // 
            // btnSetStart
            // 
            this.btnSetStart.Location = new System.Drawing.Point(829, 307);
            this.btnSetStart.Name = "btnSetStart";
            this.btnSetStart.Size = new System.Drawing.Size(35, 23);
            this.btnSetStart.TabIndex = 21;
            this.btnSetStart.Text = "Set";
            this.toolTip1.SetToolTip(this.btnSetStart, "Use current position as start point for edit");
            this.btnSetStart.UseVisualStyleBackColor = true;
            this.btnSetStart.Click += new System.EventHandler(this.btnSetStart_Click);
            // 
            // btnSetEnd
            // 
            this.btnSetEnd.Location = new System.Drawing.Point(829, 331);
            this.btnSetEnd.Name = "btnSetEnd";
            this.btnSetEnd.Size = new System.Drawing.Size(35, 23);
            this.btnSetEnd.TabIndex = 25;
            this.btnSetEnd.Text = "Set";
            this.toolTip1.SetToolTip(this.btnSetEnd, "Use current position as end point for edit");
            this.btnSetEnd.UseVisualStyleBackColor = true;
            this.btnSetEnd.Click += new System.EventHandler(this.btnSetEnd_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(829, 357);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(72, 23);
            this.btnAdd.TabIndex = 27;
            this.btnAdd.Text = "Add";
            this.toolTip1.SetToolTip(this.btnAdd, "Add edit points to list");
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnGotoEnd
            // 
            this.btnGotoEnd.Location = new System.Drawing.Point(764, 357);
            this.btnGotoEnd.Name = "btnGotoEnd";
            this.btnGotoEnd.Size = new System.Drawing.Size(59, 23);
            this.btnGotoEnd.TabIndex = 28;
            this.btnGotoEnd.Text = "Set EOF";
            this.toolTip1.SetToolTip(this.btnGotoEnd, "Set \"End\" to the end of file");
            this.btnGotoEnd.UseVisualStyleBackColor = true;
            this.btnGotoEnd.Click += new System.EventHandler(this.btnGotoEnd_Click);
            // 
            // btnNewEndGo
            // 
            this.btnNewEndGo.Location = new System.Drawing.Point(865, 331);
            this.btnNewEndGo.Name = "btnNewEndGo";
            this.btnNewEndGo.Size = new System.Drawing.Size(35, 23);
            this.btnNewEndGo.TabIndex = 26;
            this.btnNewEndGo.Text = "Go";
            this.toolTip1.SetToolTip(this.btnNewEndGo, "Seek to position");
            this.btnNewEndGo.UseVisualStyleBackColor = true;
            this.btnNewEndGo.Click += new System.EventHandler(this.btnNewEndGo_Click);
            // 
            // btnNewStartGo
            // 
            this.btnNewStartGo.Location = new System.Drawing.Point(865, 307);
            this.btnNewStartGo.Name = "btnNewStartGo";
            this.btnNewStartGo.Size = new System.Drawing.Size(35, 23);
            this.btnNewStartGo.TabIndex = 22;
            this.btnNewStartGo.Text = "Go";
            this.toolTip1.SetToolTip(this.btnNewStartGo, "Seek to position");
            this.btnNewStartGo.UseVisualStyleBackColor = true;
            this.btnNewStartGo.Click += new System.EventHandler(this.btnNewStartGo_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(658, 312);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(32, 13);
            this.label6.TabIndex = 53;
            this.label6.Text = "Start:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(658, 336);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 13);
            this.label7.TabIndex = 54;
            this.label7.Text = "End:";
            // 
            // txtNewStart
            // 
            this.txtNewStart.Location = new System.Drawing.Point(699, 309);
            this.txtNewStart.Name = "txtNewStart";
            this.txtNewStart.Size = new System.Drawing.Size(124, 20);
            this.txtNewStart.TabIndex = 19;
            // 
            // txtNewEnd
            // 
            this.txtNewEnd.Location = new System.Drawing.Point(699, 333);
            this.txtNewEnd.Name = "txtNewEnd";
            this.txtNewEnd.Size = new System.Drawing.Size(124, 20);
            this.txtNewEnd.TabIndex = 23;
            // 
            // btnPlusFive
            // 
            this.btnPlusFive.Location = new System.Drawing.Point(867, 387);
            this.btnPlusFive.Name = "btnPlusFive";
            this.btnPlusFive.Size = new System.Drawing.Size(33, 23);
            this.btnPlusFive.TabIndex = 60;
            this.btnPlusFive.Text = "+5";
            this.toolTip1.SetToolTip(this.btnPlusFive, "Seek forwards 60 seconds");
            this.btnPlusFive.UseVisualStyleBackColor = true;
            this.btnPlusFive.Click += new System.EventHandler(this.btnPlusFive_Click);
            // 
            // btnPlusOne
            // 
            this.btnPlusOne.Location = new System.Drawing.Point(825, 387);
            this.btnPlusOne.Name = "btnPlusOne";
            this.btnPlusOne.Size = new System.Drawing.Size(33, 23);
            this.btnPlusOne.TabIndex = 59;
            this.btnPlusOne.Text = "+1";
            this.toolTip1.SetToolTip(this.btnPlusOne, "Seek forwards 30 seconds");
            this.btnPlusOne.UseVisualStyleBackColor = true;
            this.btnPlusOne.Click += new System.EventHandler(this.btnPlusOne_Click);
            // 
            // btnPlusPointFive
            // 
            this.btnPlusPointFive.Location = new System.Drawing.Point(783, 387);
            this.btnPlusPointFive.Name = "btnPlusPointFive";
            this.btnPlusPointFive.Size = new System.Drawing.Size(33, 23);
            this.btnPlusPointFive.TabIndex = 58;
            this.btnPlusPointFive.Text = "+.5";
            this.toolTip1.SetToolTip(this.btnPlusPointFive, "Seek forwards 10 seconds");
            this.btnPlusPointFive.UseVisualStyleBackColor = true;
            this.btnPlusPointFive.Click += new System.EventHandler(this.btnPlusPointFive_Click);
            // 
            // btnMinusPointFive
            // 
            this.btnMinusPointFive.Location = new System.Drawing.Point(741, 387);
            this.btnMinusPointFive.Name = "btnMinusPointFive";
            this.btnMinusPointFive.Size = new System.Drawing.Size(33, 23);
            this.btnMinusPointFive.TabIndex = 57;
            this.btnMinusPointFive.Text = "-0.5";
            this.toolTip1.SetToolTip(this.btnMinusPointFive, "Seek backwards 10 seconds");
            this.btnMinusPointFive.UseVisualStyleBackColor = true;
            this.btnMinusPointFive.Click += new System.EventHandler(this.btnMinusPointFive_Click);
            // 
            // btnMinusFive
            // 
            this.btnMinusFive.Location = new System.Drawing.Point(657, 387);
            this.btnMinusFive.Name = "btnMinusFive";
            this.btnMinusFive.Size = new System.Drawing.Size(33, 23);
            this.btnMinusFive.TabIndex = 55;
            this.btnMinusFive.Text = "-5";
            this.toolTip1.SetToolTip(this.btnMinusFive, "Seek backwards 60 seconds");
            this.btnMinusFive.UseVisualStyleBackColor = true;
            this.btnMinusFive.Click += new System.EventHandler(this.btnMinusFive_Click);
            // 
            // btnMinusOne
            // 
            this.btnMinusOne.Location = new System.Drawing.Point(699, 387);
            this.btnMinusOne.Name = "btnMinusOne";
            this.btnMinusOne.Size = new System.Drawing.Size(33, 23);
            this.btnMinusOne.TabIndex = 56;
            this.btnMinusOne.Text = "-1";
            this.toolTip1.SetToolTip(this.btnMinusOne, "Seek backwards 30 seconds");
            this.btnMinusOne.UseVisualStyleBackColor = true;
            this.btnMinusOne.Click += new System.EventHandler(this.btnMinusOne_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(913, 669);
            this.Controls.Add(this.btnPlusFive);
            this.Controls.Add(this.btnPlusOne);
            this.Controls.Add(this.btnPlusPointFive);
            this.Controls.Add(this.btnMinusPointFive);
            this.Controls.Add(this.btnMinusFive);
            this.Controls.Add(this.btnMinusOne);
            this.Controls.Add(this.btnNewEndGo);
            this.Controls.Add(this.btnNewStartGo);
            this.Controls.Add(this.btnGotoEnd);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnSetEnd);
            this.Controls.Add(this.txtNewEnd);
            this.Controls.Add(this.btnSetStart);
            this.Controls.Add(this.txtNewStart);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tcSettings);
            this.Controls.Add(this.btnPlus60);
            this.Controls.Add(this.btnPlus30);
            this.Controls.Add(this.btnPlus10);
            this.Controls.Add(this.btnBack10);
            this.Controls.Add(this.btnBack60);
            this.Controls.Add(this.btnBack30);
            this.Controls.Add(this.dgvCommSpans);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.lblDuration);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.btnSaveSpan);
            this.Controls.Add(this.pictBoxVideo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbFileName);
            this.Controls.Add(this.plViewer);
            this.Name = "Form1";
            this.Text = "DTBVideoEditor";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgvCommSpans)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsCommercials)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBoxVideo)).EndInit();
            this.tcSettings.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tcAudio.ResumeLayout(false);
            this.tabPage16.ResumeLayout(false);
            this.tabPage16.PerformLayout();
            this.tcAudioFiles.ResumeLayout(false);
            this.tabPage19.ResumeLayout(false);
            this.tabPage19.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tvVideo.ResumeLayout(false);
            this.tabPage18.ResumeLayout(false);
            this.tabPage18.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage9.PerformLayout();
            this.tcX264.ResumeLayout(false);
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            this.tabPage11.ResumeLayout(false);
            this.tabPage11.PerformLayout();
            this.tabPage12.ResumeLayout(false);
            this.tabPage12.PerformLayout();
            this.tabPage17.ResumeLayout(false);
            this.tabPage17.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage13.ResumeLayout(false);
            this.tabPage13.PerformLayout();
            this.tabPage14.ResumeLayout(false);
            this.tabPage14.PerformLayout();
            this.tabPage15.ResumeLayout(false);
            this.tabPage15.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button btnPlus60;
        private System.Windows.Forms.Button btnPlus30;
        private System.Windows.Forms.Button btnPlus10;
        private System.Windows.Forms.Button btnBack10;
        private System.Windows.Forms.Button btnBack60;
        private System.Windows.Forms.Button btnBack30;
        private System.Windows.Forms.DataGridView dgvCommSpans;
        private System.Windows.Forms.DataGridViewTextBoxColumn Start;
        private System.Windows.Forms.DataGridViewButtonColumn startGo;
        private System.Windows.Forms.DataGridViewTextBoxColumn End;
        private System.Windows.Forms.DataGridViewButtonColumn endGo;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label lblDuration;
        private System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Button btnSaveSpan;
        private System.Windows.Forms.PictureBox pictBoxVideo;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbFileName;
        private System.Windows.Forms.Panel plViewer;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.BindingSource bsCommercials;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button btnOutFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtOutFile;
        private System.Windows.Forms.ComboBox cbContainer;
        private System.Windows.Forms.TabControl tcSettings;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbAudioFormat;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbVideoFormat;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.CheckBox chkMultFiles;
        private System.Windows.Forms.CheckBox chkUseEDL;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtNewStart;
        private System.Windows.Forms.Button btnSetStart;
        private System.Windows.Forms.Button btnSetEnd;
        private System.Windows.Forms.TextBox txtNewEnd;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.CheckBox chkSRT;
        private System.Windows.Forms.TabControl tcAudio;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.TabControl tvVideo;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TextBox txtVideoBitrate;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chkResize;
        private System.Windows.Forms.TextBox txtTargetHeight;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtTargetWidth;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox txtCropBottom;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtCropTop;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtCropRight;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtCropLeft;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cbAACOutput;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cbAACObjectType;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cbAACVersion;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox cbX264RefFrames;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox cbX264Deblocking;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.ComboBox cbX264Level;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox cbX264Subpixel;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox cbX264BFrames;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.ComboBox cbX264InterPartitions;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.ComboBox cbX264IntraPartitions;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox cbX264RateControl;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox chkCABAC;
        private System.Windows.Forms.CheckBox chkDeblockingFilter;
        private System.Windows.Forms.CheckBox chkAUDelmiters;
        private System.Windows.Forms.CheckBox chkAnnexB;
        private System.Windows.Forms.CheckBox chkParallelEncoding;
        private System.Windows.Forms.TextBox txtQPConstant;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox txtQPMax;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox txtQPMin;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox txtTolerance;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox txtX264MaxKF;
        private System.Windows.Forms.TextBox txtX264MinKF;
        private System.Windows.Forms.CheckBox chkJointStereo;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox cbMP3Mode;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.ComboBox cbMP3Quality;
        private System.Windows.Forms.CheckBox chkInterlacedCoding;
        private System.Windows.Forms.TabControl tcX264;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.ComboBox cbX264AdaptiveBFrames;
        private System.Windows.Forms.CheckBox chkMixedRef;
        private System.Windows.Forms.CheckBox chkWeightedPrediction;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TabPage tabPage11;
        private System.Windows.Forms.CheckBox chkBFrameRef;
        private System.Windows.Forms.TabPage tabPage12;
        private System.Windows.Forms.TextBox txtH264Filter;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox txtFLACFilter;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox txtDTSFilter;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox txtAC3Filter;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox txtVC1Filter;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox txtMPEGFilter;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Button btnMediaInfo;
        private System.Windows.Forms.TextBox txtMPEGTSFilter;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox txtMPEGPSFilter;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox txtMKVFilter;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage13;
        private System.Windows.Forms.TabPage tabPage14;
        private System.Windows.Forms.TabPage tabPage15;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox txtBlockedFilters;
        private System.Windows.Forms.Button btnGotoEnd;
        private System.Windows.Forms.Button btnNewEndGo;
        private System.Windows.Forms.Button btnNewStartGo;
        private System.Windows.Forms.ComboBox cbMp3VBRMax;
        private System.Windows.Forms.ComboBox cbMp3VBRMin;
        private System.Windows.Forms.CheckBox chkEmbedMetadata;
        private System.Windows.Forms.ComboBox cbAacBitrate;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.ComboBox cbAc3Bitrate;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbMp3Bitrate;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TabPage tabPage16;
        private System.Windows.Forms.CheckBox chkForceStereo;
        private System.Windows.Forms.Button btnCreateProfile;
        private System.Windows.Forms.TabPage tabPage17;
        private System.Windows.Forms.Button btnSelectPrx;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.TextBox txtPrxPath;
        private System.Windows.Forms.TabPage tabPage18;
        private System.Windows.Forms.TextBox txtFramerate;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TabControl tcAudioFiles;
        private System.Windows.Forms.TabPage tabPage19;
        private System.Windows.Forms.ComboBox cbWtvCodec;
        private System.Windows.Forms.ComboBox cbWtvLanguage;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.ComboBox cbX264Profile;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Button btnPlusFive;
        private System.Windows.Forms.Button btnPlusOne;
        private System.Windows.Forms.Button btnPlusPointFive;
        private System.Windows.Forms.Button btnMinusPointFive;
        private System.Windows.Forms.Button btnMinusFive;
        private System.Windows.Forms.Button btnMinusOne;
    }
}
