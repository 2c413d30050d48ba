namespace DVRMStoMPEGSettings
{
    partial class Form1
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.txtTempDir = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.lbProfiles = new System.Windows.Forms.ListBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cbPriority = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnNewFrom = new System.Windows.Forms.Button();
            this.ddlPreferedAnalyzer = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label63 = new System.Windows.Forms.Label();
            this.txtMaxInstance = new System.Windows.Forms.TextBox();
            this.chkProcessFilesMissingArtifacts = new System.Windows.Forms.CheckBox();
            this.chkWatchRecursive = new System.Windows.Forms.CheckBox();
            this.txtMinFileSize = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.txtVideoTypes = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.txtWatchedExt = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.txtRemotePort = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.txtCleanupExt = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.txtFrequency = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.chkWatchedFolders = new System.Windows.Forms.CheckBox();
            this.txtWorkers = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtJobPath = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.chkQueueUpdate = new System.Windows.Forms.CheckBox();
            this.chkLogCheck = new System.Windows.Forms.CheckBox();
            this.chkLogDelete = new System.Windows.Forms.CheckBox();
            this.chkLogChange = new System.Windows.Forms.CheckBox();
            this.chkLogCreate = new System.Windows.Forms.CheckBox();
            this.txtPollTime = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.chkHandleDelete = new System.Windows.Forms.CheckBox();
            this.txtWaitTime = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtProcessArg = new System.Windows.Forms.TextBox();
            this.txtOutputDir = new System.Windows.Forms.TextBox();
            this.txtProcessDir = new System.Windows.Forms.TextBox();
            this.txtProcessExe = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.txtBookmarkEnd = new System.Windows.Forms.TextBox();
            this.label70 = new System.Windows.Forms.Label();
            this.chkWriteBookMarksOnChange = new System.Windows.Forms.CheckBox();
            this.chkAlwaysUseBookmarks = new System.Windows.Forms.CheckBox();
            this.chkWriteMSASLog = new System.Windows.Forms.CheckBox();
            this.chkWriteAddinDebugLog = new System.Windows.Forms.CheckBox();
            this.cbProcessProfile = new System.Windows.Forms.ComboBox();
            this.label39 = new System.Windows.Forms.Label();
            this.chkTreatAsTv = new System.Windows.Forms.CheckBox();
            this.cbTV43 = new System.Windows.Forms.ComboBox();
            this.label37 = new System.Windows.Forms.Label();
            this.cbTV169 = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.cbATSC43 = new System.Windows.Forms.ComboBox();
            this.label35 = new System.Windows.Forms.Label();
            this.cbATSC169 = new System.Windows.Forms.ComboBox();
            this.label34 = new System.Windows.Forms.Label();
            this.chkAutoZoom = new System.Windows.Forms.CheckBox();
            this.chkHandleKeys = new System.Windows.Forms.CheckBox();
            this.chkSkipCommercials = new System.Windows.Forms.CheckBox();
            this.chkDisplayOn = new System.Windows.Forms.CheckBox();
            this.chkWriteLog = new System.Windows.Forms.CheckBox();
            this.txtDisableTime = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.clbWhenWol = new System.Windows.Forms.CheckedListBox();
            this.btnTestWol = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.txtWolMac = new System.Windows.Forms.TextBox();
            this.txtBookmarkPath = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.chkPerUser = new System.Windows.Forms.CheckBox();
            this.chkTrackDVD = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.chkSuppressSkipMessage = new System.Windows.Forms.CheckBox();
            this.chkForwardOnly = new System.Windows.Forms.CheckBox();
            this.cbTerminate = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.cbToggleZoom = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.cbReprocess = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.chkSuppress = new System.Windows.Forms.CheckBox();
            this.cbCCToggle = new System.Windows.Forms.ComboBox();
            this.label27 = new System.Windows.Forms.Label();
            this.cbSkipOff = new System.Windows.Forms.ComboBox();
            this.label22 = new System.Windows.Forms.Label();
            this.cbSkipOn = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.cbBack = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cbForward = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cbDisableKey = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.chkSkipBack = new System.Windows.Forms.CheckBox();
            this.cbScanChoice = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtCommPath = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.chkAutoSettings = new System.Windows.Forms.CheckBox();
            this.cbSkipDisplayType = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtskipBoxMinMinutes = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtMaxSkipMin = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.chkMSASEvents = new System.Windows.Forms.CheckBox();
            this.chkAutoSkip = new System.Windows.Forms.CheckBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.chkStoreXmlWithFiles = new System.Windows.Forms.CheckBox();
            this.txtAffinity = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.chkAddMTtoMD = new System.Windows.Forms.CheckBox();
            this.txtMaxWait = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.chkStandby = new System.Windows.Forms.CheckBox();
            this.cbDelayProcessing = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.cbProfile = new System.Windows.Forms.ComboBox();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.txtSageRecPath = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.chkSageSaveXml = new System.Windows.Forms.CheckBox();
            this.chkUseWebserver = new System.Windows.Forms.CheckBox();
            this.txtSageFileUrl = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.btnTestSageWebserver = new System.Windows.Forms.Button();
            this.chkUseSage = new System.Windows.Forms.CheckBox();
            this.txtSagePassword = new System.Windows.Forms.TextBox();
            this.label44 = new System.Windows.Forms.Label();
            this.txtSageUsername = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.txtSageServer = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.cbRWTimerMode = new System.Windows.Forms.ComboBox();
            this.label52 = new System.Windows.Forms.Label();
            this.txtRWWatchedExe = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.txtRWPort = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.txtRWHost = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.label61 = new System.Windows.Forms.Label();
            this.tcFilters = new System.Windows.Forms.TabControl();
            this.tpMPCVideo = new System.Windows.Forms.TabPage();
            this.mcbMpcVideo = new DVRMStoMPEGSettings.MeritComboBox();
            this.chkVC1_Ffmpeg = new System.Windows.Forms.CheckBox();
            this.label53 = new System.Windows.Forms.Label();
            this.chkH264_Ffmpeg = new System.Windows.Forms.CheckBox();
            this.chkXvid = new System.Windows.Forms.CheckBox();
            this.chkDivx = new System.Windows.Forms.CheckBox();
            this.chkMSMpeg4 = new System.Windows.Forms.CheckBox();
            this.chkH263 = new System.Windows.Forms.CheckBox();
            this.chkWMV = new System.Windows.Forms.CheckBox();
            this.chkVP6 = new System.Windows.Forms.CheckBox();
            this.chkFlash = new System.Windows.Forms.CheckBox();
            this.chkAMV = new System.Windows.Forms.CheckBox();
            this.chkTheora = new System.Windows.Forms.CheckBox();
            this.chkSVQ3 = new System.Windows.Forms.CheckBox();
            this.chkVC1DXVA = new System.Windows.Forms.CheckBox();
            this.chkH264DXVA = new System.Windows.Forms.CheckBox();
            this.lblMPCVideoFormats = new System.Windows.Forms.Label();
            this.tpMPCAudio = new System.Windows.Forms.TabPage();
            this.mcbMpcAudio = new DVRMStoMPEGSettings.MeritComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbDtsSpeakers = new System.Windows.Forms.RadioButton();
            this.rbDtsSpdif = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbAc3Speakers = new System.Windows.Forms.RadioButton();
            this.rbAc3Spdif = new System.Windows.Forms.RadioButton();
            this.chkAllTypes = new System.Windows.Forms.CheckBox();
            this.chkAacStereo = new System.Windows.Forms.CheckBox();
            this.label60 = new System.Windows.Forms.Label();
            this.chkDtsLFE = new System.Windows.Forms.CheckBox();
            this.cbDtsSpeakers = new System.Windows.Forms.ComboBox();
            this.label56 = new System.Windows.Forms.Label();
            this.chkAc3DRC = new System.Windows.Forms.CheckBox();
            this.chkAc3LFE = new System.Windows.Forms.CheckBox();
            this.cbAc3Speakers = new System.Windows.Forms.ComboBox();
            this.cbOutputSampleFormat = new System.Windows.Forms.ComboBox();
            this.label55 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.meritComboBox5 = new DVRMStoMPEGSettings.MeritComboBox();
            this.meritComboBox4 = new DVRMStoMPEGSettings.MeritComboBox();
            this.meritComboBox3 = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbMpcMpegDecoder = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbMpcMpegSplit = new DVRMStoMPEGSettings.MeritComboBox();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.msdkMPEG2Decoder = new DVRMStoMPEGSettings.MeritComboBox();
            this.msdkH264Decoder = new DVRMStoMPEGSettings.MeritComboBox();
            this.msdkH264Encoder = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbScale = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbCrop = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbH264Encoder = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbMp4Muxer = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbMp3Encoder = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbAc3Encoder = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbAacEncoder = new DVRMStoMPEGSettings.MeritComboBox();
            this.mcbDsCutter = new DVRMStoMPEGSettings.MeritComboBox();
            this.tabPage11 = new System.Windows.Forms.TabPage();
            this.chkChangeOnStop = new System.Windows.Forms.CheckBox();
            this.cbRes480i30 = new System.Windows.Forms.ComboBox();
            this.label69 = new System.Windows.Forms.Label();
            this.cbRes480p60 = new System.Windows.Forms.ComboBox();
            this.label68 = new System.Windows.Forms.Label();
            this.cbRes720p60 = new System.Windows.Forms.ComboBox();
            this.label67 = new System.Windows.Forms.Label();
            this.cbRes1080p24 = new System.Windows.Forms.ComboBox();
            this.label66 = new System.Windows.Forms.Label();
            this.cbRes1080p60 = new System.Windows.Forms.ComboBox();
            this.label65 = new System.Windows.Forms.Label();
            this.cbRes1080i30 = new System.Windows.Forms.ComboBox();
            this.label64 = new System.Windows.Forms.Label();
            this.chkPromptToChangeResolution = new System.Windows.Forms.CheckBox();
            this.chkChangeResolution = new System.Windows.Forms.CheckBox();
            this.tabPage14 = new System.Windows.Forms.TabPage();
            this.btnAddNew = new System.Windows.Forms.Button();
            this.txtHAExperienceID = new System.Windows.Forms.TextBox();
            this.label80 = new System.Windows.Forms.Label();
            this.btnHAExperienceRemove = new System.Windows.Forms.Button();
            this.btnHAExperienceAdd = new System.Windows.Forms.Button();
            this.cbHAExperienceEvent = new System.Windows.Forms.ComboBox();
            this.label79 = new System.Windows.Forms.Label();
            this.cbHAExperience = new System.Windows.Forms.ComboBox();
            this.label78 = new System.Windows.Forms.Label();
            this.label77 = new System.Windows.Forms.Label();
            this.lbHAEvents = new System.Windows.Forms.ListBox();
            this.cbHAScenes = new System.Windows.Forms.ComboBox();
            this.cbHAPCUsers = new System.Windows.Forms.ComboBox();
            this.label76 = new System.Windows.Forms.Label();
            this.label75 = new System.Windows.Forms.Label();
            this.cbHAUnits = new System.Windows.Forms.ComboBox();
            this.cbHAUsers = new System.Windows.Forms.ComboBox();
            this.label72 = new System.Windows.Forms.Label();
            this.cbHAType = new System.Windows.Forms.ComboBox();
            this.txtHAPassword = new System.Windows.Forms.TextBox();
            this.label73 = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.btnFind = new System.Windows.Forms.Button();
            this.label71 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.label57 = new System.Windows.Forms.Label();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.comboBox3 = new System.Windows.Forms.ComboBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.comboBox4 = new System.Windows.Forms.ComboBox();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.tabPage12 = new System.Windows.Forms.TabPage();
            this.meritComboBox1 = new DVRMStoMPEGSettings.MeritComboBox();
            this.tabPage13 = new System.Windows.Forms.TabPage();
            this.meritComboBox2 = new DVRMStoMPEGSettings.MeritComboBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tcFilters.SuspendLayout();
            this.tpMPCVideo.SuspendLayout();
            this.tpMPCAudio.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.tabPage10.SuspendLayout();
            this.tabPage11.SuspendLayout();
            this.tabPage14.SuspendLayout();
            this.tabPage12.SuspendLayout();
            this.tabPage13.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtTempDir
            // 
            this.txtTempDir.Location = new System.Drawing.Point(118, 8);
            this.txtTempDir.Name = "txtTempDir";
            this.txtTempDir.Size = new System.Drawing.Size(390, 20);
            this.txtTempDir.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtTempDir, "Folder where temporary files will be stored.  Contents will be deleted.");
            this.txtTempDir.DoubleClick += new System.EventHandler(this.txt_Clicked);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 23);
            this.label1.TabIndex = 1;
            this.label1.Text = "Temp Directory";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(68, 436);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(90, 23);
            this.btnNew.TabIndex = 11;
            this.btnNew.Text = "New Profile";
            this.toolTip1.SetToolTip(this.btnNew, "Create a new action profile.");
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);

            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(256, 436);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(90, 23);
            this.btnDelete.TabIndex = 15;
            this.btnDelete.Text = "Delete Profile";
            this.toolTip1.SetToolTip(this.btnDelete, "Delete the selected profile.");
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // lbProfiles
            // 
            this.lbProfiles.Location = new System.Drawing.Point(6, 88);
            this.lbProfiles.Name = "lbProfiles";
            this.lbProfiles.ScrollAlwaysVisible = true;
            this.lbProfiles.Size = new System.Drawing.Size(503, 342);
            this.lbProfiles.Sorted = true;
            this.lbProfiles.TabIndex = 9;
            this.toolTip1.SetToolTip(this.lbProfiles, "List of action profiles");
            this.lbProfiles.DoubleClick += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(362, 519);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.TabIndex = 101;
            this.btnSave.Text = "Save";
            this.toolTip1.SetToolTip(this.btnSave, "Save settings and close.");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(162, 436);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(90, 23);
            this.btnEdit.TabIndex = 13;
            this.btnEdit.Text = "Edit Profile";
            this.toolTip1.SetToolTip(this.btnEdit, "Edit the selected profile.");
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);

            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(450, 519);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 103;
            this.btnClose.Text = "Close";
            this.toolTip1.SetToolTip(this.btnClose, "Close without saving.");
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 30);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(104, 23);
            this.label6.TabIndex = 18;
            this.label6.Text = "Default Priority";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPriority
            // 
            this.cbPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPriority.Location = new System.Drawing.Point(118, 32);
            this.cbPriority.Name = "cbPriority";
            this.cbPriority.Size = new System.Drawing.Size(390, 21);
            this.cbPriority.Sorted = true;
            this.cbPriority.TabIndex = 5;
            this.toolTip1.SetToolTip(this.cbPriority, "Process priority for command line applications.");
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage11);
            this.tabControl1.Controls.Add(this.tabPage14);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(522, 502);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnNewFrom);
            this.tabPage1.Controls.Add(this.ddlPreferedAnalyzer);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.btnEdit);
            this.tabPage1.Controls.Add(this.lbProfiles);
            this.tabPage1.Controls.Add(this.btnDelete);
            this.tabPage1.Controls.Add(this.btnNew);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.txtTempDir);
            this.tabPage1.Controls.Add(this.cbPriority);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(514, 476);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "DVRMSToolbox";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnNewFrom
            // 
            this.btnNewFrom.Location = new System.Drawing.Point(350, 436);
            this.btnNewFrom.Name = "btnNewFrom";
            this.btnNewFrom.Size = new System.Drawing.Size(103, 23);
            this.btnNewFrom.TabIndex = 17;
            this.btnNewFrom.Text = "New Profile From";
            this.toolTip1.SetToolTip(this.btnNewFrom, "Create a new action profile based on an existing profile.");
            this.btnNewFrom.Click += new System.EventHandler(this.btnNewFrom_Click);
            // 
            // ddlPreferedAnalyzer
            // 
            this.ddlPreferedAnalyzer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlPreferedAnalyzer.Location = new System.Drawing.Point(118, 56);
            this.ddlPreferedAnalyzer.Name = "ddlPreferedAnalyzer";
            this.ddlPreferedAnalyzer.Size = new System.Drawing.Size(390, 21);
            this.ddlPreferedAnalyzer.Sorted = true;
            this.ddlPreferedAnalyzer.TabIndex = 7;
            this.toolTip1.SetToolTip(this.ddlPreferedAnalyzer, "Select the prefered commercial analyzer.");
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 54);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(104, 23);
            this.label15.TabIndex = 20;
            this.label15.Text = "Prefered Analyzer";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label63);
            this.tabPage2.Controls.Add(this.txtMaxInstance);
            this.tabPage2.Controls.Add(this.chkProcessFilesMissingArtifacts);
            this.tabPage2.Controls.Add(this.chkWatchRecursive);
            this.tabPage2.Controls.Add(this.txtMinFileSize);
            this.tabPage2.Controls.Add(this.label48);
            this.tabPage2.Controls.Add(this.txtVideoTypes);
            this.tabPage2.Controls.Add(this.label47);
            this.tabPage2.Controls.Add(this.txtWatchedExt);
            this.tabPage2.Controls.Add(this.label40);
            this.tabPage2.Controls.Add(this.txtRemotePort);
            this.tabPage2.Controls.Add(this.label38);
            this.tabPage2.Controls.Add(this.txtCleanupExt);
            this.tabPage2.Controls.Add(this.label28);
            this.tabPage2.Controls.Add(this.txtFrequency);
            this.tabPage2.Controls.Add(this.label24);
            this.tabPage2.Controls.Add(this.chkWatchedFolders);
            this.tabPage2.Controls.Add(this.txtWorkers);
            this.tabPage2.Controls.Add(this.label23);
            this.tabPage2.Controls.Add(this.txtJobPath);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.txtPrefix);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.chkQueueUpdate);
            this.tabPage2.Controls.Add(this.chkLogCheck);
            this.tabPage2.Controls.Add(this.chkLogDelete);
            this.tabPage2.Controls.Add(this.chkLogChange);
            this.tabPage2.Controls.Add(this.chkLogCreate);
            this.tabPage2.Controls.Add(this.txtPollTime);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.chkHandleDelete);
            this.tabPage2.Controls.Add(this.txtWaitTime);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.txtProcessArg);
            this.tabPage2.Controls.Add(this.txtOutputDir);
            this.tabPage2.Controls.Add(this.txtProcessDir);
            this.tabPage2.Controls.Add(this.txtProcessExe);
            this.tabPage2.Controls.Add(this.label4);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(192, 74);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "File Watcher";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label63
            // 
            this.label63.Location = new System.Drawing.Point(260, 372);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(97, 23);
            this.label63.TabIndex = 76;
            this.label63.Text = "Max Instance:";
            this.label63.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMaxInstance
            // 
            this.txtMaxInstance.Location = new System.Drawing.Point(363, 374);
            this.txtMaxInstance.Name = "txtMaxInstance";
            this.txtMaxInstance.Size = new System.Drawing.Size(135, 20);
            this.txtMaxInstance.TabIndex = 30;
            this.toolTip1.SetToolTip(this.txtMaxInstance, "Maximum instances of DVRMStoMPEG the FW will run at one time.");
            // 
            // chkProcessFilesMissingArtifacts
            // 
            this.chkProcessFilesMissingArtifacts.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkProcessFilesMissingArtifacts.Location = new System.Drawing.Point(321, 422);
            this.chkProcessFilesMissingArtifacts.Name = "chkProcessFilesMissingArtifacts";
            this.chkProcessFilesMissingArtifacts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkProcessFilesMissingArtifacts.Size = new System.Drawing.Size(177, 24);
            this.chkProcessFilesMissingArtifacts.TabIndex = 50;
            this.chkProcessFilesMissingArtifacts.Text = "Process Files Missing Artifacts";
            this.chkProcessFilesMissingArtifacts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.chkProcessFilesMissingArtifacts, "Process files without commercial files when the FW starts.");
            // 
            // chkWatchRecursive
            // 
            this.chkWatchRecursive.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWatchRecursive.Location = new System.Drawing.Point(162, 450);
            this.chkWatchRecursive.Name = "chkWatchRecursive";
            this.chkWatchRecursive.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkWatchRecursive.Size = new System.Drawing.Size(138, 16);
            this.chkWatchRecursive.TabIndex = 54;
            this.chkWatchRecursive.Text = "Recursive Watch";
            this.chkWatchRecursive.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.chkWatchRecursive, "If selected the file watcher will watch subfolders of the watched directories");
            // 
            // txtMinFileSize
            // 
            this.txtMinFileSize.Location = new System.Drawing.Point(111, 374);
            this.txtMinFileSize.Name = "txtMinFileSize";
            this.txtMinFileSize.Size = new System.Drawing.Size(135, 20);
            this.txtMinFileSize.TabIndex = 28;
            this.toolTip1.SetToolTip(this.txtMinFileSize, "Minimum size in MB for queuing a file.  Set to 0 to not limit queuing.  When val" +
                    "ue is greater than 0, \"Queue on Update\" should be selected as well.");
            // 
            // label48
            // 
            this.label48.Location = new System.Drawing.Point(8, 372);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(96, 23);
            this.label48.TabIndex = 74;
            this.label48.Text = "Min File Size";
            this.label48.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtVideoTypes
            // 
            this.txtVideoTypes.Location = new System.Drawing.Point(112, 351);
            this.txtVideoTypes.Name = "txtVideoTypes";
            this.txtVideoTypes.Size = new System.Drawing.Size(387, 20);
            this.txtVideoTypes.TabIndex = 26;
            this.toolTip1.SetToolTip(this.txtVideoTypes, "Extensions to treat as video types for the purpose of deleting \"Cleanup Ext\".");
            // 
            // label47
            // 
            this.label47.Location = new System.Drawing.Point(8, 349);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(104, 23);
            this.label47.TabIndex = 72;
            this.label47.Text = "Video Types";
            this.label47.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtWatchedExt
            // 
            this.txtWatchedExt.Location = new System.Drawing.Point(112, 325);
            this.txtWatchedExt.Name = "txtWatchedExt";
            this.txtWatchedExt.Size = new System.Drawing.Size(387, 20);
            this.txtWatchedExt.TabIndex = 24;
            this.toolTip1.SetToolTip(this.txtWatchedExt, "Extensions to watch for in \".dvr-ms, .mpg\" format.");
            // 
            // label40
            // 
            this.label40.Location = new System.Drawing.Point(8, 325);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(104, 23);
            this.label40.TabIndex = 70;
            this.label40.Text = "Watched Ext";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtRemotePort
            // 
            this.txtRemotePort.Location = new System.Drawing.Point(112, 302);
            this.txtRemotePort.Name = "txtRemotePort";
            this.txtRemotePort.Size = new System.Drawing.Size(387, 20);
            this.txtRemotePort.TabIndex = 22;
            this.toolTip1.SetToolTip(this.txtRemotePort, "Remote port the FW Job service will listen on.  \r\nNOTE: This port or the FW appli" +
                    "cation must be allowed\r\nthrough the local firewall.");
            // 
            // label38
            // 
            this.label38.Location = new System.Drawing.Point(8, 302);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(104, 23);
            this.label38.TabIndex = 68;
            this.label38.Text = "Remote Port";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCleanupExt
            // 
            this.txtCleanupExt.Location = new System.Drawing.Point(111, 276);
            this.txtCleanupExt.Name = "txtCleanupExt";
            this.txtCleanupExt.Size = new System.Drawing.Size(387, 20);
            this.txtCleanupExt.TabIndex = 21;
            this.toolTip1.SetToolTip(this.txtCleanupExt, "File extensions to match and delete when corresponding Windows Media Center file" +
                    " is deleted.  \r\nEnter in comma seperated format; txt,edl for e.g.");
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(7, 276);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(104, 23);
            this.label28.TabIndex = 66;
            this.label28.Text = "Cleanup Ext";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFrequency
            // 
            this.txtFrequency.Location = new System.Drawing.Point(112, 250);
            this.txtFrequency.Name = "txtFrequency";
            this.txtFrequency.Size = new System.Drawing.Size(387, 20);
            this.txtFrequency.TabIndex = 19;
            this.toolTip1.SetToolTip(this.txtFrequency, "How often, in days, to run the xml cleanup process.  Only runs if \"Cleanup Xml\" i" +
                    "s checked.");
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(8, 250);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(104, 23);
            this.label24.TabIndex = 64;
            this.label24.Text = "Cleanup Frequency";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkWatchedFolders
            // 
            this.chkWatchedFolders.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWatchedFolders.Location = new System.Drawing.Point(321, 450);
            this.chkWatchedFolders.Name = "chkWatchedFolders";
            this.chkWatchedFolders.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkWatchedFolders.Size = new System.Drawing.Size(177, 16);
            this.chkWatchedFolders.TabIndex = 56;
            this.chkWatchedFolders.Text = "Include Watched Folders";
            this.chkWatchedFolders.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.chkWatchedFolders, "Examine \"Watched Folders\" when cleaning up xml  files to recorded tv.");
            // 
            // txtWorkers
            // 
            this.txtWorkers.Location = new System.Drawing.Point(112, 226);
            this.txtWorkers.Name = "txtWorkers";
            this.txtWorkers.Size = new System.Drawing.Size(387, 20);
            this.txtWorkers.TabIndex = 17;
            this.toolTip1.SetToolTip(this.txtWorkers, "Number of simultaneous instances of DVRMStoMPEG that can do work.");
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(8, 226);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(96, 23);
            this.label23.TabIndex = 61;
            this.label23.Text = "Workers";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtJobPath
            // 
            this.txtJobPath.Location = new System.Drawing.Point(112, 202);
            this.txtJobPath.Name = "txtJobPath";
            this.txtJobPath.Size = new System.Drawing.Size(387, 20);
            this.txtJobPath.TabIndex = 15;
            this.toolTip1.SetToolTip(this.txtJobPath, "Path to the FWJobs folder.");
            this.txtJobPath.DoubleClick += new System.EventHandler(this.txt_Clicked);
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 202);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(96, 23);
            this.label13.TabIndex = 59;
            this.label13.Text = "Job Path";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPrefix
            // 
            this.txtPrefix.Location = new System.Drawing.Point(112, 178);
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(387, 20);
            this.txtPrefix.TabIndex = 13;
            this.toolTip1.SetToolTip(this.txtPrefix, "Text prefixed on input file to create output filename.");
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 178);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 23);
            this.label2.TabIndex = 57;
            this.label2.Text = "Prefix";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkQueueUpdate
            // 
            this.chkQueueUpdate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkQueueUpdate.Location = new System.Drawing.Point(321, 398);
            this.chkQueueUpdate.Name = "chkQueueUpdate";
            this.chkQueueUpdate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkQueueUpdate.Size = new System.Drawing.Size(177, 24);
            this.chkQueueUpdate.TabIndex = 44;
            this.chkQueueUpdate.Text = "Queue on Update";
            this.chkQueueUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.chkQueueUpdate, "Add the updated Windows Media Center file to the watched list queue if it doesn\'t" +
                    " exist when it is updated.");
            // 
            // chkLogCheck
            // 
            this.chkLogCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkLogCheck.Location = new System.Drawing.Point(162, 398);
            this.chkLogCheck.Name = "chkLogCheck";
            this.chkLogCheck.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkLogCheck.Size = new System.Drawing.Size(138, 24);
            this.chkLogCheck.TabIndex = 42;
            this.chkLogCheck.Text = "Log Poll";
            this.chkLogCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.chkLogCheck, "Create an event log entry with the results of each inspection of the wacthed lis" +
                    "t.");
            // 
            // chkLogDelete
            // 
            this.chkLogDelete.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkLogDelete.Location = new System.Drawing.Point(162, 422);
            this.chkLogDelete.Name = "chkLogDelete";
            this.chkLogDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkLogDelete.Size = new System.Drawing.Size(138, 24);
            this.chkLogDelete.TabIndex = 48;
            this.chkLogDelete.Text = "Log Delete";
            this.chkLogDelete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.chkLogDelete, "Create an event log entry when a Windows Media Center file is deleted in the Wat" +
                    "ched Directory.");
            // 
            // chkLogChange
            // 
            this.chkLogChange.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkLogChange.Location = new System.Drawing.Point(6, 422);
            this.chkLogChange.Name = "chkLogChange";
            this.chkLogChange.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkLogChange.Size = new System.Drawing.Size(137, 24);
            this.chkLogChange.TabIndex = 46;
            this.chkLogChange.Text = "Log Write";
            this.chkLogChange.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.chkLogChange, "Create an event log entry each time a watched file is written to.");
            // 
            // chkLogCreate
            // 
            this.chkLogCreate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkLogCreate.Location = new System.Drawing.Point(6, 398);
            this.chkLogCreate.Name = "chkLogCreate";
            this.chkLogCreate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkLogCreate.Size = new System.Drawing.Size(137, 24);
            this.chkLogCreate.TabIndex = 40;
            this.chkLogCreate.Text = "Log Create";
            this.chkLogCreate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.chkLogCreate, "Create an event log entry when a Windows Media Center file is created in the Wat" +
                    "ched Directory.");
            // 
            // txtPollTime
            // 
            this.txtPollTime.Location = new System.Drawing.Point(112, 154);
            this.txtPollTime.Name = "txtPollTime";
            this.txtPollTime.Size = new System.Drawing.Size(387, 20);
            this.txtPollTime.TabIndex = 11;
            this.toolTip1.SetToolTip(this.txtPollTime, "Number of seconds between watch list inspections.");
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 154);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 23);
            this.label7.TabIndex = 50;
            this.label7.Text = "Poll Time (Sec)";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkHandleDelete
            // 
            this.chkHandleDelete.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkHandleDelete.Location = new System.Drawing.Point(6, 446);
            this.chkHandleDelete.Name = "chkHandleDelete";
            this.chkHandleDelete.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkHandleDelete.Size = new System.Drawing.Size(137, 24);
            this.chkHandleDelete.TabIndex = 52;
            this.chkHandleDelete.Text = "Automatic Cleanup";
            this.chkHandleDelete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.chkHandleDelete, "Automattically delete \"Cleanup Ext\" when a video file is deleted.\r\n");
            // 
            // txtWaitTime
            // 
            this.txtWaitTime.Location = new System.Drawing.Point(112, 130);
            this.txtWaitTime.Name = "txtWaitTime";
            this.txtWaitTime.Size = new System.Drawing.Size(387, 20);
            this.txtWaitTime.TabIndex = 9;
            this.toolTip1.SetToolTip(this.txtWaitTime, "Amount of time to wait for a file to stop being written to.");
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 130);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(96, 23);
            this.label5.TabIndex = 47;
            this.label5.Text = "Wait Time (Min)";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtProcessArg
            // 
            this.txtProcessArg.Location = new System.Drawing.Point(112, 32);
            this.txtProcessArg.Name = "txtProcessArg";
            this.txtProcessArg.Size = new System.Drawing.Size(387, 20);
            this.txtProcessArg.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtProcessArg, "Arguments to use when executing process exe.  {0} = input file {1} = output file" +
                    ".");
            // 
            // txtOutputDir
            // 
            this.txtOutputDir.Location = new System.Drawing.Point(112, 56);
            this.txtOutputDir.Name = "txtOutputDir";
            this.txtOutputDir.Size = new System.Drawing.Size(387, 20);
            this.txtOutputDir.TabIndex = 5;
            this.toolTip1.SetToolTip(this.txtOutputDir, "Folder to output processed file.");
            this.txtOutputDir.DoubleClick += new System.EventHandler(this.txt_Clicked);
            // 
            // txtProcessDir
            // 
            this.txtProcessDir.AcceptsReturn = true;
            this.txtProcessDir.Location = new System.Drawing.Point(112, 80);
            this.txtProcessDir.Multiline = true;
            this.txtProcessDir.Name = "txtProcessDir";
            this.txtProcessDir.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtProcessDir.Size = new System.Drawing.Size(387, 47);
            this.txtProcessDir.TabIndex = 7;
            this.toolTip1.SetToolTip(this.txtProcessDir, "Folders to watch for files.");
            this.txtProcessDir.DoubleClick += new System.EventHandler(this.txt_Clicked);
            // 
            // txtProcessExe
            // 
            this.txtProcessExe.Location = new System.Drawing.Point(112, 8);
            this.txtProcessExe.Name = "txtProcessExe";
            this.txtProcessExe.Size = new System.Drawing.Size(387, 20);
            this.txtProcessExe.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtProcessExe, "Executable that will be run when Windows Media Center file is moved to process q" +
                    "ueue.");
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(104, 23);
            this.label4.TabIndex = 40;
            this.label4.Text = "Watched Directories";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 23);
            this.label3.TabIndex = 39;
            this.label3.Text = "Output Directory";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 32);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(96, 23);
            this.label8.TabIndex = 38;
            this.label8.Text = "Process Arg";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 8);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(96, 23);
            this.label9.TabIndex = 37;
            this.label9.Text = "Process Exe";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.txtBookmarkEnd);
            this.tabPage5.Controls.Add(this.label70);
            this.tabPage5.Controls.Add(this.chkWriteBookMarksOnChange);
            this.tabPage5.Controls.Add(this.chkAlwaysUseBookmarks);
            this.tabPage5.Controls.Add(this.chkWriteMSASLog);
            this.tabPage5.Controls.Add(this.chkWriteAddinDebugLog);
            this.tabPage5.Controls.Add(this.cbProcessProfile);
            this.tabPage5.Controls.Add(this.label39);
            this.tabPage5.Controls.Add(this.chkTreatAsTv);
            this.tabPage5.Controls.Add(this.cbTV43);
            this.tabPage5.Controls.Add(this.label37);
            this.tabPage5.Controls.Add(this.cbTV169);
            this.tabPage5.Controls.Add(this.label36);
            this.tabPage5.Controls.Add(this.cbATSC43);
            this.tabPage5.Controls.Add(this.label35);
            this.tabPage5.Controls.Add(this.cbATSC169);
            this.tabPage5.Controls.Add(this.label34);
            this.tabPage5.Controls.Add(this.chkAutoZoom);
            this.tabPage5.Controls.Add(this.chkHandleKeys);
            this.tabPage5.Controls.Add(this.chkSkipCommercials);
            this.tabPage5.Controls.Add(this.chkDisplayOn);
            this.tabPage5.Controls.Add(this.chkWriteLog);
            this.tabPage5.Controls.Add(this.txtDisableTime);
            this.tabPage5.Controls.Add(this.label17);
            this.tabPage5.Controls.Add(this.clbWhenWol);
            this.tabPage5.Controls.Add(this.btnTestWol);
            this.tabPage5.Controls.Add(this.label30);
            this.tabPage5.Controls.Add(this.txtWolMac);
            this.tabPage5.Controls.Add(this.txtBookmarkPath);
            this.tabPage5.Controls.Add(this.label29);
            this.tabPage5.Controls.Add(this.chkPerUser);
            this.tabPage5.Controls.Add(this.chkTrackDVD);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(192, 74);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "MC Addin";
            this.tabPage5.UseVisualStyleBackColor = true;

            // 
            // txtBookmarkEnd
            // 
            this.txtBookmarkEnd.Location = new System.Drawing.Point(394, 32);
            this.txtBookmarkEnd.Name = "txtBookmarkEnd";
            this.txtBookmarkEnd.Size = new System.Drawing.Size(105, 20);
            this.txtBookmarkEnd.TabIndex = 121;
            this.toolTip1.SetToolTip(this.txtBookmarkEnd, "Number of seconds from the end where bookmarks will be ignored.");
            // 
            // label70
            // 
            this.label70.Location = new System.Drawing.Point(264, 32);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(130, 23);
            this.label70.TabIndex = 122;
            this.label70.Text = "Ingore Bookmark Time:";
            this.label70.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.label70, "Number of seconds to stop handling keypresses.");
            // 
            // chkWriteBookMarksOnChange
            // 
            this.chkWriteBookMarksOnChange.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWriteBookMarksOnChange.Location = new System.Drawing.Point(157, 132);
            this.chkWriteBookMarksOnChange.Name = "chkWriteBookMarksOnChange";
            this.chkWriteBookMarksOnChange.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkWriteBookMarksOnChange.Size = new System.Drawing.Size(178, 24);
            this.chkWriteBookMarksOnChange.TabIndex = 120;
            this.chkWriteBookMarksOnChange.Text = "Save Bookmarks On Change";
            this.toolTip1.SetToolTip(this.chkWriteBookMarksOnChange, "Write the bookmark file each time the position changes.  \r\nIf not checked bookma" +
                    "rks will be written on pause/stop, \r\nbut this may not work because MSAS is not" +
                    " reliable.");
            // 
            // chkAlwaysUseBookmarks
            // 
            this.chkAlwaysUseBookmarks.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAlwaysUseBookmarks.Location = new System.Drawing.Point(356, 132);
            this.chkAlwaysUseBookmarks.Name = "chkAlwaysUseBookmarks";
            this.chkAlwaysUseBookmarks.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAlwaysUseBookmarks.Size = new System.Drawing.Size(143, 24);
            this.chkAlwaysUseBookmarks.TabIndex = 119;
            this.chkAlwaysUseBookmarks.Text = "Always Use Bookmarks";
            this.toolTip1.SetToolTip(this.chkAlwaysUseBookmarks, "Always use bookmarks to set position when starting playback.");
            // 
            // chkWriteMSASLog
            // 
            this.chkWriteMSASLog.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWriteMSASLog.Location = new System.Drawing.Point(6, 132);
            this.chkWriteMSASLog.Name = "chkWriteMSASLog";
            this.chkWriteMSASLog.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkWriteMSASLog.Size = new System.Drawing.Size(120, 24);
            this.chkWriteMSASLog.TabIndex = 23;
            this.chkWriteMSASLog.Text = "Write MSAS log";
            this.toolTip1.SetToolTip(this.chkWriteMSASLog, "Write a detailed MSAS debug log to %PUBLIC%\\DVRMSToolbox\\ehmsas_###.log");
            // 
            // chkWriteAddinDebugLog
            // 
            this.chkWriteAddinDebugLog.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWriteAddinDebugLog.Location = new System.Drawing.Point(379, 109);
            this.chkWriteAddinDebugLog.Name = "chkWriteAddinDebugLog";
            this.chkWriteAddinDebugLog.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkWriteAddinDebugLog.Size = new System.Drawing.Size(120, 24);
            this.chkWriteAddinDebugLog.TabIndex = 21;
            this.chkWriteAddinDebugLog.Text = "Write Debug Log";
            this.toolTip1.SetToolTip(this.chkWriteAddinDebugLog, "Write a detailed debug log to %PUBLIC%\\DVRMSToolbox\\ehexthost_###.log");
            // 
            // cbProcessProfile
            // 
            this.cbProcessProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProcessProfile.Location = new System.Drawing.Point(110, 258);
            this.cbProcessProfile.Name = "cbProcessProfile";
            this.cbProcessProfile.Size = new System.Drawing.Size(389, 21);
            this.cbProcessProfile.Sorted = true;
            this.cbProcessProfile.TabIndex = 39;
            this.toolTip1.SetToolTip(this.cbProcessProfile, "Profile that will be used when the show is reprocessed from Media Center (press 4" +
                    " on the remote).");
            // 
            // label39
            // 
            this.label39.Location = new System.Drawing.Point(6, 258);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(104, 23);
            this.label39.TabIndex = 118;
            this.label39.Text = "Process Profile";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.label39, "Number of seconds to stop handling keypresses.");
            // 
            // chkTreatAsTv
            // 
            this.chkTreatAsTv.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTreatAsTv.Location = new System.Drawing.Point(215, 109);
            this.chkTreatAsTv.Name = "chkTreatAsTv";
            this.chkTreatAsTv.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkTreatAsTv.Size = new System.Drawing.Size(120, 24);
            this.chkTreatAsTv.TabIndex = 19;
            this.chkTreatAsTv.Text = "Treat As Tv";
            this.toolTip1.SetToolTip(this.chkTreatAsTv, "All content will be treated as TV content \r\n(i.e. no distiction will be made b/w" +
                    " ATSC \r\nand other content types).");
            // 
            // cbTV43
            // 
            this.cbTV43.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTV43.Location = new System.Drawing.Point(110, 234);
            this.cbTV43.Name = "cbTV43";
            this.cbTV43.Size = new System.Drawing.Size(389, 21);
            this.cbTV43.Sorted = true;
            this.cbTV43.TabIndex = 37;
            this.toolTip1.SetToolTip(this.cbTV43, "Zoom setting for TV 4x3");
            // 
            // label37
            // 
            this.label37.Location = new System.Drawing.Point(6, 234);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(104, 23);
            this.label37.TabIndex = 115;
            this.label37.Text = "TV 4x3";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbTV169
            // 
            this.cbTV169.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTV169.Location = new System.Drawing.Point(110, 210);
            this.cbTV169.Name = "cbTV169";
            this.cbTV169.Size = new System.Drawing.Size(389, 21);
            this.cbTV169.Sorted = true;
            this.cbTV169.TabIndex = 35;
            this.toolTip1.SetToolTip(this.cbTV169, "Zoom setting for TV 16x9");
            // 
            // label36
            // 
            this.label36.Location = new System.Drawing.Point(6, 210);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(104, 23);
            this.label36.TabIndex = 113;
            this.label36.Text = "TV 16x9";
            this.label36.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbATSC43
            // 
            this.cbATSC43.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbATSC43.Location = new System.Drawing.Point(110, 186);
            this.cbATSC43.Name = "cbATSC43";
            this.cbATSC43.Size = new System.Drawing.Size(389, 21);
            this.cbATSC43.Sorted = true;
            this.cbATSC43.TabIndex = 33;
            this.toolTip1.SetToolTip(this.cbATSC43, "Zoom setting for ATSC 4x3");
            this.cbATSC43.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // label35
            // 
            this.label35.Location = new System.Drawing.Point(6, 186);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(104, 23);
            this.label35.TabIndex = 111;
            this.label35.Text = "ATSC 4x3";
            this.label35.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbATSC169
            // 
            this.cbATSC169.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbATSC169.Location = new System.Drawing.Point(110, 162);
            this.cbATSC169.Name = "cbATSC169";
            this.cbATSC169.Size = new System.Drawing.Size(389, 21);
            this.cbATSC169.Sorted = true;
            this.cbATSC169.TabIndex = 31;
            this.toolTip1.SetToolTip(this.cbATSC169, "Zoom setting for ATSC 16x9");
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(6, 162);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(104, 23);
            this.label34.TabIndex = 109;
            this.label34.Text = "ATSC 16x9";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkAutoZoom
            // 
            this.chkAutoZoom.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAutoZoom.Location = new System.Drawing.Point(6, 109);
            this.chkAutoZoom.Name = "chkAutoZoom";
            this.chkAutoZoom.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAutoZoom.Size = new System.Drawing.Size(120, 24);
            this.chkAutoZoom.TabIndex = 17;
            this.chkAutoZoom.Text = "Auto Zoom";
            this.toolTip1.SetToolTip(this.chkAutoZoom, "Enable / Disable auto zoom");
            // 
            // chkHandleKeys
            // 
            this.chkHandleKeys.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkHandleKeys.Location = new System.Drawing.Point(379, 84);
            this.chkHandleKeys.Name = "chkHandleKeys";
            this.chkHandleKeys.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkHandleKeys.Size = new System.Drawing.Size(120, 24);
            this.chkHandleKeys.TabIndex = 15;
            this.chkHandleKeys.Text = "Handle Keys";
            this.toolTip1.SetToolTip(this.chkHandleKeys, "Handle key presses in WMC when recorded tv is playing.");
            // 
            // chkSkipCommercials
            // 
            this.chkSkipCommercials.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSkipCommercials.Location = new System.Drawing.Point(6, 84);
            this.chkSkipCommercials.Name = "chkSkipCommercials";
            this.chkSkipCommercials.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSkipCommercials.Size = new System.Drawing.Size(120, 24);
            this.chkSkipCommercials.TabIndex = 11;
            this.chkSkipCommercials.Text = "Skip Commercials";
            this.toolTip1.SetToolTip(this.chkSkipCommercials, "Enable / Disable commercial skip");
            // 
            // chkDisplayOn
            // 
            this.chkDisplayOn.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDisplayOn.Location = new System.Drawing.Point(379, 58);
            this.chkDisplayOn.Name = "chkDisplayOn";
            this.chkDisplayOn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkDisplayOn.Size = new System.Drawing.Size(120, 24);
            this.chkDisplayOn.TabIndex = 9;
            this.chkDisplayOn.Text = "Keep Display On";
            this.toolTip1.SetToolTip(this.chkDisplayOn, "Keeps the display from turning off\r\nimmediately after playback stops.");
            // 
            // chkWriteLog
            // 
            this.chkWriteLog.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWriteLog.Location = new System.Drawing.Point(215, 84);
            this.chkWriteLog.Name = "chkWriteLog";
            this.chkWriteLog.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkWriteLog.Size = new System.Drawing.Size(120, 24);
            this.chkWriteLog.TabIndex = 13;
            this.chkWriteLog.Text = "Write Events";
            this.toolTip1.SetToolTip(this.chkWriteLog, "Write informational events to the event log.");
            // 
            // txtDisableTime
            // 
            this.txtDisableTime.Location = new System.Drawing.Point(114, 32);
            this.txtDisableTime.Name = "txtDisableTime";
            this.txtDisableTime.Size = new System.Drawing.Size(105, 20);
            this.txtDisableTime.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtDisableTime, "Number of seconds that key handling will be disabled.");
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(10, 32);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(104, 23);
            this.label17.TabIndex = 107;
            this.label17.Text = "Input Disable Time";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.label17, "Number of seconds to stop handling keypresses.");
            // 
            // clbWhenWol
            // 
            this.clbWhenWol.CheckOnClick = true;
            this.clbWhenWol.FormattingEnabled = true;
            this.clbWhenWol.Location = new System.Drawing.Point(114, 362);
            this.clbWhenWol.MultiColumn = true;
            this.clbWhenWol.Name = "clbWhenWol";
            this.clbWhenWol.Size = new System.Drawing.Size(385, 79);
            this.clbWhenWol.Sorted = true;
            this.clbWhenWol.TabIndex = 55;
            this.toolTip1.SetToolTip(this.clbWhenWol, "Send a WOL packet to each MAC above when browsing to these experiences in MC.");
            // 
            // btnTestWol
            // 
            this.btnTestWol.Location = new System.Drawing.Point(13, 332);
            this.btnTestWol.Name = "btnTestWol";
            this.btnTestWol.Size = new System.Drawing.Size(80, 23);
            this.btnTestWol.TabIndex = 53;
            this.btnTestWol.Text = "Test";
            this.toolTip1.SetToolTip(this.btnTestWol, "Save settings and close.");
            this.btnTestWol.Click += new System.EventHandler(this.btnTestWol_Click);
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(10, 306);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(93, 23);
            this.label30.TabIndex = 89;
            this.label30.Text = "WOL MAC";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtWolMac
            // 
            this.txtWolMac.Location = new System.Drawing.Point(114, 306);
            this.txtWolMac.Multiline = true;
            this.txtWolMac.Name = "txtWolMac";
            this.txtWolMac.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtWolMac.Size = new System.Drawing.Size(385, 49);
            this.txtWolMac.TabIndex = 51;
            this.toolTip1.SetToolTip(this.txtWolMac, "Enter MAC addresses of PC to receive WOL requests.  One per line.");
            this.txtWolMac.WordWrap = false;
            // 
            // txtBookmarkPath
            // 
            this.txtBookmarkPath.Location = new System.Drawing.Point(114, 6);
            this.txtBookmarkPath.Name = "txtBookmarkPath";
            this.txtBookmarkPath.Size = new System.Drawing.Size(385, 20);
            this.txtBookmarkPath.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtBookmarkPath, "Path to the folder used to store commercials xml files.");
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(10, 6);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(96, 23);
            this.label29.TabIndex = 87;
            this.label29.Text = "Bookmark Path";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkPerUser
            // 
            this.chkPerUser.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkPerUser.Location = new System.Drawing.Point(215, 58);
            this.chkPerUser.Name = "chkPerUser";
            this.chkPerUser.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkPerUser.Size = new System.Drawing.Size(120, 24);
            this.chkPerUser.TabIndex = 7;
            this.chkPerUser.Text = "Per User";
            this.toolTip1.SetToolTip(this.chkPerUser, "Store bookmarks per user");
            // 
            // chkTrackDVD
            // 
            this.chkTrackDVD.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTrackDVD.Location = new System.Drawing.Point(6, 58);
            this.chkTrackDVD.Name = "chkTrackDVD";
            this.chkTrackDVD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkTrackDVD.Size = new System.Drawing.Size(120, 24);
            this.chkTrackDVD.TabIndex = 5;
            this.chkTrackDVD.Text = "Enable Bookmarks";
            this.toolTip1.SetToolTip(this.chkTrackDVD, "Save bookmarks for videos and dvds played in WMC");
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.chkSuppressSkipMessage);
            this.tabPage3.Controls.Add(this.chkForwardOnly);
            this.tabPage3.Controls.Add(this.cbTerminate);
            this.tabPage3.Controls.Add(this.label33);
            this.tabPage3.Controls.Add(this.cbToggleZoom);
            this.tabPage3.Controls.Add(this.label32);
            this.tabPage3.Controls.Add(this.cbReprocess);
            this.tabPage3.Controls.Add(this.label31);
            this.tabPage3.Controls.Add(this.chkSuppress);
            this.tabPage3.Controls.Add(this.cbCCToggle);
            this.tabPage3.Controls.Add(this.label27);
            this.tabPage3.Controls.Add(this.cbSkipOff);
            this.tabPage3.Controls.Add(this.label22);
            this.tabPage3.Controls.Add(this.cbSkipOn);
            this.tabPage3.Controls.Add(this.label21);
            this.tabPage3.Controls.Add(this.cbBack);
            this.tabPage3.Controls.Add(this.label20);
            this.tabPage3.Controls.Add(this.cbForward);
            this.tabPage3.Controls.Add(this.label19);
            this.tabPage3.Controls.Add(this.cbDisableKey);
            this.tabPage3.Controls.Add(this.label18);
            this.tabPage3.Controls.Add(this.chkSkipBack);
            this.tabPage3.Controls.Add(this.cbScanChoice);
            this.tabPage3.Controls.Add(this.label16);
            this.tabPage3.Controls.Add(this.txtCommPath);
            this.tabPage3.Controls.Add(this.label14);
            this.tabPage3.Controls.Add(this.chkAutoSettings);
            this.tabPage3.Controls.Add(this.cbSkipDisplayType);
            this.tabPage3.Controls.Add(this.label12);
            this.tabPage3.Controls.Add(this.txtskipBoxMinMinutes);
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Controls.Add(this.txtMaxSkipMin);
            this.tabPage3.Controls.Add(this.label10);
            this.tabPage3.Controls.Add(this.chkMSASEvents);
            this.tabPage3.Controls.Add(this.chkAutoSkip);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(192, 74);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Commercial Skip";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // chkSuppressSkipMessage
            // 
            this.chkSuppressSkipMessage.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSuppressSkipMessage.Location = new System.Drawing.Point(11, 423);
            this.chkSuppressSkipMessage.Name = "chkSuppressSkipMessage";
            this.chkSuppressSkipMessage.Size = new System.Drawing.Size(120, 24);
            this.chkSuppressSkipMessage.TabIndex = 53;
            this.chkSuppressSkipMessage.Text = "Suppress Skip Dialog";
            this.toolTip1.SetToolTip(this.chkSuppressSkipMessage, "Suppress \"Can\'t skip past end of show\" messages.");
            // 
            // chkForwardOnly
            // 
            this.chkForwardOnly.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkForwardOnly.Location = new System.Drawing.Point(381, 393);
            this.chkForwardOnly.Name = "chkForwardOnly";
            this.chkForwardOnly.Size = new System.Drawing.Size(120, 24);
            this.chkForwardOnly.TabIndex = 51;
            this.chkForwardOnly.Text = "Forward Only";
            this.toolTip1.SetToolTip(this.chkForwardOnly, "When checked, the addin will only skip forward once per commercial.");
            // 
            // cbTerminate
            // 
            this.cbTerminate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTerminate.Location = new System.Drawing.Point(112, 274);
            this.cbTerminate.Name = "cbTerminate";
            this.cbTerminate.Size = new System.Drawing.Size(389, 21);
            this.cbTerminate.Sorted = true;
            this.cbTerminate.TabIndex = 25;
            this.toolTip1.SetToolTip(this.cbTerminate, "Select the key that will be assigned to terminate the addin.");
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(8, 274);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(104, 23);
            this.label33.TabIndex = 89;
            this.label33.Text = "Terminate Key";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbToggleZoom
            // 
            this.cbToggleZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbToggleZoom.Location = new System.Drawing.Point(112, 324);
            this.cbToggleZoom.Name = "cbToggleZoom";
            this.cbToggleZoom.Size = new System.Drawing.Size(389, 21);
            this.cbToggleZoom.Sorted = true;
            this.cbToggleZoom.TabIndex = 29;
            this.toolTip1.SetToolTip(this.cbToggleZoom, "Select the key that will be assigned to toggle zoom mode.");
            // 
            // label32
            // 
            this.label32.Location = new System.Drawing.Point(8, 324);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(104, 23);
            this.label32.TabIndex = 87;
            this.label32.Text = "Toggle Zoom Key";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbReprocess
            // 
            this.cbReprocess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReprocess.Location = new System.Drawing.Point(112, 299);
            this.cbReprocess.Name = "cbReprocess";
            this.cbReprocess.Size = new System.Drawing.Size(389, 21);
            this.cbReprocess.Sorted = true;
            this.cbReprocess.TabIndex = 27;
            this.toolTip1.SetToolTip(this.cbReprocess, "Select the key that will be assigned to reprocess a show.");
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(8, 299);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(104, 23);
            this.label31.TabIndex = 85;
            this.label31.Text = "Reprocess Key";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkSuppress
            // 
            this.chkSuppress.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSuppress.Location = new System.Drawing.Point(193, 395);
            this.chkSuppress.Name = "chkSuppress";
            this.chkSuppress.Size = new System.Drawing.Size(138, 24);
            this.chkSuppress.TabIndex = 49;
            this.chkSuppress.Text = "Suppress Not Found";
            this.toolTip1.SetToolTip(this.chkSuppress, "Suppress the \"Commercilas File Could not be found\" message");
            // 
            // cbCCToggle
            // 
            this.cbCCToggle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCCToggle.Location = new System.Drawing.Point(112, 249);
            this.cbCCToggle.Name = "cbCCToggle";
            this.cbCCToggle.Size = new System.Drawing.Size(389, 21);
            this.cbCCToggle.Sorted = true;
            this.cbCCToggle.TabIndex = 23;
            this.toolTip1.SetToolTip(this.cbCCToggle, "Select the key that will be assigned to toggle Closed Captions.");
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 249);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(104, 23);
            this.label27.TabIndex = 83;
            this.label27.Text = "CC Toggle";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbSkipOff
            // 
            this.cbSkipOff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSkipOff.Location = new System.Drawing.Point(112, 225);
            this.cbSkipOff.Name = "cbSkipOff";
            this.cbSkipOff.Size = new System.Drawing.Size(389, 21);
            this.cbSkipOff.Sorted = true;
            this.cbSkipOff.TabIndex = 21;
            this.toolTip1.SetToolTip(this.cbSkipOff, "Select the key that will be assigned to disabling auto skip.");
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 225);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(104, 23);
            this.label22.TabIndex = 80;
            this.label22.Text = "Skip Off Key";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbSkipOn
            // 
            this.cbSkipOn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSkipOn.Location = new System.Drawing.Point(112, 201);
            this.cbSkipOn.Name = "cbSkipOn";
            this.cbSkipOn.Size = new System.Drawing.Size(389, 21);
            this.cbSkipOn.Sorted = true;
            this.cbSkipOn.TabIndex = 19;
            this.toolTip1.SetToolTip(this.cbSkipOn, "Select the key that will be assigned to enabling auto skip.");
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 201);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(104, 23);
            this.label21.TabIndex = 78;
            this.label21.Text = "Skip On Key";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbBack
            // 
            this.cbBack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBack.Location = new System.Drawing.Point(112, 177);
            this.cbBack.Name = "cbBack";
            this.cbBack.Size = new System.Drawing.Size(389, 21);
            this.cbBack.Sorted = true;
            this.cbBack.TabIndex = 17;
            this.toolTip1.SetToolTip(this.cbBack, "Select the key that will be assigned to handling backward skip requests.");
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 177);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(104, 23);
            this.label20.TabIndex = 76;
            this.label20.Text = "Back Key";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbForward
            // 
            this.cbForward.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbForward.Location = new System.Drawing.Point(112, 153);
            this.cbForward.Name = "cbForward";
            this.cbForward.Size = new System.Drawing.Size(389, 21);
            this.cbForward.Sorted = true;
            this.cbForward.TabIndex = 15;
            this.toolTip1.SetToolTip(this.cbForward, "Select the key that will be assigned to handling foward skip requests.");
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 153);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(104, 23);
            this.label19.TabIndex = 74;
            this.label19.Text = "Forward Key";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbDisableKey
            // 
            this.cbDisableKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDisableKey.Location = new System.Drawing.Point(112, 129);
            this.cbDisableKey.Name = "cbDisableKey";
            this.cbDisableKey.Size = new System.Drawing.Size(389, 21);
            this.cbDisableKey.Sorted = true;
            this.cbDisableKey.TabIndex = 13;
            this.toolTip1.SetToolTip(this.cbDisableKey, "Select the key that will be assigned to Disable key handling.");
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 129);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(104, 23);
            this.label18.TabIndex = 72;
            this.label18.Text = "Disable Key";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkSkipBack
            // 
            this.chkSkipBack.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSkipBack.Location = new System.Drawing.Point(381, 369);
            this.chkSkipBack.Name = "chkSkipBack";
            this.chkSkipBack.Size = new System.Drawing.Size(120, 24);
            this.chkSkipBack.TabIndex = 45;
            this.chkSkipBack.Text = "Skip back disable";
            this.toolTip1.SetToolTip(this.chkSkipBack, "Disable autoskip, for the duration of the commercial, after skipping back.");
            // 
            // cbScanChoice
            // 
            this.cbScanChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScanChoice.Location = new System.Drawing.Point(112, 104);
            this.cbScanChoice.Name = "cbScanChoice";
            this.cbScanChoice.Size = new System.Drawing.Size(389, 21);
            this.cbScanChoice.Sorted = true;
            this.cbScanChoice.TabIndex = 9;
            this.toolTip1.SetToolTip(this.cbScanChoice, "Option for how the add-in will queue files without commercials files.");
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 104);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(104, 23);
            this.label16.TabIndex = 67;
            this.label16.Text = "Scan Choice";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCommPath
            // 
            this.txtCommPath.Location = new System.Drawing.Point(112, 80);
            this.txtCommPath.Name = "txtCommPath";
            this.txtCommPath.Size = new System.Drawing.Size(389, 20);
            this.txtCommPath.TabIndex = 7;
            this.toolTip1.SetToolTip(this.txtCommPath, "Path to the folder used to store commercials xml files.");
            this.txtCommPath.DoubleClick += new System.EventHandler(this.txt_Clicked);
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 80);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(96, 23);
            this.label14.TabIndex = 64;
            this.label14.Text = "Commercial Path";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkAutoSettings
            // 
            this.chkAutoSettings.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAutoSettings.Location = new System.Drawing.Point(193, 369);
            this.chkAutoSettings.Name = "chkAutoSettings";
            this.chkAutoSettings.Size = new System.Drawing.Size(138, 24);
            this.chkAutoSettings.TabIndex = 43;
            this.chkAutoSettings.Text = "Reload Settings";
            this.toolTip1.SetToolTip(this.chkAutoSettings, "Reload these settings each time a new file is played.");
            // 
            // cbSkipDisplayType
            // 
            this.cbSkipDisplayType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSkipDisplayType.Location = new System.Drawing.Point(112, 56);
            this.cbSkipDisplayType.Name = "cbSkipDisplayType";
            this.cbSkipDisplayType.Size = new System.Drawing.Size(389, 21);
            this.cbSkipDisplayType.Sorted = true;
            this.cbSkipDisplayType.TabIndex = 5;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 56);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(104, 23);
            this.label12.TabIndex = 62;
            this.label12.Text = "Skip Display Type";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtskipBoxMinMinutes
            // 
            this.txtskipBoxMinMinutes.Location = new System.Drawing.Point(112, 32);
            this.txtskipBoxMinMinutes.Name = "txtskipBoxMinMinutes";
            this.txtskipBoxMinMinutes.Size = new System.Drawing.Size(389, 20);
            this.txtskipBoxMinMinutes.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtskipBoxMinMinutes, "Minimum skip in minutes.");
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 32);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(104, 23);
            this.label11.TabIndex = 59;
            this.label11.Text = "SkipBoxMinMinutes";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMaxSkipMin
            // 
            this.txtMaxSkipMin.Location = new System.Drawing.Point(112, 8);
            this.txtMaxSkipMin.Name = "txtMaxSkipMin";
            this.txtMaxSkipMin.Size = new System.Drawing.Size(389, 20);
            this.txtMaxSkipMin.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtMaxSkipMin, "Maximum skip in minutes.");
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(104, 23);
            this.label10.TabIndex = 57;
            this.label10.Text = "Max Skip Minutes";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkMSASEvents
            // 
            this.chkMSASEvents.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMSASEvents.Location = new System.Drawing.Point(11, 393);
            this.chkMSASEvents.Name = "chkMSASEvents";
            this.chkMSASEvents.Size = new System.Drawing.Size(120, 24);
            this.chkMSASEvents.TabIndex = 47;
            this.chkMSASEvents.Text = "Log MSAS Events";
            this.toolTip1.SetToolTip(this.chkMSASEvents, "Write an event log entry for each MSAS event (will create a lot of entries).");
            // 
            // chkAutoSkip
            // 
            this.chkAutoSkip.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAutoSkip.Location = new System.Drawing.Point(11, 369);
            this.chkAutoSkip.Name = "chkAutoSkip";
            this.chkAutoSkip.Size = new System.Drawing.Size(120, 24);
            this.chkAutoSkip.TabIndex = 41;
            this.chkAutoSkip.Text = "Auto Skip";
            this.toolTip1.SetToolTip(this.chkAutoSkip, "Automatically skip when current position in the playing file is within a commerc" +
                    "ial span");
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.chkStoreXmlWithFiles);
            this.tabPage4.Controls.Add(this.txtAffinity);
            this.tabPage4.Controls.Add(this.label62);
            this.tabPage4.Controls.Add(this.chkAddMTtoMD);
            this.tabPage4.Controls.Add(this.txtMaxWait);
            this.tabPage4.Controls.Add(this.label45);
            this.tabPage4.Controls.Add(this.chkStandby);
            this.tabPage4.Controls.Add(this.cbDelayProcessing);
            this.tabPage4.Controls.Add(this.label26);
            this.tabPage4.Controls.Add(this.label25);
            this.tabPage4.Controls.Add(this.cbProfile);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(514, 476);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Processing";
            this.tabPage4.UseVisualStyleBackColor = true;
            this.tabPage4.Click += new System.EventHandler(this.tabPage4_Click);
            // 
            // chkStoreXmlWithFiles
            // 
            this.chkStoreXmlWithFiles.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkStoreXmlWithFiles.Location = new System.Drawing.Point(7, 146);
            this.chkStoreXmlWithFiles.Name = "chkStoreXmlWithFiles";
            this.chkStoreXmlWithFiles.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkStoreXmlWithFiles.Size = new System.Drawing.Size(190, 24);
            this.chkStoreXmlWithFiles.TabIndex = 69;
            this.chkStoreXmlWithFiles.Text = "Store Commercials With Files";
            this.toolTip1.SetToolTip(this.chkStoreXmlWithFiles, "Store EDL/XML files with the media file.");
            // 
            // txtAffinity
            // 
            this.txtAffinity.Location = new System.Drawing.Point(112, 88);
            this.txtAffinity.Name = "txtAffinity";
            this.txtAffinity.Size = new System.Drawing.Size(387, 20);
            this.txtAffinity.TabIndex = 7;
            this.toolTip1.SetToolTip(this.txtAffinity, "Default process affinity mask. e.g.  0 is all cores, 1 is first, 2 is second, 3" +
                    " is 1st and 2nd core.");
            // 
            // label62
            // 
            this.label62.Location = new System.Drawing.Point(8, 85);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(94, 23);
            this.label62.TabIndex = 68;
            this.label62.Text = "Default Affinity";
            this.label62.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkAddMTtoMD
            // 
            this.chkAddMTtoMD.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkAddMTtoMD.Location = new System.Drawing.Point(149, 116);
            this.chkAddMTtoMD.Name = "chkAddMTtoMD";
            this.chkAddMTtoMD.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAddMTtoMD.Size = new System.Drawing.Size(171, 24);
            this.chkAddMTtoMD.TabIndex = 11;
            this.chkAddMTtoMD.Text = "Add Media Type to Metadata";
            this.toolTip1.SetToolTip(this.chkAddMTtoMD, "Add media types to metadata used to test PC.");
            // 
            // txtMaxWait
            // 
            this.txtMaxWait.Location = new System.Drawing.Point(112, 64);
            this.txtMaxWait.Name = "txtMaxWait";
            this.txtMaxWait.Size = new System.Drawing.Size(387, 20);
            this.txtMaxWait.TabIndex = 5;
            this.toolTip1.SetToolTip(this.txtMaxWait, "Maximum amount of time to wait for meta data, in minutes.");
            // 
            // label45
            // 
            this.label45.Location = new System.Drawing.Point(8, 62);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(104, 23);
            this.label45.TabIndex = 66;
            this.label45.Text = "Max Wait";
            this.label45.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkStandby
            // 
            this.chkStandby.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkStandby.Location = new System.Drawing.Point(7, 114);
            this.chkStandby.Name = "chkStandby";
            this.chkStandby.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkStandby.Size = new System.Drawing.Size(120, 24);
            this.chkStandby.TabIndex = 9;
            this.chkStandby.Text = "Prevent Standby";
            this.toolTip1.SetToolTip(this.chkStandby, "Prevent standby when DVRMSToMPEG is running.");
            // 
            // cbDelayProcessing
            // 
            this.cbDelayProcessing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDelayProcessing.Location = new System.Drawing.Point(112, 10);
            this.cbDelayProcessing.Name = "cbDelayProcessing";
            this.cbDelayProcessing.Size = new System.Drawing.Size(387, 21);
            this.cbDelayProcessing.Sorted = true;
            this.cbDelayProcessing.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cbDelayProcessing, "Delay processing until meta-data can be read behaviour.  \r\nSelecting this FindCo" +
                    "mmercials will run a profile used only \r\nfor commercial detection before evalu" +
                    "ating PC.");
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(8, 8);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(104, 23);
            this.label26.TabIndex = 64;
            this.label26.Text = "Delay Processing";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(8, 35);
            this.label25.Name = "label25";
            this.label25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label25.Size = new System.Drawing.Size(95, 23);
            this.label25.TabIndex = 55;
            this.label25.Text = "Detection Profile";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbProfile
            // 
            this.cbProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProfile.Location = new System.Drawing.Point(112, 37);
            this.cbProfile.Name = "cbProfile";
            this.cbProfile.Size = new System.Drawing.Size(387, 21);
            this.cbProfile.Sorted = true;
            this.cbProfile.TabIndex = 3;
            this.toolTip1.SetToolTip(this.cbProfile, "Select the profile that will be used for commercial detection.\r\nThis value is i" +
                    "gnored if Delay Processing is set to Ignore or Wait.");
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.txtSageRecPath);
            this.tabPage6.Controls.Add(this.label46);
            this.tabPage6.Controls.Add(this.chkSageSaveXml);
            this.tabPage6.Controls.Add(this.chkUseWebserver);
            this.tabPage6.Controls.Add(this.txtSageFileUrl);
            this.tabPage6.Controls.Add(this.label43);
            this.tabPage6.Controls.Add(this.btnTestSageWebserver);
            this.tabPage6.Controls.Add(this.chkUseSage);
            this.tabPage6.Controls.Add(this.txtSagePassword);
            this.tabPage6.Controls.Add(this.label44);
            this.tabPage6.Controls.Add(this.txtSageUsername);
            this.tabPage6.Controls.Add(this.label41);
            this.tabPage6.Controls.Add(this.txtSageServer);
            this.tabPage6.Controls.Add(this.label42);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(192, 74);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "Sage";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // txtSageRecPath
            // 
            this.txtSageRecPath.Location = new System.Drawing.Point(107, 149);
            this.txtSageRecPath.Name = "txtSageRecPath";
            this.txtSageRecPath.Size = new System.Drawing.Size(390, 20);
            this.txtSageRecPath.TabIndex = 12;
            this.toolTip1.SetToolTip(this.txtSageRecPath, "If Sage is configured to record to an UNC, enter that value here.  If a value is" +
                    " present, it will be used to retrieve metadata from the webserver.\r\n");
            // 
            // label46
            // 
            this.label46.Location = new System.Drawing.Point(3, 146);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(104, 23);
            this.label46.TabIndex = 72;
            this.label46.Text = "Sage Record Path";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkSageSaveXml
            // 
            this.chkSageSaveXml.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSageSaveXml.Location = new System.Drawing.Point(377, 175);
            this.chkSageSaveXml.Name = "chkSageSaveXml";
            this.chkSageSaveXml.Size = new System.Drawing.Size(120, 24);
            this.chkSageSaveXml.TabIndex = 70;
            this.chkSageSaveXml.Text = "Save Xml";
            this.toolTip1.SetToolTip(this.chkSageSaveXml, "Enable SageTV support.");
            // 
            // chkUseWebserver
            // 
            this.chkUseWebserver.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkUseWebserver.Location = new System.Drawing.Point(199, 175);
            this.chkUseWebserver.Name = "chkUseWebserver";
            this.chkUseWebserver.Size = new System.Drawing.Size(120, 24);
            this.chkUseWebserver.TabIndex = 32;
            this.chkUseWebserver.Text = "Use Webserver";
            this.toolTip1.SetToolTip(this.chkUseWebserver, "Enable SageTV support.");
            // 
            // txtSageFileUrl
            // 
            this.txtSageFileUrl.Location = new System.Drawing.Point(98, 88);
            this.txtSageFileUrl.Name = "txtSageFileUrl";
            this.txtSageFileUrl.Size = new System.Drawing.Size(399, 20);
            this.txtSageFileUrl.TabIndex = 8;
            this.toolTip1.SetToolTip(this.txtSageFileUrl, "Sage webserver url used to query for metadata.  URL encoded filename will be sub" +
                    "stituted for the {0} at runtime.");
            // 
            // label43
            // 
            this.label43.Location = new System.Drawing.Point(3, 87);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(104, 23);
            this.label43.TabIndex = 69;
            this.label43.Text = "Query URL";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnTestSageWebserver
            // 
            this.btnTestSageWebserver.Location = new System.Drawing.Point(422, 114);
            this.btnTestSageWebserver.Name = "btnTestSageWebserver";
            this.btnTestSageWebserver.Size = new System.Drawing.Size(75, 23);
            this.btnTestSageWebserver.TabIndex = 10;
            this.btnTestSageWebserver.Text = "Test Config";
            this.btnTestSageWebserver.UseVisualStyleBackColor = true;
            this.btnTestSageWebserver.Click += new System.EventHandler(this.btnTestSageWebserver_Click);
            // 
            // chkUseSage
            // 
            this.chkUseSage.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkUseSage.Location = new System.Drawing.Point(2, 175);
            this.chkUseSage.Name = "chkUseSage";
            this.chkUseSage.Size = new System.Drawing.Size(120, 24);
            this.chkUseSage.TabIndex = 30;
            this.chkUseSage.Text = "Use Sage";
            this.toolTip1.SetToolTip(this.chkUseSage, "Enable SageTV support.");
            // 
            // txtSagePassword
            // 
            this.txtSagePassword.Location = new System.Drawing.Point(98, 62);
            this.txtSagePassword.Name = "txtSagePassword";
            this.txtSagePassword.PasswordChar = '*';
            this.txtSagePassword.Size = new System.Drawing.Size(399, 20);
            this.txtSagePassword.TabIndex = 6;
            this.toolTip1.SetToolTip(this.txtSagePassword, "Sage webserver password.");
            // 
            // label44
            // 
            this.label44.Location = new System.Drawing.Point(3, 61);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(104, 23);
            this.label44.TabIndex = 66;
            this.label44.Text = "Password";
            this.label44.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSageUsername
            // 
            this.txtSageUsername.Location = new System.Drawing.Point(98, 37);
            this.txtSageUsername.Name = "txtSageUsername";
            this.txtSageUsername.Size = new System.Drawing.Size(399, 20);
            this.txtSageUsername.TabIndex = 4;
            this.toolTip1.SetToolTip(this.txtSageUsername, "Sage webserver username.");
            // 
            // label41
            // 
            this.label41.Location = new System.Drawing.Point(3, 36);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(104, 23);
            this.label41.TabIndex = 63;
            this.label41.Text = "Username";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSageServer
            // 
            this.txtSageServer.Location = new System.Drawing.Point(98, 13);
            this.txtSageServer.Name = "txtSageServer";
            this.txtSageServer.Size = new System.Drawing.Size(399, 20);
            this.txtSageServer.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txtSageServer, "Host name and port of the sage server.  E.g. http://localhost:8080");
            this.txtSageServer.TextChanged += new System.EventHandler(this.txtSageServer_TextChanged);
            // 
            // label42
            // 
            this.label42.Location = new System.Drawing.Point(3, 12);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(104, 23);
            this.label42.TabIndex = 62;
            this.label42.Text = "Server ";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.cbRWTimerMode);
            this.tabPage7.Controls.Add(this.label52);
            this.tabPage7.Controls.Add(this.txtRWWatchedExe);
            this.tabPage7.Controls.Add(this.label51);
            this.tabPage7.Controls.Add(this.txtRWPort);
            this.tabPage7.Controls.Add(this.label50);
            this.tabPage7.Controls.Add(this.txtRWHost);
            this.tabPage7.Controls.Add(this.label49);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Size = new System.Drawing.Size(192, 74);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "Remote";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // cbRWTimerMode
            // 
            this.cbRWTimerMode.FormattingEnabled = true;
            this.cbRWTimerMode.Location = new System.Drawing.Point(117, 89);
            this.cbRWTimerMode.Name = "cbRWTimerMode";
            this.cbRWTimerMode.Size = new System.Drawing.Size(382, 21);
            this.cbRWTimerMode.TabIndex = 8;
            this.toolTip1.SetToolTip(this.cbRWTimerMode, resources.GetString("cbRWTimerMode.ToolTip"));
            // 
            // label52
            // 
            this.label52.Location = new System.Drawing.Point(13, 87);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(104, 23);
            this.label52.TabIndex = 70;
            this.label52.Text = "Reset Timer:";
            this.label52.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtRWWatchedExe
            // 
            this.txtRWWatchedExe.Location = new System.Drawing.Point(117, 64);
            this.txtRWWatchedExe.Name = "txtRWWatchedExe";
            this.txtRWWatchedExe.Size = new System.Drawing.Size(382, 20);
            this.txtRWWatchedExe.TabIndex = 6;
            this.toolTip1.SetToolTip(this.txtRWWatchedExe, "Process name to watch for. \r\ne.g. SageTVClient.exe.  \r\n\r\nWhen the process is run" +
                    "ning, Remote services will take place.");
            // 
            // label51
            // 
            this.label51.Location = new System.Drawing.Point(13, 62);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(104, 23);
            this.label51.TabIndex = 69;
            this.label51.Text = "Watched Exe:";
            this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtRWPort
            // 
            this.txtRWPort.Location = new System.Drawing.Point(117, 38);
            this.txtRWPort.Name = "txtRWPort";
            this.txtRWPort.Size = new System.Drawing.Size(382, 20);
            this.txtRWPort.TabIndex = 4;
            this.toolTip1.SetToolTip(this.txtRWPort, "TCP Port the remote DTB machine is listening on.");
            // 
            // label50
            // 
            this.label50.Location = new System.Drawing.Point(13, 36);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(104, 23);
            this.label50.TabIndex = 67;
            this.label50.Text = "Remote Port:";
            this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtRWHost
            // 
            this.txtRWHost.Location = new System.Drawing.Point(117, 12);
            this.txtRWHost.Name = "txtRWHost";
            this.txtRWHost.Size = new System.Drawing.Size(382, 20);
            this.txtRWHost.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txtRWHost, "Host name of the remote machine DTB.");
            // 
            // label49
            // 
            this.label49.Location = new System.Drawing.Point(13, 10);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(104, 23);
            this.label49.TabIndex = 65;
            this.label49.Text = "Remote Host:";
            this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.label61);
            this.tabPage8.Controls.Add(this.tcFilters);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Size = new System.Drawing.Size(192, 74);
            this.tabPage8.TabIndex = 7;
            this.tabPage8.Text = "Filters";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label61.Location = new System.Drawing.Point(13, 14);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(438, 26);
            this.label61.TabIndex = 1;
            this.label61.Text = "Settings made on these pages effect playback in other media applications.  \r\nThey" +
                " do not effect how DTB uses the filters.";
            // 
            // tcFilters
            // 
            this.tcFilters.Controls.Add(this.tpMPCVideo);
            this.tcFilters.Controls.Add(this.tpMPCAudio);
            this.tcFilters.Controls.Add(this.tabPage9);
            this.tcFilters.Controls.Add(this.tabPage10);
            this.tcFilters.Location = new System.Drawing.Point(16, 53);
            this.tcFilters.Name = "tcFilters";
            this.tcFilters.SelectedIndex = 0;
            this.tcFilters.Size = new System.Drawing.Size(485, 401);
            this.tcFilters.TabIndex = 0;
            this.tcFilters.SelectedIndexChanged += new System.EventHandler(this.tcFilters_SelectedIndexChanged);
            // 
            // tpMPCVideo
            // 
            this.tpMPCVideo.Controls.Add(this.mcbMpcVideo);
            this.tpMPCVideo.Controls.Add(this.chkVC1_Ffmpeg);
            this.tpMPCVideo.Controls.Add(this.label53);
            this.tpMPCVideo.Controls.Add(this.chkH264_Ffmpeg);
            this.tpMPCVideo.Controls.Add(this.chkXvid);
            this.tpMPCVideo.Controls.Add(this.chkDivx);
            this.tpMPCVideo.Controls.Add(this.chkMSMpeg4);
            this.tpMPCVideo.Controls.Add(this.chkH263);
            this.tpMPCVideo.Controls.Add(this.chkWMV);
            this.tpMPCVideo.Controls.Add(this.chkVP6);
            this.tpMPCVideo.Controls.Add(this.chkFlash);
            this.tpMPCVideo.Controls.Add(this.chkAMV);
            this.tpMPCVideo.Controls.Add(this.chkTheora);
            this.tpMPCVideo.Controls.Add(this.chkSVQ3);
            this.tpMPCVideo.Controls.Add(this.chkVC1DXVA);
            this.tpMPCVideo.Controls.Add(this.chkH264DXVA);
            this.tpMPCVideo.Controls.Add(this.lblMPCVideoFormats);
            this.tpMPCVideo.Location = new System.Drawing.Point(4, 22);
            this.tpMPCVideo.Name = "tpMPCVideo";
            this.tpMPCVideo.Padding = new System.Windows.Forms.Padding(3);
            this.tpMPCVideo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tpMPCVideo.Size = new System.Drawing.Size(477, 375);
            this.tpMPCVideo.TabIndex = 0;
            this.tpMPCVideo.Text = "MPC Video Decoder";
            this.tpMPCVideo.UseVisualStyleBackColor = true;
            // 
            // mcbMpcVideo
            // 
            this.mcbMpcVideo.FilterClsid = "{546DB2BD-D0BB-4D78-8512-D2A685BF3B25}";
            this.mcbMpcVideo.FilterName = "";
            this.mcbMpcVideo.Location = new System.Drawing.Point(9, 163);
            this.mcbMpcVideo.Name = "mcbMpcVideo";
            this.mcbMpcVideo.Size = new System.Drawing.Size(166, 52);
            this.mcbMpcVideo.TabIndex = 33;
            // 
            // chkVC1_Ffmpeg
            // 
            this.chkVC1_Ffmpeg.AutoSize = true;
            this.chkVC1_Ffmpeg.Checked = true;
            this.chkVC1_Ffmpeg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVC1_Ffmpeg.Location = new System.Drawing.Point(24, 105);
            this.chkVC1_Ffmpeg.Name = "chkVC1_Ffmpeg";
            this.chkVC1_Ffmpeg.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkVC1_Ffmpeg.Size = new System.Drawing.Size(93, 17);
            this.chkVC1_Ffmpeg.TabIndex = 32;
            this.chkVC1_Ffmpeg.Tag = "VC1";
            this.chkVC1_Ffmpeg.Text = "VC-1 (Ffmpeg)";
            this.toolTip1.SetToolTip(this.chkVC1_Ffmpeg, "Software decoding using ffmpeg.  Recommend setting: \"Off\", let the built-in \r\nWM" +
                    "V decoders handle it.  http://en.wikipedia.org/wiki/VC-1");
            this.chkVC1_Ffmpeg.UseVisualStyleBackColor = true;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(6, 12);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(98, 13);
            this.label53.TabIndex = 31;
            this.label53.Text = "Supported Codecs:";
            // 
            // chkH264_Ffmpeg
            // 
            this.chkH264_Ffmpeg.AutoSize = true;
            this.chkH264_Ffmpeg.Checked = true;
            this.chkH264_Ffmpeg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkH264_Ffmpeg.Location = new System.Drawing.Point(24, 82);
            this.chkH264_Ffmpeg.Name = "chkH264_Ffmpeg";
            this.chkH264_Ffmpeg.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkH264_Ffmpeg.Size = new System.Drawing.Size(97, 17);
            this.chkH264_Ffmpeg.TabIndex = 30;
            this.chkH264_Ffmpeg.Tag = "H264";
            this.chkH264_Ffmpeg.Text = "h.264 (Ffmpeg)";
            this.toolTip1.SetToolTip(this.chkH264_Ffmpeg, "Software decoding using ffmpeg.  Recommended Setting: \"On\" \r\nif running on older" +
                    " hardware that does not support DXVA, \"Off\" \r\notherwise.  http://en.wikipedia" +
                    ".org/wiki/H.264/MPEG-4_AVC");
            this.chkH264_Ffmpeg.UseVisualStyleBackColor = true;
            // 
            // chkXvid
            // 
            this.chkXvid.AutoSize = true;
            this.chkXvid.Checked = true;
            this.chkXvid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkXvid.Location = new System.Drawing.Point(189, 39);
            this.chkXvid.Name = "chkXvid";
            this.chkXvid.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkXvid.Size = new System.Drawing.Size(47, 17);
            this.chkXvid.TabIndex = 28;
            this.chkXvid.Tag = "XVID";
            this.chkXvid.Text = "Xvid";
            this.toolTip1.SetToolTip(this.chkXvid, "Software decoding.  Recommended setting: \"On\"\r\nhttp://en.wikipedia.org/wiki/Xvi" +
                    "d");
            this.chkXvid.UseVisualStyleBackColor = true;
            // 
            // chkDivx
            // 
            this.chkDivx.AutoSize = true;
            this.chkDivx.Checked = true;
            this.chkDivx.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDivx.Location = new System.Drawing.Point(189, 62);
            this.chkDivx.Name = "chkDivx";
            this.chkDivx.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkDivx.Size = new System.Drawing.Size(49, 17);
            this.chkDivx.TabIndex = 27;
            this.chkDivx.Tag = "DIVX";
            this.chkDivx.Text = "DivX";
            this.toolTip1.SetToolTip(this.chkDivx, "Software decoding.  Recommended setting: \"On\"\r\nhttp://en.wikipedia.org/wiki/Div" +
                    "x");
            this.chkDivx.UseVisualStyleBackColor = true;
            // 
            // chkMSMpeg4
            // 
            this.chkMSMpeg4.AutoSize = true;
            this.chkMSMpeg4.Location = new System.Drawing.Point(189, 108);
            this.chkMSMpeg4.Name = "chkMSMpeg4";
            this.chkMSMpeg4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkMSMpeg4.Size = new System.Drawing.Size(112, 17);
            this.chkMSMpeg4.TabIndex = 26;
            this.chkMSMpeg4.Tag = "MSMPEG4";
            this.chkMSMpeg4.Text = "Microsoft MPEG-4";
            this.toolTip1.SetToolTip(this.chkMSMpeg4, "Software decoding.  Recommended setting: \"Off\"\r\nMS MPEG-4 predates WMV, not sure" +
                    " where to even \r\nfind content using this codec.");
            this.chkMSMpeg4.UseVisualStyleBackColor = true;
            // 
            // chkH263
            // 
            this.chkH263.AutoSize = true;
            this.chkH263.Checked = true;
            this.chkH263.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkH263.Location = new System.Drawing.Point(361, 39);
            this.chkH263.Name = "chkH263";
            this.chkH263.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkH263.Size = new System.Drawing.Size(53, 17);
            this.chkH263.TabIndex = 25;
            this.chkH263.Tag = "H263";
            this.chkH263.Text = "h.263";
            this.toolTip1.SetToolTip(this.chkH263, "Software decoding.  Recommended setting: \"On\"\r\nhttp://en.wikipedia.org/wiki/H.2" +
                    "63");
            this.chkH263.UseVisualStyleBackColor = true;
            // 
            // chkWMV
            // 
            this.chkWMV.AutoSize = true;
            this.chkWMV.Location = new System.Drawing.Point(189, 85);
            this.chkWMV.Name = "chkWMV";
            this.chkWMV.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkWMV.Size = new System.Drawing.Size(53, 17);
            this.chkWMV.TabIndex = 24;
            this.chkWMV.Tag = "WMV";
            this.chkWMV.Text = "WMV";
            this.toolTip1.SetToolTip(this.chkWMV, "Software decoding.  Recommend setting \"Off\", let the built-in \r\nWMV decoders hand" +
                    "le it.  http://en.wikipedia.org/wiki/WMV");
            this.chkWMV.UseVisualStyleBackColor = true;
            // 
            // chkVP6
            // 
            this.chkVP6.AutoSize = true;
            this.chkVP6.Checked = true;
            this.chkVP6.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVP6.Location = new System.Drawing.Point(189, 128);
            this.chkVP6.Name = "chkVP6";
            this.chkVP6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkVP6.Size = new System.Drawing.Size(103, 17);
            this.chkVP6.TabIndex = 23;
            this.chkVP6.Tag = "VP6";
            this.chkVP6.Text = "TrueMotion VP6";
            this.toolTip1.SetToolTip(this.chkVP6, "Software decoding.  Recommended setting: \"On\"\r\nhttp://en.wikipedia.org/wiki/VP6" +
                    "");
            this.chkVP6.UseVisualStyleBackColor = true;
            // 
            // chkFlash
            // 
            this.chkFlash.AutoSize = true;
            this.chkFlash.Checked = true;
            this.chkFlash.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFlash.Location = new System.Drawing.Point(24, 128);
            this.chkFlash.Name = "chkFlash";
            this.chkFlash.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkFlash.Size = new System.Drawing.Size(51, 17);
            this.chkFlash.TabIndex = 22;
            this.chkFlash.Tag = "FLASH";
            this.chkFlash.Text = "Flash";
            this.toolTip1.SetToolTip(this.chkFlash, "Software decoding.  Recommended setting: \"On\"\r\nhttp://en.wikipedia.org/wiki/Adob" +
                    "e_Flash");
            this.chkFlash.UseVisualStyleBackColor = true;
            // 
            // chkAMV
            // 
            this.chkAMV.AutoSize = true;
            this.chkAMV.Checked = true;
            this.chkAMV.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAMV.Location = new System.Drawing.Point(361, 105);
            this.chkAMV.Name = "chkAMV";
            this.chkAMV.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAMV.Size = new System.Drawing.Size(49, 17);
            this.chkAMV.TabIndex = 21;
            this.chkAMV.Tag = "AMVV";
            this.chkAMV.Text = "AMV";
            this.toolTip1.SetToolTip(this.chkAMV, "Software decoding.  Recommended setting: \"On\"\r\nhttp://en.wikipedia.org/wiki/AMV" +
                    "_video_format");
            this.chkAMV.UseVisualStyleBackColor = true;
            // 
            // chkTheora
            // 
            this.chkTheora.AutoSize = true;
            this.chkTheora.Checked = true;
            this.chkTheora.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkTheora.Location = new System.Drawing.Point(361, 82);
            this.chkTheora.Name = "chkTheora";
            this.chkTheora.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkTheora.Size = new System.Drawing.Size(60, 17);
            this.chkTheora.TabIndex = 20;
            this.chkTheora.Tag = "THEORA";
            this.chkTheora.Text = "Theora";
            this.toolTip1.SetToolTip(this.chkTheora, "Software decoding.  Recommended setting: \"On\"\r\nhttp://en.wikipedia.org/wiki/Theo" +
                    "ra");
            this.chkTheora.UseVisualStyleBackColor = true;
            // 
            // chkSVQ3
            // 
            this.chkSVQ3.AutoSize = true;
            this.chkSVQ3.Checked = true;
            this.chkSVQ3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSVQ3.Location = new System.Drawing.Point(361, 59);
            this.chkSVQ3.Name = "chkSVQ3";
            this.chkSVQ3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSVQ3.Size = new System.Drawing.Size(71, 17);
            this.chkSVQ3.TabIndex = 19;
            this.chkSVQ3.Tag = "SVQ3";
            this.chkSVQ3.Text = "Sorenson";
            this.toolTip1.SetToolTip(this.chkSVQ3, "Software decoding.  Recommended setting: \"On\"\r\nhttp://en.wikipedia.org/wiki/SVQ3" +
                    "");
            this.chkSVQ3.UseVisualStyleBackColor = true;
            // 
            // chkVC1DXVA
            // 
            this.chkVC1DXVA.AutoSize = true;
            this.chkVC1DXVA.Checked = true;
            this.chkVC1DXVA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkVC1DXVA.Location = new System.Drawing.Point(24, 62);
            this.chkVC1DXVA.Name = "chkVC1DXVA";
            this.chkVC1DXVA.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkVC1DXVA.Size = new System.Drawing.Size(87, 17);
            this.chkVC1DXVA.TabIndex = 18;
            this.chkVC1DXVA.Tag = "VC1_DXVA";
            this.chkVC1DXVA.Text = "VC-1 (DXVA)";
            this.toolTip1.SetToolTip(this.chkVC1DXVA, "Hardward accelerated decoding.  Works with modern ATI GPU.  \r\nRecommended settin" +
                    "g: \"On\" for ATI hardware, disable \r\non Nvidia machines.  http://en.wikipedia.o" +
                    "rg/wiki/VC-1");
            this.chkVC1DXVA.UseVisualStyleBackColor = true;
            // 
            // chkH264DXVA
            // 
            this.chkH264DXVA.AutoSize = true;
            this.chkH264DXVA.Checked = true;
            this.chkH264DXVA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkH264DXVA.Location = new System.Drawing.Point(24, 39);
            this.chkH264DXVA.Name = "chkH264DXVA";
            this.chkH264DXVA.Size = new System.Drawing.Size(94, 17);
            this.chkH264DXVA.TabIndex = 17;
            this.chkH264DXVA.Tag = "H264_DXVA";
            this.chkH264DXVA.Text = "h.264 (DXVA) ";
            this.toolTip1.SetToolTip(this.chkH264DXVA, "Hardward accelerated decoding.  Works with all modern GPU (Nvidia, ATI, Intel). " +
                    " \r\nRecommended setting: \"On\".  http://en.wikipedia.org/wiki/H.264/MPEG-4_AVC");
            this.chkH264DXVA.UseVisualStyleBackColor = true;
            // 
            // lblMPCVideoFormats
            // 
            this.lblMPCVideoFormats.AutoSize = true;
            this.lblMPCVideoFormats.Location = new System.Drawing.Point(189, 12);
            this.lblMPCVideoFormats.Name = "lblMPCVideoFormats";
            this.lblMPCVideoFormats.Size = new System.Drawing.Size(27, 13);
            this.lblMPCVideoFormats.TabIndex = 16;
            this.lblMPCVideoFormats.Text = "adsf";
            // 
            // tpMPCAudio
            // 
            this.tpMPCAudio.Controls.Add(this.mcbMpcAudio);
            this.tpMPCAudio.Controls.Add(this.groupBox2);
            this.tpMPCAudio.Controls.Add(this.groupBox1);
            this.tpMPCAudio.Controls.Add(this.chkAllTypes);
            this.tpMPCAudio.Controls.Add(this.chkAacStereo);
            this.tpMPCAudio.Controls.Add(this.label60);
            this.tpMPCAudio.Controls.Add(this.chkDtsLFE);
            this.tpMPCAudio.Controls.Add(this.cbDtsSpeakers);
            this.tpMPCAudio.Controls.Add(this.label56);
            this.tpMPCAudio.Controls.Add(this.chkAc3DRC);
            this.tpMPCAudio.Controls.Add(this.chkAc3LFE);
            this.tpMPCAudio.Controls.Add(this.cbAc3Speakers);
            this.tpMPCAudio.Controls.Add(this.cbOutputSampleFormat);
            this.tpMPCAudio.Controls.Add(this.label55);
            this.tpMPCAudio.Controls.Add(this.label54);
            this.tpMPCAudio.Location = new System.Drawing.Point(4, 22);
            this.tpMPCAudio.Name = "tpMPCAudio";
            this.tpMPCAudio.Padding = new System.Windows.Forms.Padding(3);
            this.tpMPCAudio.Size = new System.Drawing.Size(192, 74);
            this.tpMPCAudio.TabIndex = 1;
            this.tpMPCAudio.Text = "MPC Audio Decoder";
            this.tpMPCAudio.UseVisualStyleBackColor = true;
            // 
            // mcbMpcAudio
            // 
            this.mcbMpcAudio.FilterClsid = "{E82D9138-BA00-43FD-BCF1-A69424DE5426}";
            this.mcbMpcAudio.FilterName = "";
            this.mcbMpcAudio.Location = new System.Drawing.Point(305, 12);
            this.mcbMpcAudio.Name = "mcbMpcAudio";
            this.mcbMpcAudio.Size = new System.Drawing.Size(166, 52);
            this.mcbMpcAudio.TabIndex = 19;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbDtsSpeakers);
            this.groupBox2.Controls.Add(this.rbDtsSpdif);
            this.groupBox2.Location = new System.Drawing.Point(21, 199);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(132, 57);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            // 
            // rbDtsSpeakers
            // 
            this.rbDtsSpeakers.AutoSize = true;
            this.rbDtsSpeakers.Location = new System.Drawing.Point(6, 10);
            this.rbDtsSpeakers.Name = "rbDtsSpeakers";
            this.rbDtsSpeakers.Size = new System.Drawing.Size(121, 17);
            this.rbDtsSpeakers.TabIndex = 9;
            this.rbDtsSpeakers.TabStop = true;
            this.rbDtsSpeakers.Text = "Decode to speakers";
            this.rbDtsSpeakers.UseVisualStyleBackColor = true;
            // 
            // rbDtsSpdif
            // 
            this.rbDtsSpdif.AutoSize = true;
            this.rbDtsSpdif.Location = new System.Drawing.Point(6, 33);
            this.rbDtsSpdif.Name = "rbDtsSpdif";
            this.rbDtsSpdif.Size = new System.Drawing.Size(56, 17);
            this.rbDtsSpdif.TabIndex = 10;
            this.rbDtsSpdif.TabStop = true;
            this.rbDtsSpdif.Text = "SPDIF";
            this.rbDtsSpdif.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbAc3Speakers);
            this.groupBox1.Controls.Add(this.rbAc3Spdif);
            this.groupBox1.Location = new System.Drawing.Point(21, 82);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(132, 57);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            // 
            // rbAc3Speakers
            // 
            this.rbAc3Speakers.AutoSize = true;
            this.rbAc3Speakers.Location = new System.Drawing.Point(5, 11);
            this.rbAc3Speakers.Name = "rbAc3Speakers";
            this.rbAc3Speakers.Size = new System.Drawing.Size(121, 17);
            this.rbAc3Speakers.TabIndex = 2;
            this.rbAc3Speakers.TabStop = true;
            this.rbAc3Speakers.Text = "Decode to speakers";
            this.rbAc3Speakers.UseVisualStyleBackColor = true;
            // 
            // rbAc3Spdif
            // 
            this.rbAc3Spdif.AutoSize = true;
            this.rbAc3Spdif.Location = new System.Drawing.Point(6, 34);
            this.rbAc3Spdif.Name = "rbAc3Spdif";
            this.rbAc3Spdif.Size = new System.Drawing.Size(56, 17);
            this.rbAc3Spdif.TabIndex = 4;
            this.rbAc3Spdif.TabStop = true;
            this.rbAc3Spdif.Text = "SPDIF";
            this.rbAc3Spdif.UseVisualStyleBackColor = true;
            // 
            // chkAllTypes
            // 
            this.chkAllTypes.AutoSize = true;
            this.chkAllTypes.Location = new System.Drawing.Point(164, 32);
            this.chkAllTypes.Name = "chkAllTypes";
            this.chkAllTypes.Size = new System.Drawing.Size(136, 17);
            this.chkAllTypes.TabIndex = 16;
            this.chkAllTypes.Text = "Decode AC-3 and DTS";
            this.chkAllTypes.UseVisualStyleBackColor = true;
            // 
            // chkAacStereo
            // 
            this.chkAacStereo.AutoSize = true;
            this.chkAacStereo.Location = new System.Drawing.Point(21, 296);
            this.chkAacStereo.Name = "chkAacStereo";
            this.chkAacStereo.Size = new System.Drawing.Size(113, 17);
            this.chkAacStereo.TabIndex = 15;
            this.chkAacStereo.Text = "Downmix to stereo";
            this.chkAacStereo.UseVisualStyleBackColor = true;
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(6, 271);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(116, 13);
            this.label60.TabIndex = 14;
            this.label60.Text = "AAC Decoder Settings:";
            // 
            // chkDtsLFE
            // 
            this.chkDtsLFE.AutoSize = true;
            this.chkDtsLFE.Location = new System.Drawing.Point(164, 235);
            this.chkDtsLFE.Name = "chkDtsLFE";
            this.chkDtsLFE.Size = new System.Drawing.Size(45, 17);
            this.chkDtsLFE.TabIndex = 12;
            this.chkDtsLFE.Text = "LFE";
            this.chkDtsLFE.UseVisualStyleBackColor = true;
            // 
            // cbDtsSpeakers
            // 
            this.cbDtsSpeakers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDtsSpeakers.FormattingEnabled = true;
            this.cbDtsSpeakers.Location = new System.Drawing.Point(164, 208);
            this.cbDtsSpeakers.Name = "cbDtsSpeakers";
            this.cbDtsSpeakers.Size = new System.Drawing.Size(132, 21);
            this.cbDtsSpeakers.TabIndex = 11;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(6, 181);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(117, 13);
            this.label56.TabIndex = 8;
            this.label56.Text = "DTS Decoder Settings:";
            // 
            // chkAc3DRC
            // 
            this.chkAc3DRC.AutoSize = true;
            this.chkAc3DRC.Location = new System.Drawing.Point(21, 148);
            this.chkAc3DRC.Name = "chkAc3DRC";
            this.chkAc3DRC.Size = new System.Drawing.Size(138, 17);
            this.chkAc3DRC.TabIndex = 7;
            this.chkAc3DRC.Text = "Dynamic Range Control";
            this.chkAc3DRC.UseVisualStyleBackColor = true;
            // 
            // chkAc3LFE
            // 
            this.chkAc3LFE.AutoSize = true;
            this.chkAc3LFE.Location = new System.Drawing.Point(164, 119);
            this.chkAc3LFE.Name = "chkAc3LFE";
            this.chkAc3LFE.Size = new System.Drawing.Size(45, 17);
            this.chkAc3LFE.TabIndex = 6;
            this.chkAc3LFE.Text = "LFE";
            this.chkAc3LFE.UseVisualStyleBackColor = true;
            // 
            // cbAc3Speakers
            // 
            this.cbAc3Speakers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAc3Speakers.FormattingEnabled = true;
            this.cbAc3Speakers.Location = new System.Drawing.Point(164, 92);
            this.cbAc3Speakers.Name = "cbAc3Speakers";
            this.cbAc3Speakers.Size = new System.Drawing.Size(132, 21);
            this.cbAc3Speakers.TabIndex = 5;
            // 
            // cbOutputSampleFormat
            // 
            this.cbOutputSampleFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOutputSampleFormat.FormattingEnabled = true;
            this.cbOutputSampleFormat.Location = new System.Drawing.Point(21, 28);
            this.cbOutputSampleFormat.Name = "cbOutputSampleFormat";
            this.cbOutputSampleFormat.Size = new System.Drawing.Size(132, 21);
            this.cbOutputSampleFormat.TabIndex = 3;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(6, 66);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(115, 13);
            this.label55.TabIndex = 1;
            this.label55.Text = "AC3 Decoder Settings:";
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(6, 12);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(115, 13);
            this.label54.TabIndex = 0;
            this.label54.Text = "Output Sample Format:";
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.meritComboBox5);
            this.tabPage9.Controls.Add(this.meritComboBox4);
            this.tabPage9.Controls.Add(this.meritComboBox3);
            this.tabPage9.Controls.Add(this.mcbMpcMpegDecoder);
            this.tabPage9.Controls.Add(this.mcbMpcMpegSplit);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Size = new System.Drawing.Size(192, 74);
            this.tabPage9.TabIndex = 2;
            this.tabPage9.Text = "MPC-HC Filters";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // meritComboBox5
            // 
            this.meritComboBox5.FilterClsid = "{1365BE7A-C86A-473C-9A41-C0A6E82C9FA3}";
            this.meritComboBox5.FilterName = "MPC MPEG Source";
            this.meritComboBox5.Location = new System.Drawing.Point(17, 71);
            this.meritComboBox5.Name = "meritComboBox5";
            this.meritComboBox5.Size = new System.Drawing.Size(166, 52);
            this.meritComboBox5.TabIndex = 12;
            // 
            // meritComboBox4
            // 
            this.meritComboBox4.FilterClsid = "{6CB83850-165D-4273-B7CC-3A8CCE47EA6B}";
            this.meritComboBox4.FilterName = "MPC MKV Source";
            this.meritComboBox4.Location = new System.Drawing.Point(292, 71);
            this.meritComboBox4.Name = "meritComboBox4";
            this.meritComboBox4.Size = new System.Drawing.Size(166, 52);
            this.meritComboBox4.TabIndex = 11;
            // 
            // meritComboBox3
            // 
            this.meritComboBox3.FilterClsid = "{5F448734-F4C5-4C39-A9A0-021034937297}";
            this.meritComboBox3.FilterName = "MPC MKV Splitter";
            this.meritComboBox3.Location = new System.Drawing.Point(292, 13);
            this.meritComboBox3.Name = "meritComboBox3";
            this.meritComboBox3.Size = new System.Drawing.Size(166, 52);
            this.meritComboBox3.TabIndex = 10;
            // 
            // mcbMpcMpegDecoder
            // 
            this.mcbMpcMpegDecoder.FilterClsid = "{39F498AF-1A09-4275-B193-673B0BA3D478}";
            this.mcbMpcMpegDecoder.FilterName = "MPC MPEG Decoder";
            this.mcbMpcMpegDecoder.Location = new System.Drawing.Point(17, 129);
            this.mcbMpcMpegDecoder.Name = "mcbMpcMpegDecoder";
            this.mcbMpcMpegDecoder.Size = new System.Drawing.Size(166, 52);
            this.mcbMpcMpegDecoder.TabIndex = 0;
            // 
            // mcbMpcMpegSplit
            // 
            this.mcbMpcMpegSplit.FilterClsid = "{DC257063-045F-4BE2-BD5B-E12279C464F0}";
            this.mcbMpcMpegSplit.FilterName = "MPC MPEG Splitter";
            this.mcbMpcMpegSplit.Location = new System.Drawing.Point(17, 13);
            this.mcbMpcMpegSplit.Name = "mcbMpcMpegSplit";
            this.mcbMpcMpegSplit.Size = new System.Drawing.Size(166, 52);
            this.mcbMpcMpegSplit.TabIndex = 0;
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.msdkMPEG2Decoder);
            this.tabPage10.Controls.Add(this.msdkH264Decoder);
            this.tabPage10.Controls.Add(this.msdkH264Encoder);
            this.tabPage10.Controls.Add(this.mcbScale);
            this.tabPage10.Controls.Add(this.mcbCrop);
            this.tabPage10.Controls.Add(this.mcbH264Encoder);
            this.tabPage10.Controls.Add(this.mcbMp4Muxer);
            this.tabPage10.Controls.Add(this.mcbMp3Encoder);
            this.tabPage10.Controls.Add(this.mcbAc3Encoder);
            this.tabPage10.Controls.Add(this.mcbAacEncoder);
            this.tabPage10.Controls.Add(this.mcbDsCutter);
            this.tabPage10.Location = new System.Drawing.Point(4, 22);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage10.Size = new System.Drawing.Size(192, 74);
            this.tabPage10.TabIndex = 3;
            this.tabPage10.Text = "Other Filters";
            this.tabPage10.UseVisualStyleBackColor = true;
            // 
            // msdkMPEG2Decoder
            // 
            this.msdkMPEG2Decoder.FilterClsid = "{E2EBB3E8-2688-413F-9160-321801A8FC59}";
            this.msdkMPEG2Decoder.FilterName = "MSDK MPEG2 Decoder";
            this.msdkMPEG2Decoder.Location = new System.Drawing.Point(21, 296);
            this.msdkMPEG2Decoder.Name = "msdkMPEG2Decoder";
            this.msdkMPEG2Decoder.Size = new System.Drawing.Size(166, 52);
            this.msdkMPEG2Decoder.TabIndex = 20;
            // 
            // msdkH264Decoder
            // 
            this.msdkH264Decoder.FilterClsid = "{32418E20-020F-4C31-AC22-11B62A02CED6}";
            this.msdkH264Decoder.FilterName = "MSDK H.264 Decoder";
            this.msdkH264Decoder.Location = new System.Drawing.Point(296, 238);
            this.msdkH264Decoder.Name = "msdkH264Decoder";
            this.msdkH264Decoder.Size = new System.Drawing.Size(166, 52);
            this.msdkH264Decoder.TabIndex = 19;
            // 
            // msdkH264Encoder
            // 
            this.msdkH264Encoder.FilterClsid = "{231EEC1D-ABAD-4914-A8C6-ABE5757595F2}";
            this.msdkH264Encoder.FilterName = "MSDK H.264 Encoder";
            this.msdkH264Encoder.Location = new System.Drawing.Point(21, 238);
            this.msdkH264Encoder.Name = "msdkH264Encoder";
            this.msdkH264Encoder.Size = new System.Drawing.Size(166, 52);
            this.msdkH264Encoder.TabIndex = 18;
            // 
            // mcbScale
            // 
            this.mcbScale.FilterClsid = "{60E0821D-9E6C-48F4-8E1C-1B25E67488F8}";
            this.mcbScale.FilterName = "Meraka RTVC Scale Filter";
            this.mcbScale.Location = new System.Drawing.Point(21, 180);
            this.mcbScale.Name = "mcbScale";
            this.mcbScale.Size = new System.Drawing.Size(166, 52);
            this.mcbScale.TabIndex = 17;
            // 
            // mcbCrop
            // 
            this.mcbCrop.FilterClsid = "{F5E69199-7AB2-40F0-BFC0-6938430F4F19}";
            this.mcbCrop.FilterName = "Meraka RTVC Crop Filter";
            this.mcbCrop.Location = new System.Drawing.Point(296, 180);
            this.mcbCrop.Name = "mcbCrop";
            this.mcbCrop.Size = new System.Drawing.Size(166, 52);
            this.mcbCrop.TabIndex = 16;
            // 
            // mcbH264Encoder
            // 
            this.mcbH264Encoder.FilterClsid = "{1FB0F046-623C-40A7-B439-41E4BFCB8BAB}";
            this.mcbH264Encoder.FilterName = "MONOGRAM x264 Encoder";
            this.mcbH264Encoder.Location = new System.Drawing.Point(296, 122);
            this.mcbH264Encoder.Name = "mcbH264Encoder";
            this.mcbH264Encoder.Size = new System.Drawing.Size(166, 52);
            this.mcbH264Encoder.TabIndex = 15;
            // 
            // mcbMp4Muxer
            // 
            this.mcbMp4Muxer.FilterClsid = "{5D33564D-873C-47FB-90AD-C6B2657ECE1A}";
            this.mcbMp4Muxer.FilterName = "MONOGRAM MP4 Mux";
            this.mcbMp4Muxer.Location = new System.Drawing.Point(21, 122);
            this.mcbMp4Muxer.Name = "mcbMp4Muxer";
            this.mcbMp4Muxer.Size = new System.Drawing.Size(166, 52);
            this.mcbMp4Muxer.TabIndex = 14;
            // 
            // mcbMp3Encoder
            // 
            this.mcbMp3Encoder.FilterClsid = "{470C932A-D017-4748-AC0B-73841FFCBB2D}";
            this.mcbMp3Encoder.FilterName = "MONOGRAM MP3 Encoder";
            this.mcbMp3Encoder.Location = new System.Drawing.Point(296, 64);
            this.mcbMp3Encoder.Name = "mcbMp3Encoder";
            this.mcbMp3Encoder.Size = new System.Drawing.Size(166, 52);
            this.mcbMp3Encoder.TabIndex = 13;
            // 
            // mcbAc3Encoder
            // 
            this.mcbAc3Encoder.FilterClsid = "{7C8503D5-7148-434D-82A7-2808CF7DE74A}";
            this.mcbAc3Encoder.FilterName = "MONOGRAM AC3 Encoder";
            this.mcbAc3Encoder.Location = new System.Drawing.Point(21, 64);
            this.mcbAc3Encoder.Name = "mcbAc3Encoder";
            this.mcbAc3Encoder.Size = new System.Drawing.Size(166, 52);
            this.mcbAc3Encoder.TabIndex = 12;
            // 
            // mcbAacEncoder
            // 
            this.mcbAacEncoder.FilterClsid = "{88F36DB6-D898-40B5-B409-466A0EECC26A}";
            this.mcbAacEncoder.FilterName = "MONOGRAM AAC Encoder";
            this.mcbAacEncoder.Location = new System.Drawing.Point(296, 6);
            this.mcbAacEncoder.Name = "mcbAacEncoder";
            this.mcbAacEncoder.Size = new System.Drawing.Size(166, 52);
            this.mcbAacEncoder.TabIndex = 11;
            // 
            // mcbDsCutter
            // 
            this.mcbDsCutter.FilterClsid = "{1A21958D-8E93-45DE-92DA-DD9544297B41}";
            this.mcbDsCutter.FilterName = "DSCutter";
            this.mcbDsCutter.Location = new System.Drawing.Point(21, 6);
            this.mcbDsCutter.Name = "mcbDsCutter";
            this.mcbDsCutter.Size = new System.Drawing.Size(166, 52);
            this.mcbDsCutter.TabIndex = 10;
            // 
            // tabPage11
            // 
            this.tabPage11.Controls.Add(this.chkChangeOnStop);
            this.tabPage11.Controls.Add(this.cbRes480i30);
            this.tabPage11.Controls.Add(this.label69);
            this.tabPage11.Controls.Add(this.cbRes480p60);
            this.tabPage11.Controls.Add(this.label68);
            this.tabPage11.Controls.Add(this.cbRes720p60);
            this.tabPage11.Controls.Add(this.label67);
            this.tabPage11.Controls.Add(this.cbRes1080p24);
            this.tabPage11.Controls.Add(this.label66);
            this.tabPage11.Controls.Add(this.cbRes1080p60);
            this.tabPage11.Controls.Add(this.label65);
            this.tabPage11.Controls.Add(this.cbRes1080i30);
            this.tabPage11.Controls.Add(this.label64);
            this.tabPage11.Controls.Add(this.chkPromptToChangeResolution);
            this.tabPage11.Controls.Add(this.chkChangeResolution);
            this.tabPage11.Location = new System.Drawing.Point(4, 22);
            this.tabPage11.Name = "tabPage11";
            this.tabPage11.Size = new System.Drawing.Size(192, 74);
            this.tabPage11.TabIndex = 8;
            this.tabPage11.Text = "Change Resolution";
            this.tabPage11.UseVisualStyleBackColor = true;
            // 
            // chkChangeOnStop
            // 
            this.chkChangeOnStop.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkChangeOnStop.Location = new System.Drawing.Point(330, 14);
            this.chkChangeOnStop.Name = "chkChangeOnStop";
            this.chkChangeOnStop.Size = new System.Drawing.Size(170, 24);
            this.chkChangeOnStop.TabIndex = 5;
            this.chkChangeOnStop.Text = "Change Back when Stopped";
            this.toolTip1.SetToolTip(this.chkChangeOnStop, "Change the resolution/refresh rate back to the original setting when media playb" +
                    "ack stops.");
            // 
            // cbRes480i30
            // 
            this.cbRes480i30.FormattingEnabled = true;
            this.cbRes480i30.Location = new System.Drawing.Point(118, 188);
            this.cbRes480i30.Name = "cbRes480i30";
            this.cbRes480i30.Size = new System.Drawing.Size(382, 21);
            this.cbRes480i30.TabIndex = 30;
            this.toolTip1.SetToolTip(this.cbRes480i30, "Select the target resolution/refresh rate for this type.");
            // 
            // label69
            // 
            this.label69.Location = new System.Drawing.Point(14, 186);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(104, 23);
            this.label69.TabIndex = 82;
            this.label69.Text = "480i30:";
            this.label69.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRes480p60
            // 
            this.cbRes480p60.FormattingEnabled = true;
            this.cbRes480p60.Location = new System.Drawing.Point(118, 161);
            this.cbRes480p60.Name = "cbRes480p60";
            this.cbRes480p60.Size = new System.Drawing.Size(382, 21);
            this.cbRes480p60.TabIndex = 28;
            this.toolTip1.SetToolTip(this.cbRes480p60, "Select the target resolution/refresh rate for this type.");
            // 
            // label68
            // 
            this.label68.Location = new System.Drawing.Point(14, 159);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(104, 23);
            this.label68.TabIndex = 80;
            this.label68.Text = "480p60:";
            this.label68.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRes720p60
            // 
            this.cbRes720p60.FormattingEnabled = true;
            this.cbRes720p60.Location = new System.Drawing.Point(118, 134);
            this.cbRes720p60.Name = "cbRes720p60";
            this.cbRes720p60.Size = new System.Drawing.Size(382, 21);
            this.cbRes720p60.TabIndex = 26;
            this.toolTip1.SetToolTip(this.cbRes720p60, "Select the target resolution/refresh rate for this type.");
            // 
            // label67
            // 
            this.label67.Location = new System.Drawing.Point(14, 132);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(104, 23);
            this.label67.TabIndex = 78;
            this.label67.Text = "720p60:";
            this.label67.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRes1080p24
            // 
            this.cbRes1080p24.FormattingEnabled = true;
            this.cbRes1080p24.Location = new System.Drawing.Point(118, 107);
            this.cbRes1080p24.Name = "cbRes1080p24";
            this.cbRes1080p24.Size = new System.Drawing.Size(382, 21);
            this.cbRes1080p24.TabIndex = 24;
            this.toolTip1.SetToolTip(this.cbRes1080p24, "Select the target resolution/refresh rate for this type.");
            // 
            // label66
            // 
            this.label66.Location = new System.Drawing.Point(14, 105);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(104, 23);
            this.label66.TabIndex = 76;
            this.label66.Text = "1080p24:";
            this.label66.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRes1080p60
            // 
            this.cbRes1080p60.FormattingEnabled = true;
            this.cbRes1080p60.Location = new System.Drawing.Point(118, 80);
            this.cbRes1080p60.Name = "cbRes1080p60";
            this.cbRes1080p60.Size = new System.Drawing.Size(382, 21);
            this.cbRes1080p60.TabIndex = 22;
            this.toolTip1.SetToolTip(this.cbRes1080p60, "Select the target resolution/refresh rate for this type.");
            // 
            // label65
            // 
            this.label65.Location = new System.Drawing.Point(14, 78);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(104, 23);
            this.label65.TabIndex = 74;
            this.label65.Text = "1080p60:";
            this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRes1080i30
            // 
            this.cbRes1080i30.FormattingEnabled = true;
            this.cbRes1080i30.Location = new System.Drawing.Point(118, 53);
            this.cbRes1080i30.Name = "cbRes1080i30";
            this.cbRes1080i30.Size = new System.Drawing.Size(382, 21);
            this.cbRes1080i30.TabIndex = 20;
            this.toolTip1.SetToolTip(this.cbRes1080i30, "Select the target resolution/refresh rate for this type.");
            // 
            // label64
            // 
            this.label64.Location = new System.Drawing.Point(14, 51);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(104, 23);
            this.label64.TabIndex = 72;
            this.label64.Text = "1080i30:";
            this.label64.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkPromptToChangeResolution
            // 
            this.chkPromptToChangeResolution.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkPromptToChangeResolution.Location = new System.Drawing.Point(177, 14);
            this.chkPromptToChangeResolution.Name = "chkPromptToChangeResolution";
            this.chkPromptToChangeResolution.Size = new System.Drawing.Size(120, 24);
            this.chkPromptToChangeResolution.TabIndex = 3;
            this.chkPromptToChangeResolution.Text = "Prompt to Change";
            this.toolTip1.SetToolTip(this.chkPromptToChangeResolution, "Prompt before changing.");
            // 
            // chkChangeResolution
            // 
            this.chkChangeResolution.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkChangeResolution.Location = new System.Drawing.Point(17, 14);
            this.chkChangeResolution.Name = "chkChangeResolution";
            this.chkChangeResolution.Size = new System.Drawing.Size(120, 24);
            this.chkChangeResolution.TabIndex = 1;
            this.chkChangeResolution.Text = "Change Resolution";
            this.toolTip1.SetToolTip(this.chkChangeResolution, "Enable automatic resolution changes based on the content being played in Media " +
                    "Center.");
            // 
            // tabPage14
            // 
            this.tabPage14.Controls.Add(this.btnAddNew);
            this.tabPage14.Controls.Add(this.txtHAExperienceID);
            this.tabPage14.Controls.Add(this.label80);
            this.tabPage14.Controls.Add(this.btnHAExperienceRemove);
            this.tabPage14.Controls.Add(this.btnHAExperienceAdd);
            this.tabPage14.Controls.Add(this.cbHAExperienceEvent);
            this.tabPage14.Controls.Add(this.label79);
            this.tabPage14.Controls.Add(this.cbHAExperience);
            this.tabPage14.Controls.Add(this.label78);
            this.tabPage14.Controls.Add(this.label77);
            this.tabPage14.Controls.Add(this.lbHAEvents);
            this.tabPage14.Controls.Add(this.cbHAScenes);
            this.tabPage14.Controls.Add(this.cbHAPCUsers);
            this.tabPage14.Controls.Add(this.label76);
            this.tabPage14.Controls.Add(this.label75);
            this.tabPage14.Controls.Add(this.cbHAUnits);
            this.tabPage14.Controls.Add(this.cbHAUsers);
            this.tabPage14.Controls.Add(this.label72);
            this.tabPage14.Controls.Add(this.cbHAType);
            this.tabPage14.Controls.Add(this.txtHAPassword);
            this.tabPage14.Controls.Add(this.label73);
            this.tabPage14.Controls.Add(this.label74);
            this.tabPage14.Controls.Add(this.btnFind);
            this.tabPage14.Controls.Add(this.label71);
            this.tabPage14.Location = new System.Drawing.Point(4, 22);
            this.tabPage14.Name = "tabPage14";
            this.tabPage14.Size = new System.Drawing.Size(192, 74);
            this.tabPage14.TabIndex = 9;
            this.tabPage14.Text = "Home Automation";
            this.tabPage14.UseVisualStyleBackColor = true;
            // 
            // btnAddNew
            // 
            this.btnAddNew.Location = new System.Drawing.Point(423, 432);
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Size = new System.Drawing.Size(75, 23);
            this.btnAddNew.TabIndex = 34;
            this.btnAddNew.Text = "Add";
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
            // 
            // txtHAExperienceID
            // 
            this.txtHAExperienceID.Location = new System.Drawing.Point(34, 432);
            this.txtHAExperienceID.Name = "txtHAExperienceID";
            this.txtHAExperienceID.ReadOnly = true;
            this.txtHAExperienceID.Size = new System.Drawing.Size(216, 20);
            this.txtHAExperienceID.TabIndex = 33;
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(11, 435);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(21, 13);
            this.label80.TabIndex = 32;
            this.label80.Text = "ID:";
            // 
            // btnHAExperienceRemove
            // 
            this.btnHAExperienceRemove.Location = new System.Drawing.Point(261, 432);
            this.btnHAExperienceRemove.Name = "btnHAExperienceRemove";
            this.btnHAExperienceRemove.Size = new System.Drawing.Size(75, 23);
            this.btnHAExperienceRemove.TabIndex = 31;
            this.btnHAExperienceRemove.Text = "Remove";
            this.btnHAExperienceRemove.UseVisualStyleBackColor = true;
            this.btnHAExperienceRemove.Click += new System.EventHandler(this.btnHAExperienceRemove_Click);
            // 
            // btnHAExperienceAdd
            // 
            this.btnHAExperienceAdd.Location = new System.Drawing.Point(342, 432);
            this.btnHAExperienceAdd.Name = "btnHAExperienceAdd";
            this.btnHAExperienceAdd.Size = new System.Drawing.Size(75, 23);
            this.btnHAExperienceAdd.TabIndex = 30;
            this.btnHAExperienceAdd.Text = "Save";
            this.btnHAExperienceAdd.UseVisualStyleBackColor = true;
            this.btnHAExperienceAdd.Click += new System.EventHandler(this.btnHAExperienceAdd_Click);
            // 
            // cbHAExperienceEvent
            // 
            this.cbHAExperienceEvent.FormattingEnabled = true;
            this.cbHAExperienceEvent.Location = new System.Drawing.Point(259, 405);
            this.cbHAExperienceEvent.Name = "cbHAExperienceEvent";
            this.cbHAExperienceEvent.Size = new System.Drawing.Size(238, 21);
            this.cbHAExperienceEvent.TabIndex = 29;
            this.cbHAExperienceEvent.SelectedIndexChanged += new System.EventHandler(this.cbHAExperienceEvent_SelectedIndexChanged);
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(258, 389);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(38, 13);
            this.label79.TabIndex = 28;
            this.label79.Text = "Event:";
            // 
            // cbHAExperience
            // 
            this.cbHAExperience.FormattingEnabled = true;
            this.cbHAExperience.Location = new System.Drawing.Point(14, 405);
            this.cbHAExperience.Name = "cbHAExperience";
            this.cbHAExperience.Size = new System.Drawing.Size(238, 21);
            this.cbHAExperience.Sorted = true;
            this.cbHAExperience.TabIndex = 27;
            this.cbHAExperience.SelectedIndexChanged += new System.EventHandler(this.cbHAExperience_SelectedIndexChanged);
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(13, 389);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(63, 13);
            this.label78.TabIndex = 26;
            this.label78.Text = "Experience:";
            // 
            // label77
            // 
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(11, 127);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(61, 13);
            this.label77.TabIndex = 25;
            this.label77.Text = "HA Events:";
            // 
            // lbHAEvents
            // 
            this.lbHAEvents.FormattingEnabled = true;
            this.lbHAEvents.Location = new System.Drawing.Point(14, 144);
            this.lbHAEvents.Name = "lbHAEvents";
            this.lbHAEvents.Size = new System.Drawing.Size(483, 199);
            this.lbHAEvents.TabIndex = 24;
            this.lbHAEvents.SelectedIndexChanged += new System.EventHandler(this.lbHAEvents_SelectedIndexChanged);
            // 
            // cbHAScenes
            // 
            this.cbHAScenes.FormattingEnabled = true;
            this.cbHAScenes.Location = new System.Drawing.Point(259, 365);
            this.cbHAScenes.Name = "cbHAScenes";
            this.cbHAScenes.Size = new System.Drawing.Size(238, 21);
            this.cbHAScenes.Sorted = true;
            this.cbHAScenes.TabIndex = 23;
            // 
            // cbHAPCUsers
            // 
            this.cbHAPCUsers.FormattingEnabled = true;
            this.cbHAPCUsers.Location = new System.Drawing.Point(12, 365);
            this.cbHAPCUsers.Name = "cbHAPCUsers";
            this.cbHAPCUsers.Size = new System.Drawing.Size(238, 21);
            this.cbHAPCUsers.Sorted = true;
            this.cbHAPCUsers.TabIndex = 22;
            // 
            // label76
            // 
            this.label76.AutoSize = true;
            this.label76.Location = new System.Drawing.Point(256, 349);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(41, 13);
            this.label76.TabIndex = 21;
            this.label76.Text = "Scene:";
            // 
            // label75
            // 
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(11, 43);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(25, 13);
            this.label75.TabIndex = 19;
            this.label75.Text = "HA:";
            // 
            // cbHAUnits
            // 
            this.cbHAUnits.AutoCompleteCustomSource.AddRange(new string[] {
            "Micasaverde Vera"});
            this.cbHAUnits.FormattingEnabled = true;
            this.cbHAUnits.Location = new System.Drawing.Point(119, 40);
            this.cbHAUnits.Name = "cbHAUnits";
            this.cbHAUnits.Size = new System.Drawing.Size(378, 21);
            this.cbHAUnits.TabIndex = 18;
            this.cbHAUnits.SelectedIndexChanged += new System.EventHandler(this.cbHAUnits_SelectedIndexChanged);
            // 
            // cbHAUsers
            // 
            this.cbHAUsers.AutoCompleteCustomSource.AddRange(new string[] {
            "Micasaverde Vera"});
            this.cbHAUsers.FormattingEnabled = true;
            this.cbHAUsers.Location = new System.Drawing.Point(119, 67);
            this.cbHAUsers.Name = "cbHAUsers";
            this.cbHAUsers.Size = new System.Drawing.Size(378, 21);
            this.cbHAUsers.TabIndex = 17;
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Location = new System.Drawing.Point(11, 15);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(59, 13);
            this.label72.TabIndex = 16;
            this.label72.Text = "HAC Type:";
            // 
            // cbHAType
            // 
            this.cbHAType.AutoCompleteCustomSource.AddRange(new string[] {
            "Micasaverde Vera"});
            this.cbHAType.FormattingEnabled = true;
            this.cbHAType.Items.AddRange(new object[] {
            "Micasaverde Vera"});
            this.cbHAType.Location = new System.Drawing.Point(119, 12);
            this.cbHAType.Name = "cbHAType";
            this.cbHAType.Size = new System.Drawing.Size(378, 21);
            this.cbHAType.TabIndex = 15;
            // 
            // txtHAPassword
            // 
            this.txtHAPassword.Location = new System.Drawing.Point(119, 93);
            this.txtHAPassword.Name = "txtHAPassword";
            this.txtHAPassword.PasswordChar = '*';
            this.txtHAPassword.Size = new System.Drawing.Size(378, 20);
            this.txtHAPassword.TabIndex = 14;
            // 
            // label73
            // 
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(11, 70);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(58, 13);
            this.label73.TabIndex = 13;
            this.label73.Text = "Username:";
            // 
            // label74
            // 
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(11, 96);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(56, 13);
            this.label74.TabIndex = 12;
            this.label74.Text = "Password:";
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(422, 117);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 11;
            this.btnFind.Text = "Find";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(11, 349);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(32, 13);
            this.label71.TabIndex = 1;
            this.label71.Text = "User:";
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Location = new System.Drawing.Point(9, 226);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(138, 17);
            this.checkBox3.TabIndex = 13;
            this.checkBox3.Text = "Dynamic Range Control";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(164, 206);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(45, 17);
            this.checkBox4.TabIndex = 12;
            this.checkBox4.Text = "LFE";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // comboBox2
            // 
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(164, 179);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(121, 21);
            this.comboBox2.TabIndex = 11;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(21, 203);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(56, 17);
            this.radioButton3.TabIndex = 10;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "SPDIF";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(21, 180);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(121, 17);
            this.radioButton4.TabIndex = 9;
            this.radioButton4.TabStop = true;
            this.radioButton4.Text = "Decode to speakers";
            this.radioButton4.UseVisualStyleBackColor = true;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(6, 161);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(115, 13);
            this.label57.TabIndex = 8;
            this.label57.Text = "AC3 Decoder Settings:";
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(9, 131);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(138, 17);
            this.checkBox5.TabIndex = 7;
            this.checkBox5.Text = "Dynamic Range Control";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Location = new System.Drawing.Point(164, 111);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(45, 17);
            this.checkBox6.TabIndex = 6;
            this.checkBox6.Text = "LFE";
            this.checkBox6.UseVisualStyleBackColor = true;
            // 
            // comboBox3
            // 
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(164, 84);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(121, 21);
            this.comboBox3.TabIndex = 5;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Location = new System.Drawing.Point(21, 108);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(56, 17);
            this.radioButton5.TabIndex = 4;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "SPDIF";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // comboBox4
            // 
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new System.Drawing.Point(21, 28);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(121, 21);
            this.comboBox4.TabIndex = 3;
            // 
            // radioButton6
            // 
            this.radioButton6.AutoSize = true;
            this.radioButton6.Location = new System.Drawing.Point(21, 85);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new System.Drawing.Size(121, 17);
            this.radioButton6.TabIndex = 2;
            this.radioButton6.TabStop = true;
            this.radioButton6.Text = "Decode to speakers";
            this.radioButton6.UseVisualStyleBackColor = true;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(6, 66);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(115, 13);
            this.label58.TabIndex = 1;
            this.label58.Text = "AC3 Decoder Settings:";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(6, 12);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(115, 13);
            this.label59.TabIndex = 0;
            this.label59.Text = "Output Sample Format:";
            // 
            // tabPage12
            // 
            this.tabPage12.Controls.Add(this.meritComboBox1);
            this.tabPage12.Location = new System.Drawing.Point(4, 22);
            this.tabPage12.Name = "tabPage12";
            this.tabPage12.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage12.Size = new System.Drawing.Size(431, 73);
            this.tabPage12.TabIndex = 0;
            this.tabPage12.Text = "MPC MPEG Splitter";
            this.tabPage12.UseVisualStyleBackColor = true;
            // 
            // meritComboBox1
            // 
            this.meritComboBox1.FilterClsid = "{DC257063-045F-4BE2-BD5B-E12279C464F0}";
            this.meritComboBox1.FilterName = "";
            this.meritComboBox1.Location = new System.Drawing.Point(6, 6);
            this.meritComboBox1.Name = "meritComboBox1";
            this.meritComboBox1.Size = new System.Drawing.Size(166, 52);
            this.meritComboBox1.TabIndex = 0;
            // 
            // tabPage13
            // 
            this.tabPage13.Controls.Add(this.meritComboBox2);
            this.tabPage13.Location = new System.Drawing.Point(4, 22);
            this.tabPage13.Name = "tabPage13";
            this.tabPage13.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage13.Size = new System.Drawing.Size(431, 189);
            this.tabPage13.TabIndex = 1;
            this.tabPage13.Text = "MPC MPEG Decoder";
            this.tabPage13.UseVisualStyleBackColor = true;
            // 
            // meritComboBox2
            // 
            this.meritComboBox2.FilterClsid = "{39F498AF-1A09-4275-B193-673B0BA3D478}";
            this.meritComboBox2.FilterName = "";
            this.meritComboBox2.Location = new System.Drawing.Point(6, 6);
            this.meritComboBox2.Name = "meritComboBox2";
            this.meritComboBox2.Size = new System.Drawing.Size(166, 52);
            this.meritComboBox2.TabIndex = 0;
            // 
            // Form1
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(536, 554);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Form1";
            this.Text = "DVRMSToolboxSettings";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.tcFilters.ResumeLayout(false);
            this.tpMPCVideo.ResumeLayout(false);
            this.tpMPCVideo.PerformLayout();
            this.tpMPCAudio.ResumeLayout(false);
            this.tpMPCAudio.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.tabPage10.ResumeLayout(false);
            this.tabPage11.ResumeLayout(false);
            this.tabPage14.ResumeLayout(false);
            this.tabPage14.PerformLayout();
            this.tabPage12.ResumeLayout(false);
            this.tabPage13.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
