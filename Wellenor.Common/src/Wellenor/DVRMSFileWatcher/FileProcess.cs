/*
 * Watches the configured folders and keeps a queue of recordings that a worker pool hands to an
 * external program, one run per file. The watcher events and QueueMissingArtifacts add jobs
 * through TryQueue, and remote requests add them through Queue. The poll timer calls Dispatch,
 * which starts a worker thread for each job whose file has been quiet long enough. Each worker
 * runs the program and then writes a marker file that keeps the file from being queued again. The
 * queue, the jobs' fields and _stopped are shared across threads under _lock. Start must run
 * first, because until then _stopped is true and AddJob and Dispatch do nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Wellenor.Common;
using Wellenor.Common.DVRMSFileWatcher;
using zaltaNia.DvrmsToolbox.Shared;

namespace Wellenor.DVRMSFileWatcher
{
    /// <summary>
    /// The file watcher: queues the recordings that appear in the FWSettings folders and runs
    /// ProcessExe on each one once, on NumWorkers workers. Settings are read when it starts;
    /// WaitTime is in minutes and MinFileSize in megabytes, as the settings window shows them.
    /// </summary>
    public class FileProcess
    {
        /// <summary>
        /// One queued input file. Running is set by Dispatch when a worker takes the job. Process
        /// holds the external program only while it runs, so Stop kills just those.
        /// </summary>
        private class Job
        {
            public string InputFile;
            public string OutputFile;
            public string Action;
            /// <summary>
            /// Time the job was queued or last got a change event; Dispatch waits from whichever is
            /// later, this or the file's last write time.
            /// </summary>
            public DateTime Touched;
            public bool Running;
            public Process Process;
        }

        /// <summary>
        /// The one instance the remote services reach. Start sets it, and Stop clears it only if it
        /// still points to this instance.
        /// </summary>
        private static FileProcess _running;

        /// <summary>
        /// Guards _queue, _stopped and the Running, Touched and Process fields of every job.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Used only with Monitor.TryEnter in Poll, so at most one poll body runs at a time.
        /// </summary>
        private readonly object _pollLock = new object();
        private string _mode;
        private FWSettings _settings;
        private BaseSettings _baseSettings;
        private List<FileSystemWatcher> _watchers = new List<FileSystemWatcher>();
        private List<Job> _queue = new List<Job>();
        private Timer _pollTimer;
        private Timer _artifactTimer;
        private RemoteServicesServer _server;
        /// <summary>
        /// MinValue makes the first poll run Cleanup at once.
        /// </summary>
        private DateTime _lastCleanup = DateTime.MinValue;
        /// <summary>
        /// Starts true so AddJob and Dispatch refuse work until Start has run.
        /// </summary>
        private bool _stopped = true;

        public FileProcess(string mode)
        {
            _mode = mode;
        }

        /// <summary>
        /// The started watcher that AddinRemoteServices queues into; null when none runs.
        /// </summary>
        internal static FileProcess Running
        {
            get { return _running; }
        }

        public void Start()
        {
            _settings = new FWSettings();
            _baseSettings = new BaseSettings();
            // FileLogger writes into the data folder.
            BaseSettings.CreateDirectory(BaseSettings.DataPath);
            FileLogger.Log("FileProcess ({0}) starting, markers in {1}", _mode, _settings.LogPath);
            _stopped = false;

            foreach (string dir in _settings.ProcessDir)
            {
                // Blank entries are skipped because FileSystemWatcher rejects an empty path.
                if (string.IsNullOrEmpty(dir))
                {
                    continue;
                }

                FileSystemWatcher fsw = new FileSystemWatcher(dir);
                fsw.IncludeSubdirectories = _settings.WatchRecursive;
                // FileName gives the create, delete and rename events. LastWrite and Size give
                // change events while a file grows, and these restart the job's wait in OnChanged.
                fsw.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.Size;
                fsw.Created += new FileSystemEventHandler(OnCreated);
                fsw.Changed += new FileSystemEventHandler(OnChanged);
                fsw.Deleted += new FileSystemEventHandler(OnDeleted);
                fsw.Renamed += new RenamedEventHandler(OnRenamed);
                fsw.EnableRaisingEvents = true;
                _watchers.Add(fsw);
                FileLogger.Log("Watching {0} for {1}", dir, _settings.WatchFilter);
            }

            _running = this;
            _server = new RemoteServicesServer();

            // Due at once, then every PollTime seconds, never under one second: PollTime 0 gives a
            // 1000 ms period.
            _pollTimer = new Timer(new TimerCallback(Poll), null, 0, Math.Max(1, _settings.PollTime) * 1000);

            if (_settings.ProcessFilesMissingArtifacts)
            {
                // One-shot timer (period Infinite) that fires after ArtifactScanInterval seconds;
                // a negative value is treated as zero.
                _artifactTimer = new Timer(new TimerCallback(QueueMissingArtifacts), null, Math.Max(0, _settings.ArtifactScanInterval) * 1000, Timeout.Infinite);
            }
        }

        public void Stop()
        {
            List<Job> running = new List<Job>();

            lock (_lock)
            {
                // Set under the lock before anything is torn down, so AddJob, Dispatch and the
                // start check in Run all see it. Jobs with a live Process are gathered here and
                // killed only after the lock is released.
                _stopped = true;
                foreach (Job job in _queue)
                {
                    if (job.Process != null)
                    {
                        running.Add(job);
                    }
                }
            }

            foreach (FileSystemWatcher fsw in _watchers)
            {
                fsw.EnableRaisingEvents = false;
                fsw.Dispose();
            }
            _watchers.Clear();

            if (_pollTimer != null)
            {
                _pollTimer.Dispose();
                _pollTimer = null;
            }

            if (_artifactTimer != null)
            {
                _artifactTimer.Dispose();
                _artifactTimer = null;
            }

            if (_server != null)
            {
                _server.Dispose();
                _server = null;
            }

            if (_running == this)
            {
                _running = null;
            }

            // A run cut short leaves no marker, so the file is taken again after a restart.
            foreach (Job job in running)
            {
                try
                {
                    job.Process.Kill();
                }
                catch (Exception ex)
                {
                    FileLogger.Log("Could not stop the run for {0}: {1}", job.InputFile, ex.Message);
                }
            }

            FileLogger.Log("FileProcess ({0}) stopped", _mode);
        }

        /// <summary>
        /// Queues a file sent through AddinRemoteServices: it is processed even when its marker
        /// exists. An empty outFile means the file's name in OutputDir; action names the profile.
        /// </summary>
        internal void Queue(string file, string outFile, string action)
        {
            // A remote job still waits WaitTime minutes, because AddJob sets Touched to now.
            // Dispatch here only starts it early when WaitTime is zero.
            if (!File.Exists(file))
            {
                FileLogger.Log("Remote request ignored, file not found: {0}", file);
                return;
            }

            if (AddJob(file, outFile, action))
            {
                FileLogger.Log("Queued by remote request: {0}", file);
                Dispatch();
            }
        }

        /// <summary>
        /// True when the file's extension is in a list such as ".dvr-ms,.mpg" or "txt;edl"
        /// (case and leading dots do not matter).
        /// </summary>
        internal static bool HasExtension(string file, string extensions)
        {
            // "Show.DVR-MS" gives "DVR-MS", which equals the list item "dvr-ms". A file with no
            // extension gives "", and empty items are dropped from the list, so it never matches.
            string ext = Path.GetExtension(file).TrimStart('.');

            foreach (string item in SplitExtensions(extensions))
            {
                if (string.Equals(item, ext, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        private static List<string> SplitExtensions(string extensions)
        {
            List<string> list = new List<string>();

            // A null list counts as empty, and then HasExtension is false for every file.
            foreach (string item in (extensions ?? string.Empty).Split(',', ';'))
            {
                string ext = item.Trim().TrimStart('.');
                if (ext.Length > 0)
                {
                    list.Add(ext);
                }
            }

            return list;
        }

        private string MarkerPath(string file)
        {
            // Keyed by file name only: with prefix "done_", "D:\TV\Show.dvr-ms" maps to
            // "done_Show.dvr-ms" in LogPath. Files of the same name in different folders therefore
            // share one marker.
            return Path.Combine(_settings.LogPath, _settings.ProcessedFilePrefix + Path.GetFileName(file));
        }

        private bool AddJob(string file, string outFile, string action)
        {
            // Full paths make the duplicate check below independent of how the caller spelled the
            // path; the comparison ignores case.
            string path = Path.GetFullPath(file);

            lock (_lock)
            {
                // Returns false when stopped or already queued, so callers log and dispatch only
                // for a new job.
                if (_stopped)
                {
                    return false;
                }

                foreach (Job queued in _queue)
                {
                    if (string.Equals(queued.InputFile, path, StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }
                }

                Job job = new Job();
                job.InputFile = path;
                // With no outFile, "D:\TV\Show.dvr-ms" and OutputDir "E:\Out" give
                // "E:\Out\Show.dvr-ms".
                job.OutputFile = string.IsNullOrEmpty(outFile) ? Path.Combine(_settings.OutputDir, Path.GetFileName(path)) : outFile;
                job.Action = action;
                job.Touched = DateTime.Now;
                _queue.Add(job);
            }

            return true;
        }

        /// <summary>
        /// Queues a watched file unless it is done (its marker exists) or smaller than MinFileSize
        /// megabytes.
        /// </summary>
        private void TryQueue(string file)
        {
            try
            {
                if (!HasExtension(file, _settings.WatchFilter) || !File.Exists(file) || File.Exists(MarkerPath(file)))
                {
                    return;
                }

                // MinFileSize is in megabytes and the product is computed as a long: 100 gives
                // 104,857,600 bytes, and 0 admits any file.
                if (new FileInfo(file).Length >= _settings.MinFileSize * 1024L * 1024L && AddJob(file, null, null))
                {
                    FileLogger.Log("Queued: {0}", file);
                }
            }
            catch (Exception ex)
            {
                // The file may go while it is looked at; an event handler must not throw.
                FileLogger.Log("Error queueing {0}: {1}", file, ex.Message);
            }
        }

        private void OnCreated(object sender, FileSystemEventArgs e)
        {
            // Only the log line depends on the filter here; TryQueue checks the extension again
            // itself.
            if (_settings.LogCreate && HasExtension(e.FullPath, _settings.WatchFilter))
            {
                FileLogger.Log("Created: {0}", e.FullPath);
            }

            TryQueue(e.FullPath);
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            if (!HasExtension(e.FullPath, _settings.WatchFilter))
            {
                return;
            }

            if (_settings.LogUpdate)
            {
                FileLogger.Log("Changed: {0}", e.FullPath);
            }

            bool queued = false;
            string path = Path.GetFullPath(e.FullPath);
            lock (_lock)
            {
                foreach (Job job in _queue)
                {
                    if (string.Equals(job.InputFile, path, StringComparison.OrdinalIgnoreCase))
                    {
                        // Still being written: the wait starts again.
                        job.Touched = DateTime.Now;
                        queued = true;
                    }
                }
            }

            // A file the queue does not hold, such as one that was too small when it was created,
            // can be queued on a later change once it has grown.
            if (!queued && _settings.QueueUpdates)
            {
                TryQueue(e.FullPath);
            }
        }

        private void OnRenamed(object sender, RenamedEventArgs e)
        {
            // The new name is handled as a created file. A job still under the old name stays
            // queued until Dispatch finds its file gone and drops it.
            OnCreated(sender, e);
        }

        private void OnDeleted(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (HasExtension(e.FullPath, _settings.WatchFilter))
                {
                    if (_settings.LogDelete)
                    {
                        FileLogger.Log("Deleted: {0}", e.FullPath);
                    }

                    lock (_lock)
                    {
                        // Running jobs stay in the queue; their worker removes them when the run
                        // ends.
                        _queue.RemoveAll(job => !job.Running && string.Equals(job.InputFile, Path.GetFullPath(e.FullPath), StringComparison.OrdinalIgnoreCase));
                    }

                    // Removing the marker lets a later file of the same name be processed again.
                    if (_settings.ResetOnDelete && File.Exists(MarkerPath(e.FullPath)))
                    {
                        File.Delete(MarkerPath(e.FullPath));
                    }
                }

                // Automatic cleanup: the deleted recording's CleanupExt files go with it.
                if (_settings.HandleDelete && HasExtension(e.FullPath, _settings.VideoTypes))
                {
                    foreach (string ext in SplitExtensions(_settings.CleanupExt))
                    {
                        // The extension may be given without a dot: "Show.dvr-ms" with "edl" gives
                        // "Show.edl".
                        string sidecar = Path.ChangeExtension(e.FullPath, ext);
                        if (File.Exists(sidecar))
                        {
                            File.Delete(sidecar);
                            FileLogger.Log("Deleted with {0}: {1}", e.FullPath, sidecar);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.Log("Error handling the delete of {0}: {1}", e.FullPath, ex.Message);
            }
        }

        /// <summary>
        /// Once after start: queues the watched files that have no commercials file yet.
        /// </summary>
        private void QueueMissingArtifacts(object notUsed)
        {
            try
            {
                SearchOption option = _settings.WatchRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

                foreach (string dir in _settings.ProcessDir)
                {
                    if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
                    {
                        continue;
                    }

                    // Every file is listed here; TryQueue applies WatchFilter, the marker and the
                    // size limit.
                    foreach (string file in Directory.GetFiles(dir, "*", option))
                    {
                        if (!HasCommercials(file))
                        {
                            TryQueue(file);
                        }
                    }
                }

                // Files already quiet for WaitTime start now, without waiting for the next poll.
                Dispatch();
            }
            catch (Exception ex)
            {
                FileLogger.Log("Error scanning for files missing artifacts: {0}", ex.ToString());
            }
        }

        private bool HasCommercials(string file)
        {
            // The file counts as having commercials when an .xml or .edl of the same name sits
            // beside it, or when an .xml of that name is in ComXmlPath.
            string xml = Path.ChangeExtension(file, "xml");

            return File.Exists(xml) || File.Exists(Path.ChangeExtension(file, "edl")) || File.Exists(Path.Combine(_baseSettings.ComXmlPath, Path.GetFileName(xml)));
        }

        private void Poll(object notUsed)
        {
            // A slow poll makes the next one return at once rather than run beside it.
            if (!Monitor.TryEnter(_pollLock))
            {
                return;
            }

            try
            {
                // Cleanup runs at most once a day and inside the poll lock, so polls that fire
                // during a long cleanup return at once.
                if (_lastCleanup.AddDays(1) <= DateTime.Now)
                {
                    _lastCleanup = DateTime.Now;
                    Cleanup();
                }

                Dispatch();

                if (_settings.LogCheck)
                {
                    int waiting = 0;
                    int running = 0;
                    lock (_lock)
                    {
                        foreach (Job job in _queue)
                        {
                            if (job.Running)
                            {
                                running++;
                            }
                            else
                            {
                                waiting++;
                            }
                        }
                    }
                    FileLogger.Log("Checked queue: {0} waiting, {1} running", waiting, running);
                }
            }
            catch (Exception ex)
            {
                FileLogger.Log("Error in FileProcess poll: {0}", ex.ToString());
            }
            finally
            {
                Monitor.Exit(_pollLock);
            }
        }

        /// <summary>
        /// Deletes CleanupExt files older than CleanupDays whose recording (a VideoTypes file of
        /// the same name) is gone, in OutputDir and, with IncludeWatchedFolders, the watched
        /// folders.
        /// </summary>
        private void Cleanup()
        {
            // A CleanupDays of zero or less turns cleanup off.
            if (_settings.CleanupDays <= 0)
            {
                return;
            }

            // CleanupDays 7 limits deletion to files last written more than seven days ago.
            DateTime limit = DateTime.Now.AddDays(-_settings.CleanupDays);
            List<string> videoTypes = SplitExtensions(_settings.VideoTypes);
            List<KeyValuePair<string, SearchOption>> folders = new List<KeyValuePair<string, SearchOption>>();

            // OutputDir is searched only at its top level.
            folders.Add(new KeyValuePair<string, SearchOption>(_settings.OutputDir, SearchOption.TopDirectoryOnly));
            if (_settings.IncludeWatchedFolders)
            {
                foreach (string dir in _settings.ProcessDir)
                {
                    folders.Add(new KeyValuePair<string, SearchOption>(dir, _settings.WatchRecursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly));
                }
            }

            foreach (KeyValuePair<string, SearchOption> folder in folders)
            {
                if (string.IsNullOrEmpty(folder.Key) || !Directory.Exists(folder.Key))
                {
                    continue;
                }

                foreach (string file in Directory.GetFiles(folder.Key, "*", folder.Value))
                {
                    if (!HasExtension(file, _settings.CleanupExt) || File.GetLastWriteTime(file) >= limit)
                    {
                        continue;
                    }

                    bool hasVideo = false;
                    // "Show.edl" is kept while, for example, "Show.dvr-ms" exists in the same
                    // folder.
                    foreach (string ext in videoTypes)
                    {
                        if (File.Exists(Path.ChangeExtension(file, ext)))
                        {
                            hasVideo = true;
                        }
                    }

                    if (!hasVideo)
                    {
                        try
                        {
                            File.Delete(file);
                            FileLogger.Log("Cleanup deleted {0}", file);
                        }
                        catch (Exception ex)
                        {
                            FileLogger.Log("Cleanup could not delete {0}: {1}", file, ex.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the jobs that have waited WaitTime minutes since their file was last written,
        /// while fewer than NumWorkers run.
        /// </summary>
        private void Dispatch()
        {
            lock (_lock)
            {
                if (_stopped)
                {
                    return;
                }

                // Counts the jobs already running, so the limit covers workers started by earlier
                // calls.
                int running = 0;
                foreach (Job job in _queue)
                {
                    if (job.Running)
                    {
                        running++;
                    }
                }

                // A copy is iterated because jobs whose file is gone are removed inside the loop.
                foreach (Job job in _queue.ToArray())
                {
                    // NumWorkers below one counts as one. Jobs left waiting are tried again in
                    // queue order on the next call.
                    if (running >= Math.Max(1, _settings.NumWorkers))
                    {
                        break;
                    }

                    if (job.Running)
                    {
                        continue;
                    }

                    if (!File.Exists(job.InputFile))
                    {
                        FileLogger.Log("Dropped from the queue, file is gone: {0}", job.InputFile);
                        _queue.Remove(job);
                        continue;
                    }

                    // With WaitTime 5, a last write at 10:00 and Touched at 9:58, the job can
                    // start from 10:05 on.
                    DateTime written = File.GetLastWriteTime(job.InputFile);
                    DateTime last = written > job.Touched ? written : job.Touched;
                    if (DateTime.Now - last < TimeSpan.FromMinutes(_settings.WaitTime))
                    {
                        continue;
                    }

                    // Marked under the lock before the thread starts, so a concurrent Dispatch
                    // neither starts it twice nor misses it in the worker count.
                    job.Running = true;
                    running++;

                    Thread worker = new Thread(new ParameterizedThreadStart(Work));
                    // A background thread does not keep the process alive after the program ends.
                    worker.IsBackground = true;
                    worker.Start(job);
                }
            }
        }

        /// <summary>
        /// The job leaves the queue whether the run succeeded or threw. The Dispatch that follows
        /// fills the freed worker slot.
        /// </summary>
        private void Work(object state)
        {
            Job job = (Job)state;

            try
            {
                Run(job);
            }
            catch (Exception ex)
            {
                FileLogger.Log("Error processing {0}: {1}", job.InputFile, ex.ToString());
            }
            finally
            {
                lock (_lock)
                {
                    _queue.Remove(job);
                }

                Dispatch();
            }
        }

        private void Run(Job job)
        {
            string exe = _settings.ProcessExe;
            // A relative name is taken from the program folder only when the file exists there;
            // otherwise it is passed on as given.
            if (!Path.IsPathRooted(exe) && File.Exists(Path.Combine(lows.AppPath, exe)))
            {
                exe = Path.Combine(lows.AppPath, exe);
            }

            // ProcessArg takes {0} as the input file and {1} as the output file.
            string args = string.Format(_settings.ProcessArg, job.InputFile, job.OutputFile);
            if (!string.IsNullOrEmpty(job.Action))
            {
                // A job from a remote request names its profile with /act.
                args += string.Format(" /act=\"{0}\"", job.Action);
            }

            StringBuilder output = new StringBuilder();
            output.AppendFormat("{0} {1} {2}{3}", DateTime.Now, exe, args, Environment.NewLine);
            FileLogger.Log("Processing {0}: {1} {2}", job.InputFile, exe, args);

            ProcessStartInfo psi = new ProcessStartInfo(exe, args);
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;

            using (Process proc = new Process())
            {
                // Standard output and standard error go into one buffer. The handlers can run on
                // different threads, hence the lock on the builder.
                DataReceivedEventHandler collect = delegate(object sender, DataReceivedEventArgs e)
                {
                    if (e.Data != null)
                    {
                        lock (output)
                        {
                            output.AppendLine(e.Data);
                        }
                    }
                };
                proc.StartInfo = psi;
                proc.OutputDataReceived += collect;
                proc.ErrorDataReceived += collect;

                // Starting under the lock with the _stopped check means Stop either finds Process
                // set and kills it, or Run sees the stop and never starts the program.
                lock (_lock)
                {
                    if (_stopped)
                    {
                        return;
                    }
                    proc.Start();
                    job.Process = proc;
                }

                // Asynchronous reading can only begin after Start.
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
                proc.WaitForExit();

                lock (_lock)
                {
                    // Cleared under the lock so Stop does not try to kill a process that has
                    // already exited.
                    job.Process = null;
                    if (_stopped)
                    {
                        return;
                    }
                }

                // The exit code goes into the marker text, but the marker below is written for any
                // exit code, so a failed run is not queued again.
                output.AppendFormat("Exit code: {0}{1}", proc.ExitCode, Environment.NewLine);
                FileLogger.Log("Processed {0}, exit code {1}", job.InputFile, proc.ExitCode);
            }

            // The marker holds the run's command and output; while it exists the file is done.
            File.WriteAllText(MarkerPath(job.InputFile), output.ToString());
        }
    }
}
