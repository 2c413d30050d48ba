/*
 * Copies metadata tags read from one file into the header attributes of the Windows Media file at
 * the target path. Process calls Migrate with Context["InputFile"] and Context["OutputFile"].
 * Migrate reads the source tags through lows.GetMetaTags and the target's current attribute names
 * through AsfParse. It then opens a metadata editor on the target, writes each tag with the type
 * and bytes that ToAttributeValue picks, and flushes. The editor is closed in a finally block and
 * released through DisposalCleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DirectShowLib;
using WindowsMediaLib;
using Wellenor.Common;
using zaltaNia.DvrmsToolbox.Shared;

namespace Wellenor.Plugins
{
    /// <summary>
    /// Copies the recording's metadata (lows.GetMetaTags of Context["InputFile"]) into the
    /// attributes of the Windows Media file in Context["OutputFile"].
    /// </summary>
    [Serializable]
    public class MigrateMetaData : BaseAction
    {
        protected override string GetDescription()
        {
            return "Copy the recording's metadata into the output file";
        }

        public override void Process()
        {
            // Overwrite is true here, so each tag replaces any value of the same name in the
            // output file.
            Success = Migrate((string)Context["InputFile"], (string)Context["OutputFile"], true);
        }

        /// <summary>
        /// With overwrite false, an attribute the target already holds keeps its value. An attribute
        /// the target refuses is logged and skipped; false only when the target cannot be edited.
        /// </summary>
        public bool Migrate(string source, string target, bool overwrite)
        {
            try
            {
                // Checked first so that a missing target gets its own log line instead of the
                // catch's generic Error line.
                if (!File.Exists(target))
                {
                    lows.Info("{0} does not exist", target);
                    return false;
                }

                Hashtable tags = lows.GetMetaTags(source);
                // Read before the editor opens the file, and used only to skip names when
                // overwrite is false.
                Dictionary<string, AsfMetadataItem> existing = new AsfParse(target).GetAttributes();

                using (DisposalCleanup dc = new DisposalCleanup())
                {
                    IWMMetadataEditor editor;
                    int hr = WMUtils.WMCreateEditor(out editor);
                    // A failing HRESULT becomes an exception, which the outer catch turns into a
                    // logged false.
                    DsError.ThrowExceptionForHR(hr);
                    // Registered so the editor is released when the using block ends, after the
                    // Close in the finally below.
                    dc.Add(editor);

                    hr = editor.Open(target);
                    DsError.ThrowExceptionForHR(hr);
                    try
                    {
                        IWMHeaderInfo header = (IWMHeaderInfo)editor;
                        int copied = 0;
                        foreach (DictionaryEntry tag in tags)
                        {
                            string name = (string)tag.Key;
                            if (!overwrite && existing.ContainsKey(name))
                            {
                                continue;
                            }

                            AttrDataType type;
                            // A uint 5 gives DWORD and the bytes 05 00 00 00 on little-endian
                            // hardware; a string "Abc" gives STRING and 8 bytes.
                            byte[] value = ToAttributeValue(tag.Value, out type);
                            // Stream number 0 addresses file-level attributes, and the byte count
                            // is passed as a short.
                            hr = header.SetAttribute(0, name, type, value, (short)value.Length);
                            // A refused attribute is only logged, and the loop goes on without
                            // counting it in copied.
                            if (hr < 0)
                            {
                                lows.Info("Attribute {0} not copied: 0x{1:X8}", name, hr);
                            }
                            else
                            {
                                copied++;
                            }
                        }

                        // Writes the changed header to the file; without this call, Close would
                        // leave the SetAttribute changes unsaved.
                        hr = editor.Flush();
                        DsError.ThrowExceptionForHR(hr);
                        lows.Info("{0} metadata attributes copied to {1}", copied, target);
                    }
                    finally
                    {
                        // Runs even when Flush throws, so the file is closed before the catch logs
                        // the error.
                        editor.Close();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                lows.Info("Error: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The attribute bytes of a value as AsfParse or the SageTV record gives it; any other
        /// type is written as its text.
        /// </summary>
        private static byte[] ToAttributeValue(object value, out AttrDataType type)
        {
            if (value is bool)
            {
                type = AttrDataType.BOOL;
                // A bool is stored as a four-byte 0 or 1.
                return BitConverter.GetBytes((bool)value ? 1 : 0);
            }
            if (value is uint)
            {
                type = AttrDataType.DWORD;
                return BitConverter.GetBytes((uint)value);
            }
            if (value is ulong)
            {
                type = AttrDataType.QWORD;
                return BitConverter.GetBytes((ulong)value);
            }
            if (value is ushort)
            {
                type = AttrDataType.WORD;
                return BitConverter.GetBytes((ushort)value);
            }
            if (value is Guid)
            {
                type = AttrDataType.GUID;
                return ((Guid)value).ToByteArray();
            }
            if (value is byte[])
            {
                type = AttrDataType.BINARY;
                return (byte[])value;
            }

            type = AttrDataType.STRING;
            // The text is UTF-16 with a terminating null character, so "Abc" becomes 8 bytes; a
            // null value gives an empty string, which is just the 2-byte terminator.
            return Encoding.Unicode.GetBytes(Convert.ToString(value) + "\0");
        }
    }
}
