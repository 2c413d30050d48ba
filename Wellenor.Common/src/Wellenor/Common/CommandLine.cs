using System;

namespace Wellenor.Common
{
	/// <summary>
	/// Switches of a console program, each in the form /key=value or a bare /key. Keys are passed
	/// with or without the trailing "=" and match case-insensitively, but never a longer key: "/p"
	/// does not find "/pd=C:\TV". Quotes around a value are stripped.
	/// </summary>
	public class CommandLine
	{
		private string[] _args;

		public CommandLine(string[] args)
		{
			_args = args == null ? new string[0] : args;
		}

		public int Length
		{
			get { return _args.Length; }
		}

		public bool Exists(string key)
		{
			string value;
			return Find(key, out value);
		}

		/// <summary>
		/// The value of the switch, or "" when it is absent.
		/// </summary>
		public string Value(string key)
		{
			string value;
			Find(key, out value);
			return value;
		}

		/// <summary>
		/// False, with value "", when the switch is absent.
		/// </summary>
		public bool Value(out string value, string key)
		{
			return Find(key, out value);
		}

		private bool Find(string key, out string value)
		{
			value = string.Empty;
			string name = key.TrimEnd('=');

			foreach (string arg in _args)
			{
				if (arg == null)
				{
					continue;
				}

				string candidate = arg.Trim();
				if (string.Equals(candidate, name, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}

				if (candidate.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase))
				{
					value = candidate.Substring(name.Length + 1).Trim().Trim('"');
					return true;
				}
			}

			return false;
		}
	}
}
