// Stand-in for DirectShowLib (outside library): the media type, subtype and format type
// identifiers the project's code compares with, and the class ids of the stand-in filters.
// The values are DirectShow's published GUIDs.

using System;

namespace DirectShowLib
{
    /// <summary>
    /// Major media types (MEDIATYPE_*).
    /// </summary>
    public static class MediaType
    {
        public static readonly Guid Null = Guid.Empty;
        public static readonly Guid Video = new Guid("73646976-0000-0010-8000-00AA00389B71");
        public static readonly Guid Audio = new Guid("73647561-0000-0010-8000-00AA00389B71");
        public static readonly Guid Stream = new Guid("E436EB83-524F-11CE-9F53-0020AF0BA770");
        public static readonly Guid Subtitle = new Guid("E487EB08-6B26-4BE9-9DD3-993434D313FD");
    }

    /// <summary>
    /// Media subtypes (MEDIASUBTYPE_*).
    /// </summary>
    public static class MediaSubType
    {
        public static readonly Guid Null = Guid.Empty;
        public static readonly Guid Asf = new Guid("3DB80F90-9412-11D1-ADED-0000F8754B99");
        public static readonly Guid Avi = new Guid("E436EB88-524F-11CE-9F53-0020AF0BA770");
        public static readonly Guid Mpeg2Audio = new Guid("E06D802B-DB46-11CF-B4D1-00805F6CBBEA");
        public static readonly Guid DolbyAC3 = new Guid("E06D802C-DB46-11CF-B4D1-00805F6CBBEA");
        public static readonly Guid MPEG1Audio = new Guid("E436EB87-524F-11CE-9F53-0020AF0BA770");
        public static readonly Guid Mpeg2Video = new Guid("E06D8026-DB46-11CF-B4D1-00805F6CBBEA");
        public static readonly Guid H264 = new Guid("34363248-0000-0010-8000-00AA00389B71");
    }

    /// <summary>
    /// Filter categories (CLSID_*Category) the code looks filters up in.
    /// </summary>
    public static class FilterCategory
    {
        public static readonly Guid LegacyAmFilterCategory = new Guid("083863F1-70DE-11D0-BD40-00A0C911CE86");
    }

    /// <summary>
    /// Format block types (FORMAT_*).
    /// </summary>
    public static class FormatType
    {
        public static readonly Guid None = new Guid("0F6417D6-C318-11D0-A43F-00A0C9223196");
        public static readonly Guid VideoInfo = new Guid("05589F80-C356-11CE-BF01-00AA0055595A");
        public static readonly Guid VideoInfo2 = new Guid("F72A76A0-EB0A-11D0-ACE4-0000C0CC16BA");
        public static readonly Guid WaveEx = new Guid("05589F81-C356-11CE-BF01-00AA0055595A");
        public static readonly Guid Mpeg2Video = new Guid("E06D80E3-DB46-11CF-B4D1-00805F6CBBEA");
    }

    /// <summary>
    /// Class ids the stand-in gives its own filters (DirectShow's values).
    /// </summary>
    internal static class StandInClsid
    {
        public static readonly Guid AsyncReader = new Guid("E436EBB5-524F-11CE-9F53-0020AF0BA770");
        public static readonly Guid StreamBufferSource = new Guid("C9F5FE02-F851-4EB5-99EE-AD602AF1E619");
        public static readonly Guid FileWriter = new Guid("8596E5F0-0DA5-11D0-BD21-00A0C911CE86");
        public static readonly Guid AviDest = new Guid("E2510970-F137-11CE-8B67-00AA00A3F1A6");
        public static readonly Guid WMAsfWriter = new Guid("7C23220E-55BB-11D3-8B16-00C04FB6BD3D");
        public static readonly Guid DTFilter = new Guid("C4C4C4F2-0049-4E2B-98FB-9537F6CE516D");
        public static readonly Guid VideoRendererDefault = new Guid("6BC1CFFA-8FC1-4261-AC22-CFB4CC38DB50");
        public static readonly Guid DSoundRender = new Guid("79376820-07D0-11CF-A24D-0020AFD79767");
        public static readonly Guid NullRenderer = new Guid("C1F400A4-3F08-11D3-9F0B-006008039E37");
    }
}
