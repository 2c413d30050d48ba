/*
 * Provides a settings class whose public properties marked with SaveInRegistry are loaded from
 * HKEY_LOCAL_MACHINE in every constructor and written back by Save, together with a set of static
 * helpers. Property paths such as ComXmlPath and JobPath are computed on first read from DataPath
 * or InstallDir when nothing is stored, and their folders are created then. The static members
 * wrap Win32 calls through NativeMethods for CPU affinity, priority, error reporting, power timers
 * and registry reads. They also cover file-extension checks, XML and binary serialization,
 * TripleDES string encryption, event logging and Wake-on-LAN. Several statics build a new
 * BaseSettings or Settings, so each call reads the registry again.
 */
using System;
using System.Text;
using System.Reflection;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Security.Permissions;
using System.DirectoryServices;
using Microsoft.Win32;
using zaltaNia.DvrmsToolbox.Shared;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace Wellenor.Common
{
	public class BaseSettings
	{
		#region Const
		/// <summary>
		/// Base registry path used by 32-bit processes; GetKey appends keyName to it when a child
		/// key is wanted.
		/// </summary>
		protected const string REG_KEY = @"SOFTWARE\DvrmsToolbox";
		/// <summary>
		/// The same key as REG_KEY, addressed the way a 64-bit process must reach the 32-bit view,
		/// so processes of both bitnesses share one set of values.
		/// </summary>
		protected const string REG_KEY_X64 = @"SOFTWARE\Wow6432Node\DvrmsToolbox";
		/// <summary>
		/// Subkey that holds values for properties declared on the runtime type; when empty, the
		/// base key itself is used. The string constructor sets it before Load runs.
		/// </summary>
		protected string keyName = string.Empty;
		/// <summary>
		/// These backing fields stay empty until Load or a setter fills them; the path getters
		/// treat string.Empty as "not set" and compute a default.
		/// </summary>
		private string _comXmlPath = string.Empty;
		private string _jobPath = string.Empty;
		private string _ffmpegPath = string.Empty;
		private string _fileFilter;
		private string _saveFileFilter;
		private string _installDir;
		private bool _debugMceState;

		#endregion

		#region Static Functions

		/// <summary>
		/// Sets the process affinity, where each bit allows one logical CPU (mask 3 allows CPUs 0
		/// and 1). A zero mask is ignored, and the set call is skipped when the mask already
		/// matches.
		/// </summary>
		public static void ChangeAffinity(int mask)
		{
			UIntPtr Mask = new UIntPtr((uint)mask);
			UIntPtr ProcAffinity = UIntPtr.Zero;
			UIntPtr SystemAffinity = UIntPtr.Zero;

			using (Process process = Process.GetCurrentProcess())
			{
				// Read first so that an unchanged mask costs no set call.
				NativeMethods.GetProcessAffinityMask(process.Handle, out ProcAffinity, out SystemAffinity);
				if (ProcAffinity != Mask && Mask != UIntPtr.Zero)
				{
					NativeMethods.SetProcessAffinityMask(process.Handle, Mask);
				}

				// Read again after the change so the printed values are what Windows actually
				// applied.
				NativeMethods.GetProcessAffinityMask(process.Handle, out ProcAffinity, out SystemAffinity);
				Console.WriteLine("Current Affinity: {0} System Mask: {1}", ProcAffinity, SystemAffinity);
			}
		}

		/// <summary>
		/// Attaches the file to error reports produced for this process, marked as anonymous data.
		/// </summary>
		public static void RegisterWerFile(string filePath)
		{
			NativeMethods.WerRegisterFile(filePath, NativeMethods.RegistrationType.WerRegFileTypeOther, NativeMethods.RegistrationFlags.WER_FILE_ANONYMOUS_DATA);
		}

		public static void DisableWer()
		{
			// Keyed by the app domain's friendly name, which for the default domain is the
			// executable's file name; EnableWer below undoes this exclusion.
			NativeMethods.WerAddExcludedApplication(AppDomain.CurrentDomain.FriendlyName, false);
		}

		public static void EnableWer()
		{
			NativeMethods.WerRemoveExcludedApplication(AppDomain.CurrentDomain.FriendlyName, false);
		}

		/// <summary>
		/// Ends the background mode begun by SetBackgroundPriority. Background mode needs Windows
		/// Vista or later (major version 6), so older systems get false without any call; otherwise
		/// the result is the success flag of SetPriorityClass.
		/// </summary>
		public static bool ResetBackgroundPriority()
		{
			bool bReturn;

			if (Environment.OSVersion.Version.Major >= 6)
			{
				using (Process process = Process.GetCurrentProcess())
				{
					// Background mode can only be applied to the current process, which is why no
					// handle parameter is taken.
					bReturn = NativeMethods.SetPriorityClass(process.Handle, NativeMethods.PriorityClass.PROCESS_MODE_BACKGROUND_END);
				}
			}
			else
			{
				return false;
			}

			return bReturn;
		}

		/// <summary>
		/// Lowers the CPU, disk and memory priority of the current process; pair each successful
		/// call with ResetBackgroundPriority. The same version rule applies.
		/// </summary>
		public static bool SetBackgroundPriority()
		{
			bool bReturn;

			if (Environment.OSVersion.Version.Major >= 6)
			{
				using (Process process = Process.GetCurrentProcess())
				{
					bReturn = NativeMethods.SetPriorityClass(process.Handle, NativeMethods.PriorityClass.PROCESS_MODE_BACKGROUND_BEGIN);
				}
			}
			else
			{
				return false;
			}

			return bReturn;
		}

		public static void SetIdlePriority(IntPtr hProcess)
		{
			// Unlike the background pair, this accepts any process handle and only sets the idle
			// scheduling class; the call's result is discarded.
			NativeMethods.SetPriorityClass(hProcess, NativeMethods.PriorityClass.IDLE_PRIORITY_CLASS);
		}

		/// <summary>
		/// Path on local machine where cut/edited files will be stored.
		/// Vista Sample: "C:\Users\Public\DvrmsToolbox"
		/// </summary>
		public static string DataPath
		{
			get
			{
				string sPath;
				if (Environment.OSVersion.Version.Major >= 6)
				{
					// On Vista and later PUBLIC normally names the shared public profile folder.
					sPath = Environment.GetEnvironmentVariable("PUBLIC");
					if (string.IsNullOrEmpty(sPath))
					{
						// Fallback when PUBLIC is unset: the drive root of CommonApplicationData
						// plus Users\Public, e.g. C:\ProgramData gives C:\, then
						// C:\Users\Public\DvrmsToolbox.
						sPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
						sPath = Path.GetPathRoot(sPath);
						sPath = Path.Combine(sPath, @"Users\Public");
					}

					// This branch does not create the folder; ComXmlPath and JobPath create it as
					// a parent when they create their own subfolders.
					return Path.Combine(sPath, "DvrmsToolbox");
				}
				else
				{
					//From registry
					BaseSettings Settings = new BaseSettings();
					// Older systems: a new BaseSettings loads the registry, so this is the stored
					// InstallDir or the entry assembly's folder, and the subfolder is created on
					// read if it is missing.
					string sInstallPath = Path.Combine(Settings.InstallDir, "DvrmsToolbox");

					CreateDirectory(sInstallPath);

					return sInstallPath;
				}
			}
		}

		public static string RecordedTvPath
		{
			get
			{
				// Returns string.Empty when Settings.UseSage is true, and null when the registry
				// value cannot be read.
				string sReturn = string.Empty;
				Settings Settings = new Settings();

				if (Settings.UseSage == false)
				{
					// ReadX64RegKey reads the native 64-bit view, so this finds the Media Center
					// value even from a 32-bit process.
					sReturn = (string)ReadX64RegKey(NativeMethods.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center\Service\Recording", "RecordPath");
				}

				return sReturn;
			}
		}

		public static string[] WatchedTvPath
		{
			get
			{
				// Null both when UseSage is true and when the read fails; a REG_MULTI_SZ value
				// arrives as a string array.
				string[] sReturn = null;
				Settings Settings = new Settings();

				if (Settings.UseSage == false)
				{
					sReturn = (string[])ReadX64RegKey(NativeMethods.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Media Center\Service\Recording", "WatchedFolders");
				}

				return sReturn;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		/// The debug level to use in file logger output
		/// </summary>
		[SaveInRegistry(false, FileLoggerLevel.Important)]
		public FileLoggerLevel LogLevel
		{
			// Load parses the stored name or number into FileLoggerLevel, falling back to
			// Important.
			get;
			set;
		}

		///<summary>This is the path where the application is installed.</summary>
		[SaveInRegistry(true, "")]
		public string InstallDir
		{
			get
			{
				// IsNullOrEmpty makes both the empty attribute default and null fall back to the
				// entry assembly's folder. Because the attribute has AlwaysSave set, Save stores
				// whatever this getter returns, including the computed folder.
				if (String.IsNullOrEmpty(_installDir))
				{
					_installDir = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
				}

				return _installDir;
			}
			set { _installDir = value; }
		}

		///<summary>This keeps track of where we put all the xml files for the comskip jobs.</summary>
		[SaveInRegistry(false, "")]
		public string ComXmlPath
		{
			get
			{
				// Load assigns the empty default, so the first read computes
				// DataPath\CommercialsXml, creates the folder and caches it; a stored path is
				// returned as it is, and its folder is not created.
				if (_comXmlPath == string.Empty)
				{
					_comXmlPath = Path.Combine(DataPath, "CommercialsXml");
					CreateDirectory(_comXmlPath);
					return _comXmlPath;
				}
				else
				{
					return _comXmlPath;
				}
			}
			set { _comXmlPath = value; }
		}

		///<summary>If true store the xml files with the video files</summary>
		[SaveInRegistry(true, false)]
		public bool StoreXmlWithFiles
		{
			// Save stores this as a 0 or 1 DWORD, and Load turns that back into a bool with
			// Convert.ChangeType.
			get;
			set;
		}
		
		///<summary>This points to the application used to convert files not supported by WMP.</summary>
		[SaveInRegistry(false, "")]
		public string FfmpegPath
		{
			get
			{
				if (_ffmpegPath == string.Empty)
				{
					// Only the path is computed; unlike the other path properties, no folder is
					// created here.
					_ffmpegPath = Path.Combine(InstallDir, "Applications\\ConvertFfmpeg");
				}
				return _ffmpegPath;
			}
			set { _ffmpegPath = value; }
		}

		///<summary>This is where we will put all our output when trimming a video.</summary>
		[SaveInRegistry(false, "")]
		public string JobPath
		{
			get
			{
				// Same lazy pattern as ComXmlPath, with the FWJobs subfolder under DataPath.
				if (_jobPath == string.Empty)
				{
					_jobPath = Path.Combine(DataPath, "FWJobs");
					CreateDirectory(_jobPath);
					return _jobPath;
				}
				else
				{
					return _jobPath;
				}
			}
			set { _jobPath = value; }
		}

		/// <summary>
		/// Should the MCE timers be checked for debug purposes
		/// </summary>
		[SaveInRegistry(false, 0)]
		public bool DebugMceState
		{
			// The attribute default is the integer 0, which Load converts to false through
			// Convert.ChangeType.
			get { return _debugMceState; }
			set { _debugMceState = value; }
		}
		
		[SaveInRegistry(true, @"Video Files|*.dvr-ms;*.wtv;*.ts;*.mpg;*.avi;*.mkv;*.mp4;*.m2ts|Microsoft SBE files|*.dvr-ms;*.wtv|MPEG files (*.mpg)|*.mpg|TS files (*.ts)|*.ts|Windows Media files (*.wmv)|*.wmv|All files (*.*)|*.*")]
		public string FileFilter
		{
			// The default holds six description|pattern pairs in the file dialog filter format;
			// AlwaysSave writes it on every Save.
			get { return _fileFilter; }
			set { _fileFilter = value; }
		}

		/// <summary>
		/// Address WakeUp sends its magic packets to: the broadcast address unless set otherwise.
		/// </summary>
		[SaveInRegistry(false, "255.255.255.255")]
		public string WolAddress
		{
			// WakeUp reads this through a fresh BaseSettings and passes it to IPAddress.Parse, so
			// it must be a literal IP address.
			get;
			set;
		}

		[SaveInRegistry(true, "MPEG files (*.mpg)|*.mpg|Microsoft DVR files (*.dvr-ms)|*.dvr-ms|Windows Media files (*.wmv)|*.wmv|AVI files (*.avi)|*.avi|MKV files (*.mkv)|*.mkv|MP4 files (*.mp4)|*.mp4|Windows TV file (*.wtv)|*.wtv")]
		public string SaveFileFilter
		{
			// The default holds seven description|pattern pairs and is written on every Save.
			get { return _saveFileFilter; }
			set { _saveFileFilter = value; }
		}

		#endregion


		/// <summary>Return the value of a value in the registry.</summary>
		/// <param name="rootKey">Root key to use.</param>
		/// <param name="keyPath">Path to key.</param>
		/// <param name="valueName">Name of value to read.</param>
		/// <returns>Returns value or null if an error is encountered.</returns>
		public static object ReadX64RegKey(IntPtr rootKey, string keyPath, string valueName)
		{
			// A zero handle marks a key that never opened, so the finally closes only real
			// handles; null comes back when the key or value is missing.
			IntPtr keyHandle = IntPtr.Zero;
			object retVal = null;
			try
			{
				// KEY_WOW64_64KEY makes a 32-bit process read the native 64-bit key rather than
				// its Wow6432Node copy.
				if (NativeMethods.RegOpenKeyEx(rootKey, keyPath, 0, KeyAccess.KEY_QUERY_VALUE | KeyAccess.KEY_WOW64_64KEY, out keyHandle) == NativeMethods.ERROR_SUCCESS)
				{
					// Fixed 1024-byte buffer: a larger value makes RegQueryValueEx fail with a
					// more-data error, and null is returned. On success lpcbData holds the number
					// of bytes written.
					uint lpcbData = 1024;
					RegValueTypes retType;

					byte[] dataBuff = new byte[lpcbData];
					if (NativeMethods.RegQueryValueEx(keyHandle, valueName, IntPtr.Zero, out retType, dataBuff, ref lpcbData) == NativeMethods.ERROR_SUCCESS)
					{
						switch (retType)
						{
							case RegValueTypes.REG_SZ:
								UnicodeEncoding encoding = new UnicodeEncoding();

								// REG_SZ data is UTF-16 ending in a two-byte null, which is cut
								// off: "hello" arrives as 12 bytes, and 10 are decoded.
								retVal = encoding.GetString(dataBuff, 0, (int)lpcbData - 2);
								break;

							case RegValueTypes.REG_MULTI_SZ:
								string str = new UnicodeEncoding().GetString(dataBuff, 0, (int)lpcbData);

								// REG_MULTI_SZ holds null-separated strings followed by an extra
								// null; RemoveEmptyEntries drops the terminators, so "a\0b\0\0"
								// yields ["a", "b"].
								retVal = str.Split(new string[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
								break;

							default:
								// Other value types, such as DWORD, throw here; the finally still
								// closes the handle.
								throw new Exception("Unsupported Registry Type");
						}
					}
				}
			}
			finally
			{
				if (keyHandle != IntPtr.Zero)
				{
					NativeMethods.RegCloseKey(keyHandle);
				}
			}

			return retVal;
		}

		public static string ChangeFileExtension(string inFileName, string newExtension, bool retPath)
		{
			// With retPath true the directory is kept; otherwise only the name is returned, e.g.
			// C:\rec\a.dvr-ms with "wtv" gives a.wtv.
			if (retPath)
			{
				return ChangeFileExtension(inFileName, newExtension);
			}
			else
			{
				return Path.GetFileName(ChangeFileExtension(inFileName, newExtension));
			}
		}

		public static string ChangeFileExtension(string inFileName, string newExtension)
		{
			// Path.ChangeExtension accepts the new extension with or without a leading dot.
			return Path.ChangeExtension(inFileName, newExtension);
		}

		public static string AppendToFileName(string inFileName, string textToAppend, bool retPath)
		{
			if (retPath)
			{
				// The helper below returns only the file name, so the directory is combined back
				// here: C:\rec\show.dvr-ms with "_cut" gives C:\rec\show_cut.dvr-ms.
				return Path.Combine(Path.GetDirectoryName(inFileName), AppendToFileName(inFileName, textToAppend));
			}
			else
			{
				return AppendToFileName(inFileName, textToAppend);
			}
		}

		public static string AppendToFileName(string inFileName, string textToAppend)
		{
			// Index 2, the text to append, is placed between the name and the extension:
			// show.dvr-ms with "_cut" gives show_cut.dvr-ms.
			return string.Format("{0}{2}{1}", Path.GetFileNameWithoutExtension(inFileName), Path.GetExtension(inFileName), textToAppend);
		}

		public static void CreateDirectory(string DirectoryPath)
		{
			// An existing folder's access list is left as it is; only new folders get the Everyone
			// (WorldSid) rules.
			if (!Directory.Exists(DirectoryPath))
			{
				InheritanceFlags inherit = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
				DirectorySecurity dSec = new DirectorySecurity();
				SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

				// This rule covers the folder itself only.
				dSec.AddAccessRule(new FileSystemAccessRule(sid,
						FileSystemRights.FullControl,
						InheritanceFlags.None,
						PropagationFlags.None,
						AccessControlType.Allow));
				// InheritOnly with container and object inheritance passes full control to all
				// child folders and files without touching the folder entry; the two rules
				// together cover both.
				dSec.AddAccessRule(new FileSystemAccessRule(sid,
						FileSystemRights.FullControl,
						inherit,
						PropagationFlags.InheritOnly,
						AccessControlType.Allow));

				Directory.CreateDirectory(DirectoryPath, dSec);
			}
		}

		public static string GetNTAccountName(WellKnownSidType knownSid)
		{
			// Translate throws when the SID has no account mapping; the name returned is the
			// localized one for this system.
			SecurityIdentifier sid = new SecurityIdentifier(knownSid, null);
			NTAccount account = (NTAccount)sid.Translate(typeof(NTAccount));

			return account.Value;
		}

		public static void SetEveryonePermission(string pathToFile)
		{
			// The file must already exist; an Everyone full-control allow rule is added to its
			// current access list.
			FileSecurity fileSecurity = File.GetAccessControl(pathToFile);

			fileSecurity.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), FileSystemRights.FullControl, AccessControlType.Allow));
			File.SetAccessControl(pathToFile, fileSecurity);
		}

		public static EXECUTION_STATE ResetDisplayTimer()
		{
			// Without ES_CONTINUOUS this resets the display idle timer once and does not hold it;
			// the previous state is returned, or zero on failure.
			return NativeMethods.SetThreadExecutionState(EXECUTION_STATE.ES_DISPLAY_REQUIRED);
		}

		public static EXECUTION_STATE ResetStandbyTimer()
		{
			// Likewise resets the system sleep idle timer once.
			return NativeMethods.SetThreadExecutionState(EXECUTION_STATE.ES_SYSTEM_REQUIRED);
		}

		/// <summary>
		/// Blocks the calling thread for sec seconds on a manual-reset waitable timer whose final
		/// argument asks Windows to resume the system from sleep when it fires.
		/// </summary>
		public static void CreateWakeUpEvent(int sec)
		{
			// A negative due time means relative time in 100-nanosecond units, which equal .NET
			// ticks: 30 seconds gives -300,000,000. The int-by-long product is computed as a long.
			long lExpire = sec * -TimeSpan.TicksPerSecond;
			IntPtr hTimer = NativeMethods.CreateWaitableTimer(IntPtr.Zero, true, @"Wait For a While");

			if (NativeMethods.SetWaitableTimer(hTimer, ref lExpire, 0, IntPtr.Zero, IntPtr.Zero, true))
			{
				// Waits with no timeout, then falls through to close the handle.
				NativeMethods.WaitForSingleObject(hTimer, NativeMethods.INFINITE);
			}
			else
			{
				// Used when the timer cannot be set: a plain sleep with negative seconds clamped
				// to zero, which does not wake the system.
				System.Threading.Thread.Sleep(Math.Max(0, sec) * 1000);
			}

			if (hTimer != IntPtr.Zero)
			{
				NativeMethods.CloseHandle(hTimer);
			}
		}

		public static List<string> GetUserNames()
		{
			List<string> lstReturn = new List<string>();
			// The ADSI WinNT provider lists the local machine; its children also include groups
			// and services, which the schema class check below filters out.
			string sPath = string.Format("WinNT://{0},computer", Environment.MachineName);

			using (DirectoryEntry de = new DirectoryEntry(sPath))
			{
				foreach (DirectoryEntry o in de.Children)
				{
					if (o.SchemaClassName == "User")
					{
						lstReturn.Add(o.Name);
					}
				}
			}

			return lstReturn;
		}

		public static void WakeUp(string macString)
		{
			// Any failure, such as a bad hex part or an unparsable WolAddress, is swallowed, so
			// the caller gets no error.
			try
			{
				string ChangedmacString = macString.Trim();
				// Accepts "-" or ":" separators, with each part parsed as hex, so
				// "00-1A-2B-3C-4D-5E" gives six bytes.
				string[] macparts = ChangedmacString.Split(new char[] { '-', ':' });

				byte[] _mac = new byte[macparts.Length];
				for (int i = 0; i < macparts.Length; i++)
				{
					_mac[i] = Convert.ToByte(macparts[i], 16);
				}
				System.Net.Sockets.UdpClient _UdpClient = new System.Net.Sockets.UdpClient();
				// A fresh BaseSettings reads WolAddress from the registry on every call; the
				// default is the broadcast address.
				_UdpClient.Connect(System.Net.IPAddress.Parse(new BaseSettings().WolAddress), 40000);
				// A magic packet is 6 bytes of 0xFF followed by the MAC repeated 16 times, 17 × 6
				// = 102 bytes.
				byte[] packet = new byte[17 * 6];

				for (int i = 0; i < 6; i++)
				{
					packet[i] = 0xff;
				}
				// Copies start at i = 1, filling bytes 6 through 101 after the 0xFF header.
				for (int i = 1; i <= 16; i++)
				{
					for (int j = 0; j < 6; j++)
						packet[i * 6 + j] = _mac[j];
				}
				_UdpClient.Send(packet, packet.Length);
				_UdpClient.Close();
			}
			catch
			{ }
		}

		/// <summary>
		/// Writes to the event log under the source DVRMSToolbox. If that throws, the exception
		/// text (not Message) is appended to DataPath\DVRMSToolbox.txt, and any failure of that
		/// fallback is swallowed.
		/// </summary>
		public static void WriteLog(string Message, EventLogEntryType EventType)
		{
			try
			{
				EventLog.WriteEntry("DVRMSToolbox", Message, EventType);
			}
			catch (Exception e)
			{
				StreamWriter objStreamWriterErrorEvent = null;
				try
				{
					objStreamWriterErrorEvent = new
				StreamWriter(Path.Combine(DataPath, "DVRMSToolbox.txt"), true);
					objStreamWriterErrorEvent.WriteLine(e.ToString());
				}
				catch
				{ }
				finally
				{
					// Null when the writer could not be opened; otherwise it is flushed and closed
					// even when WriteLine throws.
					if (objStreamWriterErrorEvent != null)
					{
						objStreamWriterErrorEvent.Flush();
						objStreamWriterErrorEvent.Close();
					}
				}
			}
		}

		public static void WriteLog(string Message)
		{
			WriteLog(Message, EventLogEntryType.Information);
		}

		public static void WriteError(string Message)
		{
			WriteLog(Message, EventLogEntryType.Error);
		}

		/// <summary>
		/// ToArray copies every byte whatever the Position, so the rewind only leaves the stream at
		/// its start for the caller.
		/// </summary>
		public static string GetStringFromStream(System.IO.MemoryStream memoryStreamObject)
		{
			//Go back to the beginning of the memory stream object
			memoryStreamObject.Position = 0;

			//Create an Array to copy the memory stream object
			Byte[] arrayObject;
			arrayObject = memoryStreamObject.ToArray();

			//Create the encoding to use
			Encoding oEncoding;
			oEncoding = System.Text.Encoding.UTF8;

			//Return the decoded string
			return oEncoding.GetString(arrayObject);
		}

		public static bool ValidateDvrmsFile(string filePath, bool writeText)
		{
			// Lowercasing lets ".DVR-MS" match. A path with no extension gives "" and falls to the
			// default case.
			string extension = Path.GetExtension(filePath).ToLower();
			bool retVal = false;

			switch (extension)
			{
				// .wtv gets its own message; every other extension gets the generic one, and
				// messages print only when writeText is set.
				case ".wtv":
					if (writeText)
					{
						Console.WriteLine("While WTV files are created with the SBE, they will not work with this action.  Please contact Microsoft if you find this as annoying as I do.");
					}
					retVal = false;
					break;

				case ".dvr-ms":
					retVal = true;
					break;

				default:
					if (writeText)
					{
						Console.WriteLine("The file type \"{0}\" is not supported by this action", extension);
					}
					retVal = false;
					break;
			}

			return retVal;
		}

		public static bool ValidateWtvFile(string filePath, bool writeText)
		{
			string extension = Path.GetExtension(filePath).ToLower();
			bool retVal = false;

			switch (extension)
			{
				// The mirror of ValidateDvrmsFile: only .wtv passes, and .dvr-ms gets its own
				// message.
				case ".dvr-ms":
					if (writeText)
					{
						Console.WriteLine("While DVR-MS files are created with the SBE, they will not work with this action.");
					}
					retVal = false;
					break;

				case ".wtv":
					retVal = true;
					break;

				default:
					if (writeText)
					{
						Console.WriteLine("This file type is not supported by this action");
					}
					retVal = false;
					break;
			}

			return retVal;
		}

		public static bool ValidateSbeFile(string filePath, bool writeText)
		{
			string extension = Path.GetExtension(filePath).ToLower();
			bool retVal = false;

			switch (extension)
			{
				// Either extension passes; only the generic message exists here.
				case ".wtv":
				case ".dvr-ms":
					retVal = true;
					break;

				default:
					if (writeText)
					{
						Console.WriteLine("This file type is not supported by this action");
					}
					retVal = false;
					break;
			}

			return retVal;
		}

		#region Serialization and Encryption

		public static object DeserializeXml(string FilePath, Type objType)
		{
			// A missing file returns null rather than throwing; reading or parsing errors are
			// wrapped with the original as InnerException, and the stream is closed in the
			// finally.
			if (File.Exists(FilePath))
			{
				FileStream fs = null;

				try
				{
					fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
					System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(objType);

					return x.Deserialize(fs);
				}
				catch (Exception ex)
				{
					throw new Exception("Error loading file.", ex);
				}
				finally
				{
					if (fs != null)
						fs.Close();
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Deserialize an object from file
		/// </summary>
		/// <param name="FilePath">Full file to object file</param>
		/// <returns>An object of the specified type</returns>
		public static object Deserialize(string FilePath)
		{
			// Same pattern as DeserializeXml, using BinaryFormatter; the caller casts the result
			// to the type that was written.
			if (File.Exists(FilePath))
			{
				FileStream fs = null;

				try
				{
					fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

					return bf.Deserialize(fs);
				}
				catch (Exception ex)
				{
					throw new Exception("Error loading file.", ex);
				}
				finally
				{
					if (fs != null)
						fs.Close();
				}
			}
			else
			{
				return null;
			}
		}

		public static void SerializeXml(string FilePath, object objToSerialize)
		{
			// This overload always checks write access first.
			SerializeXml(FilePath, objToSerialize, true);
		}

		public static void SerializeXml(string FilePath, object objToSerialize, bool CheckAccess)
		{
			FileStream fs = null;

			try
			{
				if (CheckAccess)
				{
					CheckWriteAccess(FilePath);
				}

				// FileMode.Create truncates an existing file before writing, so a failed
				// serialization can leave it partly written.
				fs = new FileStream(FilePath, FileMode.Create, FileAccess.Write);
				System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(objToSerialize.GetType());

				x.Serialize(fs, objToSerialize);
			}
			catch (SecurityException ex)
			{
				// SecurityException is caught first, so permission failures keep their type; every
				// other error becomes a general Exception.
				throw new SecurityException("Write Access Denied", ex);
			}
			catch (Exception ex)
			{
				throw new Exception("Error in Serialize.", ex);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
		}

		/// <summary>
		/// Serialize an object to file
		/// </summary>
		/// <param name="FilePath">Full file to object file</param>
		/// <param name="objToSerialize">Object to serialize</param>
		public static void Serialize(string FilePath, object objToSerialize)
		{
			FileStream fs = null;

			try
			{
				// Unlike SerializeXml, the access check here cannot be turned off.
				CheckWriteAccess(FilePath);

				fs = new FileStream(FilePath, FileMode.Create, FileAccess.Write);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

				bf.Serialize(fs, objToSerialize);
			}
			catch (SecurityException ex)
			{
				throw new SecurityException("Write Access Denied", ex);
			}
			catch (Exception ex)
			{
				throw new Exception("Error in Serialize.", ex);
			}
			finally
			{
				if (fs != null)
				{
					fs.Close();
				}
			}
		}

		/// <summary>
		/// Check that write access exists to a given file
		/// </summary>
		/// <param name="FilePath">Full file path to file</param>
		public static void CheckWriteAccess(string FilePath)
		{
			// For a file that does not exist yet, permission is checked on its directory instead.
			// Demand throws SecurityException when access is denied.
			if (!File.Exists(FilePath))
			{
				FilePath = Path.GetDirectoryName(FilePath);
			}

			FileIOPermission oPerm = new FileIOPermission(FileIOPermissionAccess.Write, FilePath);
			oPerm.Demand();
		}

		/// <summary>
		/// Deobfuscates a string
		/// </summary>
		/// <param name="obfuscatedText">String to deobfuscate</param>
		/// <returns>The deobfuscated string</returns>
		public static string DeObfuscate(string obfuscatedText)
		{
			return Decrypt(obfuscatedText, GetKey(), true);
		}

		/// <summary>
		/// Obfuscates a string
		/// </summary>
		/// <param name="clearText">String to obfuscate</param>
		/// <returns>The obfuscated string</returns>
		public static string Obfuscate(string clearText)
		{
			// Encrypts with the key from GetKey and hashing on; the output is Base64.
			return Encrypt(clearText, GetKey(), true);
		}

		/// <summary>
		/// Encrypt a string
		/// </summary>
		/// <param name="toEncrypt">String to encrypt</param>
		/// <param name="key">Key to encrypt with</param>
		/// <param name="useHashing">Should we use hashing?</param>
		/// <returns>The encrypted string</returns>
		public static string Encrypt(string toEncrypt, string key, bool useHashing)
		{
			// Null and empty input are returned unchanged, without encryption.
			if (string.IsNullOrEmpty(toEncrypt))
				return toEncrypt;

			byte[] keyArray;
			byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

			if (useHashing)
			{
				using (var hashmd5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
				{
					byte[] saltArray = System.Text.Encoding.UTF8.GetBytes(key);

					// MD5 yields 16 bytes, which TripleDES takes as a two-key key. Without
					// hashing, the UTF-8 bytes of key must already be 16 or 24 bytes long, or the
					// Key setter throws.
					keyArray = hashmd5.ComputeHash(saltArray);
				}
			}
			else
			{
				keyArray = System.Text.Encoding.UTF8.GetBytes(key);
			}

			using (var tdes = new System.Security.Cryptography.TripleDESCryptoServiceProvider())
			{
				tdes.Key = keyArray;
				// In ECB each 8-byte block is encrypted on its own, and PKCS7 always adds 1 to 8
				// bytes: "abc" becomes 8 bytes, which is 12 Base64 characters.
				tdes.Mode = System.Security.Cryptography.CipherMode.ECB;
				tdes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

				System.Security.Cryptography.ICryptoTransform cTransform = tdes.CreateEncryptor();
				byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

				return Convert.ToBase64String(resultArray, 0, resultArray.Length);
			}
		}

		/// <summary>
		/// Decrypt a string
		/// </summary>
		/// <param name="toDecrypt">String to decrypt</param>
		/// <param name="key">Key to decrypt with</param>
		/// <param name="useHashing">Should we use hashing?</param>
		/// <returns>The decrypted string</returns>
		public static string Decrypt(string toDecrypt, string key, bool useHashing)
		{
			if (string.IsNullOrEmpty(toDecrypt))
				return toDecrypt;

			byte[] keyArray;
			// The input must be Base64 (otherwise FormatException), produced by Encrypt with the
			// same key and useHashing; a mismatch usually fails the padding check with a
			// CryptographicException.
			byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);

			if (useHashing)
			{
				using (var hashmd5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
				{
					byte[] saltArray = System.Text.Encoding.UTF8.GetBytes(key);

					keyArray = hashmd5.ComputeHash(saltArray);
				}
			}
			else
			{
				keyArray = System.Text.Encoding.UTF8.GetBytes(key);
			}

			using (var tdes = new System.Security.Cryptography.TripleDESCryptoServiceProvider())
			{
				tdes.Key = keyArray;
				tdes.Mode = System.Security.Cryptography.CipherMode.ECB;
				tdes.Padding = System.Security.Cryptography.PaddingMode.PKCS7;

				System.Security.Cryptography.ICryptoTransform cTransform = tdes.CreateDecryptor();
				byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);

				return System.Text.Encoding.UTF8.GetString(resultArray);
			}
		}

		/// <summary>
		/// Gets the public key token
		/// </summary>
		/// <returns>Either the public key token or a default value</returns>
		private static string GetKey()
		{
			// Takes the word characters after "PublicKeyToken=" at the very end of this assembly's
			// full name; when the name has no such tail, the fixed fallback string becomes the
			// key.
			Match mKey = Regex.Match(Assembly.GetExecutingAssembly().FullName, @"(?<=PublicKeyToken=)(\w+)\z", RegexOptions.Compiled);

			if (mKey.Success)
			{
				return mKey.Value;
			}
			else
			{
				return "DEFAULT_KEY_PLACEHOLDER";
			}
		}
		#endregion

		/// <summary>
		/// Constructor that allows a child class to override the keyName for child keys to load
		/// </summary>
		/// <param name="ChildKey">Value to use for child key</param>
		public BaseSettings(string ChildKey)
		{
			// keyName is set before Load, so properties declared on the runtime type are read from
			// the child key.
			this.keyName = ChildKey;
			this.Load();
		}

		/// <summary>
		/// Constructor with no overrides
		/// </summary>
		public BaseSettings()
		{
			// Load runs inside the base constructor. Derived field initializers have already run,
			// but a derived constructor body that assigns properties overwrites the loaded values.
			this.Load();
		}

		/// <summary>
		/// Loops through all of the properties of the class and loads the associated attribute information
		/// </summary>
		public void Load()
		{
			Type oMeType = this.GetType();
			Microsoft.Win32.RegistryKey oParentKey = null;
			Microsoft.Win32.RegistryKey oDeclaredKey = null;
			StringBuilder debugValues = new StringBuilder();

			try
			{
				// Both keys are opened read-only, and GetKey returns null rather than creating a
				// missing key; defaults are used below in that case. With an empty keyName, both
				// handles open the same base key.
				oParentKey = GetKey(false, true);
				oDeclaredKey = GetKey(false, false);

				foreach (PropertyInfo oPropertyInfo in oMeType.GetProperties())
				{
					// Only the first attribute is used; passing true also finds it on overridden
					// properties.
					SaveInRegistry[] arrAttributes = (SaveInRegistry[])oPropertyInfo.GetCustomAttributes(typeof(SaveInRegistry), true);

					if (arrAttributes.Length > 0)
					{
						SaveInRegistry oAttribute = arrAttributes[0];
						object pVal = null;

						debugValues.AppendFormat("Name: {0}", oPropertyInfo.Name);

						// Properties declared by the runtime type come from the child key, and
						// inherited ones from the base key, matching where Save writes them.
						if (oPropertyInfo.DeclaringType == GetType())
						{
							debugValues.Append("Declaring Type ");
							if (oDeclaredKey != null)
							{
								pVal = oDeclaredKey.GetValue(oPropertyInfo.Name, oAttribute.DefaultValue);
							}
							else
							{
								pVal = oAttribute.DefaultValue;
							}
						}
						else
						{
							debugValues.Append("Parent Type ");
							if (oParentKey != null)
							{
								pVal = oParentKey.GetValue(oPropertyInfo.Name, oAttribute.DefaultValue);
							}
							else
							{
								pVal = oAttribute.DefaultValue;
							}
						}

						debugValues.AppendFormat("pVal: {0} ", pVal);

						if (oPropertyInfo.PropertyType.BaseType == typeof(Enum))
						{
							debugValues.AppendFormat("Enum Start: {0} ", pVal);
							// Stored as a name or a number: both are parsed from their string
							// form, without regard to case.
							pVal = Enum.Parse(oPropertyInfo.PropertyType, pVal.ToString(), true);
							debugValues.AppendFormat("Enum End: {0} ", pVal);
						}
						else if (oPropertyInfo.PropertyType.BaseType == typeof(Array))
						{
							debugValues.AppendFormat("Array Start: {0} ", pVal);

							if (pVal != null)
							{
								// A single REG_SZ string is wrapped in a one-element array;
								// REG_MULTI_SZ already arrives as string[].
								if (pVal.GetType() == typeof(string))
								{
									pVal = new string[] { Convert.ToString(pVal) };
								}
								else if (pVal.GetType() == typeof(byte))
								{
									pVal = new byte[] { Convert.ToByte(pVal) };
								}
							}

							debugValues.AppendFormat("Array End: {0} ", pVal);
						}
						else
						{
							debugValues.AppendFormat("Else Start: {0} ", pVal);
							// Other types go through Convert.ChangeType, so a stored DWORD 1
							// becomes true for a bool property.
							pVal = Convert.ChangeType(pVal, oPropertyInfo.PropertyType);
							debugValues.AppendFormat("Else End: {0} ", pVal);
						}

						debugValues.AppendFormat("Set Start: {0} ", pVal);

						// A null result leaves the property at its current value, such as a field
						// initializer.
						if (pVal != null)
						{
							oPropertyInfo.SetValue(this, pVal, null);
						}

						debugValues.AppendFormat("Set End: {0} ", pVal);
						debugValues = new StringBuilder();
					}
				}

			}
			finally
			{
				if (oDeclaredKey != null)
					oDeclaredKey.Close();

				if (oParentKey != null)
					oParentKey.Close();
			}
		}

		/// <summary>
		/// Saves properties that have the associated attribute values in the registry. 
		/// </summary>
		public virtual void Save()
		{
			Type oType = this.GetType();
			Microsoft.Win32.RegistryKey oKey = null;

			try
			{
				// Opened for writing and created if missing. Writing under HKEY_LOCAL_MACHINE
				// needs administrative rights, so this can throw when the process is not elevated.
				oKey = GetKey(true, false);

				foreach (PropertyInfo oPropertyInfo in oType.GetProperties())
				{
					// Only properties declared on the runtime type are written, so a derived class
					// does not rewrite the base-key values it inherits.
					if (oPropertyInfo.DeclaringType == oType)
					{
						SaveInRegistry[] arrAttributes = (SaveInRegistry[])oPropertyInfo.GetCustomAttributes(typeof(SaveInRegistry), true);

						if (arrAttributes.Length > 0)
						{
							object oNewValue = oPropertyInfo.GetValue(this, null);
							SaveInRegistry oAttribute = arrAttributes[0];
							bool isDefaultValue = true;
							bool doSave = true;

							if (oNewValue.GetType().BaseType == typeof(Array))
							{
								Array arrNewValue = (Array)oNewValue;
								Array arrDefaultValue = (Array)oAttribute.DefaultValue;

								// An array counts as the default only when it has the same length
								// and every element's ToString matches.
								if (arrDefaultValue == null || arrNewValue.Length != arrDefaultValue.Length)
								{
									isDefaultValue = false;
								}
								else
								{
									for (int intCounter = 0; intCounter < arrNewValue.Length; intCounter++)
									{
										if (arrNewValue.GetValue(intCounter).ToString() != arrDefaultValue.GetValue(intCounter).ToString())
										{
											isDefaultValue = false;
										}
									}
								}
							}
							else
							{
								// Other values use object.Equals against the attribute default,
								// which also requires the boxed types to match.
								isDefaultValue = object.Equals(oAttribute.DefaultValue, oNewValue);
							}

							// Non-default or AlwaysSave values are written; default values are
							// removed, so the next Load falls back to the attribute default.
							if (!isDefaultValue || oAttribute.AlwaysSave)
							{
								if (doSave)
								{
									//Check for bool
									if (oPropertyInfo.PropertyType == typeof(bool))
									{
										// Bools are stored as 0 or 1 DWORDs, which Load converts
										// back through Convert.ChangeType.
										oKey.SetValue(oPropertyInfo.Name, Convert.ToInt32(oNewValue));
									}
									else
									{
										// SetValue picks the registry kind from the value: string
										// becomes REG_SZ, string[] REG_MULTI_SZ and int a DWORD.
										oKey.SetValue(oPropertyInfo.Name, oNewValue);
									}
								}
							}
							else
							{
								// Checked first because DeleteValue throws when the value does not
								// exist.
								if (oKey.GetValue(oPropertyInfo.Name) != null)
								{
									oKey.DeleteValue(oPropertyInfo.Name);
								}
							}
						}
					}
				}
			}
			finally
			{
				if (oKey != null)
					oKey.Close();
			}
		}

		/// <summary>
		/// Helper function to get the base key of our application
		/// </summary>
		/// <param name="ForWriting">Is the key opened for write</param>
		/// <param name="GetParent">Should the parent key be returned</param>
		/// <returns>The requested Registry key</returns>
		protected Microsoft.Win32.RegistryKey GetKey(bool ForWriting, bool GetParent)
		{
			string strKeyPath = string.Empty;

			//If 32 bit - Write or read the 32bit key
			if (System.Runtime.InteropServices.Marshal.SizeOf(IntPtr.Zero) == 4)
			{
				if (GetParent || this.keyName == string.Empty)
				{
					strKeyPath = REG_KEY;
				}
				else
				{
					strKeyPath = string.Format("{0}\\{1}", REG_KEY, this.keyName);
				}
			}
			else
			{
				if (GetParent || this.keyName == string.Empty)
				{
					strKeyPath = REG_KEY_X64;
				}
				else
				{
					strKeyPath = string.Format("{0}\\{1}", REG_KEY_X64, this.keyName);
				}
			}

			Microsoft.Win32.RegistryKey oReturn = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(strKeyPath, ForWriting);

			// When reading, a missing key stays null, which Load treats as "use the defaults";
			// only writing creates it.
			if (oReturn == null)
			{
				if (ForWriting)
				{
					oReturn = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(strKeyPath);
				}
			}

			return oReturn;
		}

		/// <summary>
		/// Basic overload that dumps everything to a string
		/// </summary>
		/// <returns>Values represented in a string</returns>
		public override string ToString()
		{
			Type oMeType = this.GetType();
			StringBuilder oReturn = new StringBuilder();

			foreach (PropertyInfo oPropertyInfo in oMeType.GetProperties())
			{
				// Only properties declared on the runtime type are listed, one "Name = value" line
				// each; each array element gets its own line.
				if (oPropertyInfo.DeclaringType == oMeType)
				{
					object oValue = oPropertyInfo.GetValue(this, null);
					if (oValue.GetType().BaseType == typeof(Array))
					{
						foreach (object val in (object[])oValue)
						{
							oReturn.AppendFormat("{0} = {1}{2}", oPropertyInfo.Name, val, Environment.NewLine);
						}
					}
					else
					{
						oReturn.AppendFormat("{0} = {1}{2}", oPropertyInfo.Name, oValue, Environment.NewLine);
					}
				}
			}

			return oReturn.ToString();
		}

		public static bool ValidateDvrmsFile(String sOrgFile)
		{
			// These overloads always print their messages to the console.
			return ValidateDvrmsFile(sOrgFile, true);
		}

		public static bool ValidateSbeFile(String sOrgFile)
		{
			return ValidateSbeFile(sOrgFile, true);
		}
	}
}
