namespace DVRMStoMPEGSettings
{
    using System.Security.Principal;
    using zaltaNia.DvrmsToolbox.Shared;
    using zaltania.VeraControllerLib.JsonObjects;
    using Wellenor.Common;
    using System;
    using System.Windows.Forms;
    using Microsoft.Win32;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Placeholder entry for the process-profile list. It is selected when no saved profile
        /// name matches any loaded profile.
        /// </summary>
        private const string DEFAULT_PROFILE = "None Specified";

        public Form1()
        {
            ShowAdminMessage();
            this.InitializeComponent();
            // Declared outside the try block because the priority, analyzer and Sage fields after
            // the catch read it too.
            Settings settings = null;

            // Any exception in this block skips every field after the one that threw. The form
            // still opens, with only the fields already filled.
            try
            {
                settings = new Settings();
                this.txtTempDir.Text = settings.TempDirectory;

                txtAffinity.Text = settings.DefaultAffinity.ToString();

                this.chkWriteMSASLog.Checked = settings.DebugMceState;

                var baseSettings = new BaseSettings();
                this.chkStoreXmlWithFiles.Checked = baseSettings.StoreXmlWithFiles;


                var FWsettings = new DVRMSFileWatcher.FWSettings();
                this.txtProcessExe.Text = FWsettings.ProcessExe;
                this.txtProcessArg.Text = FWsettings.ProcessArg;
                this.txtOutputDir.Text = FWsettings.OutputDir;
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


                // Added before the profiles so the placeholder is always the first item.
                this.cbProcessProfile.Items.Add(DEFAULT_PROFILE);
                foreach(System.Collections.DictionaryEntry entry in lows.GetProfiles())
                {
                    this.cbProcessProfile.Items.Add(entry.Value);
                }

                // Only ActionCollection items are compared, so the placeholder string is passed
                // over. There is no break, so if several profiles share the saved name, the last
                // one wins. The name comparison is ordinal and case-sensitive.
                foreach(object item in this.cbProcessProfile.Items)
                {
                    ActionCollection ac = item as ActionCollection;
                    if (ac != null && ac.Name == CSsettings.ProcessProfile) this.cbProcessProfile.SelectedItem = ac;
                }

                if (this.cbProcessProfile.SelectedItem == null) this.cbProcessProfile.SelectedItem = DEFAULT_PROFILE;
                
                // When no MAC list is saved, the text box keeps its designer contents.
                if (CSsettings.WolMac != null)
                {
                    this.txtWolMac.Lines = CSsettings.WolMac;
                }

                // Each WolExperience member becomes a checkbox entry holding its numeric value. An
                // entry is checked when that number appears in the saved WakeExperience list.
                foreach (string item in Enum.GetNames(typeof(WolExperience)))
                {
                    // Unboxing the parsed value to int only works when WolExperience's underlying
                    // type is int.
                    Wellenor.Common.NameId nm = new Wellenor.Common.NameId((int)Enum.Parse(typeof(WolExperience), item), item);
                    if (CSsettings.WakeExperience != null)
                    {
                        bool selected = false;
                        foreach (var str in CSsettings.WakeExperience)
                        {
                            // A saved entry that cannot be converted to an integer throws. The
                            // outer catch then ends loading, so no later fields are filled.
                            int id = Convert.ToInt32(str);
                            if (id == nm.Id)
                            {
                                selected = true;
                                break;
                            }
                        }
                        // With no saved list at all, every entry is added unchecked.
                        this.clbWhenWol.Items.Add(nm, selected);
                    }
                    else
                        this.clbWhenWol.Items.Add(nm);
                }

                // The combo lists the enum's names, and the saved value is matched by its ToString
                // text. A value that is not a single named member produces text that matches no
                // name. The selection then stays on whatever the binding chose, normally the first
                // name.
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

                // Keys names include modifiers. A saved combination such as Control plus a letter
                // becomes comma-separated text, so it matches no single name and is not selected.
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

                // "Don't Handle" is added first in each resolution list, ahead of the display
                // modes. A saved value equal to that exact text can therefore be restored like any
                // other entry.
                cbRes1080i30.Items.Add("Don't Handle");
                cbRes1080p60.Items.Add("Don't Handle");
                cbRes1080p24.Items.Add("Don't Handle");
                cbRes720p60.Items.Add("Don't Handle");
                cbRes480p60.Items.Add("Don't Handle");
                cbRes480i30.Items.Add("Don't Handle");

                // The same Resolution objects are added to all six lists, in the order
                // GetResolutions returns them.
                foreach (Resolution resolution in Display.Instance.GetResolutions())
                {
                    cbRes1080i30.Items.Add(resolution);
                    cbRes1080p60.Items.Add(resolution);
                    cbRes1080p24.Items.Add(resolution);
                    cbRes720p60.Items.Add(resolution);
                    cbRes480p60.Items.Add(resolution);
                    cbRes480i30.Items.Add(resolution);
                }

                // Assigning Text restores the saved choice by its text rather than by index. A
                // saved string only lines up with an entry when it equals that entry's displayed
                // text.
                cbRes1080i30.Text = CSsettings.Res1080i30;
                cbRes1080p60.Text = CSsettings.Res1080p60;
                cbRes1080p24.Text = CSsettings.Res1080p24;
                cbRes720p60.Text = CSsettings.Res720p60;
                cbRes480i30.Text = CSsettings.Res480i30;
                cbRes480p60.Text = CSsettings.Res480p60;
                chkPromptToChangeResolution.Checked = CSsettings.PromptToChangeResolution;
                chkChangeOnStop.Checked = CSsettings.ChangeResolutionBackOnStop;
                chkChangeResolution.Checked = CSsettings.ChangeResolution;

                // The detection-profile match below reads cbProfile's items after this call.
                this.LoadProfiles();

                this.cbDelayProcessing.DataSource = Enum.GetNames(typeof(ProcessingDelayType));
                foreach (string item in this.cbDelayProcessing.Items)
                {
                    if (item == settings.DelayProcessing.ToString())
                    {
                        this.cbDelayProcessing.SelectedItem = item;
                        break;
                    }
                }

                // The foreach casts every item to ActionCollection. Any other item type in
                // cbProfile throws InvalidCastException and ends loading through the catch.
                foreach (Wellenor.Common.ActionCollection item in this.cbProfile.Items)
                {
                    if (item.Name == settings.DetectionProfile)
                    {
                        this.cbProfile.SelectedItem = item;
                    }
                }

                this.chkStandby.Checked = settings.PreventStandby;
                this.chkAddMTtoMD.Checked = settings.AddMediaTypeToMetadata;


                RemoteSettings rs = new RemoteSettings();
                txtRWHost.Text = rs.RemoteHost;
                txtRWPort.Text = rs.RemotePort.ToString();
                txtRWWatchedExe.Text = rs.WatchedExe;
                cbRWTimerMode.DataSource = Enum.GetNames(typeof(zaltaNia.DvrmsToolbox.Shared.ResetTimerMode));
                // Enum.GetName returns null when rs.Mode is not a defined ResetTimerMode value.
                cbRWTimerMode.SelectedItem = Enum.GetName(typeof(zaltaNia.DvrmsToolbox.Shared.ResetTimerMode), rs.Mode);
            }
            catch(Exception ex)
            {
                // Only the message text is shown. The exception type and stack are not kept.
                MessageBox.Show(ex.Message);
            }

            // Runs whether or not the block above completed.
            this.DisplayProfiles();

            // Process priority names are matched against the saved priority's ToString text, the
            // same way as the other enum lists.
            cbPriority.DataSource = Enum.GetNames(typeof(System.Diagnostics.ProcessPriorityClass));
            foreach(string item in cbPriority.Items)
            {
                if (item == settings.DefaultPriority.ToString())
                {
                    cbPriority.SelectedItem = item;
                    break;
                }
            }

            ddlPreferedAnalyzer.DataSource = Enum.GetNames(typeof(Wellenor.Common.AnalyzerPreference));

            foreach (string item in ddlPreferedAnalyzer.Items)
            {
                if (item == settings.CommercialAnalyzer.ToString())
                {
                    ddlPreferedAnalyzer.SelectedItem = item;
                    break;
                }
            }


            txtSageServer.Text = settings.SageServer;
            txtSageUsername.Text = settings.SageUsername;
            txtSagePassword.Text = settings.SagePassword;
            txtSageFileUrl.Text = settings.SageFileQueryUrl;
            chkUseSage.Checked = settings.UseSage;
            chkUseWebserver.Checked = settings.UseSageWebserver;
            chkSageSaveXml.Checked = settings.SageSaveXml;
            txtMaxWait.Text = settings.MaxWait.ToString();
            txtSageRecPath.Text = settings.SageRecPath;


            // Only one home-automation unit is loaded. It appears in the list only when it has a
            // non-empty IP address, and it becomes the selected item at index 0.
            var hsettings = new HomeAutomationSettings();
            var unit = hsettings.GetUnit();
            if (!string.IsNullOrEmpty(unit.ipAddress))
            {
                this.cbHAUnits.Items.Add(unit);
                this.cbHAUnits.SelectedIndex = 0;
                txtHAPassword.Text = unit.CurrentPassword;
                // The users list holds just the unit's current user, so index 0 is that user.
                this.cbHAUsers.Items.Add(unit.CurrentUser);
                this.cbHAUsers.SelectedIndex = 0;
            }
            var events = hsettings.GetEvents();
            // Events are listed in the order GetEvents returns them.
            foreach (var e in events)
            {
                lbHAEvents.Items.Add(e);
            }

            this.Text = this.Text + " (" + System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString()+")";

        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null when the designer created no components, so it is only
            // disposed when present and disposing is true.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
