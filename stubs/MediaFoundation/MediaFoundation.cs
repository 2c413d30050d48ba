// Stand-in for MediaFoundation (outside library, the managed Media Foundation wrapper): the
// frame-rate helper, the property key type and the property store of a Media Foundation DSP that
// the project's code uses. The CLSID class stays in Wellenor.Common.

using System;
using System.Runtime.InteropServices;

namespace MediaFoundation
{
    public static class MFExtern
    {
        private const long UnitsPerSecond = 10000000;

        /// <summary>
        /// The standard rates the average frame time is matched against first, as
        /// numerator/denominator pairs.
        /// </summary>
        private static readonly int[,] StandardRates =
        {
            { 24000, 1001 }, { 24, 1 }, { 25, 1 }, { 30000, 1001 }, { 30, 1 },
            { 50, 1 }, { 60000, 1001 }, { 60, 1 }
        };

        /// <summary>
        /// Frame rate (numerator/denominator) for an average frame time in 100 ns units. A time
        /// within one unit of a standard rate's gives that rate (333667 gives 30000/1001);
        /// any other gives 10000000/time reduced. 0 or less gives 0/0 and E_INVALIDARG.
        /// </summary>
        public static int MFAverageTimePerFrameToFrameRate(long unAverageTimePerFrame, out int punNumerator, out int punDenominator)
        {
            if (unAverageTimePerFrame <= 0)
            {
                punNumerator = 0;
                punDenominator = 0;
                return unchecked((int)0x80070057);
            }
            for (int i = 0; i < StandardRates.GetLength(0); i++)
            {
                long expected = (long)Math.Round((double)UnitsPerSecond * StandardRates[i, 1] / StandardRates[i, 0]);
                if (Math.Abs(expected - unAverageTimePerFrame) <= 1)
                {
                    punNumerator = StandardRates[i, 0];
                    punDenominator = StandardRates[i, 1];
                    return 0;
                }
            }
            long numerator = UnitsPerSecond;
            long denominator = unAverageTimePerFrame;
            long a = numerator, b = denominator;
            while (b != 0)
            {
                long t = a % b;
                a = b;
                b = t;
            }
            numerator /= a;
            denominator /= a;
            while (denominator > int.MaxValue)
            {
                numerator /= 2;
                denominator /= 2;
            }
            punNumerator = (int)numerator;
            punDenominator = (int)denominator;
            return 0;
        }
    }

    /// <summary>
    /// PROPERTYKEY: a format id and a property id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PropertyKey
    {
        public Guid fmtid;
        public int pID;

        public PropertyKey(Guid f, int p)
        {
            fmtid = f;
            pID = p;
        }
    }

    /// <summary>
    /// PROPVARIANT, for the values the code stores: an unsigned 64-bit value (VT_UI8).
    /// </summary>
    public class PropVariant
    {
        public readonly ulong Value;

        public PropVariant(ulong value)
        {
            Value = value;
        }
    }

    /// <summary>
    /// The property store of a Media Foundation DSP (Frame Rate Converter and the like).
    /// </summary>
    public interface IPropertyStore
    {
        int SetValue(PropertyKey key, PropVariant propvar);

        int Commit();
    }
}
