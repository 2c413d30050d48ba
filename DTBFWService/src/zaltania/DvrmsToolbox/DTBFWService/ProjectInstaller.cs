/*
 * Registers DTBService to run as LocalSystem with automatic start. After install commits it starts
 * the service, and before uninstall it stops it, in both cases by running the net command. Each
 * installer event appends its name and the saved-state entries to DTBInstallLog.log in the temp
 * folder. Failures in logging or in running net are swallowed so they cannot abort setup.
 * InitializeComponent runs in the constructor so both child installers are in Installers before
 * the framework processes them.
 */
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Security.Principal;
using System.Diagnostics;

namespace zaltania.DvrmsToolbox.DTBFWService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
            
            WriteLine("------------------------ DTBFWService Installer Initialized -------------------------");
        }

        /// <summary>
        /// Serializes appends to the log file within this installer instance.
        /// </summary>
        object lockObj = new object();

        protected override void OnCommitted(IDictionary savedState)
        {
            WriteLine("OnCommitted");
            WriteState(savedState);

            // The base call raises Committed first, and the service is started only after that.
            base.OnCommitted(savedState);
            NetService("start");
        }

        protected void WriteState(IDictionary savedState)
        {
            WriteLine("WriteState");
            // Writes one line per entry; for example, key X with value 1 gives "Key: X Value: 1".
            foreach (object key in savedState.Keys)
            {
                WriteLine("Key: {0} Value: {1}", key, savedState[key]);
            }
        }

        private void WriteLine(string text, params object[] values)
        {
            // The text goes through string.Format, so any literal braces in it must be doubled.
            WriteLine(string.Format(text, values));
        }

        private void WriteLine(string text)
        {
            try
            {
                lock (lockObj)
                {
                    // The file is opened in append mode and closed after every line, so each line
                    // is on disk even if setup stops partway; IO errors are ignored.
                    using (StreamWriter sw = new StreamWriter(Path.Combine(Path.GetTempPath(), "DTBInstallLog.log" ), true ) )
                    {
                        sw.WriteLine(text);
                        sw.Flush();
                    }
                }
            }
            catch
            {
            }
        }

        private void NetService(string what)
        {
            try
            {
                using (Process proc = new Process())
                {
                    ProcessStartInfo psi = new ProcessStartInfo("net");
                    // The verb comes from the caller; for example, "stop" gives the command line
                    // "net stop DTBService". The name must match ServiceName set in
                    // InitializeComponent.
                    psi.Arguments = string.Format("{0} DTBService", what);
                    psi.WindowStyle = ProcessWindowStyle.Normal;
                    proc.StartInfo = psi;
                    proc.Start();
                    // Blocks until net finishes, so the service has started or stopped before the
                    // installer step returns.
                    proc.WaitForExit();
                }
            }
            catch
            {
            }
        }

        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            WriteLine("OnBeforeUninstall");
            WriteState(savedState);

            // Any exception from the base event or the stop is swallowed, so uninstall carries on.
            try
            {
                base.OnBeforeUninstall(savedState);
                NetService("stop");
            }
            catch
            {
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            WriteLine("Uninstall");
            WriteState(savedState);

            base.Uninstall(savedState);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new ServiceProcessInstaller();
            this.serviceInstaller1 = new ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            this.serviceInstaller1.Description = ("The DTB File Watcher monitors folders for changes to files, then processes those files using defined Processing Conditions.");
            this.serviceInstaller1.DisplayName = "DTBService";
            this.serviceInstaller1.ServiceName = "DTBService";
            this.serviceInstaller1.StartType = ServiceStartMode.Automatic;
            this.Installers.AddRange(new Installer[2] {   this.serviceProcessInstaller1, this.serviceInstaller1 });
        }
        private global::System.ComponentModel.IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;
    }
}
