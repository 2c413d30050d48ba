using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web;
using System.Xml;
using zaltaNia.DvrmsToolbox.Shared;

namespace Wellenor.Common
{
	/// <summary>
	/// Shared helpers of the programs and actions: logging, paths, the saved profiles and
	/// processing conditions, and a recording's metadata.
	/// </summary>
	public static class lows
	{
		/// <summary>
		/// Profiles are saved one to a file, named after the profile, in Settings.ProfilePath.
		/// </summary>
		private const string PROFILE_EXT = ".profile";
		private const string CONDITIONS_FILE = "ProcessingConditions.xml";

		/// <summary>
		/// AsfParse reports these from the file and stream properties of the header; they describe
		/// the file, not the recording, so GetMetaTags leaves them out.
		/// </summary>
		private static readonly string[] FILE_PROPERTIES = new string[] { "FileName", "FileId", "FileSize", "CreationDate", "PacketCount", "Duration", "SendDuration", "Preroll", "Seekable", "Recording", "PacketSize", "Bitrate", "AsfHRes", "AsfVRes", "BmiHRes", "BmiVRes" };

		/// <summary>
		/// Writes the line to the console and to the process's log file.
		/// </summary>
		public static void Info(string message)
		{
			Console.WriteLine(message);
			FileLogger.Log(message);
		}

		public static void Info(string format, params object[] args)
		{
			Info(string.Format(format, args));
		}

		/// <summary>
		/// Folder of the running program. The programs, the plug-ins and this library share one
		/// folder, so this is the folder this library was loaded from.
		/// </summary>
		public static string AppPath
		{
			get { return Path.GetDirectoryName(typeof(lows).Assembly.Location); }
		}

		public static string CurrentDirectory
		{
			get { return Environment.CurrentDirectory; }
		}

		/// <summary>
		/// A relative path is taken from the current directory.
		/// </summary>
		public static string MapPath(string path)
		{
			return Path.GetFullPath(Path.Combine(CurrentDirectory, path));
		}

		/// <summary>
		/// Throws a DirectoryNotFoundException with the message when the path is empty or missing.
		/// </summary>
		public static void DirectoryExists(string path, string message)
		{
			if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
			{
				throw new DirectoryNotFoundException(message);
			}
		}

		/// <summary>
		/// A profile file that cannot be read is reported and left out.
		/// </summary>
		public static Profiles GetProfiles()
		{
			Profiles profiles = new Profiles();

			if (Directory.Exists(Settings.ProfilePath))
			{
				foreach (string file in Directory.GetFiles(Settings.ProfilePath, "*" + PROFILE_EXT))
				{
					try
					{
						ActionCollection profile = (ActionCollection)BaseSettings.Deserialize(file);
						profiles[profile.Name] = profile;
					}
					catch (Exception ex)
					{
						Info("Profile {0} could not be read: {1}", file, ex.InnerException != null ? ex.InnerException.Message : ex.Message);
					}
				}
			}

			return profiles;
		}

		public static void SaveProfile(ActionCollection profile)
		{
			BaseSettings.CreateDirectory(Settings.ProfilePath);
			BaseSettings.Serialize(GetProfileFile(profile), profile);
		}

		public static void DeleteProfile(ActionCollection profile)
		{
			string file = GetProfileFile(profile);
			if (File.Exists(file))
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// The processing conditions in the order they are tried; empty when none are saved.
		/// </summary>
		public static List<ProcessingCondition> GetConditions()
		{
			List<ProcessingCondition> conditions = (List<ProcessingCondition>)BaseSettings.DeserializeXml(Path.Combine(Settings.ProfilePath, CONDITIONS_FILE), typeof(List<ProcessingCondition>));
			return conditions == null ? new List<ProcessingCondition>() : conditions;
		}

		/// <summary>
		/// Stored as XML beside the profiles, so they can also be read and edited by hand.
		/// </summary>
		public static void SaveConditions(List<ProcessingCondition> conditions)
		{
			BaseSettings.CreateDirectory(Settings.ProfilePath);
			BaseSettings.SerializeXml(Path.Combine(Settings.ProfilePath, CONDITIONS_FILE), conditions);
		}

		/// <summary>
		/// The recording's metadata, attribute name -> value: the ASF attributes of a .dvr-ms or
		/// .wmv file and, when Settings.UseSage, the SageTV record of the file under the matching
		/// Windows Media attribute names.
		/// </summary>
		public static Hashtable GetMetaTags(string file)
		{
			Hashtable tags = new Hashtable();
			string extension = Path.GetExtension(file).ToLower();

			if (File.Exists(file) && (extension == ".dvr-ms" || extension == ".wmv"))
			{
				foreach (KeyValuePair<string, AsfMetadataItem> attribute in new AsfParse(file).GetAttributes())
				{
					if (Array.IndexOf(FILE_PROPERTIES, attribute.Key) < 0)
					{
						tags[attribute.Key] = attribute.Value.Value;
					}
				}
			}

			Settings settings = new Settings();
			if (settings.UseSage)
			{
				string path = settings.SageUrlEncodeFilePath ? HttpUtility.UrlEncode(file) : file;
				XmlDocument record = DownloadFromSage(string.Format(settings.SageXQueryUrl, path), settings.SageServer, settings.SageUsername, settings.SagePassword, false);

				AddSageTag(tags, record, "Title", "Airing/Show/ShowTitle");
				AddSageTag(tags, record, "WM/SubTitle", "Airing/Show/ShowEpisode");
				AddSageTag(tags, record, "WM/SubTitleDescription", "Airing/Show/ShowDescription");
				AddSageTag(tags, record, "WM/Genre", "Airing/Show/ShowCategory");
				AddSageTag(tags, record, "WM/MediaOriginalChannel", "Airing/Channel/ChannelNumber");
				AddSageTag(tags, record, "WM/ParentalRating", "Airing/ParentalRating");
			}

			return tags;
		}

		/// <summary>
		/// XmlResolver is null, so DTDs and external entities are not fetched while loading. With
		/// throwEx false, errors are only logged, and whatever was loaded is returned, possibly
		/// nothing.
		/// </summary>
		public static XmlDocument DownloadFromSage(string requestUrl, string serverPath, string username, string password, bool throwEx)
		{
			XmlDocument recInfo = new XmlDocument();
			recInfo.XmlResolver = null;

			try
			{
				using (WebClient wc = new WebClient())
				{
					wc.Credentials = new NetworkCredential(username, password);

					byte[] res = wc.DownloadData(serverPath + requestUrl);
					if (res.Length > 0)
					{
						using (MemoryStream ms = new MemoryStream(res))
						{
							recInfo.Load(ms);
						}
					}
				}
			}
			catch (Exception ex)
			{
				if (throwEx)
				{
					throw new Exception(string.Format("Error retrieving xml from webserver: {0}", ex.Message), ex);
				}
				else
				{
					Info("Error retrieving xml from webserver: {0}", ex.Message);
				}
			}

			return recInfo;
		}

		private static void AddSageTag(Hashtable tags, XmlDocument record, string tag, string path)
		{
			XmlNode node = record.SelectSingleNode("/MediaFile/" + path);
			if (node != null && node.InnerText.Length > 0)
			{
				tags[tag] = node.InnerText;
			}
		}

		/// <summary>
		/// Characters a file name cannot hold become '_'.
		/// </summary>
		private static string GetProfileFile(ActionCollection profile)
		{
			string name = profile.Name;
			foreach (char c in Path.GetInvalidFileNameChars())
			{
				name = name.Replace(c, '_');
			}
			return Path.Combine(Settings.ProfilePath, name + PROFILE_EXT);
		}
	}
}
