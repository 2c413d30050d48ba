/*
 * Holds a preferred audio language and audio subtype chosen by the user and publishes them into
 * Context when the action runs. The choices come from GetLanguages and GetAudioTypes, which the
 * PluginConfigure attributes name. Process converts them: a culture name becomes an LCID stored as
 * PreferredLanguage, and a subtype name becomes a DirectShow media subtype Guid stored as
 * PreferredAudioType. A value left at "Default" adds nothing to Context, and any conversion
 * failure sets Success to false.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using zaltaNia.DvrmsToolbox.Shared;
using Wellenor.Common;
using DirectShowLib;

namespace zaltania.AdvancedActions
{
    [Serializable]
    public class SetPreferredAudio: BaseAction
    {
        /// <summary>
        /// Filled on the first read of SubTypes and shared by every instance; its four names are
        /// the only keys NameToMediaSubType accepts.
        /// </summary>
        private static Dictionary<string, Guid> _subTypes = new Dictionary<string, Guid>();

        private string _language = "Default";

        public static Dictionary<string, Guid> SubTypes
        {
            get
            {
                // An empty dictionary marks the first call, and the fill then runs once, since
                // Count is 4 afterwards.
                if (_subTypes.Count == 0)
                {
                    _subTypes.Add("Default", MediaSubType.Null);
                    _subTypes.Add("Mpeg2Audio", MediaSubType.Mpeg2Audio);
                    _subTypes.Add("DolbyAC3", MediaSubType.DolbyAC3);
                    _subTypes.Add("MPEG1Audio", MediaSubType.MPEG1Audio);
                }

                return _subTypes;
            }
        }

        [PluginConfigure("Language", "GetLanguages", ConfigType.List)]
        public String Language
        {
            get { return _language; }
            set { _language = value; }
        }

        private string _audioType = "Default";

        [PluginConfigure("Audio Type", "GetAudioTypes", ConfigType.List)]
        public String AudioType
        {
            get { return _audioType; }
            set { _audioType = value; }
        }

        /// <summary>
        /// Lists Default followed by the name of every culture the framework knows, in the order
        /// GetCultures returns them.
        /// </summary>
        public StringCollection GetLanguages()
        {
            var languages = new StringCollection();

            languages.Add("Default");
            foreach (var culture in CultureInfo.GetCultures(CultureTypes.AllCultures))
            {
                languages.Add(culture.Name);
            }
            
            return languages;
        }

        /// <summary>
        /// Returns the SubTypes keys, so the audio type choices stay in step with what
        /// NameToMediaSubType can map.
        /// </summary>
        public StringCollection GetAudioTypes()
        {
            var audioTypes = new StringCollection();

            foreach (string key in SubTypes.Keys)
            {
                audioTypes.Add(key);
            }

            return audioTypes;
        }
        
        protected override string GetDescription()
        {
            return "Set Preferred Audio";
        }
        
        public override void Process()
        {
            try
            {
                if (_language != "Default")
                {
                    // Stores an int LCID rather than the name. An unknown culture name throws and
                    // is caught below, which leaves Success false and PreferredAudioType unset.
                    Context["PreferredLanguage"] = CultureNameToLCID(_language);
                    lows.Info("Add PreferredLanguage: {0}/{1} to Context",
                              Context["PreferredLanguage"],
                              _language);
                }

                if (AudioType != "Default")
                {
                    Context["PreferredAudioType"] = NameToMediaSubType(AudioType);
                    lows.Info("Add PreferredAudioType: {0} to Context", AudioType);
                }
            
                Success = true;
            }
            catch (Exception ex)
            {
                lows.Info("Error: {0}", ex.Message);
                Success = false;
            }
        }

        /// <summary>
        /// Maps Default to 0 and otherwise returns the LCID of the named culture, throwing for a
        /// name the framework does not recognise. es-ES is the one name built from a fixed LCID
        /// instead of from the name itself.
        /// </summary>
        public static int CultureNameToLCID(string name)
        {
            if (name == "Default")
            {
                return 0;
            }

            CultureInfo culture = null;

            if (name == "es-ES")
            {
                culture = new CultureInfo(1034);
            }
            else
            {
                culture = new CultureInfo(name);
            }
            return culture.LCID;
        }

        public static Guid NameToMediaSubType(string codecName)
        {
            // Indexes SubTypes directly, so any name outside its four keys throws
            // KeyNotFoundException.
            return SubTypes[codecName];
        }
        
        /// <summary>
        /// A reverse lookup by a linear scan of the four entries: MediaSubType.Null gives Default,
        /// and a Guid not in the table gives an empty string.
        /// </summary>
        public static string MediaSubTypeToName(Guid mediaSubType)
        {
            foreach (string key in SubTypes.Keys)
            {
                if (SubTypes[key] == mediaSubType)
                {
                    return key;
                }
            }

            return string.Empty;
        }
    }
}
