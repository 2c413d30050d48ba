/*
 * An AsfConverter that uses the WMProfileIds.V80_96StereoAudio profile when no profile file path
 * is supplied; the three-argument form uses that file instead.
 */
using DirectShowLib.DMO;
using WindowsMediaLib;

namespace Wellenor.Common
{
    public sealed class WmaConverter : AsfConverter
    {
        public WmaConverter(string input, string output) :
            base(input, output)
        {
            ProfileId = WMProfileIds.V80_96StereoAudio;
        }

        public WmaConverter(string input, string output, string prxPath)
            : base(input, output, prxPath)
        {
        }
    }
}
