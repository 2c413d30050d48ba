/*
 * Queues log messages from any thread and writes them, each stamped with the current time, to a
 * per-process file under the data path using one background thread. A static singleton is built
 * when the type is first used, and its constructor starts the writer thread. The static Log
 * overloads filter each message by level, then enqueue it and signal an event. The writer drains
 * the queue, closes the file whenever the queue runs dry, and sleeps on the event until more
 * arrives. Flush polls until the queue empties, and Stop ends the writer loop.
 */
using System;
using System.Collections.Generic;

using System.Threading;
using System.Collections;
using System.IO;
namespace zaltaNia.DvrmsToolbox.Shared
{
    public class FileLogger
    {
        Queue _wrappedQueue;
        protected Queue _logMe;
        /// <summary>
        /// Pairs a message with its level; ToString returns only the text, so the level is never
        /// written to the file.
        /// </summary>
        class LogMessage
        {
            public string message;
            public FileLoggerLevel level;
            public LogMessage(FileLoggerLevel level, string message)
            {
                this.message = message;
                this.level = level;
            }
            public override string ToString()
            {
                return message;
            }
        }
        /// <summary>
        /// Every static member works through this one instance.
        /// </summary>
        protected static FileLogger _instance = new FileLogger();

        Thread _logWriter;
        protected ManualResetEvent _mrLogWait;
        protected string _logName;
        virtual protected string LogName { get { return _logName; } }
        protected FileLoggerLevel _logLevel;
        protected bool _processMessages = true;

        Wellenor.Common.BaseSettings _bs = new Wellenor.Common.BaseSettings();
        protected FileLogger()
        {

            _logLevel = _bs.LogLevel;
            _wrappedQueue = new Queue();
            _logMe = Queue.Synchronized(_wrappedQueue);
            // Starts signalled, so the writer's first pass finds the queue empty, resets the event
            // and then waits.
            _mrLogWait = new ManualResetEvent(true);
            using (System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess())
            {
                // For example, process "app" with id 1234 logs to "app_1234.log".
                _logName = String.Format("{0}_{1}.log", proc.ProcessName, proc.Id);
            }
            _logWriter = new Thread(new ThreadStart(ProcessQueue));
            // As a background thread, the writer does not keep the process alive on exit.
            _logWriter.IsBackground = true;
            _logWriter.Start();
        }

        public static void Log(string format, params object[] args)
        {
            Log(String.Format(format, args));
        }

        public static void Log(string message)
        {
            Log(FileLoggerLevel.Important, message);
        }

        public static void Log(FileLoggerLevel level, string format, params object[] args)
        {
            Log(level, String.Format(format, args));
        }

        public static void Log(FileLoggerLevel level, string message)
        {
            if (_instance._logLevel == FileLoggerLevel.None) return;
            // Enqueue and Set share the lock the writer holds while it checks Count and calls
            // Reset, so a signal cannot be cleared between those two steps and leave a message
            // stranded.
            lock (_instance._logMe.SyncRoot)
            {
                // Levels act as bit flags, and every bit of the message level must be enabled; for
                // example, with flag values 1 and 2, a setting of 3 passes a level of 2, but a
                // setting of 1 does not.
                if ((level & _instance._logLevel) == level)
                {
                    _instance._logMe.Enqueue(new LogMessage(level, message));
                    _instance._mrLogWait.Set();
                }
            }
        }
        /// <summary>
        /// Flush the log.
        /// </summary>
        public static void Flush()
        {
            // loop until the queue is empty or the writer has ended. All we can really do is wait...
            while (true)
            {
                Thread.Sleep(100);
                lock (_instance._logMe.SyncRoot)
                {
                    // Also stops waiting once the writer has ended, since the queue would then
                    // never drain.
                    if (_instance._logMe.Count == 0 || !_instance._logWriter.IsAlive) break;
                }
            }
        }

        public static void Stop()
        {
            _instance._processMessages = false;
            // Wakes a waiting writer so it re-reads the flag and leaves its loop.
            _instance._mrLogWait.Set();
        }
        private void ProcessQueue()
        {
            StreamWriter sw = null;
            try
            {
                string fname = Path.Combine(Wellenor.Common.BaseSettings.DataPath, LogName);
                sw = File.AppendText(fname);
                sw.WriteLine("------------------------------------------------------------------------");
                while (_processMessages)
                {
                    LogMessage message = null;
                    lock (_logMe.SyncRoot)
                    {
                        if (_logMe.Count > 0)
                            message = _logMe.Dequeue() as LogMessage;
                        else
                            _mrLogWait.Reset();
                    }
                    if (message != null)
                    {
                        if (sw == null) sw = File.AppendText(fname);
                        sw.WriteLine("{0} : {1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ff"), message);
                    }
                    else
                    {
                        // The file is closed whenever the queue is empty and reopened for the next
                        // message, so it stays closed while the logger is idle.
                        if (sw != null)
                        {
                            sw.Flush();
                            sw.Dispose();
                            sw = null;
                        }
                        _mrLogWait.WaitOne();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the writer thread, and nothing more is written after that.
                Wellenor.Common.BaseSettings.WriteError(ex.Message);
            }
            finally
            {
                if (sw != null)
                {
                    try
                    {
                        sw.Flush();
                        sw.Dispose();
                    }
                    catch { }
                }
            }
        }
    }
}
