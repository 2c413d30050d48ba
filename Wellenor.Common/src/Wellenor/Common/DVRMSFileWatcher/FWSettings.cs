/*
 * Holds the named settings of a file watcher that watches folders for recordings by extension,
 * runs an external program on them, and cleans up an output folder. Each public property carries a
 * SaveInRegistry attribute with a flag and a default value, and the constructor passes the name
 * "FileWatcher" to BaseSettings. Some getters derive a fallback: OutputDir and LogPath build a
 * folder under BaseSettings.DataPath and create it, and ProcessDir falls back to
 * BaseSettings.RecordedTvPath. The ProcessDir and VideoTypes setters do not store their input as
 * given: ProcessDir drops folders that do not exist, and VideoTypes rewrites the list into a
 * lowercase, comma-separated form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Wellenor.Common.DVRMSFileWatcher
{
    [Serializable]
    public class FWSettings : BaseSettings
    {
        private string _ProcessExe = "DVRMStoMPEG.exe";
        /// <summary>
        /// The argument template has two placeholders, {0} and {1}, each already wrapped in quotes
        /// so a path with spaces stays a single argument.
        /// </summary>
        private string _ProcessArg = "/if=\"{0}\" /of=\"{1}\"";
        /// <summary>
        /// This field starts as null, and the OutputDir getter substitutes its default only for the
        /// exact empty string, so an unassigned value reads back as null.
        /// </summary>
        private string _OutputDir;
        private string[] _ProcessDir;
        private int _waitTime = 5;
        private bool _handleDeletes;
        private int _pollTime = 30;
        private bool _logDelete;
        private bool _logUpdate;
        private bool _logCreate;
        private bool _logCheck;
        private bool _queueUpdates;
        private string _proccessFilePrefix = "fileprocess";
        private int _numWorkers = 1;
        private int _cleanupDays = 7;
        private bool _includeWatchedFolders = true;
        private string _cleanupExt = "txt,edl,log";
        private int _port = 9199;
        private string _watchFilter = ".dvr-ms,.mpg,.ts";
        private string _logPath = string.Empty;
        private string _videoTypes = ".mpg,.ts,.dvr-ms,.avi,.mp4,.mp4v";
        /// <summary>
        /// This field has no initializer, so CleanupFilter reads null until a value is assigned.
        /// </summary>
        private string[] _cleanupFilter;
        private int _minFileSize = 0;
        private int _minProcessingInterval = 30;
        private bool _resetOnDelete = true;
        private bool _watchRecursive = false;
        private bool _processFilesMissingArtifacts = true;
        private int _maxInstances = 5;
        private int _artifactScanInterval = 15;

        [SaveInRegistry(true, "DVRMStoMPEG.exe")]
        public string ProcessExe
        {
            get { return _ProcessExe; }
            set { _ProcessExe = value; }
        }

        [SaveInRegistry(true, "/if=\"{0}\" /of=\"{1}\"")]
        public string ProcessArg
        {
            get { return _ProcessArg; }
            set { _ProcessArg = value; }
        }

        [SaveInRegistry(true, "")]
        public string OutputDir
        {
            get
            {
                // The default path is rebuilt and its folder created on every read, because the
                // result is not stored back into the field.
                if (_OutputDir == string.Empty)
                {
                    string p = System.IO.Path.Combine(BaseSettings.DataPath, "Output");
                    BaseSettings.CreateDirectory(p);

                    return p;
                }
                else
                {
                    return _OutputDir;
                }
            }
            set { _OutputDir = value; }
        }

        [SaveInRegistry(true, null)]
        public string[] ProcessDir
        {
            get
            {
                // When nothing has been assigned, each read returns a new one-element array
                // holding RecordedTvPath, and that array is not kept.
                if (_ProcessDir == null)
                    return new string[] { BaseSettings.RecordedTvPath };

                return _ProcessDir;
            }
            set
            {
                List<string> Retval = new List<string>();

                // Only folders that exist when the value is assigned are kept, for example
                // {existing folder, missing folder} stores just the existing one. If none exist,
                // an empty array is stored, and the getter then returns that empty array instead
                // of the RecordedTvPath fallback.
                foreach (string s in value)
                {
                    if (System.IO.Directory.Exists(s))
                    {
                        Retval.Add(s);
                    }
                }

                _ProcessDir = Retval.ToArray();
            }
        }

        [SaveInRegistry(true, 5)]
        public int WaitTime { get { return _waitTime; } set { _waitTime = value; } }

        [SaveInRegistry(true, false)]
        public bool HandleDelete { get { return _handleDeletes; } set { _handleDeletes = value; } }

        [SaveInRegistry(true, 30)]
        public int PollTime { get { return _pollTime; } set { _pollTime = value; } }

        /// <summary>
        /// Log file deletes?
        /// </summary>
        [SaveInRegistry(true, false)]
        public bool LogDelete { get { return _logDelete; } set { _logDelete = value; } }

        /// <summary>
        /// Log file updates?
        /// </summary>
        [SaveInRegistry(true, false)]
        public bool LogUpdate { get { return _logUpdate; } set { _logUpdate = value; } }

        /// <summary>
        /// Log file creates?
        /// </summary>
        [SaveInRegistry(true, false)]
        public bool LogCreate { get { return _logCreate; } set { _logCreate = value; } }

        /// <summary>
        /// Should the event loop log its activities?
        /// </summary>
        [SaveInRegistry(true, false)]
        public bool LogCheck { get { return _logCheck; } set { _logCheck = value; } }

        /// <summary>
        /// Will the file mointor that processes file updates allow multiple updates?
        /// </summary>
        [SaveInRegistry(true, false)]
        public bool QueueUpdates { get { return _queueUpdates; } set { _queueUpdates = value; } }

        /// <summary>
        /// Letter of file path. File name is appended at the end.
        /// </summary>
        [SaveInRegistry(true, "fileprocess")]
        public string ProcessedFilePrefix
        {
            get { return _proccessFilePrefix; }
            set { _proccessFilePrefix = value; }
        }

        /// <summary>
        /// Number of worker threads for file monitor.
        /// </summary>
        [SaveInRegistry(true, 1)]
        public int NumWorkers { get { return _numWorkers; } set { _numWorkers = value; } }

        /// <summary>
        /// Number of days before Output directory is cleaned.
        /// </summary>
        [SaveInRegistry(true, 7)]
        public int CleanupDays { get { return _cleanupDays; } set { _cleanupDays = value; } }

        /// <summary>
        /// Include child directories when cleaning.
        /// </summary>
        [SaveInRegistry(true, true)]
        public bool IncludeWatchedFolders { get { return _includeWatchedFolders; } set { _includeWatchedFolders = value; } }

        /// <summary>
        /// Which extension to delete in the output directory.
        /// </summary>
        [SaveInRegistry(true, "txt,edl,log,srt,properties")]
        public string CleanupExt { get { return _cleanupExt; } set { _cleanupExt = value; } }

        /// <summary>
        /// IP Port of the filewatch server
        /// </summary>
        [SaveInRegistry(true, 9199)]
        public int Port { get { return _port; } set { _port = value; } }

        /// <summary>
        /// Which extensions are monitored?
        /// </summary>
        [SaveInRegistry(true, ".dvr-ms,.mpg,.ts,.wtv")]
        public string WatchFilter { get { return _watchFilter; } set { _watchFilter = value; } }

        /// <summary>
        /// Path to store log files.
        /// </summary>
        [SaveInRegistry(false, "")]
        public string LogPath
        {
            get
            {
                // The computed path is cached in the field, so only the first read with an empty
                // field combines the path and creates the folder. Later reads return the stored
                // path.
                if (_logPath == string.Empty)
                {
                    _logPath = System.IO.Path.Combine(BaseSettings.DataPath, "FWLogs");
                    BaseSettings.CreateDirectory(_logPath);
                    return _logPath;
                }
                else
                {
                    return _logPath;
                }
            }

            set { _logPath = value; }
        }

        /// <summary>
        /// Default extensions monitored by tracker.
        /// </summary>
        [SaveInRegistry(true, ".mpg,.ts,.dvr-ms,.avi,.mp4,.mp4v,.wtv")]
        public string VideoTypes
        {
            get { return _videoTypes; }
            set
            {
                List<string> v = new List<string>();
                // Commas and semicolons both separate entries, and empty entries are dropped.
                // Spaces around an entry are not trimmed.
                v.AddRange(value.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries));

                StringBuilder s = new StringBuilder();

                foreach (string t in v)
                {
                    // Each entry is lowercased with the current culture and followed by a comma.
                    // For example ".MPG;.TS,,.avi" is stored as ".mpg,.ts,.avi,", with a trailing
                    // comma that the field initializer's value does not have.
                    s.AppendFormat("{0},", t.ToLower());
                }

                _videoTypes = s.ToString();
            }
        }

        /// <summary>
        /// Regex string for deleted files on cleanup.
        /// </summary>
        [SaveInRegistry(false, new string[] { "_[^_]+_JRSidecar.xml" })]
        public string[] CleanupFilter { get { return _cleanupFilter; } set { _cleanupFilter = value; } }

        /// <summary>
        /// Min filesize before deleting.
        /// </summary>
        [SaveInRegistry(true, 0)]
        public int MinFileSize { get { return _minFileSize; } set { _minFileSize = value; } }

        /// <summary>
        /// How often to process a file.
        /// </summary>
        [SaveInRegistry(true, 30)]
        public int MinProcessingInterval { get { return _minProcessingInterval; } set { _minProcessingInterval = value; } }
        
        [SaveInRegistry(true, true)]
        public bool ResetOnDelete { get { return _resetOnDelete; } set { _resetOnDelete = value; } }

        [SaveInRegistry(true, false)]
        public bool WatchRecursive { get { return _watchRecursive; } set { _watchRecursive = value; } }

        /// <summary>
        /// Whether or not to process files with missing artifacts
        /// </summary>
        [SaveInRegistry(true, true)]
        public bool ProcessFilesMissingArtifacts { get { return _processFilesMissingArtifacts; } set { _processFilesMissingArtifacts = value; } }

        [SaveInRegistry(true, 5)]
        public int MaxIntances { get { return _maxInstances; } set { _maxInstances = value; } }

        /// <summary>
        /// Number of seconds to wait before scanning for missing artifacts.
        /// </summary>
        [SaveInRegistry(true, 15)]
        public int ArtifactScanInterval { get { return _artifactScanInterval; } set { _artifactScanInterval = value; } }

        /// <summary>
        /// The base class receives the name "FileWatcher" for this group of settings.
        /// </summary>
        public FWSettings()
            : base("FileWatcher")
        {
        }
    }
}
