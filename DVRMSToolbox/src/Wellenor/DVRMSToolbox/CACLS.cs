/*
 * Runs as a setup-time custom action. After install it can grant the Users group change rights on
 * a Profiles folder under the target directory. On commit it registers a COM DLL, optionally
 * downloads and launches a second installer, builds two settings objects and raises the merit of
 * four encoder filters. The target directory and the CP, SA and RA switches come from
 * Context.Parameters, read through GetTargetDir and direct lookups. Each step logs through
 * WriteLine to a file in the temp folder, and the install and commit handlers catch and log their
 * own failures rather than failing setup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Runtime.InteropServices;
using zaltaNia.DvrmsToolbox.Shared;
using DirectShowLib.Utils;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;

namespace Wellenor.DVRMSToolbox
{        
	/// <summary>
	/// Summary description for CACLS.
	/// </summary>
	[RunInstaller(true)]
	public class CACLS : System.Configuration.Install.Installer
	{
		/// <summary>
		/// Each registers an event source in the Application log; InitializeComponent configures
		/// both and adds them to Installers, so they install alongside this custom action.
		/// </summary>
		private System.Diagnostics.EventLogInstaller eventLogInstaller1;
		private System.Diagnostics.EventLogInstaller eventLogInstaller2;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
	    /// <summary>
	    /// Guards the log file so WriteLine calls on this instance append one at a time.
	    /// </summary>
	    private object lockObj = new object();

		public CACLS()
		{
			// This call is required by the Designer.
			InitializeComponent();
		    // Marks the start of a run in the log, which is appended to across runs rather than
		    // replaced.
		    WriteLine("------------------------ CACLS Initialized -------------------------");
		}

        /// <summary>
        /// Formats with String.Format before logging, so literal braces in text must be doubled
        /// when values are passed.
        /// </summary>
        private void WriteLine(string text, params object[] values)
        {
            WriteLine(String.Format(text,values));
        }

        private void WriteLine(string text)
        {
            // Any I/O failure, such as a locked file, is swallowed so logging can never abort an
            // install step.
            try
            {
                lock (lockObj)
                {
                    // Opens in append mode on every call and closes at the end of the using block,
                    // so the file is not held open between writes.
                    using (StreamWriter writer = new StreamWriter(Path.Combine(Path.GetTempPath(),"DTBInstallLog.log"), true))
                    {
                        writer.WriteLine(text);
                        writer.Flush();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Base handling runs first; the whole body sits in one try, so any error, including a
        /// missing TD parameter, is logged instead of failing the install.
        /// </summary>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            try
            {
                base.OnAfterInstall(savedState);

                string tgtDir = GetTargetDir();
                string changePermissions = Context.Parameters["CP"];
                WriteLine("TargetDir: {0} ChangePermissions: {1}", tgtDir, changePermissions);
                
                // Permissions change only when CP is exactly "1"; a missing parameter reads as
                // null and skips the step.
                if (changePermissions == "1")
                {
                    WriteLine("Pre Change Permission");
                    // CreateDirectory returns the existing folder if it is already there, so
                    // Profiles exists before CACLS runs on its full path.
                    ChangePermissions(Directory.CreateDirectory(Path.Combine(tgtDir, "Profiles")).FullName);
                    WriteLine("Post Change Permission");
                }
			}            
			catch (Exception ex)
            {
                WriteLine("OnAfterInstall Error: {0}", ex.ToString());
            }
            WriteLine("Done OnAfterInstall");
        }

        /// <summary>
        /// Works in two stages: a helper executable in the target directory downloads an installer
        /// package to the desktop and is waited on, then the package is launched if the file
        /// arrived. The second process is not waited on, so setup carries on while it runs. A
        /// failure to start either process becomes an InstallException.
        /// </summary>
        private void InstallSA(string targetDir)
        {                             
            string filepath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "ShowAnalyzerSuiteInstaller.msi");
            string downloadFile = Path.Combine(targetDir,"DownloadFile.exe");

            Process process = new Process();            
            try
            {                                        
                ProcessStartInfo startInfo = new ProcessStartInfo(downloadFile);
                // Both arguments are quoted so that paths containing spaces, such as a desktop
                // under a profile name, stay single arguments.
                startInfo.Arguments = String.Format("\"https://www.dragonglobal.biz/download/files/ShowAnalyzerSuiteInstaller.msi\" \"{0}\"",filepath);
                startInfo.WindowStyle = ProcessWindowStyle.Normal;                
                process.StartInfo = startInfo;
                process.Start();
                process.WaitForExit();
            }            
            catch (Exception ex)
            {
                throw new InstallException("Error Downloading ShowAnalyzer.", ex);
            }
            finally 
            {
                process.Close();
            }

            // Only a file present on disk is launched; a download that produced nothing skips the
            // second stage without an error.
            if (File.Exists(filepath))
            {
                Process process2 = new Process();            
            
                try
                {                       
                    ProcessStartInfo startInfo = new ProcessStartInfo(filepath);                 
                    startInfo.WindowStyle = ProcessWindowStyle.Normal;                
                    process2.StartInfo = startInfo;
                    process2.Start();            
                }
                catch (Exception ex)
                {
                    throw new InstallException("Error Installing ShowAnalyzer.", ex);
                }
                finally 
                {
                    process2.Dispose(); 
                }
            }
            
        }

		private void RegisterAddin(string targetDir, bool register)
		{					
		}                                          

		/// <summary>
		/// In the CACLS arguments, /E edits the existing ACL rather than replacing it, /G USERS:C
		/// grants the Users group Change access, and /T applies it to every file and subfolder. The
		/// window is hidden and the call blocks until the tool exits. Its exit code is not read, so
		/// only a failure to start raises an InstallException.
		/// </summary>
		private void ChangePermissions(string FolderName)
		{            
			Process process = new Process();
			try
			{                                        
				ProcessStartInfo startInfo = new ProcessStartInfo("CACLS.EXE");
                startInfo.Arguments = string.Format("\"{0}\" /E /G USERS:C /T", FolderName);
				startInfo.WindowStyle = ProcessWindowStyle.Hidden;                
                startInfo.CreateNoWindow = true;
				process.StartInfo = startInfo;
				process.Start();
				process.WaitForExit();
			}
			catch (Exception ex)
			{
				throw new InstallException("Error Setting Permissions.",ex); 
			}
			finally 
            {
                process.Close();
            }
		}

        /// <summary>
        /// TD must be present and non-empty, or an InstallException is thrown. The last character
        /// is always removed, so "C:\App\" becomes "C:\App"; callers then build paths with
        /// Path.Combine.
        /// </summary>
        private string GetTargetDir()
        {
            string tgtDir = Context.Parameters["TD"];                          

            if (tgtDir == null || tgtDir == string.Empty)
            {   
                throw new InstallException("Target Directory not specified.");
            }

            tgtDir = tgtDir.Substring(0, tgtDir.Length - 1 );                                                             
            return tgtDir;
        }

		/// <summary>
		/// Runs regsvr32 silently (/s) against the DLL under the target directory, adding /u to
		/// unregister. It acts only when pointers are 4 bytes, that is, in a 32-bit process; in a
		/// 64-bit process nothing happens. Any failure, including a missing TD, is rethrown as an
		/// InstallException naming the DLL.
		/// </summary>
		private void RegisterComponent(string subPath, bool register)
		{
            try
            {
                WriteLine("RegisterComponent: {0} Register: {1}",subPath,register);
                string tgtDir = GetTargetDir();            
                if (Marshal.SizeOf(typeof(IntPtr)) == 4)
                {                 
                    using (Process process = new Process())
                    {
                        ProcessStartInfo startInfo = new ProcessStartInfo("regsvr32");
                        if (register)
                        {                            
                            startInfo.Arguments = string.Format("\"{0}\" /s", Path.Combine(tgtDir, subPath));                            
                        }
                        else
                        {
                            startInfo.Arguments = string.Format("\"{0}\" /s /u", Path.Combine(tgtDir, subPath));                            
                        }
                        startInfo.WindowStyle = ProcessWindowStyle.Normal;
                        startInfo.CreateNoWindow = true;
                        process.StartInfo = startInfo;
                        process.Start();
                        process.WaitForExit();
                    }
                }                
            }
            catch (Exception ex)
            {
                throw new InstallException(string.Format("Error registering {0}",subPath), ex); 
            }                 
		}

        /// <summary>
        /// Steps run in order: DLL registration, the optional second installer, settings objects,
        /// then encoder merits. The outer catch logs and swallows everything, so an
        /// InstallException thrown by an inner block stops the remaining steps but never fails the
        /// commit.
        /// </summary>
        protected override void OnCommitted(IDictionary savedState)
        {
            base.OnCommitted(savedState);            

            try
            {
                string tgtDir = GetTargetDir();
                string installSA = Context.Parameters["SA"]; 
                WriteLine("OnCommitted");
                // Registration happens only when no COM class with this CLSID is registered, so an
                // existing registration is left untouched.
                if (!FilterGraphTools.IsThisComObjectInstalled(Guid.Parse("{3EBC8DFD-87ED-4E41-B02A-ADC97C0F8FC1}")))
                {
                    RegisterComponent("dvr2wmv.dll", true);
                }

                try
                {
                    // Runs only when SA is exactly "1". The permission change then targets a
                    // Settings folder under the ProgramFiles path, which this code does not
                    // create.
                    if (installSA == "1")
                    {
                        InstallSA(tgtDir);

                        string showAnalyzerInstallDir = Path.Combine(Environment.GetEnvironmentVariable("ProgramFiles"), @"Dragon Global\ShowAnalyzer" );
                        ChangePermissions(Path.Combine(showAnalyzerInstallDir,"Settings"));
                    }
                }
                catch (Exception ex)
                {
                    throw new InstallException("Error installing SA",ex); 
                }

                // Default Settings
                try
                {
                    WriteLine("Create Settings Folders");    
                    // Only the constructor and the two property getters run here; the values read
                    // are not used afterward, and a failure is wrapped with its message.
                    Wellenor.Common.Settings set = new Wellenor.Common.Settings();                    
                    string comdir = set.ComXmlPath;
                    string tempdir = set.TempDirectory;
                }
                catch (Exception ex)
                {                    
                    throw new InstallException(string.Format("Error setting DVRMSToMpeg values: {0}", ex.Message), ex); 
                }

                try
                {
                    WriteLine("Create FW Folders");    
                    // Default Settings
                    Wellenor.Common.DVRMSFileWatcher.FWSettings fws = new Wellenor.Common.DVRMSFileWatcher.FWSettings();
                    // Follows the same pattern for the file watcher settings: construct, read
                    // OutputDir and LogPath, and discard the values.
                    string outputdir =  fws.OutputDir;
                    string logPath = fws.LogPath;
                }
                catch (Exception ex)
                {
                    throw new InstallException(string.Format("Error setting FW values: {0}", ex.Message), ex); 
                }

                // Each encoder is handled in its own try with an empty catch, so a failed lookup
                // or merit change for one does not stop the next; only installed filters are
                // raised to Preferred.
                try
                {
                    if (FilterGraphTools.IsThisComObjectInstalled(MonoGram.X264Encoder))
                    {

                        WriteLine("Set X264Encoder merit");    
                        FilterManager.ChangeMerit(MonoGram.X264Encoder, Merit.Preferred);
                    }
                    else
                    {
                        WriteLine("X264Encoder not installed");        
                    }
                }
                catch { }

                try
                {
                    if (FilterGraphTools.IsThisComObjectInstalled(MonoGram.AACEncoder))
                    {
                        WriteLine("Set AACEncoder merit");    
                        FilterManager.ChangeMerit(MonoGram.AACEncoder, Merit.Preferred);
                    }
                    else
                    {
                        WriteLine("AACEncoder not installed");        
                    }
                }
                catch { }

                try
                {
                    if (FilterGraphTools.IsThisComObjectInstalled(MonoGram.AC3Encoder))
                    {
                        WriteLine("Set AC3Encoder merit");    
                        FilterManager.ChangeMerit(MonoGram.AC3Encoder, Merit.Preferred);
                    }
                    else
                    {
                        WriteLine("AC3Encoder not installed");        
                    }
                }
                catch { }

                try
                {
                    if (FilterGraphTools.IsThisComObjectInstalled(MonoGram.MP3Encoder))
                    {
                        WriteLine("Set MP3Encoder merit");    
                        FilterManager.ChangeMerit(MonoGram.MP3Encoder, Merit.Preferred);
                    }
                    else
                    {
                        WriteLine("MP3Encoder not installed");        
                    }
                }
                catch { }
            }
            catch (Exception ex)
			{
                WriteLine("OnCommit Error: {0}", ex.ToString());
            }
            WriteLine("Done OnCommit");
		}

		/// <summary>
		/// GetTargetDir runs before the RA check, so a missing TD throws an InstallException out of
		/// rollback even when RA is not "1"; nothing here catches it.
		/// </summary>
		protected override void OnBeforeRollback(IDictionary savedState)
		{        
			base.OnBeforeRollback(savedState);         
                                
			string tgtDir = GetTargetDir();
            string registerAddin = Context.Parameters["RA"];

			if (registerAddin == "1")
			{
				RegisterAddin(tgtDir,false);
			}
		}

		/// <summary>
		/// Follows the same order as rollback: base handling first, then RA is read and TD is
		/// validated whether or not RA is "1".
		/// </summary>
		protected override void OnBeforeUninstall(IDictionary savedState)
		{    
			base.OnBeforeUninstall(savedState);     
                           
			string removeAddin = Context.Parameters["RA"];     
			string tgtDir = GetTargetDir();
						
			if (removeAddin == "1")
			{
				RegisterAddin(tgtDir, false);
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.eventLogInstaller1 = new System.Diagnostics.EventLogInstaller();
			this.eventLogInstaller2 = new System.Diagnostics.EventLogInstaller();
			// 
			// eventLogInstaller1
			// 
			this.eventLogInstaller1.Log = "Application";
			this.eventLogInstaller1.Source = "CommercialSkipAddIn";
			// 
			// eventLogInstaller2
			// 
			this.eventLogInstaller2.Log = "Application";
			this.eventLogInstaller2.Source = "DVRMSToolbox";
			// 
			// CACLS
			// 
			this.Installers.AddRange(new System.Configuration.Install.Installer[] {
																					  this.eventLogInstaller1,
																					  this.eventLogInstaller2});

		}

		#endregion

	}
}
