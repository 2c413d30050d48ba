// Stand-in for DirectShowLib (outside library), namespace DirectShowLib.DES: the media property
// bag the code writes a title into and hands to a filter (IPersistMediaPropertyBag.Save). The
// stand-in filters keep the saved properties; nothing is written into any output file.

using System.Collections.Generic;

namespace DirectShowLib.DES
{
    public interface IMediaPropertyBag
    {
        int Write(string pszPropName, ref object pVar);
    }

    public interface IPersistMediaPropertyBag
    {
        int Save(IMediaPropertyBag pPropBag, bool fClearDirty, bool fSaveAllProperties);
    }

    /// <summary>
    /// The media property bag (CLSID_MediaPropertyBag): names and values, last write wins.
    /// </summary>
    public class MediaPropertyBag : IMediaPropertyBag
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public int Write(string pszPropName, ref object pVar)
        {
            if (pszPropName == null)
            {
                return unchecked((int)0x80004003);
            }
            Values[pszPropName] = pVar;
            return 0;
        }
    }
}
