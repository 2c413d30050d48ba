using System;
using System.Windows.Forms;
using Wellenor.Common;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO.Compression;
using DirectShowLib.Utils;
using zaltania.VeraControllerLib;
using zaltania.VeraControllerLib.JsonObjects;
using zaltania.VeraControllerLib.JsonObjects.BaseObjects;
using zaltaNia.DvrmsToolbox.Shared;


namespace DVRMStoMPEGSettings
{
    public partial class Form1 : Form
    {
        private void Form1_Load(object sender, EventArgs e)
        {
            Version win7 = new Version(6, 2);
            Version winVista = new Version(6, 0);
            CommercialSkipSettings settings = new CommercialSkipSettings();

            // The registration prompts appear only when the OS version is at least 6.0 and below
            // 6.2, and only if the settings report IsRegistered.
            if (Environment.OSVersion.Version >= winVista && Environment.OSVersion.Version < win7 && CommercialSkipSettings.IsRegistered)
            {
                // The nag appears only while detection is not done through the graph and the user
                // has not opted out. Answering No stores the opt-out so the prompt is not shown
                // again.
                if (!settings.UseGraphForDetection && settings.ProppageNag == true)
                {
                    if (MessageBox.Show("Proppage.dll is not registered on this machine.  It should be registered to ensure the best experience from the DTB MediaCenter Addin.\r\n\r\nWould you like to be reminded about this again?",
                        "Register Proppage.dll", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    {
                        try
                        {
                            settings.ProppageNag = false;
                            settings.Save();
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(string.Format("Error disabling proppage message: {0}", exc.Message));
                        }
                    }
                }

                // Registration is offered only when this COM class is missing and commercial
                // skipping is turned on.
                if (FilterGraphTools.IsThisComObjectInstalled(new Guid("D9FEC5A0-0295-43f3-B4F8-E4E07A9F9FC7")) == false)
                {
                    if (settings.SkipCommericals && MessageBox.Show("MceState is not registered.  Would you like to try fix this?", "Install MceState?", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        try
                        {
                            // The DLL is loaded by a relative path, so it is resolved against the
                            // current directory.
                            Assembly a = Assembly.LoadFrom("MceState.dll");
                            RegistrationServices regService = new RegistrationServices();
                            // Success is reported if either registration returned true or the COM
                            // class is now found installed. The failure message appears only when
                            // both checks fail.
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

                // Unlike the speaker lists, every sample-format member is added here, including
                // any without a label. Such an entry shows as an empty string.
                cbOutputSampleFormat.Items.Add(new EnumValue(val, description));
            }

            string descr;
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
                // Enum members with no label in the switch are left out of the list, so unknown
                // values never appear as blank entries.
                if (!string.IsNullOrEmpty(descr))
                {
                    cbAc3Speakers.Items.Add(new EnumValue(val, descr));
                }
            }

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
                // The same filter as for AC3 applies: DTS members with no label are not listed.
                if (string.IsNullOrEmpty(descr) == false)
                {
                    cbDtsSpeakers.Items.Add(new EnumValue(val, descr));
                }
            }

            // Each decoder COM object is created only long enough to read its settings. The
            // finally block releases the RCW even if a getter throws.
            object com = FilterGraphTools.CreateComObjectFromClsid(MPC.VideoDecoder);
            try
            {
                // The as-cast yields null when the object is missing or lacks the interface. In
                // that case the video controls keep their designer defaults.
                IMPCVideoDecFilter video = com as IMPCVideoDecFilter;
                if (video != null)
                {
                    MPCVideoFormats formats = video.GetActiveCodecs();

                    for (int i = 0; i < tpMPCVideo.Controls.Count; i++)
                    {
                        CheckBox chk = tpMPCVideo.Controls[i] as CheckBox;
                        if (chk != null)
                        {
                            // Only CheckBox children of the tab are considered. Their Tag must be
                            // a string holding an MPCVideoFormats member name.
                            string tag = (string)chk.Tag;
                            MPCVideoFormats chkValue = (MPCVideoFormats)Enum.Parse(typeof(MPCVideoFormats), tag);
                            // A box is checked only when every bit of its flag value is present in
                            // the active codec set. A tag naming a combined flag needs all of its
                            // bits. A tag that is not a member name of MPCVideoFormats makes
                            // Enum.Parse throw, which aborts the rest of the load.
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

                    IntPtr p = video.GetVideoCardDescription();
                    // The description pointer comes from the decoder. It is read with the platform
                    // default string encoding.
                    string s = Marshal.PtrToStringAuto(p);
                    this.lblMPCVideoFormats.Text = string.Format("Video Card: {0}", s);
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

                    // If no listed format equals the decoder's value, the combo box keeps no
                    // selection.
                    foreach (EnumValue val in cbOutputSampleFormat.Items)
                    {
                        if ((MPCSampleFormat)val.Value == format)
                        {
                            cbOutputSampleFormat.SelectedItem = val;
                            break;
                        }
                    }

                    MPCAudioDecoderAC3Mode ac3 = (MPCAudioDecoderAC3Mode)audio.GetSpeakerConfig(MPCAudioDecoderEnctype.MPDE_ET_AC3);
                    // A negative speaker config means S/PDIF output. Any value of zero or above
                    // means decoded speaker output.
                    if ((int)ac3 < 0)
                    {
                        rbAc3Spdif.Checked = true;
                    }
                    else
                    {
                        rbAc3Speakers.Checked = true;
                    }

                    // The sign has already been read to pick S/PDIF or speakers, so only the
                    // magnitude is kept. The low four bits choose the speaker layout and bit 0x10
                    // sets the LFE box. For example, -0x12 selects S/PDIF, becomes 0x12, matches
                    // layout 0x2 and turns LFE on.
                    ac3 = (MPCAudioDecoderAC3Mode)Math.Abs((int)ac3);
                    foreach (EnumValue val in cbAc3Speakers.Items)
                    {
                        if ((int)(MPCAudioDecoderAC3Mode)val.Value == (((int)ac3) & 0xf))
                        {
                            cbAc3Speakers.SelectedItem = val;
                            break;
                        }
                    }

                    chkAc3LFE.Checked = (((int)ac3) & 0x10) == 0x10;

                    chkAc3DRC.Checked = audio.GetDynamicRangeControl(MPCAudioDecoderEnctype.MPDE_ET_AC3);

                    MPCAudioDecoderDTSMode dts = (MPCAudioDecoderDTSMode)audio.GetSpeakerConfig(MPCAudioDecoderEnctype.MPDE_ET_DTS);
                    // The same sign rule as AC3 applies here: negative means S/PDIF.
                    if ((int)dts < 0)
                    {
                        rbDtsSpdif.Checked = true;
                    }
                    else
                    {
                        rbDtsSpeakers.Checked = true;
                    }
                    // This works like the AC3 value, but with a wider mask. The low six bits
                    // (0x3f) choose the layout and bit 0x80 sets LFE. For example, 0x85 gives
                    // layout 0x5 with LFE on.
                    dts = (MPCAudioDecoderDTSMode)Math.Abs((int)dts);
                    foreach (EnumValue val in cbDtsSpeakers.Items)
                    {
                        if ((int)(MPCAudioDecoderDTSMode)val.Value == (((int)dts) & 0x3f))
                        {
                            cbDtsSpeakers.SelectedItem = val;
                            break;
                        }
                    }

                    chkDtsLFE.Checked = (((int)dts) & 0x80) == 0x80;

                    MPCAudioDecoderAACMode aac = (MPCAudioDecoderAACMode)audio.GetSpeakerConfig(MPCAudioDecoderEnctype.MPDE_ET_AAC);
                    // AAC has only an on/off mapping. Any value other than MPDEAAC_Stereo clears
                    // the box.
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

            // These handlers stay subscribed to the singleton for the life of the process. Events
            // can arrive on worker threads, which is why both handlers marshal to the UI thread.
            HomeAutomation.Instance.HADataChanged += new EventHandler<HAChangeEventArgs>(HADataChanged);
            HomeAutomation.Instance.HAResponseError += new EventHandler<HAResponseErrorArgs>(HAResponseError);
            cbHAType.SelectedIndex = 0;
            foreach (string name in BaseSettings.GetUserNames())
            {
                cbHAPCUsers.Items.Add(name);
            }

            // Setting Text rather than SelectedItem lets a name that is not in the user list still
            // be shown.
            cbHAPCUsers.Text = CommercialSkipSettings.GetCurrentUsername();

            cbHAExperienceEvent.DataSource = Enum.GetNames(typeof(ExperienceEvent));
            cbHAExperience.DataSource = Enum.GetNames(typeof(WolExperience));
        }

        private void HADataChanged(object sender, HAChangeEventArgs e)
        {
            // Scene and device data arrive off the UI thread. The handler re-invokes itself on the
            // UI thread before touching any controls.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<HAChangeEventArgs>(HADataChanged), new object[] { sender, e });
                return;
            }

            switch (e.Change)
            {
                case HAChangeType.Scene:
                    this.cbHAScenes.Items.Clear();
                    // The scene list is rebuilt from scratch from the current unit. The first
                    // entry is selected only when at least one scene exists.
                    foreach (Scene scene in HomeAutomation.Instance.CurrrentUnit.Device.scenes)
                    {
                        this.cbHAScenes.Items.Add(new SavedScene(scene.name, scene.id));
                    }
                    if (cbHAScenes.Items.Count > 0) cbHAScenes.SelectedIndex = 0; 
                    break;

                case HAChangeType.DeviceList:
                    this.cbHAUsers.Items.Clear();
                    this.cbHAUnits.Items.Clear();
                    // Users from every unit are merged into one list, so the same name can appear
                    // more than once.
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
                default:
                    break;
            }
        }

        private void HAResponseError(object sender, HAResponseErrorArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<HAResponseErrorArgs>(HAResponseError), new object[] { sender, e });
                return;
            }
            MessageBox.Show(string.Format("HA Error: {0}", e.Error.Message));
        }

        private void btnNewFrom_Click(object sender, EventArgs e)
        {
            if (this.lbProfiles.SelectedItem != null)
            {
                // This edits the selected collection in place, clearing its name and description
                // before the dialog opens. Any other holder of the same object sees the cleared
                // fields.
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

             // This brings the settings window back to the front after the modal dialog or message
             // closes.
             this.Activate();           
        }

        private void btnTestWol_Click(object sender, EventArgs e)
        {
            // Each line of the text box is treated as one MAC address. Blank lines are passed on
            // as they are.
            string[] macs = this.txtWolMac.Lines;
            foreach (string mac in macs)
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
                // The test succeeds only if this download completes without throwing. Any
                // exception's message is shown to the user.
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
            Unit u = cbHAUnits.SelectedItem as Unit;
            if (u != null)
            {
                // Choosing a unit makes it the active one for all later home-automation calls.
                HomeAutomation.Instance.OverrideVera(u);
            }
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            // Only the "Micasaverde Vera" type triggers a search. Any other text does nothing.
            switch (cbHAType.Text.ToString())
            {
                case "Micasaverde Vera":
                    HomeAutomation.Instance.FindVeras();
                    break;
            };
        }

        private void lbHAEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            HAExperienceEvent val = lbHAEvents.SelectedItem as HAExperienceEvent;
            if (val != null)
            {
                cbHAPCUsers.Text = val.UserName;
                txtHAExperienceID.Text = val.Id;
                // If the saved scene is not in the current scene list, the previous selection is
                // left unchanged.
                for (int i = 0; i < cbHAScenes.Items.Count; i++)
                {
                    if (val.Scene.Id == ((SavedScene)cbHAScenes.Items[i]).Id)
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
                for (int i = 0; i < lbHAEvents.Items.Count; i++)
                {
                    // Ids are matched without regard to case. Only the first match is removed.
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

            // An empty id field means a new entry. Its generated id is written back into the
            // field, so a second Add updates the same entry instead of creating a duplicate.
            if (!string.IsNullOrEmpty(txtHAExperienceID.Text))
            {
                val.Id = txtHAExperienceID.Text;
            }
            else
            {
                txtHAExperienceID.Text = val.Id;
            }
            val.Scene = cbHAScenes.SelectedItem as SavedScene;
            val.UserName = cbHAPCUsers.Text;
            // Both combo boxes are bound to Enum.GetNames, so their Text parses back to a member.
            // Free-typed text that is not a member name makes Parse throw.
            val.Experience = (WolExperience)Enum.Parse(typeof(WolExperience), cbHAExperience.Text);
            val.Event = (ExperienceEvent)Enum.Parse(typeof(ExperienceEvent), cbHAExperienceEvent.Text);

            bool found = false;
            // An entry with the same id (ignoring case) is replaced in place. Otherwise the new
            // entry is appended.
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
            // Clearing the id forces btnHAExperienceAdd_Click to create a new entry instead of
            // overwriting the one shown.
            txtHAExperienceID.Text = string.Empty;
            btnHAExperienceAdd_Click(sender, e);
        }

        private void cbHAExperienceEvent_SelectedIndexChanged(object sender, EventArgs e)
        {
            // These three experiences only support AppLaunch and AppExit. Any other event is reset
            // to AppLaunch with an explanation.
            if (string.Compare(cbHAExperience.Text, WolExperience.JRiverMediaCenter.ToString()) == 0 ||
                String.Compare(cbHAExperience.Text, WolExperience.TotalMediaTheatre.ToString()) == 0 ||
                String.Compare(cbHAExperience.Text, WolExperience.WindowsMediaCenter.ToString()) == 0)
            {
                if (string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.AppLaunch.ToString()) != 0 &&
                    string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.AppExit.ToString()) != 0)
                {
                    MessageBox.Show(string.Format("Playback events for {0} are handled by mapping events from other Experiences like TV, Video, etc.", cbHAExperience.Text));
                    // Setting Text re-raises the selection change. The new value passes the check,
                    // so the handler does not loop.
                    cbHAExperienceEvent.Text = ExperienceEvent.AppLaunch.ToString();
                    return;
                }
            }

            // RecordedTVHD only supports NavigateTo.
            if (string.Compare(cbHAExperience.Text, WolExperience.RecordedTVHD.ToString()) == 0 &&
                string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.NavigateTo.ToString()) != 0)
            {
                MessageBox.Show(string.Format("Playback events for {0} are handled by mapping events from other Experiences like TV, Video, etc.", cbHAExperience.Text));
                cbHAExperienceEvent.Text = ExperienceEvent.NavigateTo.ToString();
            }
        }

        private void cbHAExperience_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This applies the same limits as the event handler when the experience changes, but
            // silently. The event is forced to a value that is allowed.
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

            if (string.Compare(cbHAExperience.Text, WolExperience.RecordedTVHD.ToString()) == 0 &&
                string.Compare(cbHAExperienceEvent.Text, ExperienceEvent.NavigateTo.ToString()) != 0)
            {
                cbHAExperienceEvent.Text = ExperienceEvent.NavigateTo.ToString();
            }
        }
    }

    /// <summary>
    /// This pairs an enum value with its display text. Combo boxes show Text through ToString,
    /// while Value holds the boxed enum that is cast back when an item is selected.
    /// </summary>
    public class EnumValue
    {
        public Object Value;
        public string Text;
        public EnumValue(Object Value, string Text)
        {
            this.Value = Value;
            this.Text = Text;
        }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
