/*
 * Tests shared components, and provides helpers the other test classes call. Settings round-trip
 * through the registry, and ClearSettings deletes the keys before and after so defaults are read
 * fresh. FileLogger is checked against the per-process log under DataPath. DVRMStoMpegSemaphore is
 * checked within one process and against a second process, which StartHolder launches from this
 * same assembly and which holds a slot until its input closes or it is killed. AsfParse reads a
 * header that BuildAsf assembles from ASF objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Wellenor.Common;
using Wellenor.Common.DVRMSFileWatcher;
using zaltaNia.DvrmsToolbox.Shared;
using Xunit;

namespace DVRMSToolbox.Tests
{
    public class CommonTests
    {
        [Fact]
        public void SettingsSaveAndLoadThroughTheRegistry()
        {
            // The folder must exist, since the nonexistent second folder is dropped and only this
            // one comes back from the saved settings.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dtb-settings")).FullName;
            // Without clearing first, values saved by an earlier run would hide the defaults of 5
            // and BelowNormal.
            ClearSettings();

            FWSettings fws = new FWSettings();
            Assert.Equal(5, fws.MaxIntances);
            Assert.Equal(ProcessPriorityClass.BelowNormal, new Settings().DefaultPriority);

            fws.MaxIntances = 3;
            fws.ProcessDir = new string[] { dir, "/no/such/folder" };
            fws.Save();
            Settings settings = new Settings();
            settings.DefaultPriority = ProcessPriorityClass.Idle;
            settings.Save();

            FWSettings fwsLoaded = new FWSettings();
            Assert.Equal(3, fwsLoaded.MaxIntances);
            Assert.Equal(new string[] { dir }, fwsLoaded.ProcessDir);
            Assert.Equal(ProcessPriorityClass.Idle, new Settings().DefaultPriority);
            ClearSettings();
        }

        [Fact]
        public void FileLoggerWritesToTheDataPathLog()
        {
            string message = "logger test " + Guid.NewGuid();
            FileLogger.Log("{0}", message);
            FileLogger.Flush();

            string log;
            using (Process p = Process.GetCurrentProcess())
            {
                log = Path.Combine(BaseSettings.DataPath, string.Format("{0}_{1}.log", p.ProcessName, p.Id));
            }
            // The file is written by a background writer, so the check polls. ReadShared opens the
            // file with ReadWrite sharing, so the read succeeds while the logger still has the
            // file open.
            Assert.True(Eventually(() => File.Exists(log) && ReadShared(log).Contains(message)));

            // Fresh loggers in turn: each writer knows its file when it starts, and Flush returns
            // once the writer has stopped, though a message is left queued.
            FileLogger processLogger = OwnLogger.Instance;
            try
            {
                for (int i = 0; i < 5; i++)
                {
                    OwnLogger.Instance = new OwnLogger();
                    FileLogger.Log("{0} {1}", message, i);
                    Assert.True(Eventually(() => ReadShared(log).Contains(message + " " + i)));
                    FileLogger.Stop();
                    FileLogger.Log(message);
                    // A background thread with a 5 s Join turns a Flush that never returns into a
                    // failed assertion, and it does not keep the test process alive.
                    Thread flush = new Thread(FileLogger.Flush) { IsBackground = true };
                    flush.Start();
                    Assert.True(flush.Join(5000));
                }
            }
            finally
            {
                OwnLogger.Instance = processLogger;
            }
        }

        /// <summary>
        /// Derives from FileLogger only to reach its static _instance, which the loop replaces with
        /// a fresh logger each time.
        /// </summary>
        private class OwnLogger : FileLogger
        {
            internal static FileLogger Instance { get { return _instance; } set { _instance = value; } }
        }

        [Fact]
        public void SemaphoreLimitsSlotsWithinAProcess()
        {
            using (DVRMStoMpegSemaphore first = new DVRMStoMpegSemaphore(1))
            using (DVRMStoMpegSemaphore second = new DVRMStoMpegSemaphore(1))
            {
                Assert.True(first.WaitOne(1000, false));
                // One instance holds at most one slot.
                Assert.False(first.WaitOne(0, false));
                Assert.False(second.WaitOne(300, false));
                Assert.True(first.Release());
                Assert.True(second.WaitOne(1000, false));
                Assert.True(second.Release());
                // Releasing a slot this instance does not hold returns false instead of throwing.
                Assert.False(second.Release());
            }
        }

        [Fact]
        public void SemaphoreLimitsASecondProcessAndFreesACrashedHoldersSlot()
        {
            using (DVRMStoMpegSemaphore semaphore = new DVRMStoMpegSemaphore(1))
            {
                using (Process holder = StartHolder())
                {
                    Assert.False(semaphore.WaitOne(500, false));
                    // Closing the holder's input lets it exit normally and give up its slot, so
                    // the wait that follows succeeds.
                    holder.StandardInput.Close();
                    holder.WaitForExit();
                    Assert.True(semaphore.WaitOne(5000, false));
                    semaphore.Release();
                }

                using (Process holder = StartHolder())
                {
                    // A killed holder never releases its slot; ReleaseOne, given its process id,
                    // frees the slot so the next wait succeeds.
                    holder.Kill();
                    holder.WaitForExit();
                    Assert.True(DVRMStoMpegSemaphore.ReleaseOne(holder.Id));
                    Assert.True(semaphore.WaitOne(1000, false));
                    semaphore.Release();
                }
            }
        }

        [Fact]
        public void AsfParseReadsFilePropertiesAndAttributes()
        {
            string file = Path.Combine(Path.GetTempPath(), "dtb-test.dvr-ms");
            File.WriteAllBytes(file, BuildAsf("A Show", "Pilot"));

            Dictionary<string, AsfMetadataItem> attributes = new AsfParse(file).GetAttributes();

            // The attributes merge the File Properties values (Duration as a QWORD in 100 ns
            // units), the Content Description title and the extended descriptors.
            Assert.Equal(600000000UL, attributes["Duration"].Value);
            Assert.Equal(AsfMetadataItemType.Qword, attributes["Duration"].Type);
            Assert.Equal("A Show", attributes["Title"].Value);
            Assert.Equal("Pilot", attributes["WM/SubTitle"].Value);
            Assert.Equal(AsfMetadataItemType.Dword, attributes["WM/MediaOriginalChannel"].Type);
            Assert.Equal(7u, Convert.ToUInt32(attributes["WM/MediaOriginalChannel"].Value));
        }

        internal static void ClearSettings()
        {
            // The second key is the 32-bit registry view on 64-bit Windows. Passing false means a
            // missing key is not an error.
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\DvrmsToolbox", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Wow6432Node\DvrmsToolbox", false);
        }

        private static Process StartHolder()
        {
            // Runs this test assembly under mono with the argument "hold". The redirected input
            // lets the test end the holder by closing it.
            ProcessStartInfo psi = new ProcessStartInfo("mono", '"' + typeof(SlotHolder).Assembly.Location + "\" hold");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            Process holder = Process.Start(psi);
            // Waiting for "held" makes sure the holder has taken the slot before the caller
            // asserts that the slot is busy.
            Assert.Equal("held", holder.StandardOutput.ReadLine());
            return holder;
        }

        /// <summary>
        /// Runs the action with the named culture as the current one, and puts the old one back.
        /// </summary>
        internal static void InCulture(string name, Action action)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try
            {
                action();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        internal static bool Eventually(Func<bool> condition)
        {
            // Checks up to 100 times, 100 ms apart, which is about 10 s in all, and then returns
            // one final check, so a condition that turns true late still counts.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            return condition();
        }

        internal static string ReadShared(string path)
        {
            using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        internal static T Field<T>(object form, string name)
        {
            // Reads a private instance field by name; a wrong name makes GetField return null and
            // the call throw.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        internal static void Click(object form, string handler)
        {
            Click(form, form, handler);
        }

        internal static void Click(object sender, object form, string handler)
        {
            // Calls a private event handler the way a click would, with EventArgs.Empty. The
            // two-argument overload passes the form itself as the sender.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { sender, EventArgs.Empty });
        }

        /// <summary>
        /// Runs the message loop until the condition holds or 20 s have passed.
        /// </summary>
        internal static bool PumpUntil(Func<bool> condition)
        {
            Stopwatch waited = Stopwatch.StartNew();
            while (!condition() && waited.ElapsedMilliseconds < 20000)
            {
                // DoEvents processes queued window messages, so timers and invoked callbacks on
                // the form run while the test waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// A loopback port that was free a moment ago.
        /// </summary>
        internal static int FreePort()
        {
            // Port 0 lets the system pick a free port, and the probe is stopped at once so the
            // caller can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// An ASF header holding a File Properties object, an empty Header Extension object, a
        /// Content Description object with a title and an Extended Content Description object with
        /// a string and a DWORD attribute.
        /// </summary>
        internal static byte[] BuildAsf(string titleText, string subTitle)
        {
            MemoryStream fileProps = new MemoryStream();
            BinaryWriter w = new BinaryWriter(fileProps);
            // A random file id; the later fields follow the ASF File Properties layout.
            w.Write(Guid.NewGuid().ToByteArray());
            w.Write(1000UL);        // file size
            w.Write(0UL);           // creation date
            w.Write(1UL);           // packet count
            w.Write(600000000UL);   // duration, 60 s
            w.Write(600000000UL);   // send duration
            w.Write(3000UL);        // preroll
            w.Write(2u);            // flags: seekable
            // Minimum and maximum data packet sizes, then the maximum bitrate.
            w.Write(512u);
            w.Write(512u);
            w.Write(1000000u);

            MemoryStream content = new MemoryStream();
            w = new BinaryWriter(content);
            byte[] title = Utf16(titleText);
            w.Write((ushort)title.Length);
            w.Write((ushort)0);
            w.Write((ushort)0);
            w.Write((ushort)0);
            w.Write((ushort)0);
            w.Write(title);

            MemoryStream extended = new MemoryStream();
            w = new BinaryWriter(extended);
            // The descriptor count must match the two WriteDescriptor calls below.
            w.Write((ushort)2);
            WriteDescriptor(w, "WM/SubTitle", AsfMetadataItemType.String, Utf16(subTitle));
            WriteDescriptor(w, "WM/MediaOriginalChannel", AsfMetadataItemType.Dword, BitConverter.GetBytes(7u));

            MemoryStream extension = new MemoryStream();
            w = new BinaryWriter(extension);
            // The Header Extension's fixed reserved fields, followed by a data size of 0, so the
            // extension holds no objects.
            w.Write(new Guid("ABD3D211-A9BA-11CF-8EE6-00C00C205365").ToByteArray());
            w.Write((ushort)6);
            w.Write(0u);

            MemoryStream header = new MemoryStream();
            w = new BinaryWriter(header);
            byte[][] objects = new byte[][]
            {
                AsfObject(AsfParse.ASF_File_Properties_Object, fileProps.ToArray()),
                AsfObject(AsfParse.ASF_Header_Extension_Object, extension.ToArray()),
                AsfObject(AsfParse.ASF_Content_Description_Object, content.ToArray()),
                AsfObject(AsfParse.ASF_Extended_Content_Description_Object, extended.ToArray())
            };
            // The Header Object body is the count of sub-objects (4 here) and the two reserved
            // bytes of value 1 and 2 that the format requires, followed by the objects themselves.
            w.Write((uint)objects.Length);
            w.Write((byte)1);
            w.Write((byte)2);
            foreach (byte[] o in objects)
            {
                w.Write(o);
            }
            return AsfObject(AsfParse.ASF_Header_Object, header.ToArray());
        }

        private static void WriteDescriptor(BinaryWriter w, string name, AsfMetadataItemType type, byte[] value)
        {
            byte[] nameBytes = Utf16(name);
            // Name length in bytes including the terminator, then the name, the type as a 16-bit
            // value, and the value's byte length and bytes.
            w.Write((ushort)nameBytes.Length);
            w.Write(nameBytes);
            w.Write((ushort)type);
            w.Write((ushort)value.Length);
            w.Write(value);
        }

        private static byte[] AsfObject(Guid id, byte[] body)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(id.ToByteArray());
            // The size counts the 16-byte GUID and the 8-byte size field itself. An empty Header
            // Extension body of 22 bytes, for example, gives an object size of 46.
            w.Write((ulong)(24 + body.Length));
            w.Write(body);
            return ms.ToArray();
        }

        private static byte[] Utf16(string text)
        {
            // Encoding.Unicode is little-endian UTF-16, and the appended terminator adds two bytes
            // to every string.
            return Encoding.Unicode.GetBytes(text + "\0");
        }
    }
}
