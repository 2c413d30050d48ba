/*
 * Reads the header of an ASF file, and can rewrite chosen fields of it in place. SetResolution,
 * SetDuration and GetAttributes each open the file through the nested Parser and walk the header
 * object's child objects in file order, dispatching on each child's GUID. They either gather
 * values into a dictionary of AsfMetadataItem entries or overwrite a fixed field right after
 * reading it. Parser keeps a per-object byte counter that the walks reset at the start of every
 * child, so the unread tail of a child is skipped by reading objSize minus that counter. ReadBody
 * instead jumps past the whole header to the data object.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using DirectShowLib;
namespace zaltaNia.DvrmsToolbox.Shared
{
    /// <summary>
    /// Holds only the file name and open modes. Every method opens and disposes its own Parser, so
    /// no file handle stays open between calls and each call starts reading at offset 0.
    /// </summary>
    public class AsfParse
    {
        #region Statics
        /// <summary>
        /// These are compared with Guid values built by new Guid(byte[]) from 16 file bytes. That
        /// constructor takes the first three GUID fields in little-endian order, which is how ASF
        /// stores them, so these string forms match the on-disk bytes.
        /// </summary>
        public static Guid
            ASF_Header_Object = new Guid("75B22630-668E-11CF-A6D9-00AA0062CE6C"),
            ASF_Data_Object = new Guid("75B22636-668E-11CF-A6D9-00AA0062CE6C"),
            ASF_Simple_Index_Object = new Guid("33000890-E5B1-11CF-89F4-00A0C90349CB"),
            ASF_Index_Object = new Guid("D6E229D3-35DA-11D1-9034-00A0C90349BE"),
            ASF_Media_Object_Index_Object = new Guid("FEB103F8-12AD-4C64-840F-2A1D2F7AD48C"),
            ASF_Timecode_Index_Object = new Guid("3CB73FD0-0C4A-4803-953D-EDF7B6228F0C"),
            ASF_File_Properties_Object = new Guid("8CABDCA1-A947-11CF-8EE4-00C00C205365"),
            ASF_Stream_Properties_Object = new Guid("B7DC0791-A9B7-11CF-8EE6-00C00C205365"),
            ASF_Header_Extension_Object = new Guid("5FBF03B5-A92E-11CF-8EE3-00C00C205365"),
            ASF_Codec_List_Object = new Guid("86D15240-311D-11D0-A3A4-00A0C90348F6"),
            ASF_Script_Command_Object = new Guid("1EFB1A30-0B62-11D0-A39B-00A0C90348F6"),
            ASF_Marker_Object = new Guid("F487CD01-A951-11CF-8EE6-00C00C205365"),
            ASF_Bitrate_Mutual_Exclusion_Object = new Guid("D6E229DC-35DA-11D1-9034-00A0C90349BE"),
            ASF_Error_Correction_Object = new Guid("75B22635-668E-11CF-A6D9-00AA0062CE6C"),
            ASF_Content_Description_Object = new Guid("75B22633-668E-11CF-A6D9-00AA0062CE6C"),
            ASF_Extended_Content_Description_Object = new Guid("D2D0A440-E307-11D2-97F0-00A0C95EA850"),
            ASF_Content_Branding_Object = new Guid("2211B3FA-BD23-11D2-B4B7-00A0C955FC6E"),
            ASF_Stream_Bitrate_Properties_Object = new Guid("7BF875CE-468D-11D1-8D82-006097C9A2B2"),
            ASF_Content_Encryption_Object = new Guid("2211B3FB-BD23-11D2-B4B7-00A0C955FC6E"),
            ASF_Extended_Content_Encryption_Object = new Guid("298AE614-2622-4C17-B935-DAE07EE9289C"),
            ASF_Digital_Signature_Object = new Guid("2211B3FC-BD23-11D2-B4B7-00A0C955FC6E"),
            ASF_Padding_Object = new Guid("1806D474-CADF-4509-A4BA-9AABCB96AAE8"),
            ASF_Extended_Stream_Properties_Object = new Guid("14E6A5CB-C672-4332-8399-A96952065B5A"),
            ASF_Advanced_Mutual_Exclusion_Object = new Guid("A08649CF-4775-4670-8A16-6E35357566CD"),
            ASF_Group_Mutual_Exclusion_Object = new Guid("D1465A40-5A79-4338-B71B-E36B8FD6C249"),
            ASF_Stream_Prioritization_Object = new Guid("D4FED15B-88D3-454F-81F0-ED5C45999E24"),
            ASF_Bandwidth_Sharing_Object = new Guid("A69609E6-517B-11D2-B6AF-00C04FD908E9"),
            ASF_Language_List_Object = new Guid("7C4346A9-EFE0-4BFC-B229-393EDE415C85"),
            ASF_Metadata_Object = new Guid("C5F8CBEA-5BAF-4877-8467-AA8C44FA4CCA"),
            ASF_Metadata_Library_Object = new Guid("44231C94-9498-49D1-A141-1D134E457054"),
            ASF_Index_Parameters_Object = new Guid("D6E229DF-35DA-11D1-9034-00A0C90349BE"),
            ASF_Media_Object_Index_Parameters_Object = new Guid("6B203BAD-3F11-48E4-ACA8-D7613DE2CFA7"),
            ASF_Timecode_Index_Parameters_Object = new Guid("F55E496D-9797-4B5D-8C8B-604DFE9BFB24"),
            ASF_Compatibility_Object = new Guid("26F18B5D-4584-47EC-9F5F-0E651F0452C9"),
            ASF_Advanced_Content_Encryption_Object = new Guid("43058533-6981-49E6-9B74-AD12CB86D58C"),
            ASF_Audio_Media = new Guid("F8699E40-5B4D-11CF-A8FD-00805F5C442B"),
            ASF_Video_Media = new Guid("BC19EFC0-5B4D-11CF-A8FD-00805F5C442B"),
            ASF_Command_Media = new Guid("59DACFC0-59E6-11D0-A3AC-00A0C90348F6"),
            ASF_JFIF_Media = new Guid("B61BE100-5B4E-11CF-A8FD-00805F5C442B"),
            ASF_Degradable_JPEG_Media = new Guid("35907DE0-E415-11CF-A917-00805F5C442B"),
            ASF_File_Transfer_Media = new Guid("91BD222C-F21C-497A-8B6D-5AA86BFC0185"),
            ASF_Binary_Media = new Guid("3AFB65E2-47EF-40F2-AC2C-70A90D71D343");
        #endregion
        #region Members
        /// <summary>
        /// Passed to File.Open on every call and not checked here, so a missing or locked file
        /// fails only when a method runs, not when the instance is constructed.
        /// </summary>
        string _fileName;
        /// <summary>
        /// Read-only by default. Parser.Write in SetResolution and SetDuration then hits a
        /// FileStream that cannot write and throws NotSupportedException, so those methods need the
        /// forWriting constructor.
        /// </summary>
        FileAccess accessMode = FileAccess.Read;
        /// <summary>
        /// The default sharing lets other handles keep reading, writing or deleting the file while
        /// this instance has it open for reading.
        /// </summary>
        FileShare shareMode = FileShare.Read | FileShare.Write | FileShare.Delete;
        #endregion
        #region Properties
        #endregion
        #region Constructors
        public AsfParse(string asfFile)
        {
            _fileName = asfFile;
        }
        public AsfParse(string asfFile, bool forWriting) : this(asfFile)
        {
            // When forWriting is false, the read-only access and the wide sharing from the field
            // initializers stay in effect.
            if (forWriting)
            {
                // Opening for writing also narrows sharing to ReadWrite, dropping Delete while
                // this instance may change the file.
                accessMode = FileAccess.ReadWrite;
                shareMode = FileShare.ReadWrite;
            }
        }
        #endregion
        #region Methods
        #region Accessors
        /// <summary>
        /// Change resolution
        /// </summary>
        /// <param name="HRes"></param>
        /// <param name="VRes"></param>
        public void SetResolution(int HRes, int VRes)
        {
            // The using block closes the file even when a read runs past the end and Parser throws
            // EndOfStreamException partway through the walk.
            using (Parser asf = new Parser(_fileName, accessMode, shareMode))
            {
                #region Header Object
                // The first top-level object must be the header. Any other GUID skips the whole
                // walk, and the method returns without changing anything.
                Guid objId = new Guid(asf.Read(16));
                ulong objSize = BitConverter.ToUInt64(asf.Read(8), 0);
                if (objId == ASF_Header_Object)
                {
                    // After the header's GUID and size come a 4-byte child count and 2 reserved
                    // bytes, of which only the first is kept. That makes 30 bytes before the first
                    // child.
                    uint numHeaderObjects = BitConverter.ToUInt32(asf.Read(4), 0),
                        reserved1 = (uint)(asf.Read(2)[0]);
                    // Children are visited strictly in order. If the count claims more children
                    // than the header holds, a later Read throws EndOfStreamException out of the
                    // method.
                    for (ulong hdrIndex = 0; hdrIndex < numHeaderObjects; hdrIndex++)
                    {
                        // The counter is reset before the child's GUID, so ReadCount includes the
                        // 24-byte GUID-and-size prefix. ASF object sizes count that prefix too, so
                        // the skip at the bottom of the loop can compare the two directly.
                        asf.ResetCount();
                        objId = new Guid(asf.Read(16));
                        objSize = BitConverter.ToUInt64(asf.Read(8), 0);
                        #region Stream Object
                        if (objId == ASF_Stream_Properties_Object)
                        {
                            // The stream properties object has a fixed part of 16+16+8+4+4+2+4 =
                            // 54 bytes after its prefix. numTsData is the length of the
                            // type-specific data that follows, and numECData the length of the
                            // error-correction data after that.
                            Guid streamType = new Guid(asf.Read(16)),
                                errCorType = new Guid(asf.Read(16));
                            ulong timeOffset = BitConverter.ToUInt64(asf.Read(8), 0);
                            uint numTsData = BitConverter.ToUInt32(asf.Read(4), 0),
                                numECData = BitConverter.ToUInt32(asf.Read(4), 0);
                            ushort flags = BitConverter.ToUInt16(asf.Read(2), 0);
                            uint reserved = BitConverter.ToUInt32(asf.Read(4), 0);
                            // Only video streams are patched. For other stream types, the skip at
                            // the loop end passes over their type-specific and error-correction
                            // data.
                            if (streamType == ASF_Video_Media)
                            {
                                // Each value is read and then overwritten by writing the same
                                // number of bytes at Position - 4. Write leaves Position just past
                                // what it wrote, so reading resumes exactly where it stopped.
                                // Example: width read from offsets 100..103 leaves Position at
                                // 104; the new width goes to 100..103 and Position is 104 again.
                                uint asfHRes = BitConverter.ToUInt32(asf.Read(4), 0);
                                asf.Write(BitConverter.GetBytes(HRes), asf.Position - 4);
                                uint asfVRes = BitConverter.ToUInt32(asf.Read(4), 0);
                                asf.Write(BitConverter.GetBytes(VRes), asf.Position - 4);
                                // One reserved flags byte, then the 2-byte size of the format
                                // data, which is read as a BitmapInfoHeader.
                                uint flagsReserved = (uint)(asf.Read(1)[0]);
                                ushort fmtSize = BitConverter.ToUInt16(asf.Read(2), 0);
                                BitmapInfoHeader fmt;
                                IntPtr format = IntPtr.Zero;
                                try { unsafe
                                {
                                    // The bytes pass through unmanaged memory because
                                    // Marshal.PtrToStructure converts from a pointer, not from a
                                    // managed array.
                                    format = Marshal.AllocCoTaskMem(fmtSize);
                                    byte[] format_bytes = new byte[fmtSize];
                                    format_bytes = asf.Read(fmtSize);
                                    Marshal.Copy(format_bytes, 0, format, fmtSize);
                                    fmt = (BitmapInfoHeader)Marshal.PtrToStructure(format, typeof(BitmapInfoHeader));
                                    // The bitmap header gets the same dimensions just written to
                                    // the stream properties width and height fields, so both
                                    // copies agree in the file.
                                    fmt.Height = VRes;
                                    fmt.Width = HRes;
                                    IntPtr format_ = IntPtr.Zero;
                                    try
                                    {
                                        // The edited structure is marshalled back and copied over
                                        // only the first Marshal.SizeOf(fmt) bytes of
                                        // format_bytes. Any format bytes beyond the structure keep
                                        // the values read from the file.
                                        format_ = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmt));
                                        Marshal.StructureToPtr(fmt, format_, false);
                                        Marshal.Copy(format_, format_bytes, 0, Marshal.SizeOf(fmt));
                                    }
                                    finally
                                    {
                                        if (format_ != IntPtr.Zero) Marshal.FreeCoTaskMem(format_);
                                    }
                                    // All fmtSize bytes go back to the offset they were read from,
                                    // leaving Position where the read ended so the object skip
                                    // still lines up.
                                    asf.Write(format_bytes, asf.Position - fmtSize);
                                }
                                }
                                finally
                                {
                                    // Frees the first unmanaged buffer whether the marshalling
                                    // succeeded or threw.
                                    if (format != IntPtr.Zero) Marshal.FreeCoTaskMem(format);
                                }
                            }
                        }
                        #endregion
                        // Skips the rest of the current child. Example: objSize 120 with ReadCount
                        // 78 reads 42 more bytes, landing on the next child's GUID. A child
                        // already fully read is not skipped further.
                        if (asf.ReadCount < objSize) asf.Read(( uint )(objSize - asf.ReadCount));
                    }
                }
                #endregion
            }
        }
        /// <summary>
        /// Change media duration
        /// </summary>
        /// <param name="duration"></param>
        public ulong SetDuration(long duration)
        {
            // Returns the previous value of the overwritten field. It returns 0 when the file does
            // not start with a header object or has no file properties object.
            using (Parser asf = new Parser(_fileName, accessMode, shareMode))
            {
                #region Header Object
                Guid objId = new Guid(asf.Read(16));
                ulong objSize = BitConverter.ToUInt64(asf.Read(8), 0), fileLen = 0;
                if (objId == ASF_Header_Object)
                {
                    uint numHeaderObjects = BitConverter.ToUInt32(asf.Read(4), 0),
                        reserved1 = (uint)(asf.Read(2)[0]);
                    for (ulong hdrIndex = 0; hdrIndex < numHeaderObjects; hdrIndex++)
                    {
                        asf.ResetCount();
                        objId = new Guid(asf.Read(16));
                        objSize = BitConverter.ToUInt64(asf.Read(8), 0);
                        #region File Properties
                        if (objId == ASF_File_Properties_Object)
                        {
                            // File ID, file size, creation date and data packet count come before
                            // the target field: 40 bytes after the 24-byte prefix.
                            Guid fileId = new Guid(asf.Read(16));
                            ulong fileSize = BitConverter.ToUInt64(asf.Read(8), 0),
                                creationDate = BitConverter.ToUInt64(asf.Read(8), 0),
                                packetCount = BitConverter.ToUInt64(asf.Read(8), 0);
                            // This fifth field is the one GetAttributes reports as Duration. It is
                            // captured before being overwritten, so the caller gets the old value
                            // back.
                            fileLen = BitConverter.ToUInt64(asf.Read(8), 0);
                            // GetBytes(long) yields exactly 8 bytes, replacing the field just
                            // read. A negative duration is stored as its two's-complement bit
                            // pattern and reads back as a large unsigned value.
                            asf.Write(BitConverter.GetBytes(duration), asf.Position - 8);
                        }
                        #endregion
                        // Same tail skip as in SetResolution. It is needed here because the file
                        // properties object is only read partway, up to the duration field.
                        if (asf.ReadCount < objSize) asf.Read(( uint )(objSize - asf.ReadCount));
                    }
                }
                // If several file properties objects exist, each one is overwritten and the value
                // from the last one is returned.
                return fileLen;
                #endregion
            }
        }
        /// <summary>
        /// Get EVERYTHING but video and audio stream details and actual body contents
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, AsfMetadataItem> GetAttributes()
        {
            // Fixed key names come from the file properties, content description and video stream
            // objects. The metadata, metadata library and extended content description objects add
            // keys whose names are read from the file.
            using (Parser asf = new Parser(_fileName, accessMode, shareMode))
            {
                #region Header Object
                Guid objId = new Guid(asf.Read(16));
                ulong objSize = BitConverter.ToUInt64(asf.Read(8), 0);
                Dictionary<string, AsfMetadataItem> info = new Dictionary<string, AsfMetadataItem>();
                // FileName is present even when the file does not start with a header object; in
                // that case it is the only entry.
                info.Add("FileName", new AsfMetadataItem("FileName", _fileName, AsfMetadataItemType.String));
                if (objId == ASF_Header_Object)
                {
                    uint numHeaderObjects = BitConverter.ToUInt32(asf.Read(4), 0),
                        reserved1 = (uint)(asf.Read(2)[0]);
                    for (ulong hdrIndex = 0; hdrIndex < numHeaderObjects; hdrIndex++)
                    {
                        asf.ResetCount();
                        objId = new Guid(asf.Read(16));
                        objSize = BitConverter.ToUInt64(asf.Read(8), 0);
                        #region File Properties
                        // This reads the whole fixed part of the file properties object: 16 + 6×8
                        // + 4×4 = 80 bytes after the prefix.
                        if (objId == ASF_File_Properties_Object)
                        {
                            Guid fileId = new Guid(asf.Read(16));
                            ulong fileSize = BitConverter.ToUInt64(asf.Read(8), 0),
                                creationDate = BitConverter.ToUInt64(asf.Read(8), 0),
                                packetCount = BitConverter.ToUInt64(asf.Read(8), 0),
                                duration = BitConverter.ToUInt64(asf.Read(8), 0),
                                sendDuration = BitConverter.ToUInt64(asf.Read(8), 0),
                                preroll = BitConverter.ToUInt64(asf.Read(8), 0);
                            uint flags = BitConverter.ToUInt32(asf.Read(4), 0),
                                minimumDataPacketSize = BitConverter.ToUInt32(asf.Read(4), 0),
                                maximumDataPacketSize = BitConverter.ToUInt32(asf.Read(4), 0),
                                maximumBitrate = BitConverter.ToUInt32(asf.Read(4), 0);
                            info.Add("FileId", new AsfMetadataItem("FileId", fileId, AsfMetadataItemType.Guid));
                            info.Add("FileSize", new AsfMetadataItem("FileSize", fileSize, AsfMetadataItemType.Qword));
                            info.Add("CreationDate", new AsfMetadataItem("CreationDate", creationDate, AsfMetadataItemType.Qword));
                            info.Add("PacketCount", new AsfMetadataItem("PacketCount", packetCount, AsfMetadataItemType.Qword));
                            info.Add("Duration", new AsfMetadataItem("Duration", duration, AsfMetadataItemType.Qword));
                            info.Add("SendDuration", new AsfMetadataItem("SendDuration", sendDuration, AsfMetadataItemType.Qword));
                            info.Add("Preroll", new AsfMetadataItem("Preroll", preroll, AsfMetadataItemType.Qword));
                            // The flag bit with value 1 is reported as Recording and the bit with
                            // value 2 as Seekable. Example: flags 3 gives both true; flags 2 gives
                            // only Seekable.
                            info.Add("Seekable", new AsfMetadataItem("Seekable", Convert.ToBoolean(flags &  2), AsfMetadataItemType.Boolean));
                            info.Add("Recording", new AsfMetadataItem("Recording", Convert.ToBoolean(flags & 1), AsfMetadataItemType.Boolean));
                            // Only the maximum packet size is reported; the minimum is read just
                            // to move past it.
                            info.Add("PacketSize", new AsfMetadataItem("PacketSize", maximumDataPacketSize, AsfMetadataItemType.Dword));
                            info.Add("Bitrate", new AsfMetadataItem("Bitrate", maximumBitrate, AsfMetadataItemType.Dword));
                        }
                        #endregion
                        #region Header Extension
                        else if (objId == ASF_Header_Extension_Object)
                        {
                            // The header extension prefix is a reserved GUID, 2 reserved bytes and
                            // a 4-byte data size. With the 24-byte object prefix that is 46 bytes,
                            // so an objSize of 46 means there are no nested objects and the loop
                            // below does not run.
                            Guid extReserved1 = new Guid(asf.Read(16));
                            ushort reserved2 = BitConverter.ToUInt16(asf.Read(2), 0);
                            uint headerExtSize= BitConverter.ToUInt32(asf.Read(4), 0);
                            // ReadCount is not reset for nested objects and still counts from the
                            // outer object's start. The loop therefore ends once the nested
                            // objects have filled objSize.
                            while (asf.ReadCount < objSize)
                            {
                                #region Picky bit....
                                // tbObjStart marks where this nested object began. ReadCount minus
                                // it gives the bytes consumed so far, for comparison with extLen,
                                // which includes the nested object's own 24-byte prefix.
                                ulong tbObjStart = asf.ReadCount,
                                    tbObjRead = 0;
                                #endregion
                                Guid extId = new Guid(asf.Read(16));
                                ulong extLen = BitConverter.ToUInt64(asf.Read(8), 0);
                                #region Extended Stream
                                if (extId == ASF_Extended_Stream_Properties_Object)
                                {
                                    #region Extended Stream
                                    // Fixed fields of the extended stream properties object. They
                                    // are read only to reach the two variable-length lists that
                                    // follow.
                                    ulong startTime = BitConverter.ToUInt64(asf.Read(8), 0),
                                        endTime = BitConverter.ToUInt64(asf.Read(8), 0);
                                    uint dataBitrate = BitConverter.ToUInt32(asf.Read(4), 0),
                                        bufferSize = BitConverter.ToUInt32(asf.Read(4), 0),
                                        initialBufferFullness = BitConverter.ToUInt32(asf.Read(4), 0),
                                        altDataBitrate = BitConverter.ToUInt32(asf.Read(4), 0),
                                        altBufferSize = BitConverter.ToUInt32(asf.Read(4), 0),
                                        altInitialBufferFullness = BitConverter.ToUInt32(asf.Read(4), 0),
                                        maxObjectSize = BitConverter.ToUInt32(asf.Read(4), 0),
                                        flags = BitConverter.ToUInt32(asf.Read(4), 0),
                                        streamNo = (uint)BitConverter.ToUInt16(asf.Read(2), 0),
                                        langNo = (uint)BitConverter.ToUInt16(asf.Read(2), 0);
                                    ulong avgTimePerFrame = BitConverter.ToUInt64(asf.Read(8), 0);
                                    ushort streamNameCount = BitConverter.ToUInt16(asf.Read(2), 0),
                                        payloadExtCount = BitConverter.ToUInt16(asf.Read(2), 0);
                                    // Each stream name entry is a language index, a 2-byte
                                    // byte-length and that many UTF-16 bytes.
                                    for (ushort streamNameLen, sni = 0; sni < streamNameCount; sni++)
                                    {
                                        #region Stream Name
                                        ushort streamNameLang = BitConverter.ToUInt16(asf.Read(2), 0);
                                        streamNameLen = BitConverter.ToUInt16(asf.Read(2), 0);
                                        string streamName = ParseStringValue(asf.Read(streamNameLen));
                                        #endregion
                                    }
                                    // Each payload extension system entry is a GUID, a 2-byte data
                                    // size and a 4-byte length followed by an info block of that
                                    // length, which is skipped.
                                    for (ushort extDataLen, pei = 0; pei < payloadExtCount; pei++)
                                    {
                                        #region Payload Extension
                                        Guid extSystemId = new Guid(asf.Read(16));
                                        ushort extDataSize = BitConverter.ToUInt16(asf.Read(2), 0);
                                        uint extSysInfoLen =  BitConverter.ToUInt32(asf.Read(4), 0);
                                        asf.Read(extSysInfoLen);
                                        #endregion
                                    }
                                    // Bytes still left within extLen after the two lists hold an
                                    // embedded stream properties object, which is parsed with its
                                    // own GUID and size.
                                    tbObjRead = (asf.ReadCount - tbObjStart);
                                    if (tbObjRead < extLen)
                                    {
                                        #region Stream Properties Object
                                        Guid epSOID = new Guid(asf.Read(16));
                                        ulong epOBJ_SIZE = BitConverter.ToUInt64(asf.Read(8), 0);
                                        if (epSOID == ASF_Stream_Properties_Object)
                                        {
                                            Guid epSType = new Guid(asf.Read(16));
                                            Guid epETType = new Guid(asf.Read(16));
                                            ulong epTOffset = BitConverter.ToUInt64(asf.Read(8), 0);
                                            uint epTDLen = BitConverter.ToUInt32(asf.Read(4), 0);
                                            uint epECDLen = BitConverter.ToUInt32(asf.Read(4), 0);
                                            ushort epFlags = BitConverter.ToUInt16(asf.Read(2), 0);
                                            uint epReserved = BitConverter.ToUInt32(asf.Read(4), 0);
                               
                                            // Uses the same layout as a top-level video stream,
                                            // but nothing from it is added to info.
                                            if (epSType == ASF_Video_Media)
                                            {
                                                uint asfHRes = BitConverter.ToUInt32(asf.Read(4), 0),
                                                    asfVRes = BitConverter.ToUInt32(asf.Read(4), 0),
                                                    VflagsReserved = (uint)(asf.Read(1)[0]);
                                                ushort fmtSize = BitConverter.ToUInt16(asf.Read(2), 0);
                                                BitmapInfoHeader fmt;
                                                IntPtr format = IntPtr.Zero;
                                                try { unsafe
                                                {
                                                    format = Marshal.AllocCoTaskMem(fmtSize);
                                                    byte[] format_bytes = asf.Read(fmtSize);
                                                    Marshal.Copy(format_bytes, 0, format, fmtSize);
                                                    fmt = (BitmapInfoHeader)Marshal.PtrToStructure(format, typeof(BitmapInfoHeader));
                                                }
                                                }
                                                finally
                                                {
                                                    if (format != IntPtr.Zero) Marshal.FreeCoTaskMem(format);
                                                }
                                            }
                                            else if (epSType == ASF_Binary_Media)
                                            {
                                                System.Guid niId = new Guid(asf.Read(16));
                                                System.Guid niType = new Guid(asf.Read(16));
                                                uint theOffset = BitConverter.ToUInt32(asf.Read(4), 0);
                                                uint hdrInfoSize = BitConverter.ToUInt32(asf.Read(4), 0);
                                                uint tsDiff = BitConverter.ToUInt32(asf.Read(4), 0);
                                                System.Guid unknownId = new Guid(asf.Read(16));
                                                uint binaryLength = BitConverter.ToUInt32(asf.Read(4), 0);
                                                asf.Read(binaryLength);
                                            }
                                            else asf.Read(epTDLen);
                                            // Error-correction data follows the type-specific data
                                            // in every branch.
                                            asf.Read(epECDLen);
                                        }
                                        #endregion
                                    }
                                    #region Picky bit....
                                    // Consumes whatever is left of extLen after the embedded
                                    // object. The general skip after the if-chain then finds
                                    // tbObjRead equal to extLen and reads nothing more.
                                    tbObjRead = (asf.ReadCount - tbObjStart);
                                    if (tbObjRead < extLen) asf.Read(( uint )(extLen - tbObjRead));
                                    #endregion
                                    #endregion
                                }
                                #endregion
                                #region Advanced Mutual Exclusion
                                else if (extId == ASF_Advanced_Mutual_Exclusion_Object)
                                {
                                }
                                #endregion
                                #region Group Mutual Exclusion
                                else if (extId == ASF_Group_Mutual_Exclusion_Object)
                                {
                                }
                                #endregion
                                #region Stream Prioritization
                                else if (extId == ASF_Stream_Prioritization_Object)
                                {
                                }
                                #endregion
                                #region Bandwidth Sharing
                                else if (extId == ASF_Bandwidth_Sharing_Object)
                                {
                                }
                                #endregion
                                #region Language List
                                else if (extId == ASF_Language_List_Object)
                                {
                                }
                                #endregion
                                #region Metadata
                                else if (extId == ASF_Metadata_Object)
                                {
                                    // Each record holds 2 reserved bytes, a stream number, a name
                                    // length, a data type and a 4-byte value length, followed by
                                    // the name and then the value.
                                    ushort descCount = BitConverter.ToUInt16(asf.Read(2), 0);
                                    for (ushort i = 0; i < descCount; ++i)
                                    {
                                        ushort reserved = BitConverter.ToUInt16(asf.Read(2), 0),
                                            stream = BitConverter.ToUInt16(asf.Read(2), 0),
                                            nameLen = BitConverter.ToUInt16(asf.Read(2), 0),
                                            type = BitConverter.ToUInt16(asf.Read(2), 0);
                                        uint valueLen = BitConverter.ToUInt32(asf.Read(4), 0);
                                        string name = ParseStringValue(asf.Read(nameLen));
                                        // A record with a zero value length adds nothing; its
                                        // value has no bytes, so nothing is left to read.
                                        if (valueLen > 0)
                                        {
                                            object value = ParseAttributeValue((AsfMetadataItemType)type, asf.Read(valueLen));
                                            // The first entry with a given name wins. Later
                                            // duplicates and nameless entries are dropped without
                                            // error.
                                            if (!string.IsNullOrEmpty(name) && !info.ContainsKey(name)) info.Add(name, new AsfMetadataItem(name,value,( AsfMetadataItemType )type));
                                        }
                                    }
                                }
                                #endregion
                                #region Metadata Library
                                else if (extId == ASF_Metadata_Library_Object)
                                {
                                    // Uses the same record layout as the metadata object, except
                                    // that the first field is a language index.
                                    ushort descCount = BitConverter.ToUInt16(asf.Read(2), 0);
                                    for (ushort i = 0; i < descCount; ++i)
                                    {
                                        try
                                        {
                                            ushort language = BitConverter.ToUInt16(asf.Read(2), 0),
                                                stream = BitConverter.ToUInt16(asf.Read(2), 0),
                                                nameLen = BitConverter.ToUInt16(asf.Read(2), 0),
                                                type = BitConverter.ToUInt16(asf.Read(2), 0);
                                            uint valueLen = BitConverter.ToUInt32(asf.Read(4), 0);
                                            string name = ParseStringValue(asf.Read(nameLen));
                                            if (valueLen > 0)
                                            {
                                                // asf.Read(valueLen) runs as an argument before
                                                // ParseAttributeValue, so the value bytes are
                                                // consumed even if parsing throws, and the next
                                                // record still starts at the right offset.
                                                object value = ParseAttributeValue((AsfMetadataItemType)type, asf.Read(valueLen));
                                                // There is no ContainsKey check here, so a name
                                                // already in info makes Add throw ArgumentException.
                                                // The catch below handles it, and the earlier entry
                                                // is kept.
                                                if (!string.IsNullOrEmpty(name)) info.Add(name, new AsfMetadataItem(name, value, (AsfMetadataItemType)type));
                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            // Errors are printed and swallowed per record, and the
                                            // loop continues with the next record.
                                            Console.WriteLine(exc.Message);
                                        }
                                    }
                                }
                                #endregion
                                #region Index Parameters
                                else if (extId == ASF_Index_Parameters_Object)
                                {
                                }
                                #endregion
                                #region Media Object Index Parameters
                                else if (extId == ASF_Media_Object_Index_Parameters_Object)
                                {
                                }
                                #endregion
                                #region Timecode Index Parameters
                                else if (extId == ASF_Timecode_Index_Parameters_Object)
                                {
                                }
                                #endregion
                                #region Compatibility
                                else if (extId == ASF_Compatibility_Object)
                                {
                                }
                                #endregion
                                #region Advanced Content Encryption
                                else if (extId == ASF_Advanced_Content_Encryption_Object)
                                {
                                }
                                #endregion
                                #region Padding
                                else if (extId == ASF_Padding_Object)
                                {
                                }
                                #endregion
                                #region Picky bit....
                                // Nested objects with an empty branch, or with no branch at all,
                                // are passed over here by reading extLen minus the bytes already
                                // consumed. Example: a padding object with extLen 40 has had 24
                                // bytes read, so 16 more are skipped.
                                tbObjRead = (asf.ReadCount - tbObjStart);
                                if (tbObjRead < extLen) asf.Read(( uint )(extLen - tbObjRead));
                                #endregion
                            }
                        }
                        #endregion
                        #region Stream Properties
                        else if (objId == ASF_Stream_Properties_Object)
                        {
                            // Same 54-byte fixed part as in SetResolution. numTsData and numECData
                            // give the lengths of the two data blocks that follow.
                            Guid streamType = new Guid(asf.Read(16)),
                                errCorType = new Guid(asf.Read(16));
                            ulong timeOffset = BitConverter.ToUInt64(asf.Read(8), 0);
                            uint numTsData = BitConverter.ToUInt32(asf.Read(4), 0),
                                numECData = BitConverter.ToUInt32(asf.Read(4), 0);
                            ushort flags = BitConverter.ToUInt16(asf.Read(2), 0);
                            uint reserved = BitConverter.ToUInt32(asf.Read(4), 0);
                            if (streamType == ASF_Video_Media)
                            {
                                uint asfHRes = BitConverter.ToUInt32(asf.Read(4), 0),
                                    asfVRes = BitConverter.ToUInt32(asf.Read(4), 0),
                                    flagsReserved = (uint)(asf.Read(1)[0]);
                                ushort fmtSize = BitConverter.ToUInt16(asf.Read(2), 0);
                                BitmapInfoHeader fmt;
                                IntPtr format = IntPtr.Zero;
                                try { unsafe
                                {
                                    format = Marshal.AllocCoTaskMem(fmtSize);
                                    Marshal.Copy(asf.Read(fmtSize),0, format, fmtSize);
                                    fmt = (BitmapInfoHeader)Marshal.PtrToStructure(format, typeof(BitmapInfoHeader));
                                    // Both copies of the frame size are reported: AsfHRes/AsfVRes
                                    // from the stream properties fields and BmiHRes/BmiVRes from
                                    // the bitmap header. SetResolution writes both pairs.
                                    info.Add("AsfHRes", new AsfMetadataItem("AsfHRes", asfHRes, AsfMetadataItemType.Dword));
                                    info.Add("AsfVRes", new AsfMetadataItem("AsfVRes", asfVRes, AsfMetadataItemType.Dword));
                                    info.Add("BmiHRes", new AsfMetadataItem("BmiHRes", fmt.Width, AsfMetadataItemType.Dword));
                                    info.Add("BmiVRes", new AsfMetadataItem("BmiVRes", fmt.Height, AsfMetadataItemType.Dword));
                                }
                                }
                                finally
                                {
                                    if (format != IntPtr.Zero) Marshal.FreeCoTaskMem(format);
                                }
                            }
                            else asf.Read(numTsData);
                            // Error-correction data follows for every stream type.
                            asf.Read(numECData);
                        }
                        #endregion
                        #region Content Description
                        else if (objId == ASF_Content_Description_Object)
                        {
                            // Five 2-byte lengths come first, then the five UTF-16 strings in the
                            // same order; each length is in bytes.
                            ushort titleLen = BitConverter.ToUInt16(asf.Read(2), 0),
                                writerLen = BitConverter.ToUInt16(asf.Read(2), 0),
                                copyrightLen = BitConverter.ToUInt16(asf.Read(2), 0),
                                descLen = BitConverter.ToUInt16(asf.Read(2), 0),
                                ratingLen = BitConverter.ToUInt16(asf.Read(2), 0);
                            info.Add("Title", new AsfMetadataItem("Title", ParseStringValue(asf.Read(titleLen)), AsfMetadataItemType.String));
                            info.Add("Author", new AsfMetadataItem("Author", ParseStringValue(asf.Read(writerLen)), AsfMetadataItemType.String));
                            info.Add("Copyright", new AsfMetadataItem("Copyright", ParseStringValue(asf.Read(copyrightLen)), AsfMetadataItemType.String));
                            info.Add("Description", new AsfMetadataItem("Description", ParseStringValue(asf.Read(descLen)), AsfMetadataItemType.String));
                            info.Add("Rating", new AsfMetadataItem("Rating", ParseStringValue(asf.Read(ratingLen)), AsfMetadataItemType.String));
                        }
                        #endregion
                        #region Extended Content Description
                        else if (objId == ASF_Extended_Content_Description_Object)
                        {
                            // Each descriptor is a name length, a name, a 2-byte data type, a
                            // 2-byte value length and the value. Unlike metadata records, the
                            // value length here is 16 bits.
                            ushort numDescs = BitConverter.ToUInt16(asf.Read(2), 0);
                            for (ushort descIndex = 0; descIndex < numDescs; descIndex++)
                            {
                                string name = string.Empty;
                                try
                                {
                                    ushort nameLen = BitConverter.ToUInt16(asf.Read(2), 0);
                                    name = ParseStringValue(asf.Read(nameLen));
                                    AsfMetadataItemType type = (AsfMetadataItemType)BitConverter.ToUInt16(asf.Read(2), 0);
                                    ushort valueLen = BitConverter.ToUInt16(asf.Read(2), 0);
                                    if (valueLen > 0)
                                    {
                                        object value = ParseAttributeValue(type, asf.Read(valueLen));
                                        // The ContainsKey check is against every entry collected
                                        // so far, including fixed keys such as Title from an
                                        // earlier content description object, so earlier entries
                                        // take precedence.
                                        if (!string.IsNullOrEmpty(name) && !info.ContainsKey(name)) info.Add(name, new AsfMetadataItem(name, value, type));
                                    }
                                }
                                catch (Exception exc)
                                {
                                    // The exception is swallowed for this descriptor only. The
                                    // value bytes were read before parsing, so the next descriptor
                                    // still starts at the right offset.
                                    Console.WriteLine(exc.Message);
                                }
                            }
                        }
                        #endregion
                        #region Content Branding
                        else if (objId == ASF_Content_Branding_Object)
                        {
                    
                        }
                        #endregion
                        #region Stream Bitrate Properties
                        else if (objId == ASF_Stream_Bitrate_Properties_Object)
                        {
                            // Each record is a 2-byte flags field and a 4-byte average bitrate, 6
                            // bytes in all, read only to move past it.
                            ushort bitrateCount = BitConverter.ToUInt16(asf.Read(2), 0);
                            for (ushort bitrateIndex = 0; bitrateIndex < bitrateCount; bitrateIndex++)
                            {
                                ushort flags = BitConverter.ToUInt16(asf.Read(2), 0);
                                uint avgBitrate = BitConverter.ToUInt32(asf.Read(4), 0);
                            }
                        }
                        #endregion
                        // Also covers the content branding branch and every object type with no
                        // branch: the whole body of such objects is skipped here.
                        if (asf.ReadCount < objSize) asf.Read(( uint )(objSize - asf.ReadCount));
                    }
                }
                return info;
                #endregion
            }
        }
        /// <summary>
        /// Read body of ASF file
        /// </summary>
        /// <returns></returns>
        public void ReadBody()
        {
            using (Parser asf = new Parser(_fileName, accessMode, shareMode))
            {
                #region Header Object
                Guid objId = new Guid(asf.Read(16));
                ulong headerSize = BitConverter.ToUInt64(asf.Read(8), 0);
                // The header object's size counts from its own first byte, so it is the offset of
                // the next top-level object. Setting Position does not change ReadCount.
                asf.Position = headerSize;
                objId = new Guid(asf.Read(16));
                ulong objSize = BitConverter.ToUInt64(asf.Read(8), 0);
                // The data object prefix is a file ID, an 8-byte total packet count and 2 reserved
                // bytes, 50 bytes including the GUID and size.
                Guid fileId = new Guid(asf.Read(16));
                ulong dataPacketCount = BitConverter.ToUInt64(asf.Read(8), 0);
                ushort reserved = BitConverter.ToUInt16(asf.Read(2), 0);
                #endregion
                #region Data Object
                if (objId == ASF_Data_Object)
                {
                    // One byte is read per packet count, starting right after the data object
                    // prefix.
                    for (ulong dataIndex = 0; dataIndex < dataPacketCount; dataIndex++)
                    {
                        byte[] errCorData = asf.Read(1);
                        // The byte becomes an 8-character binary string. Its last character gives
                        // the lowest bit and its last three characters the low three bits.
                        // Example: 0x82 gives "10000010", so hasErrCorInt is 0 and errCorLenInt is
                        // 2.
                        string errCorB = Convert.ToString(errCorData[0], 2).PadLeft(8, '0');
                        uint binaryByte = errCorData[0];
                        int hasErrCorInt = (Convert.ToInt32(errCorB.Substring(Math.Max(0, errCorB.Length - 1)), 2));
                        int errCorLenInt = (Convert.ToInt32(errCorB.Substring(Math.Max(0, errCorB.Length - 3)), 2));
                    }
                }
                #endregion
            }
        }
        #endregion
        #region INTERNAL METHODS
        /// <summary>
        /// Decodes UTF-16 code units two bytes at a time in host byte order, stopping before the
        /// last two bytes, which are taken as the terminator; trailing nulls are then trimmed.
        /// Example: bytes 41 00 42 00 00 00 give "AB". An empty or 2-byte array gives an empty
        /// string, and with an odd length the final byte is ignored.
        /// </summary>
        protected static string ParseStringValue(byte[] valueData)
        {
            StringBuilder result = new StringBuilder(valueData.Length);
            for (int i = 0; i < valueData.Length - 2; i+=2) result.Append(Convert.ToString(BitConverter.ToChar(valueData, i)));
            return result.ToString().TrimEnd('\0');
        }
        /// <summary>
        /// Turns raw value bytes into a boxed value according to the ASF data type. Callers cast
        /// the 16-bit type number read from the file, so a number that is not an enum member is
        /// rejected up front with ArgumentOutOfRangeException.
        /// </summary>
        protected static object ParseAttributeValue(AsfMetadataItemType itemType, byte[] valueData)
        {
            if (!Enum.IsDefined(typeof(AsfMetadataItemType), itemType)) throw new ArgumentOutOfRangeException("itemType");
            else if (valueData == null) throw new ArgumentNullException("valueData");
            else
            {
                switch (itemType)
                {
                    case AsfMetadataItemType.String: return ParseStringValue(valueData);
                    // Only the first byte decides the result: any nonzero byte is true, whatever
                    // the array's length.
                    case AsfMetadataItemType.Boolean: return BitConverter.ToBoolean(valueData, 0);
                    // The numeric cases read from offset 0 and ignore extra bytes. An array
                    // shorter than the type makes BitConverter throw ArgumentException.
                    case AsfMetadataItemType.Dword: return BitConverter.ToUInt32(valueData, 0);
                    case AsfMetadataItemType.Qword: return BitConverter.ToUInt64(valueData, 0);
                    case AsfMetadataItemType.Word: return BitConverter.ToUInt16(valueData, 0);
                    // The Guid constructor requires exactly 16 bytes and throws ArgumentException
                    // otherwise.
                    case AsfMetadataItemType.Guid: return new Guid(valueData);
                    // Returns the same array instance that was read from the file, not a copy.
                    case AsfMetadataItemType.Binary: return valueData;
                    // Reached only by a defined enum member that has no case above.
                    default: throw new ArgumentOutOfRangeException("itemType");
                }
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Reads a FileStream forward and counts the bytes it consumes. ReadCount is the per-object
        /// counter that the walks reset, TotalReadCount is never reset, and Write and the Position
        /// setter move the stream without touching either count.
        /// </summary>
        class Parser : IDisposable
        {
            FileStream _fs;
            ulong _readCount = 0, _totalReadCount = 0;
            uint _lastReadCount = 0;
            #region Properties
            /// <summary>
            /// Both properties report 0 after Dispose instead of throwing, and setting Position
            /// then does nothing.
            /// </summary>
            public ulong Length { get { return _fs == null ? 0 : ( ulong )_fs.Length; } }
            public ulong Position { get { return _fs == null ? 0 : ( ulong )_fs.Position; } set { if (_fs != null) _fs.Position = ( long )value; } }
            public ulong ReadCount { get { return _readCount; } }
            public ulong TotalReadCount { get { return _totalReadCount; } }
            public uint LastReadCount { get { return _lastReadCount; } }
            #endregion
            #region Constructors
            public Parser(string asfPath, FileAccess accessMode, FileShare shareMode)
            {
                _fs = File.Open(asfPath, FileMode.Open, accessMode, shareMode);
            }
            #endregion
            #region METHODS
            /// <summary>
            /// Throws EndOfStreamException before reading anything when fewer than numBytes remain,
            /// so a truncated file stops the walk rather than yielding short data. The counters add
            /// the count FileStream.Read actually returned.
            /// </summary>
            public byte[] Read(uint numBytes)
            {
                if (numBytes > _fs.Length - _fs.Position) throw new EndOfStreamException();
                byte[] rv = new byte[numBytes];
                _lastReadCount = ( uint )(_fs.Read(rv, 0, ( int )numBytes));
                _readCount += _lastReadCount;
                _totalReadCount += _lastReadCount;
                return rv;
            }
            /// <summary>
            /// Uses the same bounds check as Read, but restores the position afterwards and leaves
            /// all counters unchanged.
            /// </summary>
            public byte[] Peek(uint numBytes)
            {
                if (numBytes > _fs.Length - _fs.Position) throw new EndOfStreamException();
                byte[] rv = new byte[numBytes];
                long cp = _fs.Position;
                _fs.Read(rv, 0, ( int )numBytes);
                _fs.Position = cp;
                return rv;
            }
            /// <summary>
            /// Moves to where, writes byte by byte and flushes, leaving Position just past the last
            /// byte written. Callers rely on this when they write over bytes they have just read.
            /// </summary>
            public void Write(byte[] writeMe, ulong where)
            {
                _fs.Position = ( long )where;
                foreach (byte b in writeMe)
                    _fs.WriteByte(b);
                _fs.Flush();
            }
            /// <summary>
            /// Clears only the per-object counter; TotalReadCount keeps growing across objects.
            /// </summary>
            public void ResetCount() { _readCount = 0; }
            #endregion
            #region IDisposable Members
            /// <summary>
            /// Setting _fs to null makes a second Dispose do nothing, and makes Length and Position
            /// report 0.
            /// </summary>
            public void Dispose()
            {
                if (_fs != null)
                    _fs.Dispose();
                _fs = null;
            }
            #endregion
        }
    }
    #region AsfMetadataItem
    /// <summary>
    /// One attribute as stored in the dictionary that GetAttributes returns. For entries read from
    /// metadata objects, the runtime type of Value follows ParseAttributeValue's mapping for Type.
    /// </summary>
    public class AsfMetadataItem : ICloneable
    {
        #region Members
        private string _name;
        private object _value;
        private AsfMetadataItemType _type;
        #endregion
        #region Constructors
        /// <summary>
        /// Assigns through the property setters with no checks, so a null name or value is
        /// accepted.
        /// </summary>
        public AsfMetadataItem(string name, object value, AsfMetadataItemType type)
        {
            Name = name;
            Value = value;
            Type = type;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Name of Attribute
        /// </summary>
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// Value of Attribute
        /// </summary>
        public object Value { get { return _value; } set { _value = value; } }
        /// <summary>
        /// Data type of Attribure
        /// </summary>
        public AsfMetadataItemType Type { get { return _type; } set { _type = value; } }
        #endregion
        #region Methods
        /// <summary>
        /// Create a copy of this AsfMetadataItem.
        /// </summary>
        /// <returns>AsfMetadataItem</returns>
		public AsfMetadataItem Clone()
		{
			// MemberwiseClone is shallow. A byte[] Value from a Binary attribute is shared between
			// the copy and the original, but assigning a new Value to one does not affect the
			// other.
			return (AsfMetadataItem)this.MemberwiseClone();
		}
		#endregion
		#region ICloneable Members
		object ICloneable.Clone()
		{
			// Forwards to the typed Clone so that both entry points produce the same shallow copy.
			return this.Clone();
		}
        #endregion
    }
    #endregion
}
