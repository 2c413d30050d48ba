/*
 * Runs a Windows Forms editor for this program's settings. It reads Settings, BaseSettings,
 * FWSettings, CommercialSkipSettings, RemoteSettings and HomeAutomationSettings into controls when
 * the form is built, and writes them all back only when Save is pressed by a member of the
 * Administrators role. The constructor fills fields from storage; Form1_Load then builds the audio
 * option lists, reads the current options of the MPC video and audio decoder COM objects and hooks
 * the shared HomeAutomation events. btnSave_Click parses and checks every field before the first
 * Save call, then pushes decoder options through COM, calls Save on each merit combo box and
 * stores the home automation unit and event list. Processing profiles come from
 * lows.GetProfiles(), are edited through the modal Profile dialog, and are reloaded into the list
 * box afterwards.
 */
namespace DVRMStoMPEGSettings
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Reflection;
	using System.Runtime.InteropServices;
	using System.Security.Principal;
	using System.Threading;
	using System.Windows.Forms;
	using DirectShowLib.Utils;
	using Wellenor.Common;
	using DVRMSFileWatcher = Wellenor.Common.DVRMSFileWatcher;
	using zaltaNia.DvrmsToolbox;
	using zaltaNia.DvrmsToolbox.Shared;
	using zaltania.VeraControllerLib;
	using zaltania.VeraControllerLib.JsonObjects;

	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Placeholder shown first in cbProcessProfile. It is a plain string, not an
		/// ActionCollection, so choosing it saves ProcessProfile as an empty string. On load, a
		/// stored name that matches no profile falls back to it.
		/// </summary>
		const string DEFAULT_PROFILE = "None Specified";
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtTempDir;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnDelete;
		/// <summary>
		/// Holds the ActionCollection values from lows.GetProfiles(). DisplayProfiles clears and
		/// refills it, and Edit, Delete and New From all cast its SelectedItem to ActionCollection.
		/// </summary>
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
		/// <summary>
		/// Multiline box where each line is one watched folder, stored as the FWSettings.ProcessDir
		/// array. txt_Clicked appends a picked folder as a new line instead of replacing the text.
		/// </summary>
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
		/// <summary>
		/// Filled by LoadProfiles with ActionCollection items only. The constructor and
		/// btnSave_Click cast every entry to that type, and the selected item's Name is saved as
		/// Settings.DetectionProfile.
		/// </summary>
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
		/// <summary>
		/// Each line is one value: the test button passes it to BaseSettings.WakeUp, and the box's
		/// Lines array is saved as CommercialSkipSettings.WolMac.
		/// </summary>
		private System.Windows.Forms.TextBox txtWolMac;
		private System.Windows.Forms.Button btnTestWol;
		/// <summary>
		/// Holds one NameId per WolExperience member. The checked items are saved as their numeric
		/// Ids, written as strings into WakeExperience.
		/// </summary>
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
		/// <summary>
		/// Mixes the DEFAULT_PROFILE string with ActionCollection items, so any code reading
		/// SelectedItem must test the type before using Name.
		/// </summary>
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
		/// <summary>
		/// Every CheckBox placed directly on this page must carry a Tag holding an MPCVideoFormats
		/// member name. Form1_Load and btnSave_Click both parse that Tag with Enum.Parse, so a
		/// missing or misspelled Tag throws.
		/// </summary>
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
		/// MeritComboBox is not a Windows Forms type. It is this program's own control, declared in
		/// MeritComboBox.cs in this namespace.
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
		/// <summary>
		/// Holds HAExperienceEvent items keyed by Id, compared without regard to case. Add replaces
		/// the entry with the same Id, and btnSave_Click writes the whole list.
		/// </summary>
		private System.Windows.Forms.ListBox lbHAEvents;
		private System.Windows.Forms.ComboBox cbHAScenes;
		private System.Windows.Forms.ComboBox cbHAPCUsers;
		private System.Windows.Forms.Button btnHAExperienceRemove;
		private System.Windows.Forms.Button btnHAExperienceAdd;
		private System.Windows.Forms.ComboBox cbHAExperienceEvent;
		private System.Windows.Forms.Label label79;
		private System.Windows.Forms.ComboBox cbHAExperience;
		private System.Windows.Forms.Label label78;
		/// <summary>
		/// Holds the Id of the event being edited. When it is empty, Add creates a new entry and
		/// fills the box with that entry's Id.
		/// </summary>
		private System.Windows.Forms.TextBox txtHAExperienceID;
		private System.Windows.Forms.Label label80;
		private Button btnAddNew;
		private CheckBox chkStoreXmlWithFiles;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Fills every control from the stored settings. A failure inside the try stops the
        /// remaining loads at that point and only shows the exception message, so later controls
        /// keep their designer defaults while the form still opens.
        /// </summary>
        public Form1()
        {
            // Warns a non-administrator at startup. The return value is ignored here, so the form
            // still opens; saving is blocked separately by the same check in btnSave_Click.
            ShowAdminMessage();
            // Must run before any control is touched, because it creates the controls that the
            // following lines fill.
            this.InitializeComponent();
            // Declared outside the try so the code after the catch can test it for null and skip
            // the Settings-backed fields when construction failed.
            Settings settings = null;

            try
            {
                settings = new Settings();
                this.txtTempDir.Text = settings.TempDirectory;

                txtAffinity.Text = settings.DefaultAffinity.ToString();

                this.chkWriteMSASLog.Checked = settings.DebugMceState;

                // Only the XML-with-files flag is read from BaseSettings here. btnSave_Click also
                // writes ComXmlPath and JobPath through BaseSettings.
                var baseSettings = new BaseSettings();
                this.chkStoreXmlWithFiles.Checked = baseSettings.StoreXmlWithFiles;


                var FWsettings = new DVRMSFileWatcher.FWSettings();
                this.txtProcessExe.Text = FWsettings.ProcessExe;
                this.txtProcessArg.Text = FWsettings.ProcessArg;
                this.txtOutputDir.Text = FWsettings.OutputDir;
                // Lines is used so each folder in the stored array shows on its own line, matching
                // the way btnSave_Click reads Lines back.
                this.txtProcessDir.Lines = FWsettings.ProcessDir;
                this.txtWaitTime.Text = FWsettings.WaitTime.ToString();
                this.chkHandleDelete.Checked = FWsettings.HandleDelete;
                this.txtPollTime.Text = FWsettings.PollTime.ToString();
                this.chkLogChange.Checked = FWsettings.LogUpdate;
                this.chkLogCreate.Checked = FWsettings.LogCreate;
                this.chkLogDelete.Checked = FWsettings.LogDelete;
                this.chkLogCheck.Checked = FWsettings.LogCheck;
                this.chkQueueUpdate.Checked = FWsettings.QueueUpdates;
                this.txtPrefix.Text = FWsettings.ProcessedFilePrefix;
                this.txtJobPath.Text = FWsettings.JobPath;
                this.txtWorkers.Text = FWsettings.NumWorkers.ToString();
                this.txtFrequency.Text = FWsettings.CleanupDays.ToString();
                this.chkWatchedFolders.Checked = FWsettings.IncludeWatchedFolders;
                this.txtCleanupExt.Text = FWsettings.CleanupExt;
                this.txtRemotePort.Text = FWsettings.Port.ToString();
                this.txtWatchedExt.Text = FWsettings.WatchFilter;
                this.txtVideoTypes.Text = FWsettings.VideoTypes;
                this.txtMinFileSize.Text = FWsettings.MinFileSize.ToString();
                this.chkWatchRecursive.Checked = FWsettings.WatchRecursive;
                this.chkProcessFilesMissingArtifacts.Checked = FWsettings.ProcessFilesMissingArtifacts;
                this.txtMaxInstance.Text = FWsettings.MaxIntances.ToString();

                var CSsettings = new CommercialSkipSettings();
                this.chkAutoSkip.Checked = CSsettings.AutoSkip;
                this.chkWriteLog.Checked = CSsettings.WriteEvents;
                this.txtMaxSkipMin.Text = CSsettings.SkipMaxMinutes.ToString();
                this.txtskipBoxMinMinutes.Text = CSsettings.SkipBoxMinMinutes.ToString();
                this.chkMSASEvents.Checked = CSsettings.WriteOnMceStateChangeEvents;
                this.chkAutoSettings.Checked = CSsettings.AutoReloadSettings;
                this.txtCommPath.Text = CSsettings.ComXmlPath;
                this.txtDisableTime.Text = CSsettings.KeyHandleDisableTime.ToString();
                this.chkSkipBack.Checked = CSsettings.DisableAutoSkipOnBack;
                this.chkDisplayOn.Checked = CSsettings.KeepDisplayActive;
                this.chkSkipCommercials.Checked = CSsettings.SkipCommericals;
                this.chkSuppress.Checked = CSsettings.SuppressNotFound;
                this.chkTrackDVD.Checked = CSsettings.TrackDvds;
                this.chkPerUser.Checked = CSsettings.TrackDvdPerUser;
                this.txtBookmarkPath.Text = CSsettings.BookmarkPath;
                this.chkHandleKeys.Checked = CSsettings.HandleKeys;
                this.chkAutoZoom.Checked = CSsettings.AutoZoom;
                this.chkTreatAsTv.Checked = CSsettings.TreatAsTv;
                this.chkForwardOnly.Checked = CSsettings.ForwardOnly;
                this.chkSuppressSkipMessage.Checked = CSsettings.SupressSkipDialog;
                this.chkWriteAddinDebugLog.Checked = CSsettings.Debug;
                this.chkAlwaysUseBookmarks.Checked = CSsettings.AlwaysUseBookmarks;
                this.chkWriteBookMarksOnChange.Checked = CSsettings.WriteBookMarksOnChange;
                this.txtBookmarkEnd.Text = CSsettings.IgnoreBookmarkFromEnd.ToString();


                // The placeholder is added before the profiles so it exists as the fallback
                // selection when no profile name matches.
                this.cbProcessProfile.Items.Add(DEFAULT_PROFILE);
                // lows.GetProfiles() is enumerated as DictionaryEntry pairs, and only each pair's
                // Value is added to the box.
                foreach(System.Collections.DictionaryEntry entry in lows.GetProfiles())
                {
                    this.cbProcessProfile.Items.Add(entry.Value);
                }

                // The as cast skips the placeholder string. There is no break, so if two profiles
                // share the saved name, the last one listed stays selected.
                foreach(object item in this.cbProcessProfile.Items)
                {
                    ActionCollection ac = item as ActionCollection;
                    if (ac != null && ac.Name == CSsettings.ProcessProfile) this.cbProcessProfile.SelectedItem = ac;
                }

                // Example: a stored ProcessProfile of "" matches no profile, so the placeholder is
                // selected, which is what btnSave_Click later stores back as "".
                if (this.cbProcessProfile.SelectedItem == null) this.cbProcessProfile.SelectedItem = DEFAULT_PROFILE;
                
                // A null WolMac leaves the box empty rather than assigning null to Lines.
                if (CSsettings.WolMac != null)
                {
                    this.txtWolMac.Lines = CSsettings.WolMac;
                }

                // Builds one NameId per WolExperience member, using the member's numeric value as
                // Id and its name as the shown text.
                foreach (string item in Enum.GetNames(typeof(WolExperience)))
                {
                    Wellenor.Common.NameId nm = new Wellenor.Common.NameId((int)Enum.Parse(typeof(WolExperience), item), item);
                    // When no list has been stored, every entry is added unchecked.
                    if (CSsettings.WakeExperience != null)
                    {
                        bool selected = false;
                        foreach (var str in CSsettings.WakeExperience)
                        {
                            // Stored entries are numeric strings written by btnSave_Click. A
                            // non-numeric entry makes Convert.ToInt32 throw, which ends the whole
                            // load at the catch below.
                            int id = Convert.ToInt32(str);
                            if (id == nm.Id)
                            {
                                selected = true;
                                break;
                            }
                        }
                        // Example: with WakeExperience {"3"}, only the member whose numeric value
                        // is 3 is added checked, and all others are added unchecked.
                        this.clbWhenWol.Items.Add(nm, selected);
                    }
                    else
                        this.clbWhenWol.Items.Add(nm);
                }

                // Each enum-backed box gets the enum's member names as its data source. The loop
                // then selects the name equal to the stored value's ToString; if none matches, the
                // data-bound default stays selected. The key and zoom boxes below repeat this
                // pattern.
                this.cbScanChoice.DataSource = Enum.GetNames(typeof(ScanChoice));
                foreach (string item in this.cbScanChoice.Items)
                {
                    if (item == CSsettings.PromptScan.ToString())
                    {
                        this.cbScanChoice.SelectedItem = item;
                        break;
                    }
                }

                this.cbSkipDisplayType.DataSource = Enum.GetNames(typeof(SkipDisplayType));
                foreach (string item in this.cbSkipDisplayType.Items)
                {
                    if (item == CSsettings.SkipDisplayType.ToString())
                    {
                        this.cbSkipDisplayType.SelectedItem = item;
                        break;
                    }
                }

                // Key boxes list every System.Windows.Forms.Keys name. Enum.GetNames returns every
                // name, including several names that share one value, and the loop stops at the
                // first name equal to the stored key's ToString.
                this.cbDisableKey.DataSource = Enum.GetNames(typeof(System.Windows.Forms.Keys));
                foreach (string item in this.cbDisableKey.Items)
                {
                    if (item == CSsettings.DisableKey.ToString())
                    {
                        this.cbDisableKey.SelectedItem = item;
                        break;
                    }
                }

                this.cbForward.DataSource = Enum.GetNames(typeof(System.Windows.Forms.Keys));
                foreach (string item in this.cbForward.Items)
                {
                    if (item == CSsettings.ForwardKey.ToString())
                    {
                        this.cbForward.SelectedItem = item;
                        break;
                    }
                }

                this.cbBack.DataSource = Enum.GetNames(typeof(System.Windows.Forms.Keys));
                foreach (string item in this.cbBack.Items)
                {
                    if (item == CSsettings.BackKey.ToString())
                    {
                        this.cbBack.SelectedItem = item;
                        break;
                    }
                }

                this.cbSkipOn.DataSource = Enum.GetNames(typeof(System.Windows.Forms.Keys));
                foreach (string item in this.cbSkipOn.Items)
                {
                    if (item == CSsettings.SkipOnKey.ToString())
                    {
                        this.cbSkipOn.SelectedItem = item;
                        break;
                    }
                }

                this.cbSkipOff.DataSource = Enum.GetNames(typeof(System.Windows.Forms.Keys));
                foreach (string item in this.cbSkipOff.Items)
                {
                    if (item == CSsettings.SkipOffKey.ToString())
                    {
                        this.cbSkipOff.SelectedItem = item;
                        break;
                    }
                }

                this.cbCCToggle.DataSource = Enum.GetNames(typeof(System.Windows.Forms.Keys));
                foreach (string item in this.cbCCToggle.Items)
                {
                    if (item == CSsettings.CCToggle.ToString())
                    {
                        this.cbCCToggle.SelectedItem = item;
                        break;
                    }
                }

                this.cbReprocess.DataSource = Enum.GetNames(typeof(System.Windows.Forms.Keys));
                foreach (string item in this.cbReprocess.Items)
                {
                    if (item == CSsettings.ReprocessShow.ToString())
                    {
                        this.cbReprocess.SelectedItem = item;
                        break;
                    }
                }

                this.cbToggleZoom.DataSource = Enum.GetNames(typeof(System.Windows.Forms.Keys));
                foreach (string item in this.cbToggleZoom.Items)
                {
                    if (item == CSsettings.ToggleZoom.ToString())
                    {
                        this.cbToggleZoom.SelectedItem = item;
                        break;
                    }
                }

                this.cbTerminate.DataSource = Enum.GetNames(typeof(System.Windows.Forms.Keys));
                foreach (string item in this.cbTerminate.Items)
                {
                    if (item == CSsettings.TerminateAddin.ToString())
                    {
                        this.cbTerminate.SelectedItem = item;
                        break;
                    }
                }

                this.cbATSC169.DataSource = Enum.GetNames(typeof(Wellenor.Common.ZoomOption));
                foreach (string item in this.cbATSC169.Items)
                {
                    if (item == CSsettings.ATSC169.ToString())
                    {
                        this.cbATSC169.SelectedItem = item;
                        break;
                    }
                }

                this.cbATSC43.DataSource = Enum.GetNames(typeof(Wellenor.Common.ZoomOption));
                foreach (string item in this.cbATSC43.Items)
                {
                    if (item == CSsettings.ATSC43.ToString())
                    {
                        this.cbATSC43.SelectedItem = item;
                        break;
                    }
                }

                this.cbTV169.DataSource = Enum.GetNames(typeof(Wellenor.Common.ZoomOption));
                foreach (string item in this.cbATSC169.Items)
                {
                    if (item == CSsettings.TV169.ToString())
                    {
                        this.cbTV169.SelectedItem = item;
                        break;
                    }
                }

                this.cbTV43.DataSource = Enum.GetNames(typeof(Wellenor.Common.ZoomOption));
                foreach (string item in this.cbTV43.Items)
                {
                    if (item == CSsettings.TV43.ToString())
                    {
                        this.cbTV43.SelectedItem = item;
                        break;
                    }
                }

                // "Don't Handle" is added first to each of the six resolution boxes, as a text
                // choice alongside the real display modes.
                cbRes1080i30.Items.Add("Don't Handle");
                cbRes1080p60.Items.Add("Don't Handle");
                cbRes1080p24.Items.Add("Don't Handle");
                cbRes720p60.Items.Add("Don't Handle");
                cbRes480p60.Items.Add("Don't Handle");
                cbRes480i30.Items.Add("Don't Handle");

                // Each mode returned by Display.Instance.GetResolutions() is added to all six
                // boxes, so they all offer the same list in the same order.
                foreach (Resolution resolution in Display.Instance.GetResolutions())
                {
                    cbRes1080i30.Items.Add(resolution);
                    cbRes1080p60.Items.Add(resolution);
                    cbRes1080p24.Items.Add(resolution);
                    cbRes720p60.Items.Add(resolution);
                    cbRes480p60.Items.Add(resolution);
                    cbRes480i30.Items.Add(resolution);
                }

                // Restores each box through its Text. btnSave_Click writes Text back, so what is
                // stored is the string the box showed when saved.
                cbRes1080i30.Text = CSsettings.Res1080i30;
                cbRes1080p60.Text = CSsettings.Res1080p60;
                cbRes1080p24.Text = CSsettings.Res1080p24;
                cbRes720p60.Text = CSsettings.Res720p60;
                cbRes480i30.Text = CSsettings.Res480i30;
                cbRes480p60.Text = CSsettings.Res480p60;
                chkPromptToChangeResolution.Checked = CSsettings.PromptToChangeResolution;
                chkChangeOnStop.Checked = CSsettings.ChangeResolutionBackOnStop;
                chkChangeResolution.Checked = CSsettings.ChangeResolution;

                // Fills cbProfile before the DetectionProfile loop below, which reads its items.
                this.LoadProfiles();

                // cbDelayProcessing, and later the priority and analyzer boxes, read the Settings
                // object created at the top, not CommercialSkipSettings.
                this.cbDelayProcessing.DataSource = Enum.GetNames(typeof(ProcessingDelayType));
                foreach (string item in this.cbDelayProcessing.Items)
                {
                    if (item == settings.DelayProcessing.ToString())
                    {
                        this.cbDelayProcessing.SelectedItem = item;
                        break;
                    }
                }

                // Casts each item directly, which holds because LoadProfiles adds only profile
                // values. With no break, the last matching name wins; with no match, the first
                // entry chosen by LoadProfiles stays.
                foreach (Wellenor.Common.ActionCollection item in this.cbProfile.Items)
                {
                    if (item.Name == settings.DetectionProfile)
                    {
                        this.cbProfile.SelectedItem = item;
                    }
                }

                this.chkStandby.Checked = settings.PreventStandby;
                this.chkAddMTtoMD.Checked = settings.AddMediaTypeToMetadata;


                // Remote settings load last in the try, so an earlier exception leaves these four
                // fields empty.
                RemoteSettings rs = new RemoteSettings();
                txtRWHost.Text = rs.RemoteHost;
                txtRWPort.Text = rs.RemotePort.ToString();
                txtRWWatchedExe.Text = rs.WatchedExe;
                cbRWTimerMode.DataSource = Enum.GetNames(typeof(zaltaNia.DvrmsToolbox.Shared.ResetTimerMode));
                // Selects by the enum name of the stored Mode, the same name form that
                // btnSave_Click parses back from the box's Text.
                cbRWTimerMode.SelectedItem = Enum.GetName(typeof(zaltaNia.DvrmsToolbox.Shared.ResetTimerMode), rs.Mode);
            }
            catch(Exception ex)
            {
                // Reports the failure and carries on, so the constructor continues with the
                // profile list and the blocks below.
                MessageBox.Show(ex.Message);
            }

            // Runs whether or not the block above completed. When its first line failed, settings
            // is null and the fields below that read it stay empty.
            this.DisplayProfiles();

            // The priority list is always filled; a stored value is selected only when settings
            // was created.
            cbPriority.DataSource = Enum.GetNames(typeof(System.Diagnostics.ProcessPriorityClass));
            foreach(string item in cbPriority.Items)
            {
                if (settings != null && item == settings.DefaultPriority.ToString())
                {
                    cbPriority.SelectedItem = item;
                    break;
                }
            }

            ddlPreferedAnalyzer.DataSource = Enum.GetNames(typeof(Wellenor.Common.AnalyzerPreference));

            foreach (string item in ddlPreferedAnalyzer.Items)
            {
                if (settings != null && item == settings.CommercialAnalyzer.ToString())
                {
                    ddlPreferedAnalyzer.SelectedItem = item;
                    break;
                }
            }


            // The Sage fields sit outside the try, so they load even when a later step inside the
            // try failed, as long as the Settings object itself was created.
            if (settings != null)
            {
                txtSageServer.Text = settings.SageServer;
                txtSageUsername.Text = settings.SageUsername;
                txtSagePassword.Text = settings.SagePassword;
                txtSageFileUrl.Text = settings.SageFileQueryUrl;
                chkUseSage.Checked = settings.UseSage;
                chkUseWebserver.Checked = settings.UseSageWebserver;
                chkSageSaveXml.Checked = settings.SageSaveXml;
                txtMaxWait.Text = settings.MaxWait.ToString();
                txtSageRecPath.Text = settings.SageRecPath;
            }


            // Home automation settings load outside the try, so an exception from here on is not
            // caught by this constructor.
            var hsettings = new HomeAutomationSettings();
            var unit = hsettings.GetUnit();
            // A stored unit with no ipAddress counts as none, and the unit and user boxes stay
            // empty until a search fills them.
            if (!string.IsNullOrEmpty(unit.ipAddress))
            {
                this.cbHAUnits.Items.Add(unit);
                this.cbHAUnits.SelectedIndex = 0;
                txtHAPassword.Text = unit.CurrentPassword;
                // Only the stored user is listed until a device search refills this box through
                // HADataChanged.
                this.cbHAUsers.Items.Add(unit.CurrentUser);
                this.cbHAUsers.SelectedIndex = 0;
            }
            // Each stored event is listed as it is, and btnSave_Click writes the list's contents
            // back.
            foreach (var e in hsettings.GetEvents())
            {
                lbHAEvents.Items.Add(e);
            }

            // Appends the entry assembly's version to the window title, in parentheses.
            this.Text = this.Text + " (" + System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString()+")";

        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only when called from Dispose, not from a
            // finalizer.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread, and the decoder COM
        /// objects in Form1_Load and btnSave_Click are created on this thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Makes Thread.CurrentPrincipal a WindowsPrincipal. ShowAdminMessage casts it to that
            // type, which fails under the default principal policy. It must run before the form is
            // constructed, because the constructor calls ShowAdminMessage.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            Application.EnableVisualStyles();
            // Constructing the form runs the admin check and loads all settings before the message
            // loop starts; Form1_Load follows when the form is first shown.
            Application.Run(new Form1());
        }

        /// <summary>
        /// Shared click handler for folder text boxes: it opens the folder picker at the box's
        /// current folder and writes the picked folder back.
        /// </summary>
        private void txt_Clicked(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // The first line seeds the picker, so a multiline box opens at its first listed
            // folder.
            if (txt.Lines.Length > 0)
                this.folderBrowserDialog1.SelectedPath = txt.Lines[0];
            else if (txt.Text != String.Empty)
                this.folderBrowserDialog1.SelectedPath = txt.Text;

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // A multiline box keeps its existing lines and gains the picked folder as a new
                // last line, so two lines become three. A single-line box is replaced. Picking a
                // folder already listed adds it a second time.
                if (txt.Multiline)
                {
                    List<string> paths = new List<string>();
                    paths.AddRange(txt.Lines);
                    paths.Add(folderBrowserDialog1.SelectedPath);
                    txt.Lines = paths.ToArray();
                }
                else
                    txt.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        /// <summary>
        /// Saves only for administrators. Every field is parsed and checked first, and every early
        /// return or parse exception happens before the first Save call, so a rejected form writes
        /// nothing. The form closes only after all saves succeed.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result has already shown the warning, so nothing else runs and the form
                // stays open.
                if (ShowAdminMessage())
                {
                    // A new Settings object is filled from the controls. Any property not assigned
                    // here keeps the value the new object holds.
                    Settings csets = new Settings();
                    csets.TempDirectory = this.txtTempDir.Text;
                    // Enum.Parse with ignoreCase true turns the selected name back into its value.
                    // A null SelectedItem throws, and the outer catch shows the message.
                    csets.DefaultPriority = (System.Diagnostics.ProcessPriorityClass)Enum.Parse(typeof(System.Diagnostics.ProcessPriorityClass), this.cbPriority.SelectedItem.ToString(), true);
                    csets.CommercialAnalyzer = (AnalyzerPreference)Enum.Parse(typeof(AnalyzerPreference), this.ddlPreferedAnalyzer.SelectedItem.ToString(), true);

                    // The temp folder must already exist; this check comes before any Save call.
                    if (!System.IO.Directory.Exists(csets.TempDirectory))
                    {
                        MessageBox.Show("Temp Directory is required");
                        return;
                    }

                    csets.DelayProcessing = (ProcessingDelayType)Enum.Parse(typeof(ProcessingDelayType), this.cbDelayProcessing.SelectedItem.ToString(), true);

                    // Needs a selected profile. With an empty cbProfile the cast gives null,
                    // reading Name throws, and the outer catch ends the save.
                    csets.DetectionProfile = ((ActionCollection)this.cbProfile.SelectedItem).Name;
                    csets.SageServer = this.txtSageServer.Text;
                    csets.SageUsername = this.txtSageUsername.Text;
                    csets.SagePassword = this.txtSagePassword.Text;
                    csets.SageFileQueryUrl = this.txtSageFileUrl.Text;
                    csets.UseSage = this.chkUseSage.Checked;
                    csets.UseSageWebserver = this.chkUseWebserver.Checked;
                    csets.SageSaveXml = this.chkSageSaveXml.Checked;
                    // Each Convert.ToInt32 throws on text that is empty, not a whole number, or
                    // outside the Int32 range. That ends the save at the outer catch before
                    // anything is written.
                    csets.MaxWait = Convert.ToInt32(this.txtMaxWait.Text);
                    csets.SageRecPath = this.txtSageRecPath.Text;
                    csets.AddMediaTypeToMetadata = chkAddMTtoMD.Checked;
                    csets.DefaultAffinity = Convert.ToInt32(this.txtAffinity.Text);
                    csets.DebugMceState = this.chkWriteMSASLog.Checked;
                    csets.PreventStandby = this.chkStandby.Checked;

                    DVRMSFileWatcher.FWSettings fset = new DVRMSFileWatcher.FWSettings();
                    fset.ProcessExe = this.txtProcessExe.Text;
                    fset.ProcessArg = this.txtProcessArg.Text;
                    fset.OutputDir = this.txtOutputDir.Text;
                    fset.ProcessDir = this.txtProcessDir.Lines;
                    fset.WaitTime = Convert.ToInt32(this.txtWaitTime.Text);
                    fset.HandleDelete = this.chkHandleDelete.Checked;
                    fset.PollTime = Convert.ToInt32(this.txtPollTime.Text);
                    fset.LogCreate = this.chkLogCreate.Checked;
                    fset.LogUpdate = this.chkLogChange.Checked;
                    fset.LogDelete = this.chkLogDelete.Checked;
                    fset.LogCheck = chkLogCheck.Checked;
                    fset.QueueUpdates = this.chkQueueUpdate.Checked;
                    fset.ProcessedFilePrefix = txtPrefix.Text;
                    fset.NumWorkers = Convert.ToInt32(this.txtWorkers.Text);
                    fset.CleanupDays = Convert.ToInt32(this.txtFrequency.Text);
                    fset.IncludeWatchedFolders = this.chkWatchedFolders.Checked;
                    fset.CleanupExt = this.txtCleanupExt.Text;
                    fset.Port = Convert.ToInt32(this.txtRemotePort.Text);
                    fset.WatchFilter = this.txtWatchedExt.Text;
                    fset.VideoTypes = this.txtVideoTypes.Text;
                    fset.MinFileSize = Convert.ToInt32(this.txtMinFileSize.Text);
                    fset.WatchRecursive = this.chkWatchRecursive.Checked;
                    fset.MaxIntances = Convert.ToInt32(this.txtMaxInstance.Text);
                    fset.ProcessFilesMissingArtifacts = chkProcessFilesMissingArtifacts.Checked;

                    // These required-field checks run after all FWSettings numbers are parsed, so
                    // a bad number is reported before a missing executable.
                    if (fset.ProcessExe == String.Empty)
                    {
                        MessageBox.Show("Process Exe is required");
                        return;
                    }
                    if (fset.ProcessArg == String.Empty)
                    {
                        MessageBox.Show("Process Arg is required");
                        return;
                    }
                    // The output folder must already exist; an empty box fails this check.
                    if (!System.IO.Directory.Exists(fset.OutputDir))
                    {
                        MessageBox.Show("Output Directory is required");
                        return;
                    }

                    // Every line of the watched-folder box must be an existing directory, so a
                    // blank line also fails. A box with no lines passes.
                    foreach (string sdir in fset.ProcessDir)
                    {
                        if (!System.IO.Directory.Exists(sdir))
                        {
                            MessageBox.Show("Watched Directory is required");
                            return;
                        }
                    }

                    CommercialSkipSettings cset = new CommercialSkipSettings();

                    cset.AutoSkip = this.chkAutoSkip.Checked;
                    cset.WriteEvents = this.chkWriteLog.Checked;
                    cset.PromptScan = (ScanChoice)Enum.Parse(typeof(ScanChoice), this.cbScanChoice.SelectedItem.ToString(), true);
                    cset.SkipMaxMinutes = Convert.ToInt32(this.txtMaxSkipMin.Text);
                    cset.SkipBoxMinMinutes = Convert.ToInt32(this.txtskipBoxMinMinutes.Text);
                    cset.WriteOnMceStateChangeEvents = this.chkMSASEvents.Checked;
                    cset.SkipDisplayType = (SkipDisplayType)Enum.Parse(typeof(SkipDisplayType), this.cbSkipDisplayType.SelectedItem.ToString(), true);
                    cset.AutoReloadSettings = this.chkAutoSettings.Checked;
                    cset.DisableAutoSkipOnBack = this.chkSkipBack.Checked;
                    cset.DisableKey = (Keys)Enum.Parse(typeof(Keys), this.cbDisableKey.SelectedItem.ToString(), true);
                    cset.KeyHandleDisableTime = Convert.ToInt32(this.txtDisableTime.Text);
                    cset.ForwardKey = (Keys)Enum.Parse(typeof(Keys), this.cbForward.SelectedItem.ToString(), true);
                    cset.BackKey = (Keys)Enum.Parse(typeof(Keys), this.cbBack.SelectedItem.ToString(), true);
                    cset.SkipOnKey = (Keys)Enum.Parse(typeof(Keys), this.cbSkipOn.SelectedItem.ToString(), true);
                    cset.SkipOffKey = (Keys)Enum.Parse(typeof(Keys), this.cbSkipOff.SelectedItem.ToString(), true);
                    cset.CCToggle = (Keys)Enum.Parse(typeof(Keys), this.cbCCToggle.SelectedItem.ToString(), true);
                    cset.KeepDisplayActive = this.chkDisplayOn.Checked;
                    cset.SkipCommericals = this.chkSkipCommercials.Checked;
                    cset.SuppressNotFound = this.chkSuppress.Checked;
                    cset.TrackDvds = this.chkTrackDVD.Checked;
                    cset.TrackDvdPerUser = this.chkPerUser.Checked;
                    cset.BookmarkPath = this.txtBookmarkPath.Text;
                    cset.HandleKeys = this.chkHandleKeys.Checked;
                    cset.ReprocessShow = (Keys)Enum.Parse(typeof(Keys), this.cbReprocess.SelectedItem.ToString(), true);
                    cset.ToggleZoom = (Keys)Enum.Parse(typeof(Keys), this.cbToggleZoom.SelectedItem.ToString(), true);
                    cset.TerminateAddin = (Keys)Enum.Parse(typeof(Keys), this.cbTerminate.SelectedItem.ToString(), true);
                    cset.ATSC169 = (ZoomOption)Enum.Parse(typeof(ZoomOption), this.cbATSC169.SelectedItem.ToString(), true);
                    cset.ATSC43 = (ZoomOption)Enum.Parse(typeof(ZoomOption), this.cbATSC43.SelectedItem.ToString(), true);
                    cset.TV169 = (ZoomOption)Enum.Parse(typeof(ZoomOption), this.cbTV169.SelectedItem.ToString(), true);
                    cset.TV43 = (ZoomOption)Enum.Parse(typeof(ZoomOption), this.cbTV43.SelectedItem.ToString(), true);
                    cset.AutoZoom = this.chkAutoZoom.Checked;
                    cset.TreatAsTv = chkTreatAsTv.Checked;
                    cset.ForwardOnly = this.chkForwardOnly.Checked;
                    cset.Debug = this.chkWriteAddinDebugLog.Checked;
                    cset.Res1080i30 = this.cbRes1080i30.Text;
                    cset.Res1080p24 = this.cbRes1080p24.Text;
                    cset.Res1080p60 = this.cbRes1080p60.Text;
                    cset.Res720p60 = this.cbRes720p60.Text;
                    cset.Res480i30 = this.cbRes480i30.Text;
                    cset.Res480p60 = this.cbRes480p60.Text;
                    cset.ChangeResolution = this.chkChangeResolution.Checked;
                    cset.ChangeResolutionBackOnStop = this.chkChangeOnStop.Checked;
                    cset.PromptToChangeResolution = this.chkPromptToChangeResolution.Checked;
                    // The placeholder string is not an ActionCollection, so choosing it saves an
                    // empty profile name, which the constructor maps back to the placeholder.
                    cset.ProcessProfile = this.cbProcessProfile.SelectedItem is ActionCollection ? ((ActionCollection)this.cbProcessProfile.SelectedItem).Name : String.Empty;
                    cset.WolMac = this.txtWolMac.Lines;
                    // Sized to the checked count and filled by the loop below, with one id string
                    // per checked item in list order.
                    cset.WakeExperience = new string[this.clbWhenWol.CheckedItems.Count];
                    cset.SuppressNotFound = this.chkSuppress.Checked;
                    cset.SupressSkipDialog = this.chkSuppressSkipMessage.Checked;
                    cset.AlwaysUseBookmarks = this.chkAlwaysUseBookmarks.Checked;
                    cset.WriteBookMarksOnChange = chkWriteBookMarksOnChange.Checked;
                    cset.IgnoreBookmarkFromEnd = Convert.ToInt32(txtBookmarkEnd.Text);

                    for (int i = 0; i < this.clbWhenWol.CheckedItems.Count; i++)
                    {
                        // Example: with the second and fifth entries checked, the array gets two
                        // strings, the Ids of those two NameId items written in decimal.
                        NameId nv = (NameId)this.clbWhenWol.CheckedItems[i];
                        cset.WakeExperience[i] = nv.Id.ToString();
                    }

                    // Holds the two shared paths and the XML-with-files flag.
                    BaseSettings base1 = new BaseSettings();
                    base1.ComXmlPath = txtCommPath.Text;
                    base1.JobPath = txtJobPath.Text;
                    base1.StoreXmlWithFiles = chkStoreXmlWithFiles.Checked;

                    RemoteSettings rset = new RemoteSettings();
                    rset.WatchedExe = txtRWWatchedExe.Text;
                    rset.RemoteHost = txtRWHost.Text;
                    rset.RemotePort = Convert.ToInt32(txtRWPort.Text);
                    // Parses without ignoring case, so the Text must match a ResetTimerMode name
                    // exactly, as the enum-name data source supplies.
                    rset.Mode = (ResetTimerMode)Enum.Parse(typeof(ResetTimerMode), this.cbRWTimerMode.Text);

                    // The saves run in this order. If one throws, the ones before it stay saved
                    // and the outer catch shows the message, leaving the form open.
                    base1.Save();
                    cset.Save();
                    fset.Save();
                    csets.Save();
                    rset.Save();

                    // Creates the MPC video decoder from its class id. If the object does not
                    // expose IMPCVideoDecFilter, the as cast gives null and the video options are
                    // skipped.
                    object com = FilterGraphTools.CreateComObjectFromClsid(MPC.VideoDecoder);
                    try
                    {
                        IMPCVideoDecFilter video = com as IMPCVideoDecFilter;
                        if (video != null)
                        {
                            // Starts from no formats and ORs in the flag named by each checked
                            // box's Tag. Example: two checked boxes give those two flags combined,
                            // and unchecked boxes add nothing.
                            MPCVideoFormats enabled = 0;
                            for (int i = 0; i < this.tpMPCVideo.Controls.Count; i++)
                            {
                                CheckBox chk = this.tpMPCVideo.Controls[i] as CheckBox;
                                if (chk != null && chk.Checked)
                                {
                                    enabled |= (MPCVideoFormats)Enum.Parse(typeof(MPCVideoFormats), (string)chk.Tag);
                                }
                            }
                            // Sets the combined formats first, then calls Apply.
                            video.SetActiveCodecs(enabled);
                            video.Apply();
                        }
                    }
                    finally
                    {
                        // Releases the COM reference in finally, so it is freed even when a Tag
                        // fails to parse.
                        if (com != null) Marshal.ReleaseComObject(com);
                        com = null;
                    }

                    com = FilterGraphTools.CreateComObjectFromClsid(MPC.AudioDecoder);
                    try
                    {
                        IMpaDecFilter audio = com as IMpaDecFilter;
                        if (audio != null)
                        {
                            // The combo items are EnumValue wrappers built in Form1_Load, and
                            // Value holds the enum member cast back here.
                            audio.SetSampleFormat((MPCSampleFormat)((EnumValue)this.cbOutputSampleFormat.SelectedItem).Value);

                            MPCAudioDecoderAC3Mode ac3Speaker = (MPCAudioDecoderAC3Mode)((EnumValue)this.cbAc3Speakers.SelectedItem).Value;
                            // The LFE flag is ORed onto the layout, then SPDIF is encoded by
                            // negating the whole value. Example: a combined value of 10 is sent as
                            // -10. Form1_Load reverses this with a sign test and Math.Abs.
                            if (this.chkAc3LFE.Checked) ac3Speaker = ac3Speaker | MPCAudioDecoderAC3Mode.MPCAD_AC3LFE;
                            if (this.rbAc3Spdif.Checked) ac3Speaker = (MPCAudioDecoderAC3Mode)((int)ac3Speaker * -1);
                            audio.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_ac3, (int)ac3Speaker);

                            audio.SetDynamicRangeControl(MPCAudioDecoderEnctype.enctype_ac3, this.chkAc3DRC.Checked);

                            // DTS uses the same sign rule as AC3, with its own LFE flag.
                            MPCAudioDecoderDTSMode dtsSpekaer = (MPCAudioDecoderDTSMode)((EnumValue)this.cbDtsSpeakers.SelectedItem).Value;
                            if (this.chkDtsLFE.Checked) dtsSpekaer = dtsSpekaer | MPCAudioDecoderDTSMode.MPCAD_DTSLFE;
                            if (this.rbDtsSpdif.Checked) dtsSpekaer = (MPCAudioDecoderDTSMode)((int)dtsSpekaer * -1);
                            audio.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_dts, (int)dtsSpekaer);

                            // The AAC speaker value acts as a switch: stereo when the box is
                            // checked, otherwise as is.
                            if (this.chkAacStereo.Checked)
                                audio.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_aac, (int)MPCAudioDecoderAACMode.MPDEAAC_Stereo);
                            else
                                audio.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_aac, (int)MPCAudioDecoderAACMode.MPDEAAC_AsIs);

                            // Sets the last option before SaveSettings, which follows the other
                            // setters.
                            audio.SetAllowAlltypes(this.chkAllTypes.Checked);

                            audio.SaveSettings(true);
                        }
                    }
                    finally
                    {
                        if (com != null) Marshal.ReleaseComObject(com);
                        com = null;
                    }

                    // Each merit box saves its own setting. These calls come after the decoder
                    // options and before the home automation save.
                    this.mcbMpcVideo.Save();
                    this.mcbMpcAudio.Save();
                    this.mcbMpcMpegDecoder.Save();
                    this.mcbMpcMpegSplit.Save();
                    this.meritComboBox5.Save();
                    this.meritComboBox4.Save();
                    this.meritComboBox3.Save();
                    this.mcbAacEncoder.Save();
                    this.mcbAc3Encoder.Save();
                    this.mcbCrop.Save();
                    this.mcbDsCutter.Save();
                    this.mcbH264Encoder.Save();
                    this.mcbMp3Encoder.Save();
                    this.mcbMp4Muxer.Save();
                    this.mcbScale.Save();
                    this.msdkH264Decoder.Save();
                    this.msdkH264Encoder.Save();
                    this.msdkMPEG2Decoder.Save();

                    // The home automation unit is stored only when one is selected, while the
                    // event list is saved in every case.
                    HomeAutomationSettings haset = new HomeAutomationSettings();
                    List<HAExperienceEvent> exps = new List<HAExperienceEvent>();
                    {
                        if (this.cbHAUnits.SelectedItem != null)
                        {
                            // Items in cbHAUnits are added only as Unit objects, in the
                            // constructor and in HADataChanged, so this cast yields a Unit.
                            zaltania.VeraControllerLib.JsonObjects.Unit unit = this.cbHAUnits.SelectedItem as zaltania.VeraControllerLib.JsonObjects.Unit;
                            // The user and password shown in the form replace the unit's own
                            // values before it is stored.
                            unit.CurrentUser = this.cbHAUsers.Text;
                            unit.CurrentPassword = this.txtHAPassword.Text;
                            haset.SetValues(unit);
                        }

                        // Copies every listed event, and haset.Save runs even when the list is
                        // empty.
                        if (this.lbHAEvents.Items.Count > 0)
                        {
                            foreach (HAExperienceEvent ev in this.lbHAEvents.Items)
                            {
                                exps.Add(ev);
                            }
                        }
                    }
                    haset.Save(exps);

                    // Reached only after every save succeeded; an exception leaves the form open
                    // with the entered values.
                    this.Close();
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        /// <summary>
        /// Opens the profile dialog with no profile. After the modal dialog closes, the list is
        /// reloaded from lows.GetProfiles() and the form is brought back to the front.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            Profile pro = new Profile(null);
            pro.ShowDialog();
            this.DisplayProfiles();
            this.Activate();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.lbProfiles.SelectedItem != null)
            {
                // Deletes the profile at once through lows, without confirmation and independently
                // of the Save button.
                lows.DeleteProfile((ActionCollection)this.lbProfiles.SelectedItem);
                this.DisplayProfiles();
            }
            else
                MessageBox.Show("Select a profile to delete.");
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.lbProfiles.SelectedItem != null)
            {
                // Passes the selected profile to the dialog, then reloads the list after the
                // dialog closes so edited names show.
                Profile pro = new Profile((ActionCollection)this.lbProfiles.SelectedItem);
                pro.ShowDialog();
                this.DisplayProfiles();
            }
            else
                MessageBox.Show("Select a profile to edit.");
            this.Activate();
        }

        /// <summary>
        /// Clears and refills lbProfiles from lows.GetProfiles(). Clearing first keeps repeated
        /// calls from listing a profile twice.
        /// </summary>
        private void DisplayProfiles()
        {
            Profiles pros = lows.GetProfiles();
            this.lbProfiles.Items.Clear();
            foreach (System.Collections.DictionaryEntry de in pros)
            {
                this.lbProfiles.Items.Add(de.Value);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Tests the current Windows principal for the built-in Administrators role, warning and
        /// returning false when that role is missing. It depends on the principal policy set in
        /// Main.
        /// </summary>
        private bool ShowAdminMessage()
        {
            WindowsPrincipal principal = (WindowsPrincipal)Thread.CurrentPrincipal;
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                MessageBox.Show("This application writes to the HKLM registry hive.  Membership in the Administrators Group is required to save settings.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills cbProfile and selects the first entry. Errors are shown rather than thrown, so the
        /// constructor goes on even when profiles cannot be read.
        /// </summary>
        private void LoadProfiles()
        {

            try
            {
                // Cleared first so a repeated call does not duplicate entries.
                this.cbProfile.Items.Clear();
                foreach (System.Collections.DictionaryEntry de in lows.GetProfiles())
                {
                    this.cbProfile.Items.Add(de.Value);
                }

                if (this.cbProfile.Items.Count > 0)
                    this.cbProfile.SelectedIndex = 0;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Runs when the form loads. It first offers two registration fixes on a narrow range of OS
        /// versions, then builds the audio option lists, reads the MPC decoders' current options
        /// into the controls, and wires the home automation events and lists.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            Version win7 = new Version(6, 2);
            Version winVista = new Version(6, 0);
            CommercialSkipSettings settings = new CommercialSkipSettings();

            // Applies only to OS versions from 6.0 up to but not including 6.2, and only when
            // CommercialSkipSettings.IsRegistered is true.
            if (Environment.OSVersion.Version >= winVista && Environment.OSVersion.Version < win7 && CommercialSkipSettings.IsRegistered)
            {
                // The reminder shows while detection does not use the graph and the nag flag is
                // set. Answering No clears the flag and saves it, so it is not shown again.
                if (!settings.UseGraphForDetection && settings.ProppageNag == true)
                {
                    if (MessageBox.Show("Proppage.dll is not registered on this machine.  It should be registered to ensure the best experience from the DTB MediaCenter Addin.\r\n\r\nWould you like to be reminded about this again?",
                        "Register Proppage.dll", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    {
                        try
                        {
                            settings.ProppageNag = false;
                            // Only the nag flag is changed before saving. A failure is reported
                            // and the load continues.
                            settings.Save();
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(string.Format("Error disabling proppage message: {0}", exc.Message));
                        }
                    }
                }

                // Checks whether the COM class with this id is installed. The offer to register
                // MceState.dll is made only when the class is missing and commercial skipping is
                // on.
                if (FilterGraphTools.IsThisComObjectInstalled(new Guid("D9FEC5A0-0295-43f3-B4F8-E4E07A9F9FC7")) == false)
                {
                    if (settings.SkipCommericals && MessageBox.Show("MceState is not registered.  Would you like to try fix this?", "Install MceState?", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            // The DLL is loaded from the program's folder.
                            Assembly a = Assembly.LoadFrom(System.IO.Path.Combine(lows.AppPath, "MceState.dll"));
                            // RegisterAssembly with SetCodeBase records the DLL's location.
                            // Failure is reported only when it returns false and the class is
                            // still not installed, so a false result with the class now present
                            // counts as registered.
                            RegistrationServices regService = new RegistrationServices();
                            if (regService.RegisterAssembly(a, AssemblyRegistrationFlags.SetCodeBase) == false
                                && FilterGraphTools.IsThisComObjectInstalled(new Guid("D9FEC5A0-0295-43f3-B4F8-E4E07A9F9FC7")) == false)
                            {
                                MessageBox.Show("Failed to register for COM interop.");
                            }
                            else
                            {
                                MessageBox.Show("MceState has been registered.  Reboot or terminate ehmsas.exe before launching Media Center.");
                            }
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(string.Format("Error registering MceState: {0}", exc.Message));
                        }
                    }
                }
            }

            string description;
            // Lists every MPCSampleFormat member. Members outside the four cases get an empty
            // description but are still added.
            foreach (MPCSampleFormat val in Enum.GetValues(typeof(MPCSampleFormat)))
            {
                description = string.Empty;
                switch (val)
                {
                    case MPCSampleFormat.SampleFormat_16bit:
                        description = "PCM 16 Bit"; break;
                    case MPCSampleFormat.SampleFormat_24bit:
                        description = "PCM 24 Bit"; break;
                    case MPCSampleFormat.SampleFormat_32bit:
                        description = "PCM 32 Bit"; break;
                    case MPCSampleFormat.SampleFormat_Float:
                        description = "IEEE Float"; break;
                }

                cbOutputSampleFormat.Items.Add(new EnumValue(val, description));
            }

            string descr;
            // Only members named in the switch become layouts, so MPCAD_AC3LFE, which the LFE box
            // handles, never appears in this list.
            foreach (MPCAudioDecoderAC3Mode val in Enum.GetValues(typeof(MPCAudioDecoderAC3Mode)))
            {
                descr = string.Empty;
                switch (val)
                {
                    case MPCAudioDecoderAC3Mode.AC3_Speaker_Mono:
                        descr = "Mono"; break;
                    case MPCAudioDecoderAC3Mode.AC3_Speaker_Stereo:
                        descr = "Stereo"; break;
                    case MPCAudioDecoderAC3Mode.AC3_Speaker_3Front_0Rear:
                        descr = "3 Front"; break;
                    case MPCAudioDecoderAC3Mode.AC3_Speaker_3Front_1Rear:
                        descr = "3 Front + 1 Rear"; break;
                    case MPCAudioDecoderAC3Mode.AC3_Speaker_3Front_2Rear:
                        descr = "3 Front + 2 Rear"; break;
                    case MPCAudioDecoderAC3Mode.AC3_Speaker_2Front_1Rear:
                        descr = "2 Front + 1 Rear"; break;
                    case MPCAudioDecoderAC3Mode.AC3_Speaker_2Front_2Rear:
                        descr = "2 Front + 2 Rear"; break;
                    case MPCAudioDecoderAC3Mode.AC3_Speaker_DolbyStereo:
                        descr = "Dolby Stereo"; break;
                }
                if (!string.IsNullOrEmpty(descr))
                {
                    cbAc3Speakers.Items.Add(new EnumValue(val, descr));
                }
            }

            // Likewise, MPCAD_DTSLFE is left out of the DTS layout list, because the DTS LFE box
            // carries that flag.
            foreach (MPCAudioDecoderDTSMode val in Enum.GetValues(typeof(MPCAudioDecoderDTSMode)))
            {
                descr = string.Empty;
                switch (val)
                {
                    case MPCAudioDecoderDTSMode.DTS_Speaker_Mono:
                        descr = "Mono"; break;
                    case MPCAudioDecoderDTSMode.DTS_Speaker_Stereo:
                        descr = "Stereo"; break;
                    case MPCAudioDecoderDTSMode.DTS_Speaker_3Front_0Rear:
                        descr = "3 Front"; break;
                    case MPCAudioDecoderDTSMode.DTS_Speaker_3Front_1Rear:
                        descr = "3 Front + 1 Rear"; break;
                    case MPCAudioDecoderDTSMode.DTS_Speaker_3Front_2Rear:
                        descr = "3 Front + 2 Rear"; break;
                    case MPCAudioDecoderDTSMode.DTS_Speaker_2Front_1Rear:
                        descr = "2 Front + 1 Rear"; break;
                    case MPCAudioDecoderDTSMode.DTS_Speaker_2Front_2Rear:
                        descr = "2 Front + 2 Rear"; break;
                }
                if (string.IsNullOrEmpty(descr) == false)
                {
                    cbDtsSpeakers.Items.Add(new EnumValue(val, descr));
                }
            }

            object com = FilterGraphTools.CreateComObjectFromClsid(MPC.VideoDecoder);
            try
            {
                IMPCVideoDecFilter video = com as IMPCVideoDecFilter;
                if (video != null)
                {
                    // Reads the decoder's enabled formats, which then set the state of each tagged
                    // checkbox.
                    MPCVideoFormats formats = video.GetActiveCodecs();

                    for (int i = 0; i < tpMPCVideo.Controls.Count; i++)
                    {
                        CheckBox chk = tpMPCVideo.Controls[i] as CheckBox;
                        if (chk != null)
                        {
                            MPCVideoFormats chkValue = (MPCVideoFormats)Enum.Parse(typeof(MPCVideoFormats), (string)chk.Tag);
                            // A box is checked only when every bit of its flag is set in the
                            // decoder's formats, so a partial overlap leaves it unchecked.
                            if ((chkValue & formats) == chkValue)
                            {
                                chk.Checked = true;
                            }
                            else
                            {
                                chk.Checked = false;
                            }
                        }
                    }

                    // The decoder returns a native string pointer, which PtrToStringAuto reads
                    // into text.
                    this.lblMPCVideoFormats.Text = string.Format("Video Card: {0}", Marshal.PtrToStringAuto(video.GetVideoCardDescription()));
                }
            }
            finally
            {
                if (com != null)
                {
                    Marshal.ReleaseComObject(com);
                }
                com = null;
            }

            com = FilterGraphTools.CreateComObjectFromClsid(MPC.AudioDecoder);
            try
            {
                IMpaDecFilter audio = com as IMpaDecFilter;
                if (audio != null)
                {
                    MPCSampleFormat format = audio.GetSampleFormat();

                    // With no matching item, the sample format box stays unselected.
                    foreach (EnumValue val in cbOutputSampleFormat.Items)
                    {
                        if ((MPCSampleFormat)val.Value == format)
                        {
                            cbOutputSampleFormat.SelectedItem = val;
                            break;
                        }
                    }

                    MPCAudioDecoderAC3Mode ac3 = (MPCAudioDecoderAC3Mode)audio.GetSpeakerConfig(MPCAudioDecoderEnctype.MPDE_ET_AC3);
                    // A negative value means SPDIF output, matching the negation btnSave_Click
                    // writes.
                    if ((int)ac3 < 0)
                    {
                        rbAc3Spdif.Checked = true;
                    }
                    else
                    {
                        rbAc3Speakers.Checked = true;
                    }

                    // Example: a stored -18 selects SPDIF, Math.Abs gives 18, and 18 & 0xf = 2
                    // picks the layout item whose value is 2. The LFE box then tests its own flag
                    // on 18.
                    ac3 = (MPCAudioDecoderAC3Mode)Math.Abs((int)ac3);
                    foreach (EnumValue val in cbAc3Speakers.Items)
                    {
                        if ((int)(MPCAudioDecoderAC3Mode)val.Value == (((int)ac3) & 0xf))
                        {
                            cbAc3Speakers.SelectedItem = val;
                            break;
                        }
                    }

                    chkAc3LFE.Checked = (ac3 & MPCAudioDecoderAC3Mode.MPCAD_AC3LFE) == MPCAudioDecoderAC3Mode.MPCAD_AC3LFE;

                    chkAc3DRC.Checked = audio.GetDynamicRangeControl(MPCAudioDecoderEnctype.MPDE_ET_AC3);

                    MPCAudioDecoderDTSMode dts = (MPCAudioDecoderDTSMode)audio.GetSpeakerConfig(MPCAudioDecoderEnctype.MPDE_ET_DTS);
                    if ((int)dts < 0)
                    {
                        rbDtsSpdif.Checked = true;
                    }
                    else
                    {
                        rbDtsSpeakers.Checked = true;
                    }
                    // Same sign rule for DTS, but the layout match keeps the low six bits (mask
                    // 0x3f).
                    dts = (MPCAudioDecoderDTSMode)Math.Abs((int)dts);
                    foreach (EnumValue val in cbDtsSpeakers.Items)
                    {
                        if ((int)(MPCAudioDecoderDTSMode)val.Value == (((int)dts) & 0x3f))
                        {
                            cbDtsSpeakers.SelectedItem = val;
                            break;
                        }
                    }

                    chkDtsLFE.Checked = (dts & MPCAudioDecoderDTSMode.MPCAD_DTSLFE) == MPCAudioDecoderDTSMode.MPCAD_DTSLFE;

                    MPCAudioDecoderAACMode aac = (MPCAudioDecoderAACMode)audio.GetSpeakerConfig(MPCAudioDecoderEnctype.MPDE_ET_AAC);
                    // Only the exact stereo value checks the box, so any other stored value is
                    // saved back as AsIs next time.
                    chkAacStereo.Checked = (aac == MPCAudioDecoderAACMode.MPDEAAC_Stereo);

                    chkAllTypes.Checked = audio.GetAllowAlltypes();
                }
            }
            finally
            {
                if (com != null)
                {
                    Marshal.ReleaseComObject(com);
                }
                com = null;
            }

            // HomeAutomation.Instance is shared, and both handlers marshal onto the UI thread with
            // Invoke before touching controls.
            HomeAutomation.Instance.HADataChanged += new EventHandler<HAChangeEventArgs>(HADataChanged);
            HomeAutomation.Instance.HAResponseError += new EventHandler<HAResponseErrorArgs>(HAResponseError);
            // Selects the first decoder type so btnFind has a type name to match.
            cbHAType.SelectedIndex = 0;
            foreach (string name in BaseSettings.GetUserNames())
            {
                cbHAPCUsers.Items.Add(name);
            }

            // Preselects the current Windows user by Text for new experience events.
            cbHAPCUsers.Text = CommercialSkipSettings.GetCurrentUsername();

            // Enum-name data sources mean the Text of these boxes can be parsed back by Enum.Parse
            // in btnHAExperienceAdd_Click.
            cbHAExperienceEvent.DataSource = Enum.GetNames(typeof(ExperienceEvent));
            cbHAExperience.DataSource = Enum.GetNames(typeof(WolExperience));
        }

        private void HADataChanged(object sender, HAChangeEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Invoke runs the same handler again on the UI thread and waits for it, and this
                // call returns without doing the work twice.
                this.Invoke(new EventHandler<HAChangeEventArgs>(HADataChanged), new object[] { sender, e });
                return;
            }

            switch (e.Change)
            {
                case HAChangeType.Scene:
                    this.cbHAScenes.Items.Clear();
                    foreach (Scene scene in HomeAutomation.Instance.CurrrentUnit.Device.scenes)
                    {
                        // Scenes are wrapped as SavedScene with name and id, which
                        // lbHAEvents_SelectedIndexChanged matches by Id.
                        this.cbHAScenes.Items.Add(new SavedScene(scene.name, scene.id));
                    }
                    if (cbHAScenes.Items.Count > 0) cbHAScenes.SelectedIndex = 0; 
                    break;

                case HAChangeType.DeviceList:
                    // Both boxes are cleared and refilled. Users from every unit go into one flat
                    // list, in unit order.
                    this.cbHAUsers.Items.Clear();
                    this.cbHAUnits.Items.Clear();
                    foreach (Unit unit in HomeAutomation.Instance.Veras.units)
                    {
                        this.cbHAUnits.Items.Add(unit);
                        foreach (string u in unit.users)
                        {
                            this.cbHAUsers.Items.Add(u);
                        }
                    }
                    if (cbHAUnits.Items.Count > 0) cbHAUnits.SelectedIndex = 0;
                    if (cbHAUsers.Items.Count > 0) cbHAUsers.SelectedIndex = 0;
                    break;

                case HAChangeType.Event:
                case HAChangeType.Unit:
                case HAChangeType.Variables:
                // The other change kinds leave the controls as they are.
                default:
                    break;
            }
        }

        private void HAResponseError(object sender, HAResponseErrorArgs e)
        {
            if (this.InvokeRequired)
            {
                // Marshals to the UI thread the same way as HADataChanged before showing the
                // message.
                this.Invoke(new EventHandler<HAResponseErrorArgs>(HAResponseError), new object[] { sender, e });
                return;
            }
            MessageBox.Show(string.Format("HA Error: {0}", e.Error.Message));
        }

        private void btnNewFrom_Click(object sender, EventArgs e)
        {
            if (this.lbProfiles.SelectedItem != null)
            {
                // Name and Description are blanked on the selected object before it is handed to
                // the dialog, so the dialog opens with the profile's other settings and an empty
                // name and description.
                ActionCollection aC = (ActionCollection)lbProfiles.SelectedItem;
                aC.Name = string.Empty;
                aC.Description = string.Empty;
                var newProfile = new Profile(aC);
                newProfile.ShowDialog();

                DisplayProfiles();
            }
            else
            {
                MessageBox.Show("Select a profile to create from.");
            }

             this.Activate();           
        }

        private void btnTestWol_Click(object sender, EventArgs e)
        {
            // Sends one wake request per line of the box, blank lines included, and shows the
            // message once all are sent.
            foreach (string mac in this.txtWolMac.Lines)
            {
                BaseSettings.WakeUp(mac);
            }

            MessageBox.Show("WOL Requests sent");
        }       

        private void comboBox2_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }


        private void txtSageServer_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void tabPage4_Click(object sender, System.EventArgs e)
        {

        }

        private void btnTestSageWebserver_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Uses the values currently typed in the boxes, not the saved settings. Any
                // exception's message is shown; otherwise Success is shown.
                lows.DownloadFromSage("/sage/Home?xml=nextrecordings", txtSageServer.Text, txtSageUsername.Text, txtSagePassword.Text, true);
                MessageBox.Show("Success");
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }

        }

        private void tcFilters_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cbHAUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Null or non-Unit selections are ignored; a Unit becomes the shared HomeAutomation's
            // current unit.
            Unit u = cbHAUnits.SelectedItem as Unit;
            if (u != null)
            {
                HomeAutomation.Instance.OverrideVera(u);
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // Only the Micasaverde Vera type starts a search; any other type text does nothing.
            // The unit and user boxes are refilled only by HADataChanged.
            switch (cbHAType.Text)
            {
                case "Micasaverde Vera":
                    HomeAutomation.Instance.FindVeras();
                    break;
            };
        }

        private void lbHAEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the selected event into the editing controls, so Add can update the same
            // entry by its Id.
            HAExperienceEvent val = lbHAEvents.SelectedItem as HAExperienceEvent;
            if (val != null)
            {
                cbHAPCUsers.Text = val.UserName;
                txtHAExperienceID.Text = val.Id;
                // If the event has no scene, or its scene is not in the current scene list, the
                // previous selection is left unchanged.
                for (int i = 0; i < cbHAScenes.Items.Count; i++)
                {
                    if (val.Scene != null && val.Scene.Id == ((SavedScene)cbHAScenes.Items[i]).Id)
                    {
                        cbHAScenes.SelectedIndex = i;
                        break;
                    }
                }
                cbHAExperience.Text = val.Experience.ToString();
                cbHAExperienceEvent.Text = val.Event.ToString();
            }
        }

        private void btnHAExperienceRemove_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(txtHAExperienceID.Text))
            {
                // Removes the first entry whose Id equals the box text, ignoring case. An empty
                // box or no match removes nothing.
                for (int i = 0; i < lbHAEvents.Items.Count; i++)
                {
                    if (string.Compare(txtHAExperienceID.Text, ((HAExperienceEvent)lbHAEvents.Items[i]).Id, true) == 0)
                    {
                        lbHAEvents.Items.RemoveAt(i);
                        break;
                    }
                }
            }
        }

        private void btnHAExperienceAdd_Click(object sender, EventArgs e)
        {
            HAExperienceEvent val = new HAExperienceEvent();

            if (!string.IsNullOrEmpty(txtHAExperienceID.Text))
            {
                val.Id = txtHAExperienceID.Text;
            }
            else
            {
                // The new object's own Id is shown in the box, so a second Add updates this same
                // entry instead of adding another.
                txtHAExperienceID.Text = val.Id;
            }
            // Null when no scene is selected, so an event may be stored without a scene.
            val.Scene = cbHAScenes.SelectedItem as SavedScene;
            val.UserName = cbHAPCUsers.Text;
            // Parses without ignoring case, so each box's Text must be an exact member name. An
            // empty or typed-in value throws, and this handler has no catch.
            val.Experience = (WolExperience)Enum.Parse(typeof(WolExperience), cbHAExperience.Text);
            val.Event = (ExperienceEvent)Enum.Parse(typeof(ExperienceEvent), cbHAExperienceEvent.Text);

            bool found = false;
            // The Id is matched against every listed event, ignoring case. A match is replaced in
            // place, keeping its position; otherwise the event is appended.
            for (int i = 0; i < lbHAEvents.Items.Count; i++)
            {
                if (string.Compare(val.Id, ((HAExperienceEvent)lbHAEvents.Items[i]).Id, true) == 0)
                {
                    lbHAEvents.Items[i] = val;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                lbHAEvents.Items.Add(val);
            }
        }

        private void btnAddNew_Click(object sender, EventArgs e)
        {
            // Clearing the Id first makes the Add handler create a new entry even while an
            // existing one is selected.
            txtHAExperienceID.Text = string.Empty;
            btnHAExperienceAdd_Click(sender, e);
        }

        private void cbHAExperienceEvent_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For these three experiences only AppLaunch and AppExit are accepted; any other event
            // is reset to AppLaunch after a message. Comparisons are case-sensitive.
            if (string.Compare(cbHAExperience.Text, WolExperience.JRiverMediaCenter.ToString()) == 0 ||
                String.Compare(cbHAExperience.Text, WolExperience.TotalMediaTheatre.ToString()) == 0 ||
                String.Compare(cbHAExperience.Text, WolExperience.WindowsMediaCenter.ToString()) == 0)
            {
                if (string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.AppLaunch.ToString()) != 0 &&
                    string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.AppExit.ToString()) != 0)
                {
                    MessageBox.Show(string.Format("Playback events for {0} are handled by mapping events from other Experiences like TV, Video, etc.", cbHAExperience.Text));
                    // Setting Text picks a value that passes the rule, so a re-entry through this
                    // handler ends without another message.
                    cbHAExperienceEvent.Text = ExperienceEvent.AppLaunch.ToString();
                    return;
                }
            }

            // RecordedTVHD accepts only NavigateTo, and any other event is reset to it after the
            // same message.
            if (string.Compare(cbHAExperience.Text, WolExperience.RecordedTVHD.ToString()) == 0 &&
                string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.NavigateTo.ToString()) != 0)
            {
                MessageBox.Show(string.Format("Playback events for {0} are handled by mapping events from other Experiences like TV, Video, etc.", cbHAExperience.Text));
                cbHAExperienceEvent.Text = ExperienceEvent.NavigateTo.ToString();
            }
        }

        /// <summary>
        /// Applies the same rules as cbHAExperienceEvent_SelectedIndexChanged when the experience
        /// changes, but resets the event silently without a message.
        /// </summary>
        private void cbHAExperience_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (string.Compare(cbHAExperience.Text, WolExperience.JRiverMediaCenter.ToString()) == 0 ||
                String.Compare(cbHAExperience.Text, WolExperience.TotalMediaTheatre.ToString()) == 0 ||
                String.Compare(cbHAExperience.Text, WolExperience.WindowsMediaCenter.ToString()) == 0)
            {
                if (string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.AppLaunch.ToString()) != 0 &&
                    string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.AppExit.ToString()) != 0)
                {
                    cbHAExperienceEvent.Text = ExperienceEvent.AppLaunch.ToString();
                    return;
                }
            }

            // RecordedTVHD forces NavigateTo, matching the rule in the event box handler.
            if (string.Compare(cbHAExperience.Text, WolExperience.RecordedTVHD.ToString()) == 0 &&
                string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.NavigateTo.ToString()) != 0)
            {
                cbHAExperienceEvent.Text = ExperienceEvent.NavigateTo.ToString();
            }
        }
	}
}
