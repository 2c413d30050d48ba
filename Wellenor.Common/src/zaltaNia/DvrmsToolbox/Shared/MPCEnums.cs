using System;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// Codecs the MPC video decoder handles; the settings window's checkboxes carry these names in
	/// their Tag.
	/// </summary>
	[Flags]
	public enum MPCVideoFormats
	{
		H264 = 1 << 0,
		VC1 = 1 << 1,
		XVID = 1 << 2,
		DIVX = 1 << 3,
		WMV = 1 << 4,
		MSMPEG4 = 1 << 5,
		H263 = 1 << 6,
		SVQ3 = 1 << 7,
		THEORA = 1 << 8,
		AMVV = 1 << 9,
		FLASH = 1 << 10,
		H264_DXVA = 1 << 11,
		VC1_DXVA = 1 << 12,
		VP6 = 1 << 13
	}

	/// <summary>
	/// Output sample format of the MPC audio decoder.
	/// </summary>
	public enum MPCSampleFormat
	{
		SampleFormat_16bit = 0,
		SampleFormat_24bit = 1,
		SampleFormat_32bit = 2,
		SampleFormat_Float = 3
	}

	/// <summary>
	/// AC-3 speaker layouts (the low four bits) and the LFE bit.
	/// </summary>
	[Flags]
	public enum MPCAudioDecoderAC3Mode
	{
		AC3_Speaker_Channel = 0,
		AC3_Speaker_Mono = 1,
		AC3_Speaker_Stereo = 2,
		AC3_Speaker_3Front_0Rear = 3,
		AC3_Speaker_2Front_1Rear = 4,
		AC3_Speaker_3Front_1Rear = 5,
		AC3_Speaker_2Front_2Rear = 6,
		AC3_Speaker_3Front_2Rear = 7,
		AC3_Speaker_Channel1 = 8,
		AC3_Speaker_Channel2 = 9,
		AC3_Speaker_DolbyStereo = 10,
		MPCAD_AC3LFE = 0x10
	}

	/// <summary>
	/// DTS speaker layouts (the low six bits) and the LFE bit.
	/// </summary>
	[Flags]
	public enum MPCAudioDecoderDTSMode
	{
		DTS_Speaker_Mono = 0,
		DTS_Speaker_Channel = 1,
		DTS_Speaker_Stereo = 2,
		DTS_Speaker_StereoSumDiff = 3,
		DTS_Speaker_StereoTotal = 4,
		DTS_Speaker_3Front_0Rear = 5,
		DTS_Speaker_2Front_1Rear = 6,
		DTS_Speaker_3Front_1Rear = 7,
		DTS_Speaker_2Front_2Rear = 8,
		DTS_Speaker_3Front_2Rear = 9,
		DTS_Speaker_4Front_2Rear = 10,
		MPCAD_DTSLFE = 0x80
	}

	/// <summary>
	/// AAC output: as is, or down-mixed to stereo.
	/// </summary>
	public enum MPCAudioDecoderAACMode
	{
		MPDEAAC_AsIs = 0,
		MPDEAAC_Stereo = 1
	}

	/// <summary>
	/// The stream types the MPC audio decoder's speaker and DRC settings apply to. Each value has
	/// two names: the settings window saves with enctype_* and loads with MPDE_ET_*.
	/// </summary>
	public enum MPCAudioDecoderEnctype
	{
		enctype_ac3 = 0,
		enctype_dts = 1,
		enctype_aac = 2,
		MPDE_ET_AC3 = enctype_ac3,
		MPDE_ET_DTS = enctype_dts,
		MPDE_ET_AAC = enctype_aac
	}
}
