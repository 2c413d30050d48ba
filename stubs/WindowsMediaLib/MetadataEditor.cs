// Stand-in for WindowsMediaLib (outside library): the Windows Media Format SDK's metadata editor,
// which sets attributes in the header of an ASF file (.wmv, .wma, .dvr-ms). The work is handed on
// to TagLibSharp's ASF support: SetAttribute keeps each attribute and Flush writes Title, Author,
// Copyright, Description and Rating into the file's content description and the others into its
// extended content description.

using System;
using System.Collections.Generic;
using System.Text;
using TagLib;
using TagLib.Asf;

namespace WindowsMediaLib
{
    public enum AttrDataType
    {
        DWORD = 0,
        STRING = 1,
        BINARY = 2,
        BOOL = 3,
        QWORD = 4,
        WORD = 5,
        GUID = 6
    }

    public interface IWMMetadataEditor
    {
        int Open(string pwszFilename);
        int Close();
        int Flush();
    }

    public interface IWMHeaderInfo
    {
        /// <summary>
        /// Sets a file attribute (stream 0); pValue holds cbLength bytes in the SDK's layout for
        /// the type (UTF-16 text with its terminator, 4-byte BOOL and DWORD, ...).
        /// </summary>
        int SetAttribute(short wStreamNum, string pszName, AttrDataType Type, byte[] pValue, short cbLength);
    }

    public static partial class WMUtils
    {
        public static int WMCreateEditor(out IWMMetadataEditor ppEditor)
        {
            ppEditor = new MetadataEditor();
            return 0;
        }
    }

    internal sealed class MetadataEditor : IWMMetadataEditor, IWMHeaderInfo
    {
        private const int E_INVALIDARG = unchecked((int)0x80070057);
        private const int NS_E_INVALID_REQUEST = unchecked((int)0xC00D002B);
        private const int NS_E_FILE_OPEN_FAILED = unchecked((int)0xC00D001D);

        private TagLib.Asf.File _file;
        private List<ContentDescriptor> _attributes = new List<ContentDescriptor>();

        public int Open(string pwszFilename)
        {
            try
            {
                _file = new TagLib.Asf.File(pwszFilename, ReadStyle.None);
                return 0;
            }
            catch (Exception)
            {
                return NS_E_FILE_OPEN_FAILED;
            }
        }

        public int SetAttribute(short wStreamNum, string pszName, AttrDataType Type, byte[] pValue, short cbLength)
        {
            if (_file == null)
            {
                return NS_E_INVALID_REQUEST;
            }
            // Only file-level attributes (stream 0) are accepted here; the SDK's editor also takes
            // a nonzero stream number for per-stream attributes, which this stub rejects with
            // E_INVALIDARG.
            if (string.IsNullOrEmpty(pszName) || wStreamNum != 0 || pValue == null || cbLength > pValue.Length)
            {
                return E_INVALIDARG;
            }

            switch (Type)
            {
                case AttrDataType.STRING:
                    _attributes.Add(new ContentDescriptor(pszName, Encoding.Unicode.GetString(pValue, 0, cbLength).TrimEnd('\0')));
                    break;
                case AttrDataType.DWORD:
                    _attributes.Add(new ContentDescriptor(pszName, BitConverter.ToUInt32(pValue, 0)));
                    break;
                case AttrDataType.QWORD:
                    _attributes.Add(new ContentDescriptor(pszName, BitConverter.ToUInt64(pValue, 0)));
                    break;
                case AttrDataType.WORD:
                    _attributes.Add(new ContentDescriptor(pszName, BitConverter.ToUInt16(pValue, 0)));
                    break;
                case AttrDataType.BOOL:
                    _attributes.Add(new ContentDescriptor(pszName, BitConverter.ToUInt32(pValue, 0) != 0));
                    break;
                default:
                    _attributes.Add(new ContentDescriptor(pszName, new ByteVector(pValue, cbLength)));
                    break;
            }
            return 0;
        }

        public int Flush()
        {
            if (_file == null)
            {
                return NS_E_INVALID_REQUEST;
            }
            TagLib.Asf.Tag tag = (TagLib.Asf.Tag)_file.GetTag(TagTypes.Asf, true);
            ContentDescriptionObject description = tag.ContentDescriptionObject;
            foreach (ContentDescriptor attribute in _attributes)
            {
                switch (attribute.Name)
                {
                    case "Title":
                        description.Title = attribute.ToString();
                        break;
                    case "Author":
                        description.Author = attribute.ToString();
                        break;
                    case "Copyright":
                        description.Copyright = attribute.ToString();
                        break;
                    case "Description":
                        description.Description = attribute.ToString();
                        break;
                    case "Rating":
                        description.Rating = attribute.ToString();
                        break;
                    default:
                        tag.SetDescriptors(attribute.Name, attribute);
                        break;
                }
            }
            _file.Save();
            _attributes.Clear();
            return 0;
        }

        public int Close()
        {
            if (_file != null)
            {
                _file.Dispose();
                _file = null;
            }
            return 0;
        }
    }
}
