/*
 * Describes one media stream: its major and sub type GUIDs, an optional video or audio format
 * header, a simple type string, a language, a duration and a list of extra metadata items. Most
 * members are plain get/set pairs that callers fill in. FrameRate and IsInterlaced are derived
 * from VideoInfo. They return 0.0 or false when no video header is set, so they only mean
 * something after VideoInfo is assigned.
 */
using System;
using System.Collections.Generic;
using DirectShowLib;
using MediaFoundation;
using System.Globalization;
using Wellenor.Common;

namespace zaltaNia.DvrmsToolbox.Shared
{
    public class StreamInfo
    {
        private Guid _mediaType;
        private Guid _subType;
        private VideoInfoHeader2 _vih;
        private WaveFormatEx _aih;
        /// <summary>
        /// Created empty and exposed only through a getter, so callers add items to this one list
        /// and cannot replace it.
        /// </summary>
        private List<AsfMetadataItem> _oinfo = new List<AsfMetadataItem>();
        private string _simpleType;
        private CultureInfo _ci;
        private double _duration;

        public Guid MediaType
        {
            get
            {
                return _mediaType;
            }
            set
            {
                _mediaType = value;
            }
        }

        public Guid SubType
        {
            get
            {
                return _subType;
            }
            set
            {
                _subType = value;
            }
        }

        public VideoInfoHeader2 VideoInfo
        {
            get
            {
                return _vih;
            }
            set
            {
                _vih = value;
            }
        }

        public WaveFormatEx AudioInfo
        {
            get
            {
                return _aih;
            }
            set
            {
                _aih = value;
            }
        }

        public string SimpleType
        {
            get
            {
                return _simpleType;
            }
            set
            {
                _simpleType = value;
            }
        }

        public List<AsfMetadataItem> OtherInfo
        {
            get
            {
                return _oinfo;
            }
        }

        public CultureInfo Language
        {
            get
            {
                return _ci;
            }
            set
            {
                _ci = value;
            }
        }

        public double Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                _duration = value;
            }
        }

        public double FrameRate
        {
            get
            {
                // A missing header or a non-positive frame time returns 0.0 without calling the
                // conversion. Otherwise Media Foundation turns the time per frame into a numerator
                // and denominator; for example, 400000 units of 100 ns gives 25/1, which is
                // returned as 25.0.
                if ((VideoInfo != null) && (VideoInfo.AvgTimePerFrame > 0))
                {
                    int n, u;
                    MFExtern.MFAverageTimePerFrameToFrameRate(VideoInfo.AvgTimePerFrame, out n, out u);
                    // Both parts are cast to double so that a ratio such as 30000/1001 keeps its
                    // fraction.
                    return ((double)n/(double)u);
                }
                return 0.0;
            }
        }

        public bool IsInterlaced
        {
            get
            {
                // Only the IsInterlaced bit of InterlaceFlags is tested, so other flag bits do not
                // change the result.
                return ((VideoInfo != null) && ((VideoInfo.InterlaceFlags & AMInterlace.IsInterlaced) == AMInterlace.IsInterlaced));
            }
        }
    }
}
