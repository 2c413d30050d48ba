/*
 * A Windows Forms front end that turns the fields on the selected tab into a command line for one
 * of two converter executables. It can run that command asynchronously, copy it to the clipboard,
 * or queue the file through a remote client. btnRun_Click and miCopytoClip_Click both call
 * GenerateCmdline and act only when it returns true. A running job is kept in the process field,
 * and its progress and completion events are marshalled back to the UI thread before they are
 * appended to txtResult. Profiles from lows.GetProfiles fill the profile list at startup, after
 * Settings, and on Refresh.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;

using System.Reflection;
using System.Diagnostics;

using Wellenor.Common;

namespace DVRMStoMPEGGUI
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtInFile;
		private System.Windows.Forms.TextBox txtOutFile;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkDebug;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.TextBox txtResult;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Holds the job started by btnRun_Click; it is non-null only while a run is active, and
		/// completion, Cancel and form closing each set it back to null.
		/// </summary>
		private AsyncProcess process;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miSettings;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbProfile;
		private System.Windows.Forms.MenuItem miPCEditor;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tpFile;
		private System.Windows.Forms.TabPage tpDirectory;
		private System.Windows.Forms.TextBox txtOD;
		private System.Windows.Forms.TextBox txtPD;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.MenuItem miCopytoClip;
		private System.Windows.Forms.ComboBox cbPriority;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.CheckBox chkUseProfile;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Returns an empty string when BaseSettings.RecordedTvPath throws ArgumentException, so
		/// the folder picker gets an empty path instead of that exception.
		/// </summary>
		private string RecordedTvPath
		{
			get
			{
				try
				{
					return BaseSettings.RecordedTvPath;
				}
				catch(ArgumentException)
				{
					return string.Empty;
				}
			}
		}

		private System.Windows.Forms.Button btnSubmitJob;
		private Wellenor.Common.Settings mySettings;
		private System.Windows.Forms.Button btnSaveOutput;
		private Label label7;
		private TextBox txtCustomExt;

		#region Startup/Shutdown code

		public Form1()
		{
			InitializeComponent();

			// Profiles load first. The priority list is then bound to the names of
			// ProcessPriorityClass, and the entry whose text matches the saved DefaultPriority is
			// selected, e.g. a default of BelowNormal selects "BelowNormal". If nothing matches,
			// the list keeps its default selection.
			LoadProfiles();
			cbPriority.DataSource = Enum.GetNames(typeof(ProcessPriorityClass));
			mySettings = new Wellenor.Common.Settings();
			foreach(string s in cbPriority.Items)
			{
				if (s == mySettings.DefaultPriority.ToString())
				{
					cbPriority.SelectedItem = s;
					break;
				}
			}

			// Added to set the title for the form 2011-05-08
			this.Text += " (" + Assembly.GetEntryAssembly().GetName().Version.ToString() +")";

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.txtInFile = new System.Windows.Forms.TextBox();
            this.txtOutFile = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkDebug = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnRun = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.txtResult = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.miSettings = new System.Windows.Forms.MenuItem();
            this.miPCEditor = new System.Windows.Forms.MenuItem();
            this.miCopytoClip = new System.Windows.Forms.MenuItem();
            this.label3 = new System.Windows.Forms.Label();
            this.cbProfile = new System.Windows.Forms.ComboBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.txtOD = new System.Windows.Forms.TextBox();
            this.txtPD = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpFile = new System.Windows.Forms.TabPage();
            this.tpDirectory = new System.Windows.Forms.TabPage();
            this.txtCustomExt = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cbPriority = new System.Windows.Forms.ComboBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.chkUseProfile = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSubmitJob = new System.Windows.Forms.Button();
            this.btnSaveOutput = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tpFile.SuspendLayout();
            this.tpDirectory.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtInFile
            // 
            this.txtInFile.Location = new System.Drawing.Point(72, 8);
            this.txtInFile.Name = "txtInFile";
            this.txtInFile.Size = new System.Drawing.Size(551, 20);
            this.txtInFile.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txtInFile, "Double click to select the file to process");
            this.txtInFile.DoubleClick += new System.EventHandler(this.txtInFile_Clicked);
            // 
            // txtOutFile
            // 
            this.txtOutFile.Location = new System.Drawing.Point(72, 32);
            this.txtOutFile.Name = "txtOutFile";
            this.txtOutFile.Size = new System.Drawing.Size(551, 20);
            this.txtOutFile.TabIndex = 4;
            this.toolTip1.SetToolTip(this.txtOutFile, "Double click to select the output file path");
            this.txtOutFile.DoubleClick += new System.EventHandler(this.txtOutFile_Clicked);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Input File";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkDebug
            // 
            this.chkDebug.Location = new System.Drawing.Point(560, 540);
            this.chkDebug.Name = "chkDebug";
            this.chkDebug.Size = new System.Drawing.Size(88, 24);
            this.chkDebug.TabIndex = 3;
            this.chkDebug.Text = "Debug Mode";
            this.chkDebug.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 23);
            this.label2.TabIndex = 4;
            this.label2.Text = "Output File";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRun
            // 
            this.btnRun.Location = new System.Drawing.Point(308, 151);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(75, 23);
            this.btnRun.TabIndex = 14;
            this.btnRun.Text = "Run";
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // txtResult
            // 
            this.txtResult.BackColor = System.Drawing.SystemColors.Menu;
            this.txtResult.Location = new System.Drawing.Point(8, 186);
            this.txtResult.MaxLength = int.MaxValue;
            this.txtResult.Multiline = true;
            this.txtResult.Name = "txtResult";
            this.txtResult.ReadOnly = true;
            this.txtResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtResult.Size = new System.Drawing.Size(619, 313);
            this.txtResult.TabIndex = 50;
            this.txtResult.WordWrap = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(389, 151);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSettings,
            this.miPCEditor,
            this.miCopytoClip});
            this.menuItem1.Text = "Tools";
            // 
            // miSettings
            // 
            this.miSettings.Index = 0;
            this.miSettings.Text = "Settings";
            this.miSettings.Click += new System.EventHandler(this.miSettings_Click);
            // 
            // miPCEditor
            // 
            this.miPCEditor.Index = 1;
            this.miPCEditor.Text = "Processing Condition Editor";
            this.miPCEditor.Click += new System.EventHandler(this.miPCEditor_Click);
            // 
            // miCopytoClip
            // 
            this.miCopytoClip.Index = 2;
            this.miCopytoClip.Text = "Copy Commandline to Clipboard";
            this.miCopytoClip.Click += new System.EventHandler(this.miCopytoClip_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 125);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 23);
            this.label3.TabIndex = 9;
            this.label3.Text = "Profile";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbProfile
            // 
            this.cbProfile.Location = new System.Drawing.Point(116, 125);
            this.cbProfile.Name = "cbProfile";
            this.cbProfile.Size = new System.Drawing.Size(448, 21);
            this.cbProfile.Sorted = true;
            this.cbProfile.TabIndex = 8;
            this.toolTip1.SetToolTip(this.cbProfile, "Select the profile to use when processing the file");
            // 
            // txtOD
            // 
            this.txtOD.Location = new System.Drawing.Point(112, 32);
            this.txtOD.Name = "txtOD";
            this.txtOD.Size = new System.Drawing.Size(510, 20);
            this.txtOD.TabIndex = 12;
            this.toolTip1.SetToolTip(this.txtOD, "Double click to select the folder to output files to");
            this.txtOD.DoubleClick += new System.EventHandler(this.textBoxDirectory_Click);
            // 
            // txtPD
            // 
            this.txtPD.Location = new System.Drawing.Point(112, 8);
            this.txtPD.Name = "txtPD";
            this.txtPD.Size = new System.Drawing.Size(370, 20);
            this.txtPD.TabIndex = 11;
            this.toolTip1.SetToolTip(this.txtPD, "Double click to select the folder to process.");
            this.txtPD.DoubleClick += new System.EventHandler(this.textBoxDirectory_Click);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(0, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 23);
            this.label4.TabIndex = 14;
            this.label4.Text = "Output Directory";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(0, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(112, 23);
            this.label5.TabIndex = 13;
            this.label5.Text = "Processing Directory";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpFile);
            this.tabControl1.Controls.Add(this.tpDirectory);
            this.tabControl1.Location = new System.Drawing.Point(0, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(634, 85);
            this.tabControl1.TabIndex = 0;
            // 
            // tpFile
            // 
            this.tpFile.Controls.Add(this.txtOutFile);
            this.tpFile.Controls.Add(this.txtInFile);
            this.tpFile.Controls.Add(this.label2);
            this.tpFile.Controls.Add(this.label1);
            this.tpFile.Location = new System.Drawing.Point(4, 22);
            this.tpFile.Name = "tpFile";
            this.tpFile.Size = new System.Drawing.Size(626, 59);
            this.tpFile.TabIndex = 0;
            this.tpFile.Text = "Process File";
            this.tpFile.UseVisualStyleBackColor = true;
            // 
            // tpDirectory
            // 
            this.tpDirectory.Controls.Add(this.txtCustomExt);
            this.tpDirectory.Controls.Add(this.label7);
            this.tpDirectory.Controls.Add(this.txtOD);
            this.tpDirectory.Controls.Add(this.txtPD);
            this.tpDirectory.Controls.Add(this.label4);
            this.tpDirectory.Controls.Add(this.label5);
            this.tpDirectory.Location = new System.Drawing.Point(4, 22);
            this.tpDirectory.Name = "tpDirectory";
            this.tpDirectory.Size = new System.Drawing.Size(626, 59);
            this.tpDirectory.TabIndex = 1;
            this.tpDirectory.Text = "Process Directory";
            this.tpDirectory.UseVisualStyleBackColor = true;
            // 
            // txtCustomExt
            // 
            this.txtCustomExt.Location = new System.Drawing.Point(523, 8);
            this.txtCustomExt.Name = "txtCustomExt";
            this.txtCustomExt.Size = new System.Drawing.Size(100, 20);
            this.txtCustomExt.TabIndex = 16;
            this.toolTip1.SetToolTip(this.txtCustomExt, "Enter extension in \".mkv\" format that should be used to select files.  If no ext " +
                    "is specified watched typed configured in the settings tool will be used.");
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(488, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 23);
            this.label7.TabIndex = 15;
            this.label7.Text = "Ext";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new System.Drawing.Point(570, 122);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(56, 23);
            this.btnRefresh.TabIndex = 10;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(12, 97);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 23);
            this.label6.TabIndex = 16;
            this.label6.Text = "Process Priority";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPriority
            // 
            this.cbPriority.Location = new System.Drawing.Point(116, 99);
            this.cbPriority.Name = "cbPriority";
            this.cbPriority.Size = new System.Drawing.Size(448, 21);
            this.cbPriority.TabIndex = 6;
            this.toolTip1.SetToolTip(this.cbPriority, "Select the process priority, Idle or BelowNormal are recommended");
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(470, 151);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 18;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // chkUseProfile
            // 
            this.chkUseProfile.Checked = true;
            this.chkUseProfile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseProfile.Location = new System.Drawing.Point(15, 151);
            this.chkUseProfile.Name = "chkUseProfile";
            this.chkUseProfile.Size = new System.Drawing.Size(136, 24);
            this.chkUseProfile.TabIndex = 12;
            this.chkUseProfile.Text = "Use Selected Profile";
            this.toolTip1.SetToolTip(this.chkUseProfile, "Use the selected profile when processing files.");
            // 
            // btnSubmitJob
            // 
            this.btnSubmitJob.Location = new System.Drawing.Point(166, 151);
            this.btnSubmitJob.Name = "btnSubmitJob";
            this.btnSubmitJob.Size = new System.Drawing.Size(136, 23);
            this.btnSubmitJob.TabIndex = 51;
            this.btnSubmitJob.Text = "Queue with FileWatcher";
            this.btnSubmitJob.Click += new System.EventHandler(this.btnSubmitJob_Click);
            // 
            // btnSaveOutput
            // 
            this.btnSaveOutput.Location = new System.Drawing.Point(551, 151);
            this.btnSaveOutput.Name = "btnSaveOutput";
            this.btnSaveOutput.Size = new System.Drawing.Size(75, 23);
            this.btnSaveOutput.TabIndex = 52;
            this.btnSaveOutput.Text = "Save Ouput";
            this.btnSaveOutput.Click += new System.EventHandler(this.btnSaveOutput_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(633, 510);
            this.Controls.Add(this.btnSaveOutput);
            this.Controls.Add(this.btnSubmitJob);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.chkUseProfile);
            this.Controls.Add(this.cbPriority);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cbProfile);
            this.Controls.Add(this.txtResult);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.chkDebug);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "DVRMSToolboxGUI";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.tabControl1.ResumeLayout(false);
            this.tpFile.ResumeLayout(false);
            this.tpFile.PerformLayout();
            this.tpDirectory.ResumeLayout(false);
            this.tpDirectory.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new Form1());
		}

		#region Controls Events



		private void txtInFile_Clicked(object sender, System.EventArgs e)
		{
			TextBox t = (TextBox)sender;

			// Use the foldersettings filter foe the process at the moment
			this.openFileDialog1.Filter = mySettings.FileFilter;

			// Set the initial directory to the user profile watched dir if possible
			// Tis might be upgraded to a setting at some point
			try
			{
				// Any failure reading the watcher settings, including an empty ProcessDir list, is
				// swallowed by the empty catch, and the dialog keeps its previous or default start
				// folder.
				Wellenor.Common.DVRMSFileWatcher.FWSettings proffw = new
					Wellenor.Common.DVRMSFileWatcher.FWSettings();
				this.openFileDialog1.InitialDirectory = proffw.ProcessDir[0];
			}
			catch
			{}

			// Rather than do a folder process lets just use OFD anyway - gives more options for ne users
			if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				if (this.openFileDialog1.CheckFileExists)
				{
					t.Text = this.openFileDialog1.FileName;
				}
			}		
		}

		private void txtOutFile_Clicked(object sender, System.EventArgs e)
		{
			TextBox t = (TextBox)sender;
			BaseSettings bs = new BaseSettings();
			this.saveFileDialog1.Filter = bs.SaveFileFilter;

			// Change 20110531 - Use the input file directory if it exists to output to
			if (this.txtInFile.Text != string.Empty)
			{
				this.saveFileDialog1.InitialDirectory = Path.GetDirectoryName(this.txtInFile.Text);
			}
			
			if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				t.Text = this.saveFileDialog1.FileName;
			}		
		}

		private void btnRun_Click(object sender, System.EventArgs e)
		{
			string pn = string.Empty;
			string argList = string.Empty;

			// Nothing changes unless GenerateCmdline accepted the fields; on failure it has
			// already shown a message or found an unknown tab.
			if (GenerateCmdline(out pn, out argList))
			{
				txtResult.Clear();
			
				// Running separately does not appear to work as well as just executing.
				process = new AsyncProcess(pn, argList);

				process.ProgressChanged += new Wellenor.Common.AProgressChangedEventHandler(this.process_ProgressChanged);
				process.ProcessComplete += new Wellenor.Common.AProcessCompletedEventHandler(this.process_ConversionComplete);
				process.Exited += new EventHandler(ap_Exited);
				process.RunAsync();
			
				// Run stays disabled until process_ConversionComplete or Cancel enables it again.
				btnRun.Enabled = false;
			}
		}

		// Need to handle a abdnormal termination . status != 0 - send a message to free up the semaphore
		private void ap_Exited(object sender, EventArgs e)
		{
			try
			{
				Process myProcess = (Process)sender;
				// A zero exit code needs no action; any other code releases the entry held for
				// this process id. Any exception is only written to the console and is not
				// rethrown out of the event handler.
				if (myProcess.ExitCode != 0)
				{
					// We need to kill the process ID from the semaphore memmap
					DVRMStoMpegSemaphore.ReleaseOne(myProcess.Id);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.ToString());
			}
		}

		private void process_ProgressChanged(object sender, AProgressChangedEventArgs e)
		{
			// Check to see if we need to change the protocol
			if (this.InvokeRequired)
			{
				// When raised on a worker thread, the handler re-invokes itself synchronously on
				// the UI thread with the same arguments; that second pass takes the else branch
				// and appends one status line.
				AProgressChangedEventHandler d = new 
					AProgressChangedEventHandler(process_ProgressChanged);
				this.Invoke(d, new object[] {sender, e});
			}
			else
			{
				txtResult.AppendText(e.Status + "\r\n");
			}

		}

		private void process_ConversionComplete(object sender, AProcessCompletedEventArgs e)
		{
			// Check to see if we need to change the protocol
			if (this.InvokeRequired)
			{
				AProcessCompletedEventHandler d = new 
					AProcessCompletedEventHandler(process_ConversionComplete);
				this.Invoke(d, new object[] {sender, e});
			}
			else
			{
				// The result is appended, Run is enabled and the job reference is dropped before
				// any error box is shown, so the form is ready for another run even when the job
				// failed.
				txtResult.AppendText(e.Result + "\r\n");
				btnRun.Enabled = true;
				process = null;
				if (e.Error != null)
				{
					MessageBox.Show(this, e.Error.Message, Assembly.GetEntryAssembly().GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

		}

		#endregion

		#region Window Events
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A job that is still running is cancelled and killed while the form closes; the close
			// itself is never cancelled here.
			if (process != null)
			{
				process.CancelAsync();
				process.Kill();
				process = null;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Run is enabled again whether or not a job exists.
			btnRun.Enabled = true;
			if (process != null)
			{
				process.CancelAsync();
				process.Kill();
				process = null;
			}
		}

		private void miSettings_Click(object sender, System.EventArgs e)
		{
		
			AsyncProcess ap = new AsyncProcess("DVRMStoMPEGSettings", null);
			ap.Run();
			
			// On return from Settings - reload the profiles
			LoadProfiles();
		}

		#endregion

		#region Class methods
		// Load the profiles and add them to the dropdown cb.
		private void LoadProfiles()
		{
			try
			{
				// The list is cleared first so that repeated loads do not duplicate entries. Each
				// dictionary value is added as an object, and the first item in the list's sorted
				// order is selected. Any failure is shown in a message box, and the entries added
				// before it stay in the list.
				cbProfile.Items.Clear();
				Wellenor.Common.Profiles profiles = lows.GetProfiles();
				foreach(DictionaryEntry de in profiles)
				{
					cbProfile.Items.Add(de.Value);
				}

				if (cbProfile.Items.Count > 0)
				{
					cbProfile.SelectedIndex = 0;
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
    
		private void miPCEditor_Click(object sender, System.EventArgs e)
		{
			AsyncProcess ap = new AsyncProcess("ProcessingConditionEditor", null);
			ap.Run();
		}

		private void textBoxDirectory_Click(object sender, System.EventArgs e)
		{
			TextBox t = (TextBox)sender;
			// Idea here was to default to the recoderd TV path where not set
			try
			{
				// Only an empty processing-directory box starts at the recorded TV path. The
				// output box and non-empty boxes open at whatever the shared dialog last selected.
				if (t.Text == string.Empty && t.Name == "txtPD")
				{
					this.folderBrowserDialog1.SelectedPath = this.RecordedTvPath;
				}
			}
			catch
			{}
			
			if (this.folderBrowserDialog1.ShowDialog(this) == DialogResult.OK)
			{
					t.Text = this.folderBrowserDialog1.SelectedPath;
			}		
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}


		// Added 20110531 to handle cmdline generation for other functions
		private bool GenerateCmdline(out string pName, out string argList)
		{
			// Both outputs start empty, so every false return leaves empty strings. The branch is
			// chosen by the selected tab's Name, and each tab returns false after showing a
			// message when either of its two paths is blank.
			pName = string.Empty;
			argList = string.Empty;

			// Added the process prioerity 20011-06-02
			int pp = (int)Enum.Parse(typeof(ProcessPriorityClass), cbPriority.SelectedItem.ToString());
			
			StringBuilder args = new StringBuilder();
			
			// Build the cmdline depending which tab selected
			if (tabControl1.SelectedTab.Name == "tpFile")
			{
				if (txtInFile.Text == string.Empty || txtOutFile.Text == string.Empty)
				{
					MessageBox.Show("Required args not suppplied.");
					return false;
				}

				// For example, input C:\a.dvr-ms, output C:\a.mpg and priority Idle give
				// /if="C:\a.dvr-ms" /of="C:\a.mpg" /p=64, because the priority goes out as its
				// numeric enum value.
				args.AppendFormat("/if=\"{0}\" /of=\"{1}\" /p={2}", txtInFile.Text, txtOutFile.Text, pp);

				if (chkUseProfile.Checked)
				{
					// The profile goes out by the list's text: the selected profile's Name (an
					// ActionCollection shows its Name) or a name typed in.
					args.AppendFormat(" /act=\"{0}\"", cbProfile.Text);
				}
                
				// Only the bare file name is returned; miCopytoClip_Click prefixes lows.AppPath,
				// while btnRun_Click passes the name as is.
				pName = "DVRMStoMPEG.exe";
			}
			else if (tabControl1.SelectedTab.Name == "tpDirectory")
			{
				if (txtPD.Text == string.Empty || txtOD.Text == string.Empty)
				{
					MessageBox.Show("Required args not suppplied.");
					return false;
				}
				
				args.AppendFormat("/pd=\"{0}\" /od=\"{1}\" /p={2}", txtPD.Text, txtOD.Text, pp);

				if (chkUseProfile.Checked)
				{
					args.AppendFormat(" /act=\"{0}\"", cbProfile.Text);
				}

				// Added to handle the custom ext - 2011-08-04
				if (!string.IsNullOrEmpty(txtCustomExt.Text))
				{
					args.AppendFormat(" /ext=\"{0}\"", txtCustomExt.Text);
				}

				pName = "DVRMSToolbox.exe";
			}
			else
			{
				return false;
			}

			argList = args.ToString();

			return true;
		}

		private void miCopytoClip_Click(object sender, System.EventArgs e)
		{
			string pn = string.Empty;
			string arglist = string.Empty;
			if (GenerateCmdline(out pn, out arglist))
			{
				try
				{
					// Quotes the full executable path and appends the arguments, e.g.
					// "AppPath\DVRMStoMPEG.exe" /if=...; passing true to SetDataObject keeps the
					// text on the clipboard after the application exits.
					string newpn = string.Format("\"{0}\" {1}",
						Path.Combine(lows.AppPath, pn), arglist);

					Clipboard.SetDataObject(newpn, true);
					MessageBox.Show(string.Format("{0}\nCopied to the clipboard", newpn), "Success");
				}
				catch
				{
					MessageBox.Show("Copy to clipboard failed", "Failed");
				}
			}
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			LoadProfiles();
		}


		#endregion

		private void btnSubmitJob_Click(object sender, System.EventArgs e)
		{	
			try
			{
				// Uses the File-tab paths whichever tab is selected. An empty profile name is sent
				// when Use Selected Profile is unchecked, and any exception, including a failure
				// to create the client, is shown in a message box.
				using (zaltaNia.DvrmsToolbox.Shared.RemoteServicesClient remClient = new zaltaNia.DvrmsToolbox.Shared.RemoteServicesClient())
				{
					if (this.chkUseProfile.Checked)
					{
						remClient.ProcessFile(this.txtInFile.Text, this.txtOutFile.Text, cbProfile.Text, true);
					}
					else
					{
						remClient.ProcessFile(this.txtInFile.Text, this.txtOutFile.Text, string.Empty, true);
					}
					txtResult.AppendText(string.Format("Queued: {0}\r\n", this.txtInFile.Text));
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnSaveOutput_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Log files (*.log)|*.log";
			// Suggests dvrmstompeg.log in the application folder. The chosen file is overwritten,
			// not appended to, with a dashed separator line followed by the whole output box.
			sfd.FileName = Path.Combine(Application.StartupPath, "dvrmstompeg.log");
			if (sfd.ShowDialog(this) == DialogResult.OK)
			{
				using (StreamWriter sw = new StreamWriter(sfd.FileName, false))
				{
					sw.WriteLine("-----------------------------------------------------");
					sw.Write(this.txtResult.Text);
				}
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			zaltaNia.DvrmsToolbox.Shared.DSShim.ChangeResolution(1920, 1080, 60, 0);
		}

		private void button2_Click(object sender, EventArgs e)
		{
			zaltaNia.DvrmsToolbox.Shared.DSShim.ChangeResolution(1920, 1200, 60, 0);
		}

	}
}
