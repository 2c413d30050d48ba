using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Wellenor.Common
{
	/// <summary>
	/// Names the profile that processes the input files whose name fits Pattern. The pattern is a
	/// file-name wildcard (* and ?), several separated by ';', compared without regard to case:
	/// "*.dvr-ms;News*" fits "Show.dvr-ms" and "News at Ten.wtv".
	/// </summary>
	public class ProcessingCondition
	{
		private string _profile = string.Empty;
		private string _pattern = string.Empty;

		public string Profile
		{
			get { return _profile; }
			set { _profile = value; }
		}

		public string Pattern
		{
			get { return _pattern; }
			set { _pattern = value; }
		}

		public bool IsMatch(string file)
		{
			string fileName = Path.GetFileName(file);

			foreach (string wildcard in Pattern.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string regex = "^" + Regex.Escape(wildcard.Trim()).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
				if (Regex.IsMatch(fileName, regex, RegexOptions.IgnoreCase))
				{
					return true;
				}
			}

			return false;
		}

		public override string ToString()
		{
			return string.Format("{0} -> {1}", Pattern, Profile);
		}
	}
}
