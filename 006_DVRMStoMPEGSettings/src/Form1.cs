namespace DVRMStoMPEGSettings
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using Wellenor.VeraController;
	using zaltaNia.DvrmsToolbox;

	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Because this is a const, its text is fixed at compile time and copied into every place
		/// in this class that uses it, so changing it changes every one of those uses at once.
		/// </summary>
		const string DEFAULT_PROFILE = "None Specified";
		/// <summary>
		/// These fields are private members of a partial class, so other parts of Form1 reach them
		/// by name. A rename has to be made in every part of the class together, or the build
		/// fails.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtTempDir;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.ListBox lbProfiles;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox cbPriority;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TextBox txtPrefix;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox chkQueueUpdate;
		private System.Windows.Forms.CheckBox chkLogCheck;
		private System.Windows.Forms.CheckBox chkLogDelete;
		private System.Windows.Forms.CheckBox chkLogChange;
		private System.Windows.Forms.CheckBox chkLogCreate;
		private System.Windows.Forms.TextBox txtPollTime;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.CheckBox chkHandleDelete;
		private System.Windows.Forms.TextBox txtWaitTime;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtProcessArg;
		private System.Windows.Forms.TextBox txtOutputDir;
		private System.Windows.Forms.TextBox txtProcessDir;
		private System.Windows.Forms.TextBox txtProcessExe;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.CheckBox chkAutoSkip;
		private System.Windows.Forms.CheckBox chkMSASEvents;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox txtMaxSkipMin;
		private System.Windows.Forms.TextBox txtskipBoxMinMinutes;
		private System.Windows.Forms.ComboBox cbSkipDisplayType;
		private System.Windows.Forms.CheckBox chkAutoSettings;
		private System.Windows.Forms.TextBox txtJobPath;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.TextBox txtCommPath;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ComboBox ddlPreferedAnalyzer;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.ComboBox cbScanChoice;
		private System.Windows.Forms.CheckBox chkSkipBack;
		private System.Windows.Forms.ComboBox cbDisableKey;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.ComboBox cbForward;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.ComboBox cbBack;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.ComboBox cbSkipOff;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.ComboBox cbSkipOn;
		private System.Windows.Forms.TextBox txtWorkers;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.CheckBox chkWatchedFolders;
		private System.Windows.Forms.TextBox txtFrequency;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.ComboBox cbProfile;
		private System.Windows.Forms.ComboBox cbDelayProcessing;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.ComboBox cbCCToggle;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.TextBox txtCleanupExt;
		private System.Windows.Forms.Label label28;
		private System.Windows.Forms.Button btnNewFrom;
		private System.Windows.Forms.CheckBox chkStandby;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.CheckBox chkTrackDVD;
		private System.Windows.Forms.CheckBox chkSuppress;
		private System.Windows.Forms.CheckBox chkPerUser;
		private System.Windows.Forms.TextBox txtBookmarkPath;
		private System.Windows.Forms.Label label29;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.TextBox txtWolMac;
		private System.Windows.Forms.Button btnTestWol;
		private System.Windows.Forms.CheckedListBox clbWhenWol;
		private System.Windows.Forms.TextBox txtDisableTime;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.CheckBox chkHandleKeys;
		private System.Windows.Forms.CheckBox chkSkipCommercials;
		private System.Windows.Forms.CheckBox chkDisplayOn;
		private System.Windows.Forms.CheckBox chkWriteLog;
		private System.Windows.Forms.ComboBox cbReprocess;
		private System.Windows.Forms.Label label31;
		private System.Windows.Forms.ComboBox cbToggleZoom;
		private System.Windows.Forms.Label label32;
		private System.Windows.Forms.ComboBox cbTerminate;
		private System.Windows.Forms.Label label33;
		private System.Windows.Forms.ComboBox cbTV43;
		private System.Windows.Forms.Label label37;
		private System.Windows.Forms.ComboBox cbTV169;
		private System.Windows.Forms.Label label36;
		private System.Windows.Forms.ComboBox cbATSC43;
		private System.Windows.Forms.Label label35;
		private System.Windows.Forms.ComboBox cbATSC169;
		private System.Windows.Forms.Label label34;
		private System.Windows.Forms.CheckBox chkAutoZoom;
		private System.Windows.Forms.TextBox txtRemotePort;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.CheckBox chkTreatAsTv;
		private System.Windows.Forms.ComboBox cbProcessProfile;
		private System.Windows.Forms.Label label39;
		private System.Windows.Forms.CheckBox chkForwardOnly;
		private System.Windows.Forms.TextBox txtWatchedExt;
		private System.Windows.Forms.Label label40;
		private System.Windows.Forms.TabPage tabPage6;
		private System.Windows.Forms.TextBox txtSageUsername;
		private System.Windows.Forms.Label label41;
		private System.Windows.Forms.TextBox txtSageServer;
		private System.Windows.Forms.Label label42;
		private System.Windows.Forms.TextBox txtSagePassword;
		private System.Windows.Forms.Label label44;
		private System.Windows.Forms.CheckBox chkUseSage;
		private System.Windows.Forms.TextBox txtMaxWait;
		private System.Windows.Forms.Label label45;
		private System.Windows.Forms.Button btnTestSageWebserver;
		private System.Windows.Forms.TextBox txtSageFileUrl;
		private System.Windows.Forms.Label label43;
		private System.Windows.Forms.CheckBox chkUseWebserver;
		private System.Windows.Forms.CheckBox chkSageSaveXml;
		private System.Windows.Forms.TextBox txtSageRecPath;
		private System.Windows.Forms.Label label46;
		private System.Windows.Forms.TextBox txtVideoTypes;
		private System.Windows.Forms.Label label47;
		private System.Windows.Forms.TextBox txtMinFileSize;
		private System.Windows.Forms.Label label48;
		private System.Windows.Forms.TabPage tabPage7;
		private System.Windows.Forms.TextBox txtRWHost;
		private System.Windows.Forms.Label label49;
		private System.Windows.Forms.TextBox txtRWPort;
		private System.Windows.Forms.Label label50;
		private System.Windows.Forms.TextBox txtRWWatchedExe;
		private System.Windows.Forms.Label label51;
		private System.Windows.Forms.ComboBox cbRWTimerMode;
		private System.Windows.Forms.Label label52;
		private System.Windows.Forms.CheckBox chkSuppressSkipMessage;
		private System.Windows.Forms.CheckBox chkWatchRecursive;
		private System.Windows.Forms.CheckBox chkAddMTtoMD;
		private System.Windows.Forms.TabPage tabPage8;
		private System.Windows.Forms.TabControl tcFilters;
		private System.Windows.Forms.TabPage tpMPCVideo;
		private System.Windows.Forms.TabPage tpMPCAudio;
		private System.Windows.Forms.CheckBox chkH264_Ffmpeg;
		private System.Windows.Forms.CheckBox chkXvid;
		private System.Windows.Forms.CheckBox chkDivx;
		private System.Windows.Forms.CheckBox chkMSMpeg4;
		private System.Windows.Forms.CheckBox chkH263;
		private System.Windows.Forms.CheckBox chkWMV;
		private System.Windows.Forms.CheckBox chkVP6;
		private System.Windows.Forms.CheckBox chkFlash;
		private System.Windows.Forms.CheckBox chkAMV;
		private System.Windows.Forms.CheckBox chkTheora;
		private System.Windows.Forms.CheckBox chkSVQ3;
		private System.Windows.Forms.CheckBox chkVC1DXVA;
		private System.Windows.Forms.CheckBox chkH264DXVA;
		private System.Windows.Forms.Label lblMPCVideoFormats;
		private System.Windows.Forms.Label label53;
		private System.Windows.Forms.ComboBox cbAc3Speakers;
		private System.Windows.Forms.RadioButton rbAc3Spdif;
		private System.Windows.Forms.ComboBox cbOutputSampleFormat;
		private System.Windows.Forms.RadioButton rbAc3Speakers;
		private System.Windows.Forms.Label label55;
		private System.Windows.Forms.Label label54;
		private System.Windows.Forms.CheckBox chkAc3DRC;
		private System.Windows.Forms.CheckBox chkAc3LFE;
		private System.Windows.Forms.CheckBox chkAllTypes;
		private System.Windows.Forms.CheckBox chkAacStereo;
		private System.Windows.Forms.Label label60;
		private System.Windows.Forms.CheckBox chkDtsLFE;
		private System.Windows.Forms.ComboBox cbDtsSpeakers;
		private System.Windows.Forms.RadioButton rbDtsSpdif;
		private System.Windows.Forms.RadioButton rbDtsSpeakers;
		private System.Windows.Forms.Label label56;
		/// <summary>
		/// Unlike the other fields, these controls have generic numbered names and give no hint of
		/// which setting they hold. Check where they are used before reusing or removing any of
		/// them.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBox3;
		private System.Windows.Forms.CheckBox checkBox4;
		private System.Windows.Forms.ComboBox comboBox2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.Label label57;
		private System.Windows.Forms.CheckBox checkBox5;
		private System.Windows.Forms.CheckBox checkBox6;
		private System.Windows.Forms.ComboBox comboBox3;
		private System.Windows.Forms.RadioButton radioButton5;
		private System.Windows.Forms.ComboBox comboBox4;
		private System.Windows.Forms.RadioButton radioButton6;
		private System.Windows.Forms.Label label58;
		private System.Windows.Forms.Label label59;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox chkVC1_Ffmpeg;
		private System.Windows.Forms.Label label61;
		/// <summary>
		/// MeritComboBox is not a Windows Forms type. It resolves through one of the two
		/// non-framework namespaces imported at the top of the file.
		/// </summary>
		private MeritComboBox mcbMpcVideo;
		private MeritComboBox mcbMpcAudio;
		private System.Windows.Forms.TabPage tabPage9;
		private MeritComboBox mcbMpcMpegSplit;
		private MeritComboBox mcbMpcMpegDecoder;
		private System.Windows.Forms.TabPage tabPage12;
		private MeritComboBox meritComboBox1;
		private System.Windows.Forms.TabPage tabPage13;
		private MeritComboBox meritComboBox2;
		private System.Windows.Forms.Label label62;
		private System.Windows.Forms.TextBox txtAffinity;
		private MeritComboBox meritComboBox4;
		private MeritComboBox meritComboBox3;
		private System.Windows.Forms.TabPage tabPage10;
		private MeritComboBox meritComboBox5;
		private MeritComboBox mcbScale;
		private MeritComboBox mcbCrop;
		private MeritComboBox mcbH264Encoder;
		private MeritComboBox mcbMp4Muxer;
		private MeritComboBox mcbMp3Encoder;
		private MeritComboBox mcbAc3Encoder;
		private MeritComboBox mcbAacEncoder;
		private MeritComboBox mcbDsCutter;
		private System.Windows.Forms.CheckBox chkWriteMSASLog;
		private System.Windows.Forms.CheckBox chkWriteAddinDebugLog;
		private System.Windows.Forms.CheckBox chkProcessFilesMissingArtifacts;
		private System.Windows.Forms.Label label63;
		private System.Windows.Forms.TextBox txtMaxInstance;
		private System.Windows.Forms.TabPage tabPage11;
		private System.Windows.Forms.CheckBox chkPromptToChangeResolution;
		private System.Windows.Forms.CheckBox chkChangeResolution;
		private System.Windows.Forms.ComboBox cbRes480i30;
		private System.Windows.Forms.Label label69;
		private System.Windows.Forms.ComboBox cbRes480p60;
		private System.Windows.Forms.Label label68;
		private System.Windows.Forms.ComboBox cbRes720p60;
		private System.Windows.Forms.Label label67;
		private System.Windows.Forms.ComboBox cbRes1080p24;
		private System.Windows.Forms.Label label66;
		private System.Windows.Forms.ComboBox cbRes1080p60;
		private System.Windows.Forms.Label label65;
		private System.Windows.Forms.ComboBox cbRes1080i30;
		private System.Windows.Forms.Label label64;
		private System.Windows.Forms.CheckBox chkChangeOnStop;
		private System.Windows.Forms.CheckBox chkAlwaysUseBookmarks;
		private System.Windows.Forms.CheckBox chkWriteBookMarksOnChange;
		private System.Windows.Forms.TextBox txtBookmarkEnd;
		private System.Windows.Forms.Label label70;
		private MeritComboBox msdkMPEG2Decoder;
		private MeritComboBox msdkH264Decoder;
		private MeritComboBox msdkH264Encoder;
		private System.Windows.Forms.TabPage tabPage14;
		private System.Windows.Forms.Label label71;
		private System.Windows.Forms.Label label75;
		private System.Windows.Forms.ComboBox cbHAUnits;
		private System.Windows.Forms.ComboBox cbHAUsers;
		private System.Windows.Forms.Label label72;
		private System.Windows.Forms.ComboBox cbHAType;
		private System.Windows.Forms.TextBox txtHAPassword;
		private System.Windows.Forms.Label label73;
		private System.Windows.Forms.Label label74;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.Label label76;
		private System.Windows.Forms.Label label77;
		private System.Windows.Forms.ListBox lbHAEvents;
		private System.Windows.Forms.ComboBox cbHAScenes;
		private System.Windows.Forms.ComboBox cbHAPCUsers;
		private System.Windows.Forms.Button btnHAExperienceRemove;
		private System.Windows.Forms.Button btnHAExperienceAdd;
		private System.Windows.Forms.ComboBox cbHAExperienceEvent;
		private System.Windows.Forms.Label label79;
		private System.Windows.Forms.ComboBox cbHAExperience;
		private System.Windows.Forms.Label label78;
		private System.Windows.Forms.TextBox txtHAExperienceID;
		private System.Windows.Forms.Label label80;
		/// <summary>
		/// These two use short type names, which resolve through the System.Windows.Forms using at
		/// the top. They are the same types as the fully qualified declarations above.
		/// </summary>
		private Button btnAddNew;
		private CheckBox chkStoreXmlWithFiles;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
	}
}
