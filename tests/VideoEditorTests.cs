/*
 * Drives the DTBVideoEditor's Form1 by calling its private event handlers through reflection, then
 * checks playback position, span rules, the saved commercials files, output format choices, media
 * info, conversion and profile creation. The constructor snapshots the machine settings key and
 * points InstallDir at a fresh temp folder holding a zero-filled recording. Each form made by Open
 * is recorded in forms, so that Dispose can reset its preferences and dispose it before it
 * restores the key and deletes the folder. Tests run inside a Dialogs scope: they read shown
 * messages from Messages, and set FileName or OnDialog before any step that opens a picker or a
 * modal dialog. Call pumps the message loop after each handler so that UI updates land before the
 * asserts.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Wellenor.Common;
using zaltania.AdvancedActions;
using zaltaNia.DvrmsToolbox.DTBVideoEditor;
using zaltaNia.DvrmsToolbox.Shared;
using Xunit;
using static DVRMSToolbox.Tests.CommonTests;

namespace DVRMSToolbox.Tests
{
    /// <summary>
    /// DTBVideoEditor's jobs through Form1's own handlers, on a recording of the test's own (90 s
    /// on the DirectShow stand-in, which counts one second per 64 KiB). The install folder (and
    /// so the profile folder) points at the test's folder and the commercials files are kept
    /// beside the recording; the settings root key is put back when the test ends.
    /// </summary>
    public class VideoEditorTests : IDisposable
    {
        /// <summary>
        /// The machine settings key whose values the constructor snapshots and Dispose writes back.
        /// </summary>
        private const string SettingsKey = @"SOFTWARE\DvrmsToolbox";

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own folder; the "N" GUID
        /// format gives 32 hex digits with no dashes.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dtb-editor-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string recording;
        /// <summary>
        /// Stays empty when the key does not exist yet, and Dispose then leaves the key present but
        /// with no values.
        /// </summary>
        private readonly Dictionary<string, object> savedValues = new Dictionary<string, object>();
        private readonly List<Form> forms = new List<Form>();

        public VideoEditorTests()
        {
            // OpenSubKey returns null for a missing key, so the conditional below falls back to an
            // empty list of names.
            using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(SettingsKey))
            {
                foreach (string value in rk == null ? new string[0] : rk.GetValueNames())
                {
                    savedValues[value] = rk.GetValue(value);
                }
            }

            // Saving comes after the snapshot, so savedValues holds the values from before the
            // test.
            BaseSettings settings = new BaseSettings();
            settings.InstallDir = root;
            settings.StoreXmlWithFiles = true;
            settings.Save();

            recording = Path.Combine(root, "show.dvr-ms");
            // 90 × 65,536 = 5,898,240 zero bytes; the duration the tests assert comes from the
            // size alone.
            File.WriteAllBytes(recording, new byte[90 * 64 * 1024]);
        }

        public void Dispose()
        {
            // Each form's vSett is reached through the form itself, so the reset has to happen
            // before the form is disposed.
            foreach (Form form in forms)
            {
                // The editor's preferences (saved by Convert) go back to their defaults.
                Field<ApplicationSettingsBase>(form, "vSett").Reset();
                form.Dispose();
            }
            // CreateSubKey opens or creates the key; every current value is deleted first, so
            // values the test added do not outlive it.
            using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(SettingsKey))
            {
                foreach (string value in rk.GetValueNames())
                {
                    rk.DeleteValue(value);
                }
                foreach (KeyValuePair<string, object> value in savedValues)
                {
                    rk.SetValue(value.Key, value.Value);
                }
            }
            // DVRMStoMPEGConsole's Main, invoked by the profile test, may set ExitCode, and the
            // setting would otherwise carry over to the test host's own exit code.
            Environment.ExitCode = 0;
            // The recursive delete also removes the .edl and .xml files, the converted outputs and
            // the Profiles folder.
            Directory.Delete(root, true);
        }

        [Fact]
        public void OpenedFromTheCommandLineItPlaysPausesAndSeeks()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Form1 form = Open(recording);
                // The label shows position and duration in seconds, both to three decimals.
                Assert.Equal("0.000 / 90.000", Field<Label>(form, "lblDuration").Text);

                Click(form, "btnPlay_Click");
                // Playback moves the position in the background, so the test waits for it to pass
                // 0.2 s instead of reading it at once.
                Assert.True(PumpUntil(() => Position(form) > 0.2));
                Click(form, "btnPause_Click");
                double paused = Position(form);
                // Sleeping without pumping still lets a running clock advance, so an unchanged
                // position shows the pause really stopped it.
                Thread.Sleep(300);
                Assert.Equal(paused, Position(form));

                Click(form, "btnPlus30_Click");
                // The last argument compares to three decimal places.
                Assert.Equal(paused + 30, Position(form), 3);
                Click(form, "btnBack60_Click");
                // From about 30.2 s, stepping back 60 would go below zero, so the position stops
                // at the start.
                Assert.Equal(0, Position(form));

                PictureBox bar = Field<PictureBox>(form, "pictBoxVideo");
                Call(form, "pictBoxVideo_MouseClick", bar, new MouseEventArgs(MouseButtons.Left, 1, bar.Width / 2, 5, 0));
                // The click's x maps to 90 / Width × x seconds; with a width of 401 the integer x
                // is 200 and the position is 44.888, so the expected value repeats the same
                // integer halving.
                Assert.Equal(90.0 / bar.Width * (bar.Width / 2), Position(form), 3);

                // Played to its end, the file is rewound for the next Play.
                Click(form, "btnPlus60_Click");
                // From the middle of the file, +60 goes past the 90-second end, so Play starts at
                // the end.
                Click(form, "btnPlay_Click");
                Assert.True(PumpUntil(() => Position(form) == 0));
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void SavedEditsAreWrittenAndReadBackWhenTheFileIsOpenedByTheButton()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Form1 form = Open(recording);
                // Trace: rewind to 0, step to 10 and mark the start, step to 20 and mark the end,
                // add [10, 20]; step to 50 and mark the start, then GotoEnd marks the end at 90
                // for the second add.
                Click(form, "btnBack60_Click");
                Click(form, "btnPlus10_Click");
                Click(form, "btnSetStart_Click");
                Click(form, "btnPlus10_Click");
                Click(form, "btnSetEnd_Click");
                Click(form, "btnAdd_Click");
                Click(form, "btnPlus30_Click");
                Click(form, "btnSetStart_Click");
                Click(form, "btnGotoEnd_Click");
                Click(form, "btnAdd_Click");
                Click(form, "btnSaveSpan_Click");

                // The bar under the video: red where the spans are, green between them.
                PictureBox bar = Field<PictureBox>(form, "pictBoxVideo");
                Bitmap image = (Bitmap)bar.Image;
                // The x values are taken at 15, 35 and 70 seconds: inside the first span, inside
                // the gap from 20 to 50, and inside the second span. Width is multiplied before
                // the division, so the integer result stays inside each region.
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(bar.Width * 15 / 90, 5).ToArgb());
                Assert.Equal(Color.Green.ToArgb(), image.GetPixel(bar.Width * 35 / 90, 5).ToArgb());
                Assert.Equal(Color.Red.ToArgb(), image.GetPixel(bar.Width * 70 / 90, 5).ToArgb());

                // One line per span, with start and end in whole seconds and a trailing 0, all
                // separated by tabs.
                Assert.Equal(new string[] { "10\t20\t0", "50\t90\t0" }, File.ReadAllLines(Path.Combine(root, "show.edl")));
                Assert.True(File.Exists(Path.Combine(root, "show.xml")));

                // The open-file picker answers with the recording, so the spans are read back from
                // the file saved above rather than kept from before.
                dialogs.FileName = recording;
                Click(form, "btnOpen_Click");
                Assert.Equal(recording, Field<TextBox>(form, "tbFileName").Text);
                Assert.Equal(new double[][] { new double[] { 10, 20 }, new double[] { 50, 90 } }, Comms(form));
                Assert.Equal(2, Field<DataGridView>(form, "dgvCommSpans").Rows.Count);
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void AddedSpansStayInsideTheFileApartAndSorted()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Form1 form = Open(recording);
                // Only 50–60, 10–20 and the final 20–50 are accepted; the list still ends up
                // sorted by start, and spans that only touch at 20 and at 50 count as apart.
                Add(form, "50", "60");
                Add(form, "10", "20");
                Add(form, "-1", "5");
                Add(form, "80", "91");
                Add(form, "30", "25");
                Add(form, "10", "20");
                Add(form, "15", "55");
                Add(form, "55", "70");
                Add(form, "5", "15");
                Add(form, "10", "30");
                Add(form, "45", "60");
                Add(form, "20", "50");

                // The messages are in the order of the rejected adds: -1 start, end 91, 25 before
                // 30, a repeat of 10–20, then 15–55, 55–70, 5–15, 10–30 and 45–60, each of which
                // overlaps an accepted span.
                Assert.Equal(new string[]
                {
                    "Invalid Span: Start cannot be less than 0",
                    "Invalid Span: End cannot be greater than the duration",
                    "Invalid Span: End cannot be less than Start",
                    "Invalid Span: Cannot have duplicate edit points",
                    "Invalid Span: Cannot have overlapping edit points",
                    "Invalid Span: Cannot have overlapping edit points",
                    "Invalid Span: Cannot have overlapping edit points",
                    "Invalid Span: Cannot have overlapping edit points",
                    "Invalid Span: Cannot have overlapping edit points"
                }, dialogs.Messages);
                Assert.Equal(new double[][] { new double[] { 10, 20 }, new double[] { 20, 50 }, new double[] { 50, 60 } }, Comms(form));
            }
        }

        [Fact]
        public void EditedAndDeletedRowsChangeTheSpans()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Form1 form = Open(recording);
                Add(form, "10", "20");
                Add(form, "40", "50");
                DataGridView grid = Field<DataGridView>(form, "dgvCommSpans");

                // Column 2 of row 0 holds the first span's end, as the final [10, 25.5] shows; a
                // content click in column 3 of that row then seeks the player to 25.5.
                grid[2, 0].Value = 25.5;
                Call(form, "dgvCommSpans_CellEndEdit", grid, new DataGridViewCellEventArgs(2, 0));
                Call(form, "dgvCommSpans_CellContentClick", grid, new DataGridViewCellEventArgs(3, 0));
                Assert.Equal(25.5, Position(form), 3);

                // A click on a column header and an emptied cell.
                Call(form, "dgvCommSpans_CellContentClick", grid, new DataGridViewCellEventArgs(1, -1));
                // An emptied start cell is read back as 0, turning [40, 50] into [0, 50].
                grid[0, 1].Value = DBNull.Value;
                Call(form, "dgvCommSpans_CellEndEdit", grid, new DataGridViewCellEventArgs(0, 1));
                Assert.Equal(new double[] { 0, 50 }, Comms(form)[1]);

                // Only the handler runs, so the test checks comms and not the grid's rows.
                Call(form, "dgvCommSpans_UserDeletingRow", grid, new DataGridViewRowCancelEventArgs(grid.Rows[1]));
                Assert.Equal(new double[][] { new double[] { 10, 25.5 } }, Comms(form));
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void EdlAndXmlFilesReadBackTheSavedSpans()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Form1 form = Open(recording);
                // The spans are added out of order and with fractional seconds; the files keep
                // them sorted, and the fractions are not rounded.
                Add(form, "62.25", "80.5");
                Add(form, "0", "12.75");
                Click(form, "btnSaveSpan_Click");

                double[][] saved = { new double[] { 0, 12.75 }, new double[] { 62.25, 80.5 } };
                string xml = Commercials.GetCommercialsFilename(recording, true);
                Assert.Equal(Path.Combine(root, "show.xml"), xml);
                Assert.Equal(saved, Commercials.ReadCommercials(xml));
                // The .edl beside the .xml is read back to the same values.
                Assert.Equal(saved, Commercials.ReadCommercials(Path.ChangeExtension(xml, "edl")));

                // Without the XML file the .edl is the commercials file.
                File.Delete(xml);
                Assert.Equal(Path.Combine(root, "show.edl"), Commercials.GetCommercialsFilename(recording, true));
            }
        }

        [Fact]
        public void FormatChoicesSetTheOutputExtensionAndThePickersFillTheBoxes()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Form1 form = Open(recording);
                ComboBox container = Field<ComboBox>(form, "cbContainer");
                ComboBox video = Field<ComboBox>(form, "cbVideoFormat");
                ComboBox audio = Field<ComboBox>(form, "cbAudioFormat");
                TextBox outFile = Field<TextBox>(form, "txtOutFile");

                // Each change of the Text property raises the combo box's handler. MKV gives the
                // .mkv extension and enables metadata embedding.
                container.Text = "MKV";
                Assert.Equal(Path.Combine(root, "show.mkv"), outFile.Text);
                Assert.True(Field<CheckBox>(form, "chkEmbedMetadata").Enabled);
                // With no video in an MKV, the output becomes audio-only .mka.
                video.Text = "None";
                Assert.Equal(Path.Combine(root, "show.mka"), outFile.Text);
                // Choosing MP3 audio switches the container to Dump and the extension to .mp3.
                audio.Text = "MP3";
                Assert.Equal("Dump", container.Text);
                Assert.Equal(Path.Combine(root, "show.mp3"), outFile.Text);
                // The WMV container forces both streams to the WMV and WMA formats.
                container.Text = "WMV";
                Assert.Equal("WMV", video.Text);
                Assert.Equal("WMA", audio.Text);

                // The picker returns a .avi name, but the extension is replaced by the current
                // container's .wmv.
                dialogs.FileName = Path.Combine(root, "cut.avi");
                Click(form, "btnOutFile_Click");
                Assert.Equal(Path.Combine(root, "cut.wmv"), outFile.Text);

                string prx = Path.Combine(root, "hd.prx");
                // Only the path is checked, so the profile file's content is minimal.
                File.WriteAllText(prx, "<profile/>");
                dialogs.FileName = prx;
                Click(form, "btnSelectPrx_Click");
                Assert.Equal(prx, Field<TextBox>(form, "txtPrxPath").Text);
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void MediaInfoListsTheStreamsOfARecordingAndOfAnyOtherFile()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                List<string> shown = new List<string>();
                // The callback collects the top-level stream nodes and then closes the modal
                // dialog, so that btnMediaInfo_Click can return.
                dialogs.OnDialog = dialog =>
                {
                    if (dialog is MediaInfoDialog)
                    {
                        foreach (TreeNode node in dialog.Controls.OfType<TreeView>().Single().Nodes)
                        {
                            shown.Add(node.Text);
                        }
                        dialog.Close();
                    }
                };

                Form1 form = Open(recording);
                Click(form, "btnMediaInfo_Click");
                Assert.Equal(new string[] { "0: Video", "1: Audio" }, shown);

                // Other files are read with the MediaInfo library.
                string wave = Path.Combine(root, "tone.wav");
                // 48000 Hz × 2 channels × 2 bytes × 1 s = 192,000 bytes of audio data.
                File.WriteAllBytes(wave, Wave(48000, 2, 1));
                shown.Clear();
                Click(Open(wave), "btnMediaInfo_Click");
                Assert.Equal(new string[] { "0: Stream Wave", "1: Audio PCM" }, shown);
                // Entry 1 is the audio stream, as in the tree order above.
                Assert.Equal(2, FileInformation.GetFileInfoMI(wave)[1].AudioInfo.nChannels);
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void ConvertWritesOneFileOrOneFilePerKeptSpan()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                Form1 form = Open(recording);
                Add(form, "10", "20");
                Add(form, "40", "50");
                Field<TextBox>(form, "txtOutFile").Text = Path.Combine(root, "whole.avi");
                Click(form, "btnConvert_Click");
                Assert.True(File.Exists(Path.Combine(root, "whole.avi")));

                Field<CheckBox>(form, "chkMultFiles").Checked = true;
                Field<TextBox>(form, "txtOutFile").Text = Path.Combine(root, "part.avi");
                // Removing [10, 20] and [40, 50] leaves three kept parts, 0–10, 20–40 and 50–90.
                // They are written as part.avi, part1.avi and part2.avi, so part3.avi must not
                // exist.
                Click(form, "btnConvert_Click");
                Assert.True(File.Exists(Path.Combine(root, "part.avi")));
                Assert.True(File.Exists(Path.Combine(root, "part1.avi")));
                Assert.True(File.Exists(Path.Combine(root, "part2.avi")));
                Assert.False(File.Exists(Path.Combine(root, "part3.avi")));
            }
        }

        [Fact]
        public void SubtitlesExtractedAtOnceCloseTheirProgressDialog()
        {
            // An .srt already in the temp folder is reused, so each extraction ends at once and races
            // the dialog's window: run 20 times, on a thread of its own so that a dialog left open
            // fails the test instead of hanging it.
            string srt = Path.Combine(new Settings().TempDirectory, "show.srt");
            File.WriteAllText(srt, "1");
            Thread extracting = new Thread(() =>
            {
                using (Form owner = new Form())
                {
                    owner.Show();
                    for (int i = 0; i < 20; i++)
                    {
                        using (SRTProgressForm pf = new SRTProgressForm())
                        {
                            // ExtractCC takes the input path from its Context table under the
                            // "InputFile" key, and the .srt already waiting in the temp folder
                            // uses the same base name.
                            pf.ShowDialog(owner, new ExtractCC { Context = new System.Collections.Hashtable { { "InputFile", recording } } });
                        }
                    }
                }
            });
            // A background thread cannot keep the process alive, even if a dialog stays open after
            // the failed Join.
            extracting.IsBackground = true;
            extracting.Start();
            Assert.True(extracting.Join(20000));
            File.Delete(srt);
        }

        [Fact]
        public void ConvertWithNoFileLoadedSaysSo()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                // With no arguments the form opens with no file loaded.
                Form1 form = Open();
                Click(form, "btnConvert_Click");
                Assert.Equal(new string[] { "File does not exist" }, dialogs.Messages);
            }
        }

        [Fact]
        public void CreateProfileSavesAProfileThatDVRMStoMPEGRuns()
        {
            using (Dialogs dialogs = new Dialogs())
            {
                // The callback fills in the profile's name and description, then presses OK as a
                // user would.
                dialogs.OnDialog = dialog =>
                {
                    if (dialog is CreateNewProfile)
                    {
                        Field<TextBox>(dialog, "txtName").Text = "Editor cut";
                        Field<TextBox>(dialog, "txtDescription").Text = "Made by the video editor";
                        Field<Button>(dialog, "btnOK").PerformClick();
                    }
                };
                Form1 form = Open(recording);
                // The profile's first action waits for the recording's commercials file.
                Add(form, "10", "20");
                Click(form, "btnSaveSpan_Click");
                Field<CheckBox>(form, "chkUseEDL").Checked = false;
                Click(form, "btnCreateProfile_Click");
                // The profile is saved under InstallDir\Profiles and takes its file name from the
                // name box.
                Assert.True(File.Exists(Path.Combine(root, "Profiles", "Editor cut.profile")));

                // Main is non-public and static; Invoke's array wraps the string[] as Main's
                // single argument.
                MethodInfo main = typeof(Wellenor.DVRMStoMPEGConsole.DVRMStoMPEGConsole).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                // /act names the profile saved above.
                main.Invoke(null, new object[] { new string[] { "/if=" + recording, "/of=" + Path.Combine(root, "converted.avi"), "/act=Editor cut" } });
                Assert.Equal(0, Environment.ExitCode);
                // The conversion names the output after the profile's container.
                Assert.Single(Directory.GetFiles(root, "converted.*"));

                // Forced stereo, a preferred audio type and a fractional frame rate, where the
                // decimal separator is a comma.
                dialogs.OnDialog = null;
                dialogs.On<CreateNewProfile>(dialog =>
                {
                    Field<TextBox>(dialog, "txtName").Text = "Stereo";
                    Field<TextBox>(dialog, "txtDescription").Text = "Forced stereo";
                    Field<Button>(dialog, "btnOK").PerformClick();
                    // A failed save leaves the dialog open.
                    if (dialog.Visible)
                    {
                        dialog.Close();
                    }
                });
                // Under de-DE the decimal separator is a comma, yet the saved XML must hold 29.97
                // with a period.
                InCulture("de-DE", () =>
                {
                    // The VideoConverter is built directly, so these options can be set without
                    // the form's controls.
                    using (VideoConverter vc = new VideoConverter(recording, Path.Combine(root, "x.avi")) { ForceStereo = true, PreferredAudioType = DirectShowLib.MediaSubType.DolbyAC3, OutFrameRate = 29.97 })
                    using (CreateNewProfile cnp = new CreateNewProfile())
                    {
                        cnp.ShowDialog(form, vc, true);
                    }
                });
                ActionCollection saved = (ActionCollection)lows.GetProfiles()["Stereo"];
                // A profile made from these options has five actions, numbered 0 to 4 in order.
                Assert.Equal(new int[] { 0, 1, 2, 3, 4 }, saved.Cast<BaseAction>().Select(a => a.Ordinal));
                Assert.Contains("value=\"29.97\"", ((ExtraData)saved[2]).XmlConfig);
            }
        }

        #region Helpers

        /// <summary>
        /// Show followed by DoEvents lets the form load and draw before the caller reads any
        /// control; each form is recorded for Dispose.
        /// </summary>
        private Form1 Open(params string[] args)
        {
            Form1 form = new Form1(args);
            forms.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static void Add(Form1 form, string start, string end)
        {
            Field<TextBox>(form, "txtNewStart").Text = start;
            Field<TextBox>(form, "txtNewEnd").Text = end;
            Click(form, "btnAdd_Click");
        }

        /// <summary>
        /// ToArray copies the list, but the inner span arrays are the form's own.
        /// </summary>
        private static double[][] Comms(Form1 form)
        {
            return Field<List<double[]>>(form, "comms").ToArray();
        }

        private static double Position(Form1 form)
        {
            // The player's position in seconds.
            return Field<DxPlay>(form, "m_play").Position;
        }

        private static void Call(Form form, string handler, params object[] args)
        {
            // Only non-public instance methods are found. A wrong name makes GetMethod return
            // null, so Invoke then throws, and exceptions from the handler arrive wrapped in
            // TargetInvocationException.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
            Application.DoEvents();
        }

        /// <summary>
        /// A PCM WAVE file of silence.
        /// </summary>
        private static byte[] Wave(int rate, short channels, int seconds)
        {
            // Data size = rate × channels × 2 bytes per 16-bit sample × seconds.
            int data = rate * channels * 2 * seconds;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF"));
                // The RIFF size counts everything after its own 8 bytes: "WAVE" (4), the fmt chunk
                // (8 + 16) and the data header (8) make 36, plus the data.
                w.Write(36 + data);
                w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // The fmt chunk's size is 16, and format tag 1 means PCM.
                w.Write(16);
                w.Write((short)1);
                w.Write(channels);
                w.Write(rate);
                // Byte rate, then block align (bytes per frame), then 16 bits per sample; for
                // 48000 Hz stereo these are 192,000 and 4.
                w.Write(rate * channels * 2);
                w.Write((short)(channels * 2));
                w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data"));
                w.Write(data);
                // All-zero 16-bit samples are silence.
                w.Write(new byte[data]);
                return ms.ToArray();
            }
        }

        #endregion
    }
}
