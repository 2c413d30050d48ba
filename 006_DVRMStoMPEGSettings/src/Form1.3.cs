using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Principal;
using System.Threading;
using System.Runtime.InteropServices;
using Wellenor.Common;
using zaltaNia.DvrmsToolbox.Shared;
using DirectShowLib;
using DirectShowLib.Utils;

namespace DVRMStoMPEGSettings
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        [STAThread]
        static void Main()
        {
            // Thread.CurrentPrincipal becomes a WindowsPrincipal only under this policy. The cast
            // in ShowAdminMessage depends on it, and without it the cast would throw when Save is
            // pressed.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            Application.EnableVisualStyles();
            Application.Run(new Form1());
        }

        /// <summary>
        /// This handler is shared by folder text boxes. A multiline box gets the chosen folder
        /// appended as a new line, while a single-line box has its text replaced. The dialog starts
        /// at the first existing line or at the current text.
        /// </summary>
        private void txt_Clicked(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            if (txt.Lines.Length > 0)
                this.folderBrowserDialog1.SelectedPath = txt.Lines[0];
            else if (txt.Text != String.Empty)
                this.folderBrowserDialog1.SelectedPath = txt.Text;

            DialogResult result = folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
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

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Every setting below is written only after the administrator check passes. A user
                // who is not an administrator sees a message, and nothing is changed.
                if (ShowAdminMessage())
                {
                    Settings csets = new Settings();
                    csets.TempDirectory = this.txtTempDir.Text;
                    // Enum.Parse with ignoreCase lets each combo box show the enum names as text.
                    // It throws on a null selection or on text that is not a member name, and the
                    // outer catch turns that into a message box.
                    csets.DefaultPriority = (System.Diagnostics.ProcessPriorityClass)Enum.Parse(typeof(System.Diagnostics.ProcessPriorityClass), this.cbPriority.SelectedItem.ToString(), true);
                    csets.CommercialAnalyzer = (AnalyzerPreference)Enum.Parse(typeof(AnalyzerPreference), this.ddlPreferedAnalyzer.SelectedItem.ToString(), true);

                    if (!System.IO.Directory.Exists(csets.TempDirectory))
                    {
                        MessageBox.Show("Temp Directory is required");
                        return;
                    }

                    csets.DelayProcessing = (ProcessingDelayType)Enum.Parse(typeof(ProcessingDelayType), this.cbDelayProcessing.SelectedItem.ToString(), true);

                    csets.DetectionProfile = ((ActionCollection)this.cbProfile.SelectedItem).Name;
                    csets.SageServer = this.txtSageServer.Text;
                    csets.SageUsername = this.txtSageUsername.Text;
                    csets.SagePassword = this.txtSagePassword.Text;
                    csets.SageFileQueryUrl = this.txtSageFileUrl.Text;
                    csets.UseSage = this.chkUseSage.Checked;
                    csets.UseSageWebserver = this.chkUseWebserver.Checked;
                    csets.SageSaveXml = this.chkSageSaveXml.Checked;
                    // Convert.ToInt32 throws FormatException on empty or non-numeric text and
                    // OverflowException past Int32 range. Either exception aborts the whole save
                    // before anything is written.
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
                    if (!System.IO.Directory.Exists(fset.OutputDir))
                    {
                        MessageBox.Show("Output Directory is required");
                        return;
                    }

                    // Every line of the multiline watched-folder box must name an existing
                    // directory, including any blank line, or the save stops.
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
                    // A process profile is optional. An empty string is stored when nothing, or a
                    // non-profile item, is selected.
                    cset.ProcessProfile = Convert.ToString(this.cbProcessProfile.SelectedItem is ActionCollection ? ((ActionCollection)this.cbProcessProfile.SelectedItem).Name : String.Empty);
                    cset.WolMac = this.txtWolMac.Lines;
                    // The array is sized to the checked count here and filled by index in the loop
                    // below. If the size and the loop disagreed, slots would be left null or the
                    // index would go out of range.
                    cset.WakeExperience = new string[this.clbWhenWol.CheckedItems.Count];
                    cset.SuppressNotFound = this.chkSuppress.Checked;
                    cset.SupressSkipDialog = this.chkSuppressSkipMessage.Checked;
                    cset.AlwaysUseBookmarks = this.chkAlwaysUseBookmarks.Checked;
                    cset.WriteBookMarksOnChange = chkWriteBookMarksOnChange.Checked;
                    cset.IgnoreBookmarkFromEnd = Convert.ToInt32(txtBookmarkEnd.Text);

                    for (int i = 0; i < this.clbWhenWol.CheckedItems.Count; i++)
                    {
                        NameId nv = (NameId)this.clbWhenWol.CheckedItems[i];
                        // The Id of each checked item is stored as a string, so the order of the
                        // array follows the order of the checked items.
                        cset.WakeExperience[i] = nv.Id.ToString();
                    }

                    BaseSettings base1 = new BaseSettings();
                    base1.ComXmlPath = txtCommPath.Text;
                    base1.JobPath = txtJobPath.Text;
                    base1.StoreXmlWithFiles = chkStoreXmlWithFiles.Checked;

                    RemoteSettings rset = new RemoteSettings();
                    rset.WatchedExe = txtRWWatchedExe.Text;
                    rset.RemoteHost = txtRWHost.Text;
                    rset.RemotePort = Convert.ToInt32(txtRWPort.Text);
                    // This parse, unlike the others, matches case exactly and reads Text rather
                    // than SelectedItem.
                    rset.Mode = (ResetTimerMode)Enum.Parse(typeof(ResetTimerMode), this.cbRWTimerMode.Text);

                    // All field parsing and folder checks happen before this point, so a bad value
                    // or a missing folder aborts the save before anything is written. Once the
                    // first Save runs, a later exception can leave some groups saved and others
                    // not.
                    base1.Save();
                    cset.Save();
                    fset.Save();
                    csets.Save();
                    rset.Save();

                    // If the decoder cannot be created or does not expose the interface, the cast
                    // yields null and its settings are skipped without an error. The finally block
                    // releases the COM object even when a setter throws.
                    object pMPC2Mpeg = FilterGraphTools.CreateComObjectFromClsid(MPC.VideoDecoder);
                    try
                    {
                        IMPCVideoDecFilter pp = pMPC2Mpeg as IMPCVideoDecFilter;
                        if (pp != null)
                        {
                            MPCVideoFormats enabled = 0;
                            // Only checkbox children of the tab are considered. Each checkbox's
                            // Tag must hold an MPCVideoFormats member name, and Enum.Parse throws
                            // on any other tag. The checked flags are ORed together, so an empty
                            // selection sends 0.
                            for (int i = 0; i < this.tpMPCVideo.Controls.Count; i++)
                            {
                                CheckBox chk = this.tpMPCVideo.Controls[i] as CheckBox;
                                if (chk != null && chk.Checked)
                                {
                                    string tag = (string)chk.Tag;
                                    MPCVideoFormats enabledMode = (MPCVideoFormats)Enum.Parse(typeof(MPCVideoFormats), tag);
                                    enabled |= enabledMode;
                                }
                            }
                            pp.SetActiveCodecs(enabled);
                            pp.Apply();
                        }
                    }
                    finally
                    {
                        // Releasing the object explicitly frees the reference now instead of
                        // leaving it until finalization. Setting it to null prevents a double
                        // release before the variable is reused for the audio decoder.
                        if (pMPC2Mpeg != null) Marshal.ReleaseComObject(pMPC2Mpeg);
                        pMPC2Mpeg = null;
                    }

                    pMPC2Mpeg = FilterGraphTools.CreateComObjectFromClsid(MPC.AudioDecoder);
                    try
                    {
                        IMpaDecFilter pp = pMPC2Mpeg as IMpaDecFilter;
                        if (pp != null)
                        {
                            pp.SetSampleFormat((MPCSampleFormat)((EnumValue)this.cbOutputSampleFormat.SelectedItem).Value);

                            MPCAudioDecoderAC3Mode ac3Speaker = (MPCAudioDecoderAC3Mode)((EnumValue)this.cbAc3Speakers.SelectedItem).Value;
                            if (this.chkAc3LFE.Checked) ac3Speaker = ac3Speaker | MPCAudioDecoderAC3Mode.MPCAD_AC3LFE;
                            // Selecting S/PDIF is signalled by negating the speaker value rather
                            // than by a separate flag. For example, a value of 3 with S/PDIF
                            // checked is sent as -3. Any LFE bit is ORed in before the negation,
                            // so it is carried inside the negative value.
                            if (this.rbAc3Spdif.Checked) ac3Speaker = (MPCAudioDecoderAC3Mode)((int)ac3Speaker * -1);
                            pp.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_ac3, (int)ac3Speaker);

                            pp.SetDynamicRangeControl(MPCAudioDecoderEnctype.enctype_ac3, this.chkAc3DRC.Checked);

                            MPCAudioDecoderDTSMode dtsSpekaer = (MPCAudioDecoderDTSMode)((EnumValue)this.cbDtsSpeakers.SelectedItem).Value;
                            if (this.chkDtsLFE.Checked) dtsSpekaer = dtsSpekaer | MPCAudioDecoderDTSMode.MPCAD_DTSLFE;
                            if (this.rbDtsSpdif.Checked) dtsSpekaer = (MPCAudioDecoderDTSMode)((int)dtsSpekaer * -1);
                            pp.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_dts, (int)dtsSpekaer);

                            // The AAC speaker value acts as a switch: 1 when stereo is checked,
                            // otherwise 0.
                            if (this.chkAacStereo.Checked)
                                pp.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_aac, 1);
                            else
                                pp.SetSpeakerConfig(MPCAudioDecoderEnctype.enctype_aac, 0);

                            pp.SetAllowAlltypes(this.chkAllTypes.Checked);

                            pp.SaveSettings(true);
                        }
                    }
                    finally
                    {
                        if (pMPC2Mpeg != null) Marshal.ReleaseComObject(pMPC2Mpeg);
                        pMPC2Mpeg = null;
                    }

                    this.mcbMpcVideo.Save();
                    this.mcbMpcAudio.Save();
                    this.mcbMpcMpegDecoder.Save();
                    this.mcbMpcMpegSplit.Save();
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

                    HomeAutomationSettings haset = new HomeAutomationSettings();
                    List<HAExperienceEvent> exps = new List<HAExperienceEvent>();
                    {
                        // The home-automation unit is optional. With no selection, haset keeps its
                        // defaults, and the event list is still saved even when it is empty.
                        if (this.cbHAUnits.SelectedItem != null)
                        {
                            zaltania.VeraControllerLib.JsonObjects.Unit unit = this.cbHAUnits.SelectedItem as zaltania.VeraControllerLib.JsonObjects.Unit;
                            // The user and password are set on the selected unit object before
                            // they are copied into the settings.
                            unit.CurrentUser = this.cbHAUsers.Text;
                            unit.CurrentPassword = this.txtHAPassword.Text;
                            haset.SetValues(unit);
                        }

                        if (this.lbHAEvents.Items.Count > 0)
                        {
                            foreach (HAExperienceEvent ev in this.lbHAEvents.Items)
                            {
                                exps.Add(ev);
                            }
                        }
                    }
                    haset.Save(exps);

                    // The form closes only after every store has been written. A validation return
                    // or an exception keeps the form open so the input can be corrected.
                    this.Close();
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            // Passing null opens the profile dialog for creating a new profile. The list is
            // reloaded afterwards so it picks up whatever the dialog saved.
            Profile pro = new Profile(null);
            pro.ShowDialog();
            this.DisplayProfiles();
            this.Activate();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.lbProfiles.SelectedItem != null)
            {
                // The list is reloaded after the deletion so it never shows the removed profile.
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
                Profile pro = new Profile((ActionCollection)this.lbProfiles.SelectedItem);
                pro.ShowDialog();
                this.DisplayProfiles();
            }
            else
                MessageBox.Show("Select a profile to edit.");
            this.Activate();
        }

        private void DisplayProfiles()
        {
            // Only the entry values are listed, which are the profile objects themselves.
            // Dictionary order decides the display order.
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
        /// This returns true only for members of the built-in Administrators role, because the
        /// settings are written to HKLM.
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
        /// This fills the profile combo box and selects the first entry when one exists, so that
        /// the save handler's cast of SelectedItem has a value. Load errors are reported and the
        /// list may be left empty.
        /// </summary>
        private void LoadProfiles()
        {

            try
            {
                this.cbProfile.Items.Clear();
                Profiles pros = lows.GetProfiles();
                foreach (System.Collections.DictionaryEntry de in pros)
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
    }
}
