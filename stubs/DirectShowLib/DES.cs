// Stand-in for DirectShowLib (outside library), namespace DirectShowLib.DES: the media property
// bag the code writes a title into and hands to a filter (IPersistMediaPropertyBag.Save). The
// bag and the stand-in filters accept the properties; nothing is written into any output file.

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
    /// The media property bag (CLSID_MediaPropertyBag).
    /// </summary>
    public class MediaPropertyBag : IMediaPropertyBag
    {
        public int Write(string pszPropName, ref object pVar)
        {
            if (pszPropName == null)
            {
                return unchecked((int)0x80004003);
            }
            return 0;
        }
    }
}
