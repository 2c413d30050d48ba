/*
 * Drives the DVRMSToolboxGUI main form and the processing condition editor by setting their
 * private controls and calling their handlers. The profiles run ordinary system programs, so real
 * processes are launched and can be watched. Each test instance gets its own temporary root, and
 * the stored install folder points there, so profiles saved by SaveProfile land under it. Runs
 * that finish on other threads are awaited by pumping the message loop with PumpUntil. The queue
 * test instead polls with Eventually until the file watcher has written its output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Wellenor.Common;
using Wellenor.Common.DVRMSFileWatcher;
using Wellenor.DVRMSFileWatcher;
using Wellenor.Plugins;
using Xunit;
using static DVRMSToolbox.Tests.CommonTests;

namespace DVRMSToolbox.Tests
{
    /// <summary>
    /// DVRMSToolboxGUI's Form1 and the processing condition editor through their own handlers
    /// (the forms are made but not shown; the output arrives through the message loop, which the
    /// tests pump). The settings are cleared at the start and the end; the install folder (and so
    /// the profiles) is a folder of the test's own.
    /// </summary>
    public class GuiTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, and the GUID in the name keeps the roots of
        /// separate runs from sharing profiles or outputs.
        /// </summary>
        private readonly string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dtb-gui-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly string recordings;

        public GuiTests()
        {
            // Recording writes its input files into this folder.
            recordings = Directory.CreateDirectory(Path.Combine(root, "recordings")).FullName;
            // Clearing has to come before the save below, or it would wipe the InstallDir just
            // stored.
            ClearSettings();
            BaseSettings install = new BaseSettings();
            install.InstallDir = root;
            install.Save();
        }

        public void Dispose()
        {
            ClearSettings();
            Directory.Delete(root, true);
        }

        [Fact]
        public void RunProcessesTheFileWithTheSelectedProfileAndShowsTheOutput()
        {
            // The two placeholders become the input and output paths, each quoted, so "Show
            // out.mpg" (with its space) reaches cp as one argument.
            SaveProfile("Copy", "/bin/cp", "\"{0}\" \"{1}\"");
            string input = Recording("Show.dvr-ms");
            // The space in the name checks that the profile's quoting holds.
            string output = Path.Combine(root, "Show out.mpg");

            using (DVRMStoMPEGGUI.Form1 form = NewForm())
            {
                Field<TextBox>(form, "txtInFile").Text = input;
                Field<TextBox>(form, "txtOutFile").Text = output;
                // The chosen priority is echoed in the log as "Setting Priority = Idle".
                Field<ComboBox>(form, "cbPriority").SelectedItem = "Idle";
                // The handler starts the run and returns; btnRun is enabled again once the run
                // ends, which only happens while messages are pumped.
                Click(form, "btnRun_Click");

                Assert.True(PumpUntil(() => Field<Button>(form, "btnRun").Enabled));
                string result = Field<TextBox>(form, "txtResult").Text;
                Assert.Contains("Setting Priority = Idle", result);
                Assert.Contains("Running profile Copy", result);
                Assert.Contains("DVRMStoMPEG.exe exited with code 0", result);
            }
            // cp copies the bytes unchanged, so the output must read "recording Show.dvr-ms" like
            // the input.
            Assert.Equal(File.ReadAllText(input), File.ReadAllText(output));
        }

        [Fact]
        public void DirectoryTabGeneratesTheDVRMSToolboxCommandLine()
        {
            SaveProfile("Copy", "/bin/cp", "\"{0}\" \"{1}\"");
            string outDir = Path.Combine(root, "out");

            using (DVRMStoMPEGGUI.Form1 form = NewForm())
            {
                TabControl tabs = Field<TabControl>(form, "tabControl1");
                tabs.SelectedTab = Field<TabPage>(form, "tpDirectory");
                Field<TextBox>(form, "txtPD").Text = recordings;
                Field<TextBox>(form, "txtOD").Text = outDir;
                Field<TextBox>(form, "txtCustomExt").Text = ".ts";
                Field<ComboBox>(form, "cbPriority").SelectedItem = "Idle";

                // GenerateCmdline has two by-reference outputs; reflection writes them back into
                // this array, so args[0] is the program and args[1] the argument line.
                object[] args = new object[2];
                MethodInfo generate = form.GetType().GetMethod("GenerateCmdline", BindingFlags.NonPublic | BindingFlags.Instance);
                Assert.True((bool)generate.Invoke(form, args));
                Assert.Equal("DVRMSToolbox.exe", args[0]);
                // Worked case: the recordings folder and out folder in quotes, Idle giving /p=64,
                // the selected profile Copy as /act, and the custom extension .ts as /ext.
                Assert.Equal("/pd=\"" + recordings + "\" /od=\"" + outDir + "\" /p=64 /act=\"Copy\" /ext=\".ts\"", args[1]);

                // A profile name typed into the list, which selects no entry, goes out as typed.
                Field<ComboBox>(form, "cbProfile").Text = "Night news";
                Assert.True((bool)generate.Invoke(form, args));
                Assert.EndsWith("/act=\"Night news\" /ext=\".ts\"", (string)args[1]);
            }
        }

        [Fact]
        public void CancelStopsTheRunAndFreesItsSemaphoreSlot()
        {
            // Sleeping five seconds keeps the run alive long enough to cancel it.
            SaveProfile("Slow", "/bin/sleep", "5");
            // One file per held slot is expected in this folder.
            string slots = Path.Combine(Path.Combine(BaseSettings.DataPath, "Semaphores"), "DVRMSToMpeg.exe");

            using (DVRMStoMPEGGUI.Form1 form = NewForm())
            {
                Field<TextBox>(form, "txtInFile").Text = Recording("Show.ts");
                Field<TextBox>(form, "txtOutFile").Text = Path.Combine(root, "Show.mpg");
                Click(form, "btnRun_Click");
                // Waiting for the log line ensures the process has started and so holds its slot.
                Assert.True(PumpUntil(() => Field<TextBox>(form, "txtResult").Text.Contains("Running /bin/sleep")));
                // Single also checks that exactly one slot is held; the file's text is the
                // holder's process id.
                string slot = Directory.GetFiles(slots).Single();
                string pid = File.ReadAllText(slot).Trim();
                // The same process id must also be listed among the registry value names.
                Assert.Contains(pid, SemaphoreHolders());

                Click(form, "btnCancel_Click");

                // The button comes back at once, without pumping.
                Assert.True(Field<Button>(form, "btnRun").Enabled);
                // The slot file and its registry entry go away only later, so the loop is pumped
                // until both are gone.
                Assert.True(PumpUntil(() => !File.Exists(slot) && !SemaphoreHolders().Contains(pid)));
                // A cancelled run must not report an exit code.
                Assert.DoesNotContain("exited with code", Field<TextBox>(form, "txtResult").Text);
            }
        }

        [Fact]
        public void QueueSendsTheFileToTheRunningFileWatcher()
        {
            SaveProfile("Copy", "/bin/cp", "\"{0}\" \"{1}\"");
            // The folder is created here because the watcher writes the queued job's output into
            // it.
            string output = Path.Combine(Directory.CreateDirectory(Path.Combine(root, "out")).FullName, "Queued.mpg");
            FWSettings settings = new FWSettings();
            settings.ProcessDir = new string[] { Directory.CreateDirectory(Path.Combine(root, "watch")).FullName };
            settings.OutputDir = Path.GetDirectoryName(output);
            settings.LogPath = Directory.CreateDirectory(Path.Combine(root, "logs")).FullName;
            settings.WaitTime = 0;
            settings.PollTime = 1;
            settings.Port = 9392;
            // Saved before FileProcess is created and started below.
            settings.Save();
            FileProcess fp = new FileProcess("Test");
            fp.Start();

            try
            {
                using (DVRMStoMPEGGUI.Form1 form = NewForm())
                {
                    Field<TextBox>(form, "txtInFile").Text = Recording("Show.dvr-ms");
                    Field<TextBox>(form, "txtOutFile").Text = output;
                    // Submitting only queues the job; "Queued: " is written before the handler
                    // returns, with no pumping.
                    Click(form, "btnSubmitJob_Click");
                    Assert.Contains("Queued: ", Field<TextBox>(form, "txtResult").Text);
                }
                // The watcher processes the job on its own threads, so the output file is polled
                // for.
                Assert.True(Eventually(() => File.Exists(output)));
            }
            finally
            {
                // In finally so the watcher is stopped even when an assertion fails.
                fp.Stop();
            }
        }

        [Fact]
        public void ConditionEditorAddsRemovesSavesAndLoadsConditions()
        {
            SaveProfile("Copy", "/bin/cp", "\"{0}\" \"{1}\"");
            // A second profile gives the editor's list a real choice.
            SaveProfile("Slow", "/bin/sleep", "5");

            using (ProcessingConditionEditor.Form1 editor = new ProcessingConditionEditor.Form1())
            {
                Assert.NotEqual(IntPtr.Zero, editor.Handle);
                // Two patterns in one condition, separated by a semicolon.
                Field<TextBox>(editor, "txtPattern").Text = "News*;*.wtv";
                Field<ComboBox>(editor, "cbProfile").SelectedItem = "Slow";
                Click(editor, "btnAdd_Click");
                Field<TextBox>(editor, "txtPattern").Text = "*.ts";
                Field<ComboBox>(editor, "cbProfile").SelectedItem = "Copy";
                Click(editor, "btnAdd_Click");
                // Index 0 is the first condition added (News*;*.wtv -> Slow); removing it leaves
                // only *.ts -> Copy.
                Field<ListBox>(editor, "lbConditions").SelectedIndex = 0;
                Click(editor, "btnRemove_Click");
                Click(editor, "btnSave_Click");
            }

            // Single also proves the removed condition was not saved.
            ProcessingCondition saved = lows.GetConditions().Single();
            Assert.Equal("*.ts", saved.Pattern);
            Assert.Equal("Copy", saved.Profile);
            // A fresh editor loads the saved conditions and lists each one as "pattern ->
            // profile".
            using (ProcessingConditionEditor.Form1 editor = new ProcessingConditionEditor.Form1())
            {
                Assert.Equal(new string[] { "*.ts -> Copy" }, Field<ListBox>(editor, "lbConditions").Items.Cast<object>().Select(i => i.ToString()).ToArray());
            }
        }

        private static DVRMStoMPEGGUI.Form1 NewForm()
        {
            // The caller owns the form and must dispose it.
            DVRMStoMPEGGUI.Form1 form = new DVRMStoMPEGGUI.Form1();
            // A handle, so that the output events coming from other threads are invoked on this one.
            Assert.NotEqual(IntPtr.Zero, form.Handle);
            return form;
        }

        /// <summary>
        /// The process ids that DVRMStoMpegSemaphore has recorded as holding a slot.
        /// </summary>
        private static string[] SemaphoreHolders()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\DVRMSToolbox\Semaphore"))
            {
                // Each value name is one holder's process id.
                return key.GetValueNames();
            }
        }

        private static void SaveProfile(string name, string program, string arguments)
        {
            // A profile with this single action, run with the given program and argument template.
            RunExternal action = new RunExternal();
            action.ProcessName = program;
            action.Arguments = arguments;
            EngineTests.SaveProfile(name, action);
        }

        private string Recording(string name)
        {
            string path = Path.Combine(recordings, name);
            // The content names the file, so a copy can be matched to its source.
            File.WriteAllText(path, "recording " + name);
            return path;
        }
    }
}
