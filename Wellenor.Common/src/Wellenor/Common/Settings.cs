/*
 * Holds this program's settings as properties on a BaseSettings subclass that passes its own key
 * name to the base. Each stored property carries a SaveInRegistry attribute with an always-save
 * flag and a default value. The backing fields have their own initializers, which for several
 * string properties are empty strings rather than the attribute's default. The class is marked
 * Serializable, and a static property derives the profile folder from the install directory.
 */
using System;
using System.Diagnostics;
using System.IO;

using Wellenor.Common;

namespace Wellenor.Common
{
  [Serializable]
  public class Settings : BaseSettings
  {
    #region Constructors

    public Settings()
      : base("DVRMStoMPEG")
    {
    }

    #endregion

    #region Custom Properties

    /// <summary>
    /// Each read constructs a fresh BaseSettings just to get InstallDir; with InstallDir D the
    /// result is D\Profiles, independent of any instance's stored values.
    /// </summary>
    public static string ProfilePath
    {
      get
      {
        BaseSettings Program = new BaseSettings();
        return Path.Combine(Program.InstallDir, "Profiles");        
      }
    }

    #endregion

    #region Standard Properties

    [SaveInRegistry(true, AnalyzerPreference.Comskip)]
    public AnalyzerPreference CommercialAnalyzer
    {
      get { return _commercialAnalyzer; }
      set { _commercialAnalyzer = value; }
    }

    [SaveInRegistry(true, "")]
    public string TempDirectory
    {
      // Only an empty string triggers the fallback: the path becomes DataPath\DTBTemp, the
      // directory is created, and the result is stored so later reads return it directly. A null
      // field, its value before anything is assigned, is returned unchanged.
      get
      {
        if (_tempDir == string.Empty)
        {
          _tempDir = Path.Combine(DataPath, "DTBTemp");
          CreateDirectory(_tempDir);
          return _tempDir;
        }
        return _tempDir;
      }
      // The value is stored as given; assigning an empty string makes the next read rebuild the
      // default folder.
      set { _tempDir = value; }
    }

    [SaveInRegistry(true, ProcessPriorityClass.BelowNormal)]
    public ProcessPriorityClass DefaultPriority
    {
      get { return _defaultPriority; }
      set { _defaultPriority = value; }
    }

    /// <summary>
    /// With no initializer, _defaultAffinity starts at 0, the same as this attribute default.
    /// </summary>
    [SaveInRegistry(true, 0)]
    public int DefaultAffinity
    {
      get { return _defaultAffinity; }
      set { _defaultAffinity = value; }
    }

    [SaveInRegistry(true, ProcessingDelayType.FindCommercials)]
    public ProcessingDelayType DelayProcessing
    {
      get { return _delayProcessing; }
      set { _delayProcessing = value; }
    }

    [SaveInRegistry(true, "nativecommdetect")]
    public string DetectionProfile
    {
      get { return _detectionProfile; }
      set { _detectionProfile = value; }
    }

    [SaveInRegistry(true, true)]
    public bool PreventStandby
    {
      get { return _preventStandby; }
      set { _preventStandby = value; }
    }

    [SaveInRegistry(true, 1)]
    public int ScanWait
    {
      get { return _scanWait; }
      set { _scanWait = value; }
    }

    [SaveInRegistry(true, "http://localhost:8080")]
    public string SageServer
    {
      get { return _sageServer; }
      set { _sageServer = value; }
    }

    [SaveInRegistry(true, "sage")]
    public string SageUsername
    {
      get { return _sageUsername; }
      set { _sageUsername = value; }
    }

    [SaveInRegistry(true, "frey")]
    public string SagePassword
    {
      get { return _sagePassword; }
      set { _sagePassword = value; }
    }

    /// <summary>
    /// The attribute default contains a {0} placeholder, so the value is shaped as a composite
    /// format string.
    /// </summary>
    [SaveInRegistry(true, "/sage/DetailedInfo?xml=yes&FileName={0}")]
    public string SageFileQueryUrl
    {
      get { return _sageFileQueryUrl; }
      set { _sageFileQueryUrl = value; }
    }

    [SaveInRegistry(true, "/sagex/api?c=GetMediaFileForFilePath&1={0}")]
    public string SageXQueryUrl
    {
      get { return _sagexQueryUrl; }
      set { _sagexQueryUrl = value; }
    }

    [SaveInRegistry(true, false)]
    public bool UseSage
    {
      get { return _useSage; }
      set { _useSage = value; }
    }

    [SaveInRegistry(true, true)]
    public bool UseSageWebserver
    {
      get { return _useSageWebserver; }
      set { _useSageWebserver = value; }
    }

    [SaveInRegistry(true, false)]
    public bool SageSaveXml
    {
      get { return _sageSaveXml; }
      set { _sageSaveXml = value; }
    }

    [SaveInRegistry(true, true)]
    public bool SageUrlEncodeFilePath
    {
      get { return _sageUrlEncodeFilePath; }
      set { _sageUrlEncodeFilePath = value; }
    }

    [SaveInRegistry(true, false)]
    public bool PerformExtSubForMetaData
    {
      get { return _performExtSubForMetaData; }
      set { _performExtSubForMetaData = value; }
    }

    [SaveInRegistry(true, 10)]
    public int MaxWait
    {
      get { return _maxWait; }
      set { _maxWait = value; }
    }

    [SaveInRegistry(true, 30)]
    public int MetaDataPollSec
    {
      get { return _metaDataPollSec; }
      set { _metaDataPollSec = value; }
    }

    [SaveInRegistry(true, "")]
    public string SageRecPath
    {
      get { return _sageRecPath; }
      set { _sageRecPath = value; }
    }

    [SaveInRegistry(true, true)]
    public bool AddMediaTypeToMetadata
    {
      get { return _addMediaTypeToMetadata; }
      set { _addMediaTypeToMetadata = value; }
    }

    #endregion

    #region Fields

    /// <summary>
    /// Fields in this group have no initializer, so they start at null, the enum's zero value,
    /// false or 0 until assigned.
    /// </summary>
    private string _tempDir;
    private ProcessingDelayType _delayProcessing;
    private string _detectionProfile;
    private bool _useSage;
    private bool _sageSaveXml;
    private bool _performExtSubForMetaData;
    private int _defaultAffinity;

    private ProcessPriorityClass _defaultPriority = ProcessPriorityClass.BelowNormal;
    private AnalyzerPreference _commercialAnalyzer = AnalyzerPreference.Comskip;

    private bool _preventStandby = true;
    private int _scanWait = 1;
    /// <summary>
    /// These string fields start empty even where the matching attribute supplies a non-empty
    /// default, so the two sets of starting values are not interchangeable.
    /// </summary>
    private string _sageFileQueryUrl = string.Empty;
    private string _sagexQueryUrl = string.Empty;
    private string _sageServer = string.Empty;
    private string _sageUsername = string.Empty;
    private string _sagePassword = string.Empty;
    private int _maxWait = 10;
    private int _metaDataPollSec = 30;
    private bool _useSageWebserver = true;
    private bool _sageUrlEncodeFilePath = true;
    private string _sageRecPath = string.Empty;
    private bool _addMediaTypeToMetadata = true;

    #endregion
  }
}
