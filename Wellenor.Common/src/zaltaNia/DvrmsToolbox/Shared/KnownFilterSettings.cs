/*
 * Reads a list of filters from the settings store. Each subkey of the key from GetKey whose name
 * parses as a GUID describes one filter through its FilterName and FilterPath values. Entries
 * missing either value, or whose file is found neither directly nor under the install directory's
 * Filters folder, are skipped; the rest are returned keyed by CLSID.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.IO;
using Wellenor.Common;

namespace zaltaNia.DvrmsToolbox.Shared
{
  public class KnownFilterSettings : BaseSettings
  {
    #region Constructors

    public KnownFilterSettings()
      : base("KnownFilters")
    {
    }

    #endregion

    #region Methods

    public Dictionary<Guid, KnownFilter> GetFilterList()
    {
      Dictionary<Guid, KnownFilter> Results = new Dictionary<Guid, KnownFilter>();

      RegistryKey RootKey = null;
      try
      {
        // If GetKey returns null, the result is an empty dictionary.
        RootKey = GetKey(false, false);
        if (RootKey != null)
        {
          foreach (string KeyName in RootKey.GetSubKeyNames())
          {
            Guid TempClsid;
            if (IsGuid(KeyName, out TempClsid))
            {
              RegistryKey SubKey = RootKey.OpenSubKey(KeyName);
              if (SubKey != null)
              {
                try
                {
                  // The "" fallback turns a missing value into an empty string, which the check
                  // below rejects.
                  string FilterName = SubKey.GetValue("FilterName", "").ToString();
                  string FilterPath = SubKey.GetValue("FilterPath", "").ToString();

                  if (!string.IsNullOrEmpty(FilterName) && !string.IsNullOrEmpty(FilterPath))
                  {
                    // Path.Combine returns FilterPath unchanged when it is rooted, so the retry
                    // only changes relative names: "x.ax" not found in the working directory
                    // becomes InstallDir\Filters\x.ax.
                    if (!File.Exists(FilterPath))
                    {
                      FilterPath = Path.Combine(Path.Combine(InstallDir, "Filters"), FilterPath);
                    }
                    if (File.Exists(FilterPath))
                    {
                      // Two subkey names that parse to the same GUID, such as one with braces and
                      // one without, collapse into one entry, and the later one wins.
                      Results[TempClsid] = new KnownFilter(FilterName, FilterPath, TempClsid);
                    }
                  }
                }
                finally
                {
                  SubKey.Close();
                }
              }
            }
          }
        }
      }
      finally
      {
        if (RootKey != null)
        {
          RootKey.Close();
        }
      }

      return Results;
    }

    public static bool IsGuid(string candidate, out Guid output)
    {
      bool isValid = false;
      output = Guid.Empty;

      if (candidate != null)
      {
        // The pattern accepts 8-4-4-4-12 hex digits with an optional opening brace and an optional
        // closing brace.
        if (isGuid.IsMatch(candidate))
        {
          output = new Guid(candidate);
          isValid = true;
        }
      }

      return isValid;
    }

    #endregion

    #region Fields

    private static Regex isGuid = new Regex(@"^(\{){0,1}[0-9a-fA-F]{8}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{4}\-[0-9a-fA-F]{12}(\}){0,1}$", RegexOptions.Compiled);

    #endregion
  }

  public class KnownFilter
  {
    #region Public Properties

    public string FilterName { get; set; }
    public string FilterPath { get; set; }
    public Guid Clsid { get; set; }

    #endregion

    #region Constructors

    public KnownFilter()
    {
    }

    public KnownFilter(string name, string path, Guid clsid)
    {
      FilterName = name;
      FilterPath = path;
      Clsid = clsid;
    }

    #endregion
  }
}
