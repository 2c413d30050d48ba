// Stand-in for WindowsMediaLib (outside library): the Windows Media Format SDK calls the project's
// code makes - creating a profile manager and loading a profile from the text of a .prx file -
// and the system profile ids it names. The stand-in checks that the text is XML and keeps it;
// it does not interpret the profile (nothing is encoded).

using System;
using System.Xml;

namespace WindowsMediaLib
{
    public interface IWMProfile
    {
    }

    public interface IWMProfileManager
    {
        /// <summary>
        /// Loads a profile from the whole text of a .prx file. E_POINTER for null,
        /// E_INVALIDARG when the text is not XML.
        /// </summary>
        int LoadProfileByData(string pwszProfile, out IWMProfile ppProfile);
    }

    public static partial class WMUtils
    {
        public static int WMCreateProfileManager(out IWMProfileManager ppProfileManager)
        {
            ppProfileManager = new ProfileManager();
            return 0;
        }
    }

    /// <summary>
    /// System profile ids (WMProfile_*).
    /// </summary>
    public static class WMProfileIds
    {
        public static readonly Guid V80_96StereoAudio = new Guid("1FC81930-61F2-436F-9D33-349F2A1C0F10");
    }

    internal sealed class ProfileManager : IWMProfileManager
    {
        public int LoadProfileByData(string pwszProfile, out IWMProfile ppProfile)
        {
            ppProfile = null;
            if (pwszProfile == null)
            {
                return unchecked((int)0x80004003);
            }
            try
            {
                new XmlDocument().LoadXml(pwszProfile);
            }
            catch (XmlException)
            {
                return unchecked((int)0x80070057);
            }
            ppProfile = new Profile(pwszProfile);
            return 0;
        }
    }

    /// <summary>
    /// A loaded profile: the .prx text it came from.
    /// </summary>
    internal sealed class Profile : IWMProfile
    {
        internal readonly string Text;

        internal Profile(string text)
        {
            Text = text;
        }
    }
}
