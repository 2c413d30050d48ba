/*
 * Exercises the DVRMStoMPEGSettings window, its Profile editor and ConfigurePlugin by setting
 * their private controls and calling their handlers. It then checks what reached the settings
 * stores, the profile files, the registry, the decoders and local servers. Each test registers its
 * Dialogs.On callbacks before the click that opens a modal dialog, and message-box texts are
 * collected in Dialogs.Messages for the asserts. Network features are checked against local
 * endpoints: a UDP listener, a SageTV web server, and a Vera server fed from a JSON file. Forms
 * that talk to the process-wide HomeAutomation controller are detached from it with DetachWindows
 * before the next form or test can hear its answers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32;
using System.Windows.Forms;
using DVRMStoMPEGSettings;
using Wellenor.Common;
using Wellenor.Common.DVRMSFileWatcher;
using Wellenor.Plugins;
using zaltaNia.DvrmsToolbox.Shared;
using Xunit;
using static DVRMSToolbox.Tests.CommonTests;

namespace DVRMSToolbox.Tests
{
    /// <summary>
    /// DVRMStoMPEGSettings (the settings window, its Profile editor and ConfigurePlugin) through
    /// their own handlers. The forms are made but not shown; the dialogs they open are handled by
    /// Dialogs while their modal loop runs. Settings are cleared at the start and the end; the
    /// install folder (and so the profiles) and the watched and output folders are the test's own.
    /// </summary>
    public class SettingsFormTests : IDisposable
    {
        /// <summary>
        /// A root per test instance, named with a GUID, holding the profiles, the watched and
        /// output folders and the test's data files.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dtb-settings-" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Kept so the failed-save test can check that FWSettings.OutputDir still holds this value.
        /// </summary>
        private readonly string output;

        public SettingsFormTests()
        {
            // Cleared first, so the settings saved below are the only stored ones a test starts
            // with.
            ClearSettings();
            // As Form1.Main's principal policy gives it; the form casts it on opening and on Save.
            Thread.CurrentPrincipal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            output = Directory.CreateDirectory(Path.Combine(root, "out")).FullName;
            BaseSettings install = new BaseSettings();
            install.InstallDir = root;
            install.Save();
            // A watched folder that is set: the unset default is Media Center's recording folder,
            // which is read with advapi32 (Windows only).
            FWSettings watcher = new FWSettings();
            // A watched folder under the root, so opening the window does not read the
            // Windows-only default.
            watcher.ProcessDir = new string[] { Directory.CreateDirectory(Path.Combine(root, "watch")).FullName };
            watcher.OutputDir = output;
            watcher.Save();
        }

        public void Dispose()
        {
            // Detaching comes first, so answers still in flight for this test's windows are
            // dropped before the stores are cleared.
            DetachWindows();
            ClearSettings();
            Directory.Delete(root, true);
        }

        [Fact]
        public void NewProfileSavesTheActionsInTheirOrderWithTheirConfiguration()
        {
            // Dialogs is created before the form, so a message shown while the form opens is
            // already caught; the usings dispose the form first.
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                // This callback runs inside the Profile dialog's modal loop, which btnNew_Click
                // opens below; it must be registered before that click.
                dialogs.On<Profile>(profile =>
                {
                    Field<TextBox>(profile, "txtName").Text = "Two steps";
                    Field<TextBox>(profile, "txtDescription").Text = "Throttle, then run";
                    // Adding FWThrottle and then RunExternal gives the list [FWThrottle,
                    // RunExternal], with the last added one selected.
                    AddAction(profile, typeof(FWThrottle));
                    AddAction(profile, typeof(RunExternal));
                    // Registered before btnConfigure_Click, which opens ConfigurePlugin for the
                    // selected RunExternal.
                    dialogs.On<ConfigurePlugin>(configure =>
                    {
                        Setting(configure, "ProcessName").Text = "/bin/echo";
                        Setting(configure, "Arguments").Text = "done {0}";
                        Click(configure, "btnOK_Click");
                    });
                    Click(profile, "btnConfigure_Click");
                    // Moving RunExternal up gives [RunExternal, FWThrottle], the order the asserts
                    // below expect.
                    Click(profile, "btnUp_Click");
                    Click(profile, "btnOK_Click");
                });
                Click(form, "btnNew_Click");

                // The new profile is listed by the name typed into the Profile dialog.
                Assert.Equal(new[] { "Two steps" }, Items(Field<ListBox>(form, "lbProfiles")));
            }

            // Profiles are read back from their files, keyed by name.
            ActionCollection saved = (ActionCollection)lows.GetProfiles()["Two steps"];
            Assert.Equal("Throttle, then run", saved.Description);
            Assert.Equal(new[] { typeof(RunExternal), typeof(FWThrottle) }, saved.Cast<BaseAction>().Select(a => a.GetType()).ToArray());
            // Ordinals follow list position from 0, so the moved RunExternal becomes 0.
            Assert.Equal(new[] { 0, 1 }, saved.Cast<BaseAction>().Select(a => a.Ordinal).ToArray());
            // The configuration written in ConfigurePlugin survives the save.
            Assert.Equal("/bin/echo", ((RunExternal)saved[0]).ProcessName);
            Assert.Equal("done {0}", ((RunExternal)saved[0]).Arguments);
        }

        [Fact]
        public void EditProfileRemovesAnActionAndSavesUnderTheSameName()
        {
            // A profile with two actions in the order FWThrottle then the echo action.
            EngineTests.SaveProfile("Two steps", new FWThrottle(), Run("/bin/echo"));
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                // Edit works on the selected profile, so one must be selected first.
                Field<ListBox>(form, "lbProfiles").SelectedIndex = 0;
                dialogs.On<Profile>(profile =>
                {
                    Assert.Equal("Two steps", Field<TextBox>(profile, "txtName").Text);
                    // Index 0 is the FWThrottle action; removing it leaves only the echo action.
                    Field<ListBox>(profile, "lbActions").SelectedIndex = 0;
                    Click(profile, "btnRemove_Click");
                    Click(profile, "btnOK_Click");
                });
                Click(form, "btnEdit_Click");
            }

            ActionCollection saved = (ActionCollection)lows.GetProfiles()["Two steps"];
            // Single shows the removal was saved over the same profile, with no copy under a new
            // name.
            Assert.Single(saved);
            Assert.Equal("/bin/echo", ((RunExternal)saved[0]).ProcessName);
        }

        [Fact]
        public void NewProfileFromSavesACopyUnderTheNewName()
        {
            EngineTests.SaveProfile("Original", Run("/bin/echo"));
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                Field<ListBox>(form, "lbProfiles").SelectedIndex = 0;
                dialogs.On<Profile>(profile =>
                {
                    // New-from starts with an empty name even though a profile is selected.
                    Assert.Equal(string.Empty, Field<TextBox>(profile, "txtName").Text);
                    Field<TextBox>(profile, "txtName").Text = "Copy";
                    Click(profile, "btnOK_Click");
                });
                Click(form, "btnNewFrom_Click");

                // Both profiles are listed afterwards: the source is kept beside the copy.
                Assert.Equal(new[] { "Copy", "Original" }, Items(Field<ListBox>(form, "lbProfiles")));
            }

            // The copy carries the source's action settings.
            Assert.Equal("/bin/echo", ((RunExternal)((ActionCollection)lows.GetProfiles()["Copy"])[0]).ProcessName);
        }

        [Fact]
        public void DeleteProfileRemovesItsFile()
        {
            EngineTests.SaveProfile("Gone", Run("/bin/echo"));
            EngineTests.SaveProfile("Kept", Run("/bin/echo"));
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                // Index 0 is "Gone", as the remaining "Kept" below confirms.
                Field<ListBox>(form, "lbProfiles").SelectedIndex = 0;
                Click(form, "btnDelete_Click");

                Assert.Equal(new[] { "Kept" }, Items(Field<ListBox>(form, "lbProfiles")));
            }
            // Deleting removes the profile's file under the install folder's Profiles directory.
            Assert.False(File.Exists(Path.Combine(root, "Profiles", "Gone.profile")));
        }

        [Fact]
        public void SaveWritesEveryTabAndTheWindowShowsItAgain()
        {
            // With this as the only profile, cbProfile must show "Detect" when the window reopens.
            EngineTests.SaveProfile("Detect", Run("/bin/echo"));
            string temp = Directory.CreateDirectory(Path.Combine(root, "temp")).FullName;
            string resolution;
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                Field<TextBox>(form, "txtTempDir").Text = temp;
                Field<ComboBox>(form, "cbPriority").SelectedItem = "Idle";
                Field<TextBox>(form, "txtWorkers").Text = "3";
                Field<TextBox>(form, "txtWolMac").Lines = new[] { "00-11-22-33-44-55" };
                CheckedListBox wake = Field<CheckedListBox>(form, "clbWhenWol");
                // The entry is found by its text, so the check does not depend on the list's
                // order.
                wake.SetItemChecked(Items(wake).ToList().IndexOf("DVD"), true);
                Field<CheckBox>(form, "chkAutoSkip").Checked = false;
                Field<TextBox>(form, "txtMaxSkipMin").Text = "12";
                Field<ComboBox>(form, "cbForward").SelectedItem = "F12";
                Field<TextBox>(form, "txtMaxWait").Text = "20";
                Field<CheckBox>(form, "chkStoreXmlWithFiles").Checked = true;
                Field<TextBox>(form, "txtSageUsername").Text = "viewer";
                Field<TextBox>(form, "txtRWHost").Text = "127.0.0.1";
                Field<ComboBox>(form, "cbRWTimerMode").SelectedItem = "ProcessOpen";
                Field<CheckBox>(form, "chkChangeResolution").Checked = true;
                ComboBox res1080i30 = Field<ComboBox>(form, "cbRes1080i30");
                // Index 1 is chosen, and its text is captured, so the reopened window can be
                // compared without knowing the list's contents.
                res1080i30.SelectedIndex = 1;
                resolution = res1080i30.Text;
                // One save writes every tab's settings to their stores.
                Click(form, "btnSave_Click");

                // No message means every check on Save passed.
                Assert.Empty(dialogs.Messages);
            }

            // Fresh settings objects read the stored values, not the form's state.
            Assert.Equal(temp, new Settings().TempDirectory);
            Assert.Equal(3, new FWSettings().NumWorkers);
            Assert.Equal(Keys.F12, new CommercialSkipSettings().ForwardKey);
            Assert.Equal(ResetTimerMode.ProcessOpen, new RemoteSettings().Mode);
            Assert.True(new BaseSettings().StoreXmlWithFiles);
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                // A new window must show every value stored by the save above.
                Assert.Equal("Idle", Field<ComboBox>(form, "cbPriority").SelectedItem);
                Assert.Equal("3", Field<TextBox>(form, "txtWorkers").Text);
                Assert.Equal(new[] { "00-11-22-33-44-55" }, Field<TextBox>(form, "txtWolMac").Lines);
                Assert.Equal(new[] { "DVD" }, Field<CheckedListBox>(form, "clbWhenWol").CheckedItems.Cast<object>().Select(i => i.ToString()).ToArray());
                Assert.False(Field<CheckBox>(form, "chkAutoSkip").Checked);
                Assert.Equal("12", Field<TextBox>(form, "txtMaxSkipMin").Text);
                Assert.Equal("F12", Field<ComboBox>(form, "cbForward").SelectedItem);
                Assert.Equal("20", Field<TextBox>(form, "txtMaxWait").Text);
                Assert.Equal("Detect", Field<ComboBox>(form, "cbProfile").Text);
                Assert.True(Field<CheckBox>(form, "chkStoreXmlWithFiles").Checked);
                Assert.Equal("viewer", Field<TextBox>(form, "txtSageUsername").Text);
                Assert.Equal("127.0.0.1", Field<TextBox>(form, "txtRWHost").Text);
                Assert.Equal("ProcessOpen", Field<ComboBox>(form, "cbRWTimerMode").SelectedItem);
                Assert.True(Field<CheckBox>(form, "chkChangeResolution").Checked);
                Assert.Equal(resolution, Field<ComboBox>(form, "cbRes1080i30").Text);
                // The reopened list selects a Resolution object, not just matching text.
                Assert.IsType<Resolution>(Field<ComboBox>(form, "cbRes1080i30").SelectedItem);
            }
        }

        [Fact]
        public void WindowOpensWithTheMessageWhenStoredSettingsCannotBeRead()
        {
            EngineTests.SaveProfile("Detect", Run("/bin/echo"));
            // The same bad value goes under both the native and the Wow6432Node (32-bit view)
            // path, so whichever view the settings read holds it.
            foreach (string key in new[] { @"SOFTWARE\DvrmsToolbox\DVRMStoMPEG", @"SOFTWARE\Wow6432Node\DvrmsToolbox\DVRMStoMPEG" })
            {
                using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(key))
                {
                    // A value the stored settings cannot read.
                    rk.SetValue("CommercialAnalyzer", "Nobody");
                }
            }
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                // Opening reports the problem in exactly one message and still fills the profile
                // list.
                Assert.Single(dialogs.Messages);
                Assert.Equal(new[] { "Detect" }, Items(Field<ListBox>(form, "lbProfiles")));
            }
        }

        [Fact]
        public void SaveStopsBeforeWritingAnythingWhenTheOutputFolderIsMissing()
        {
            EngineTests.SaveProfile("Detect", Run("/bin/echo"));
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                // Typed but never stored: Save stops first, so MaxWait stays 10 below.
                Field<TextBox>(form, "txtMaxWait").Text = "20";
                // A folder that does not exist under the root.
                Field<TextBox>(form, "txtOutputDir").Text = Path.Combine(root, "missing");
                Click(form, "btnSave_Click");

                // The only message is the output-folder check.
                Assert.Equal(new[] { "Output Directory is required" }, dialogs.Messages);
            }
            Assert.Equal(10, new Settings().MaxWait);
            // The watcher's output folder still holds the value the constructor saved.
            Assert.Equal(output, new FWSettings().OutputDir);
        }

        [Fact]
        public void WakeOnLanTestSendsAMagicPacketToTheSetAddress()
        {
            BaseSettings wol = new BaseSettings();
            // The request goes to loopback, where the listener below waits.
            wol.WolAddress = "127.0.0.1";
            wol.Save();
            // The listener is bound before the click, so the packet cannot arrive before anyone is
            // listening.
            using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 40000)))
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                // Ten seconds, so Receive throws instead of hanging if no packet comes.
                listener.Client.ReceiveTimeout = 10000;
                Field<TextBox>(form, "txtWolMac").Lines = new[] { "00-11-22-33-44-55" };
                Click(form, "btnTestWol_Click");

                Assert.Equal(new[] { "WOL Requests sent" }, dialogs.Messages);
                IPEndPoint from = null;
                byte[] packet = listener.Receive(ref from);
                byte[] mac = { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55 };
                // A Wake-on-LAN magic packet: six 0xFF bytes, then the MAC repeated sixteen times,
                // 102 bytes in all.
                Assert.Equal(Enumerable.Repeat((byte)0xff, 6).Concat(Enumerable.Repeat(mac, 16).SelectMany(b => b)).ToArray(), packet);
            }
        }

        [Fact]
        public void SageTestConfigReachesTheServerAndReportsWhenItIsGone()
        {
            string catalogue = Path.Combine(root, "catalogue.xml");
            // The user and password in the catalogue are the ones typed into the form below.
            File.WriteAllText(catalogue, "<Catalogue user='viewer' password='frey'><Recording path='/tv/show.ts'><MediaFile/></Recording></Catalogue>");
            int port = FreePort();
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = new Form1())
            {
                // The server lives only inside this block, so the first test click reaches it and
                // the second finds it gone.
                using (SageTV.SageWebServer server = new SageTV.SageWebServer(catalogue, port))
                {
                    server.Start();
                    Field<TextBox>(form, "txtSageServer").Text = server.Address;
                    Field<TextBox>(form, "txtSageUsername").Text = "viewer";
                    Field<TextBox>(form, "txtSagePassword").Text = "frey";
                    Click(form, "btnTestSageWebserver_Click");
                }
                // After the server is disposed, the same test gives the error message.
                Click(form, "btnTestSageWebserver_Click");

                Assert.Equal("Success", dialogs.Messages[0]);
                Assert.StartsWith("Error retrieving xml from webserver", dialogs.Messages[1]);
            }
        }

        [Fact]
        public void ConfigurePluginShowsEachSettingAsItsAttributeSaysAndWritesThemBack()
        {
            ConfigureTestAction action = new ConfigureTestAction();
            using (ConfigurePlugin configure = new ConfigurePlugin(action))
            {
                // The settings controls are read only after Show, which raises Load.
                configure.Show();

                ComboBox mode = (ComboBox)Setting(configure, "Mode");
                // The enum's names in declaration order.
                Assert.Equal(new[] { "Off", "Low", "High" }, Items(mode));
                CheckBox limit = (CheckBox)Setting(configure, "Limit");
                // LimitValue depends on Limit being true, and Limit starts false.
                Assert.False(Setting(configure, "LimitValue").Enabled);
                ComboBox context = (ComboBox)Setting(configure, "ContextFile");
                // A context-file setting lists ContextValue's names in alphabetical order and
                // selects the property's current value.
                Assert.Equal(Enum.GetNames(typeof(ContextValue)).OrderBy(n => n).ToArray(), Items(context));
                Assert.Equal("InputFile", context.SelectedItem);
                // A file setting keeps its dialog filter in the control's Tag.
                Assert.Equal("Programs|*.exe", Setting(configure, "Program").Tag);
                Assert.IsType<TextBox>(Setting(configure, "Folder"));
                // The list entries come from calling GetLanguages; Unlisted names NoSuchMethod, so
                // its list stays empty.
                Assert.Equal(new[] { "eng", "fra" }, Items((ComboBox)Setting(configure, "Language")));
                Assert.Empty(Items((ComboBox)Setting(configure, "Unlisted")));
                // A hidden setting gets no control.
                Assert.Null(Setting(configure, "Secret"));

                // Checking Limit enables LimitValue at once.
                limit.Checked = true;
                Assert.True(Setting(configure, "LimitValue").Enabled);
                mode.SelectedItem = "Low";
                // Level depends on Mode being High, so Low disables it and High enables it.
                Assert.False(Setting(configure, "Level").Enabled);
                mode.SelectedItem = "High";
                Assert.True(Setting(configure, "Level").Enabled);
                Setting(configure, "LimitValue").Text = "90";
                context.SelectedItem = "OutputFile";
                ((ComboBox)Setting(configure, "Language")).SelectedItem = "fra";
                Setting(configure, "Program").Text = "/bin/true";
                // The Reset button's handler is called with the button as sender, so
                // ConfigureTestAction.Reset runs once.
                Click((Button)Setting(configure, "Reset"), configure, "b_Click");
                Click(configure, "btnOK_Click");

                // btnOK_Click sets DialogResult to OK.
                Assert.Equal(DialogResult.OK, configure.DialogResult);
            }
            // The values are written back to the action only through OK; Resets at 1 shows the
            // button ran its method once.
            Assert.Equal(TestMode.High, action.Mode);
            Assert.True(action.Limit);
            Assert.Equal("90", action.LimitValue);
            Assert.Equal("OutputFile", action.ContextFile);
            Assert.Equal("fra", action.Language);
            Assert.Equal("/bin/true", action.Program);
            Assert.Equal(1, action.Resets);
        }

        [Fact]
        public void MeritSaveChangesTheFilterMeritsAndTheWindowShowsThemAgain()
        {
            // Every one of these four boxes edits one filter's merit.
            string[] boxes = new string[] { "mcbMpcVideo", "meritComboBox5", "meritComboBox4", "meritComboBox3" };
            List<string> clsids = new List<string>();
            EngineTests.SaveProfile("Detect", Run("/bin/echo"));
            using (Dialogs dialogs = new Dialogs())
            {
                using (Form1 form = new Form1())
                {
                    foreach (string box in boxes)
                    {
                        MeritComboBox merit = Field<MeritComboBox>(form, box);
                        clsids.Add(merit.FilterClsid);
                        // With the filter's key under FILTERS deleted, Load shows SWCompressor, as
                        // the next assert expects.
                        Registry.ClassesRoot.DeleteSubKeyTree(FILTERS + merit.FilterClsid, false);
                        Click(merit, "MeritComboBox_Load");
                        Assert.Equal("SWCompressor", Field<ComboBox>(merit, "cbMerit").Text);
                        Field<ComboBox>(merit, "cbMerit").SelectedItem = "Preferred";
                    }
                    // One Save writes Preferred for all four filters.
                    Click(form, "btnSave_Click");
                }
                Assert.All(clsids, clsid => Assert.Equal(Merit.Preferred, FilterManager.GetMerit(clsid)));
                using (Form1 form = new Form1())
                {
                    foreach (string box in boxes)
                    {
                        MeritComboBox merit = Field<MeritComboBox>(form, box);
                        // The merit box reads its value only in its Load handler, so it is called
                        // directly.
                        Click(merit, "MeritComboBox_Load");
                        Assert.Equal("Preferred", Field<ComboBox>(merit, "cbMerit").Text);
                    }
                }

                // A merit that is none of the named ones shows no entry and an untouched Save keeps it.
                FilterManager.ChangeMerit(clsids[0], (Merit)0);
                using (Form1 form = new Form1())
                {
                    Click(Field<MeritComboBox>(form, boxes[0]), "MeritComboBox_Load");
                    // No named entry matches, so the box shows empty text.
                    Assert.Equal(string.Empty, Field<ComboBox>(Field<MeritComboBox>(form, boxes[0]), "cbMerit").Text);
                    Click(form, "btnSave_Click");
                }
                // The untouched Save leaves the value at 0 rather than writing one of the named
                // merits.
                Assert.Equal((Merit)0, FilterManager.GetMerit(clsids[0]));
                Assert.Empty(dialogs.Messages);
            }
            foreach (string clsid in clsids)
            {
                // Removes the filter keys the saves created.
                Registry.ClassesRoot.DeleteSubKeyTree(FILTERS + clsid, false);
            }
        }

        /// <summary>
        /// With the decoder's stand-in registered, the codecs reach it on Save and come back on
        /// opening; both jobs then end at the settings window's Marshal.ReleaseComObject, which Mono
        /// refuses for an object that is no COM object (the window closes on opening).
        /// </summary>
        [Fact]
        public void MpcVideoDecoderCodecsReachTheDecoderUntilTheRelease()
        {
            EngineTests.SaveProfile("Detect", Run("/bin/echo"));
            // The class is registered for the length of the test, and finally removes it.
            RegisterDecoder(typeof(MPCDecoders.MPCVideoDecoder), true);
            try
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    using (Form1 form = new Form1())
                    {
                        foreach (CheckBox codec in Field<TabPage>(form, "tpMPCVideo").Controls.OfType<CheckBox>())
                        {
                            // Only the H264 and WMV boxes are checked, found by their Tag.
                            codec.Checked = (string)codec.Tag == "H264" || (string)codec.Tag == "WMV";
                        }
                        Click(form, "btnSave_Click");
                    }
                    Assert.StartsWith("Value must be a Com object", Assert.Single(dialogs.Messages));
                    // A fresh decoder reads back exactly the two chosen codec flags, combined.
                    Assert.Equal(MPCVideoFormats.H264 | MPCVideoFormats.WMV, new MPCDecoders.MPCVideoDecoder().GetActiveCodecs());

                    using (Form1 form = new Form1())
                    {
                        // Load is called through reflection, so its ArgumentException comes
                        // wrapped in TargetInvocationException.
                        Exception end = Assert.Throws<TargetInvocationException>(() => Click(form, "Form1_Load"));
                        Assert.IsType<ArgumentException>(end.InnerException);
                        // The codec boxes were already set before Load stopped.
                        Assert.Equal(new[] { "H264", "WMV" }, Field<TabPage>(form, "tpMPCVideo").Controls.OfType<CheckBox>().Where(c => c.Checked).Select(c => (string)c.Tag).OrderBy(t => t).ToArray());
                        Assert.Equal("Video Card: DirectShow stand-in (no video card)", Field<Label>(form, "lblMPCVideoFormats").Text);
                    }
                }
            }
            finally
            {
                RegisterDecoder(typeof(MPCDecoders.MPCVideoDecoder), false);
            }
        }

        /// <summary>
        /// As the video decoder's test; the audio decoder is registered alone, so the video
        /// decoder is missing and skipped.
        /// </summary>
        [Fact]
        public void MpcAudioDecoderSettingsReachTheDecoderUntilTheRelease()
        {
            EngineTests.SaveProfile("Detect", Run("/bin/echo"));
            RegisterDecoder(typeof(MPCDecoders.MPCAudioDecoder), true);
            try
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    using (Form1 form = new Form1())
                    {
                        // Opening fills the lists, reads the decoder and ends at the release.
                        Assert.Throws<TargetInvocationException>(() => Click(form, "Form1_Load"));
                        // Entries are chosen by their shown text.
                        Select(Field<ComboBox>(form, "cbOutputSampleFormat"), "PCM 24 Bit");
                        Select(Field<ComboBox>(form, "cbAc3Speakers"), "3 Front + 2 Rear");
                        Field<CheckBox>(form, "chkAc3LFE").Checked = true;
                        Field<RadioButton>(form, "rbAc3Spdif").Checked = true;
                        Select(Field<ComboBox>(form, "cbDtsSpeakers"), "2 Front + 1 Rear");
                        Field<CheckBox>(form, "chkAacStereo").Checked = true;
                        Field<CheckBox>(form, "chkAllTypes").Checked = true;
                        Click(form, "btnSave_Click");
                    }
                    Assert.StartsWith("Value must be a Com object", Assert.Single(dialogs.Messages));
                    MPCDecoders.MPCAudioDecoder decoder = new MPCDecoders.MPCAudioDecoder();
                    Assert.Equal(MPCSampleFormat.SampleFormat_24bit, decoder.GetSampleFormat());
                    // With S/PDIF chosen, the test expects the AC3 value to be the negation of the
                    // 3 Front + 2 Rear mode combined with the LFE flag.
                    Assert.Equal(-(int)(MPCAudioDecoderAC3Mode.AC3_Speaker_3Front_2Rear | MPCAudioDecoderAC3Mode.MPCAD_AC3LFE), decoder.GetSpeakerConfig(MPCAudioDecoderEnctype.MPDE_ET_AC3));
                    // The DTS and AAC values are the plain modes.
                    Assert.Equal((int)MPCAudioDecoderDTSMode.DTS_Speaker_2Front_1Rear, decoder.GetSpeakerConfig(MPCAudioDecoderEnctype.MPDE_ET_DTS));
                    Assert.Equal((int)MPCAudioDecoderAACMode.MPDEAAC_Stereo, decoder.GetSpeakerConfig(MPCAudioDecoderEnctype.MPDE_ET_AAC));
                    Assert.True(decoder.GetAllowAlltypes());

                    using (Form1 form = new Form1())
                    {
                        Assert.Throws<TargetInvocationException>(() => Click(form, "Form1_Load"));
                        Assert.Equal("PCM 24 Bit", Field<ComboBox>(form, "cbOutputSampleFormat").Text);
                        Assert.Equal("3 Front + 2 Rear", Field<ComboBox>(form, "cbAc3Speakers").Text);
                        Assert.True(Field<CheckBox>(form, "chkAc3LFE").Checked);
                        Assert.True(Field<RadioButton>(form, "rbAc3Spdif").Checked);
                        Assert.Equal("2 Front + 1 Rear", Field<ComboBox>(form, "cbDtsSpeakers").Text);
                        // The DTS speaker option is selected again on opening, though the test
                        // only chose from its list.
                        Assert.True(Field<RadioButton>(form, "rbDtsSpeakers").Checked);
                        Assert.True(Field<CheckBox>(form, "chkAacStereo").Checked);
                        Assert.True(Field<CheckBox>(form, "chkAllTypes").Checked);
                    }
                }
            }
            finally
            {
                RegisterDecoder(typeof(MPCDecoders.MPCAudioDecoder), false);
            }
        }

        [Fact]
        public void FindListsTheVeraUnitsAndChoosingOneListsItsUsersAndScenes()
        {
            // The server starts first, so its settings are stored before the window reads them.
            using (Vera.VeraServer vera = StartVera())
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = OpenedForm())
            {
                // A mapping added before any scene is listed has none.
                Field<ComboBox>(form, "cbHAExperience").SelectedItem = "DVD";
                // Adds a mapping before Find has listed any scene.
                Click(form, "btnAddNew_Click");
                Click(form, "btnFind_Click");

                // Find's answers arrive on other threads, so the loop is pumped until scenes are
                // listed.
                Assert.True(PumpUntil(() => Field<ComboBox>(form, "cbHAScenes").Items.Count > 0));
                // A unit is shown as "serial (IP address)".
                Assert.Equal(new[] { "35012345 (127.0.0.1)" }, Items(Field<ComboBox>(form, "cbHAUnits")));
                Assert.Equal(new[] { "alice", "bob" }, Items(Field<ComboBox>(form, "cbHAUsers")));
                // Scenes are listed in name order, not in the JSON's order.
                Assert.Equal(new[] { "Dim", "Lights off", "Movie" }, Items(Field<ComboBox>(form, "cbHAScenes")));
                Field<ListBox>(form, "lbHAEvents").SelectedIndex = 0;
                // Selecting the early mapping shows its experience again.
                Assert.Equal("DVD", Field<ComboBox>(form, "cbHAExperience").Text);
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void MappingsAreAddedAndRemovedAndSaveKeepsTheUnitAndThem()
        {
            EngineTests.SaveProfile("Detect", Run("/bin/echo"));
            using (Vera.VeraServer vera = StartVera())
            using (Dialogs dialogs = new Dialogs())
            {
                using (Form1 form = OpenedForm())
                {
                    Click(form, "btnFind_Click");
                    Assert.True(PumpUntil(() => Field<ComboBox>(form, "cbHAScenes").Items.Count > 0));
                    Field<ComboBox>(form, "cbHAUsers").SelectedItem = "bob";
                    Field<TextBox>(form, "txtHAPassword").Text = "secret";
                    // Adds two mappings, one for DVD and one for Music.
                    Map(form, "DVD", "Play", "Movie");
                    Map(form, "Music", "Pause", "Lights off");
                    Field<ListBox>(form, "lbHAEvents").SelectedIndex = 0;
                    // Index 0 is the DVD mapping; removing it leaves the Music one.
                    Click(form, "btnHAExperienceRemove_Click");
                    // Each entry starts with the PC user that OpenedForm set.
                    Assert.Equal(new[] { "root: Music Pause -> Lights off" }, Items(Field<ListBox>(form, "lbHAEvents")));
                    Click(form, "btnSave_Click");
                }
                // The closed window must stop receiving the controller's answers before the next
                // window opens.
                DetachWindows();

                zaltaNia.DvrmsToolbox.HomeAutomationSettings saved = new zaltaNia.DvrmsToolbox.HomeAutomationSettings();
                // The unit, the user and the password are all stored.
                Assert.Equal(new[] { "35012345", "127.0.0.1", "bob", "secret" }, new[] { saved.SerialNumber, saved.IpAddress, saved.UserName, saved.Password });
                zaltaNia.DvrmsToolbox.HAExperienceEvent mapping = Assert.Single(saved.GetEvents());
                Assert.Equal(WolExperience.Music, mapping.Experience);
                Assert.Equal(ExperienceEvent.Pause, mapping.Event);
                // Scene id 1 is "Lights off" in the JSON.
                Assert.Equal(1, mapping.Scene.Id);
                using (Form1 form = new Form1())
                {
                    Assert.Equal(new[] { "35012345 (127.0.0.1)" }, Items(Field<ComboBox>(form, "cbHAUnits")));
                    Assert.Equal("bob", Field<ComboBox>(form, "cbHAUsers").Text);
                    Assert.Equal("secret", Field<TextBox>(form, "txtHAPassword").Text);
                    Assert.Equal(new[] { "root: Music Pause -> Lights off" }, Items(Field<ListBox>(form, "lbHAEvents")));
                    // Choosing the saved unit reads its scenes; let that answer arrive here.
                    Assert.True(PumpUntil(() => HomeAutomation().CurrrentUnit.Device != null));
                }
                // No message appeared across the save and the reopen.
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void FindWithTheControllerStoppedReportsTheError()
        {
            // Started and at once disposed, so the stored settings point at a port where nothing
            // answers.
            Vera.VeraServer vera = StartVera();
            vera.Dispose();
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = OpenedForm())
            {
                Click(form, "btnFind_Click");

                // The error comes back on another thread, so the loop is pumped until a message
                // appears.
                Assert.True(PumpUntil(() => dialogs.Messages.Count > 0));
                Assert.StartsWith("HA Error: ", dialogs.Messages[0]);
                // No unit is listed after the failure.
                Assert.Empty(Field<ComboBox>(form, "cbHAUnits").Items);
            }
        }

        [Fact]
        public void ExperienceLimitsTheEventsThatCanBeMapped()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Form1 form = OpenedForm())
            {
                ComboBox experience = Field<ComboBox>(form, "cbHAExperience");
                ComboBox experienceEvent = Field<ComboBox>(form, "cbHAExperienceEvent");
                experience.SelectedItem = "DVD";
                experienceEvent.SelectedItem = "Play";

                // Choosing an application experience resets a playback event without a word.
                experience.SelectedItem = "JRiverMediaCenter";
                Assert.Equal("AppLaunch", experienceEvent.Text);
                Assert.Empty(dialogs.Messages);
                experienceEvent.SelectedItem = "AppExit";
                Assert.Equal("AppExit", experienceEvent.Text);
                // Choosing a playback event for it is refused with a message.
                experienceEvent.SelectedItem = "Pause";
                Assert.Equal("AppLaunch", experienceEvent.Text);
                Assert.StartsWith("Playback events for JRiverMediaCenter", Assert.Single(dialogs.Messages));

                // RecordedTVHD takes NavigateTo only.
                experience.SelectedItem = "RecordedTVHD";
                Assert.Equal("NavigateTo", experienceEvent.Text);
                experienceEvent.SelectedItem = "Play";
                Assert.Equal("NavigateTo", experienceEvent.Text);
                // The refused Play added the second message.
                Assert.Equal(2, dialogs.Messages.Count);

                experience.SelectedItem = "LiveTV";
                experienceEvent.SelectedItem = "Pause";
                Assert.Equal("Pause", experienceEvent.Text);
                // LiveTV accepts a playback event with no new message.
                Assert.Equal(2, dialogs.Messages.Count);
            }
        }

        private static void AddAction(Profile profile, Type type)
        {
            ComboBox types = Field<ComboBox>(profile, "cbActionTypes");
            // The entry is found by its text, which is the type's full name.
            types.SelectedItem = types.Items.Cast<object>().First(i => i.ToString() == type.FullName);
            Click(profile, "btnAdd_Click");
        }

        /// <summary>
        /// The registry path prefix under which each filter's CLSID key sits.
        /// </summary>
        private const string FILTERS = @"CLSID\{083863F1-70DE-11D0-BD40-00A0C911CE86}\Instance\";

        /// <summary>
        /// What regsvr32 leaves for a filter: the COM server file of its class.
        /// </summary>
        private static void RegisterDecoder(Type decoder, bool register)
        {
            // The class key uses the GUID in braces ("B" format).
            string key = @"CLSID\" + decoder.GUID.ToString("B");
            if (register)
            {
                using (RegistryKey server = Registry.ClassesRoot.CreateSubKey(key + @"\InprocServer32"))
                {
                    // The key's default value is the assembly's path.
                    server.SetValue(string.Empty, decoder.Assembly.Location);
                }
                // Clears this per-user key on registering, so decoder values from an earlier test
                // do not carry over.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\DirectShow stand-in", false);
            }
            else
            {
                // With false, a missing key raises no exception.
                Registry.ClassesRoot.DeleteSubKeyTree(key, false);
            }
        }

        /// <summary>
        /// The Vera stand-in with one unit (two users, three scenes), where the settings point.
        /// </summary>
        private Vera.VeraServer StartVera()
        {
            string file = Path.Combine(root, "vera.json");
            // One unit with two users and scenes with ids 1, 2 and 5.
            File.WriteAllText(file, "{\"units\":[{\"serialNumber\":\"35012345\",\"ipAddress\":\"127.0.0.1\",\"users\":[\"alice\",\"bob\"],"
                + "\"scenes\":[{\"name\":\"Lights off\",\"id\":1},{\"name\":\"Movie\",\"id\":2},{\"name\":\"Dim\",\"id\":5}]}]}");
            int port = FreePort();
            zaltaNia.DvrmsToolbox.HomeAutomationSettings settings = new zaltaNia.DvrmsToolbox.HomeAutomationSettings();
            // The locator and the unit both use this one port, so one server answers both.
            settings.LocatorUrl = string.Format("http://127.0.0.1:{0}/locator_json.php", port);
            settings.UnitPort = port;
            settings.Save();
            Vera.VeraServer vera = new Vera.VeraServer(file, port);
            vera.Start();
            return vera;
        }

        /// <summary>
        /// A settings window that has run its Load handler (as showing it does) and has a handle,
        /// so that the controller's answers, which come from other threads, are invoked on this one.
        /// </summary>
        private static Form1 OpenedForm()
        {
            Form1 form = new Form1();
            Assert.NotEqual(IntPtr.Zero, form.Handle);
            // The form is never shown, so Load is called directly.
            Click(form, "Form1_Load");
            // This PC user becomes the "root: " prefix of each mapping's text.
            Field<ComboBox>(form, "cbHAPCUsers").Text = "root";
            return form;
        }

        private static void Map(Form1 form, string experience, string experienceEvent, string scene)
        {
            Field<ComboBox>(form, "cbHAExperience").SelectedItem = experience;
            Field<ComboBox>(form, "cbHAExperienceEvent").SelectedItem = experienceEvent;
            Select(Field<ComboBox>(form, "cbHAScenes"), scene);
            Click(form, "btnAddNew_Click");
        }

        /// <summary>
        /// The window subscribes to the process-wide controller and never lets go; a disposed
        /// window must not get the answers of what comes after it.
        /// </summary>
        private static void DetachWindows()
        {
            foreach (string handlers in new[] { "HADataChanged", "HAResponseError" })
            {
                // Each field-like event keeps its delegate in a private field of the same name;
                // setting it to null drops every subscriber at once.
                typeof(zaltaNia.DvrmsToolbox.HomeAutomation).GetField(handlers, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(HomeAutomation(), null);
            }
        }

        private static zaltaNia.DvrmsToolbox.HomeAutomation HomeAutomation()
        {
            return zaltaNia.DvrmsToolbox.HomeAutomation.Instance;
        }

        private static void Select(ComboBox list, string text)
        {
            // First throws if no entry has that text.
            list.SelectedItem = list.Items.Cast<object>().First(i => i.ToString() == text);
        }

        private static RunExternal Run(string program)
        {
            RunExternal action = new RunExternal();
            action.ProcessName = program;
            return action;
        }

        private static string[] Items(ListControl list)
        {
            // Serves ComboBox and ListBox, including CheckedListBox, which derives from ListBox.
            IEnumerable<object> items = list is ComboBox ? ((ComboBox)list).Items.Cast<object>() : ((ListBox)list).Items.Cast<object>();
            return items.Select(i => i.ToString()).ToArray();
        }

        /// <summary>
        /// A ConfigurePlugin field or button, found by its property's or method's name.
        /// </summary>
        private static Control Setting(ConfigurePlugin configure, string name)
        {
            // Controls are named after their property or method; FirstOrDefault gives null for a
            // setting that has no control.
            return Field<Panel>(configure, "plContainer").Controls.Cast<Control>().FirstOrDefault(c => c.Name == name);
        }
    }

    public enum TestMode
    {
        /// <summary>
        /// The Mode dropdown lists these names in this order.
        /// </summary>
        Off = 0,
        Low = 1,
        High = 2
    }

    /// <summary>
    /// An action with one setting of each kind ConfigurePlugin shows.
    /// </summary>
    [Serializable]
    public class ConfigureTestAction : BaseAction
    {
        [PluginConfigure("Mode", ConfigType.Dropdown)]
        public TestMode Mode { get; set; }

        [PluginConfigure("Limit", ConfigType.CheckBox)]
        public bool Limit { get; set; }

        /// <summary>
        /// Enabled only while Limit is true.
        /// </summary>
        [PluginConfigure("Limit Value", ConfigType.TextBox, "Limit", true)]
        public string LimitValue { get; set; } = string.Empty;

        /// <summary>
        /// Enabled only while Mode is High.
        /// </summary>
        [PluginConfigure("Level", ConfigType.TextBox, "Mode", TestMode.High)]
        public string Level { get; set; } = string.Empty;

        /// <summary>
        /// The default is the entry the dropdown selects on opening.
        /// </summary>
        [PluginConfigure(ConfigType.ChooseContextFile)]
        public string ContextFile { get; set; } = "InputFile";

        /// <summary>
        /// The dialog filter, kept in the control's Tag.
        /// </summary>
        [PluginConfigure("Program", ConfigType.File, "Programs|*.exe")]
        public string Program { get; set; } = string.Empty;

        [PluginConfigure("Folder", ConfigType.Folder)]
        public string Folder { get; set; } = string.Empty;

        /// <summary>
        /// The entries come from calling GetLanguages by name.
        /// </summary>
        [PluginConfigure("Language", "GetLanguages", ConfigType.List)]
        public string Language { get; set; } = "eng";

        /// <summary>
        /// The named method does not exist, so the list stays empty.
        /// </summary>
        [PluginConfigure("Unlisted", "NoSuchMethod", ConfigType.List)]
        public string Unlisted { get; set; } = string.Empty;

        /// <summary>
        /// Gets no control in ConfigurePlugin.
        /// </summary>
        [PluginConfigure(ConfigType.Hidden)]
        public string Secret { get; set; } = string.Empty;

        /// <summary>
        /// Shown as a button that calls this method.
        /// </summary>
        [PluginConfigure("Reset", ConfigType.Button)]
        public void Reset()
        {
            Resets++;
        }

        /// <summary>
        /// Hidden, so only the Reset button changes it.
        /// </summary>
        [PluginConfigure(ConfigType.Hidden)]
        public int Resets { get; set; }

        public StringCollection GetLanguages()
        {
            return new StringCollection { "eng", "fra" };
        }

        protected override string GetDescription()
        {
            return "Configure test";
        }

        public override void Process()
        {
            // Process only marks the action successful.
            Success = true;
        }
    }
}
