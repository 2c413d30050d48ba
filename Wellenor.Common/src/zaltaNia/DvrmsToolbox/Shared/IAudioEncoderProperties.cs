using System.Runtime.InteropServices;

namespace zaltaNia.DvrmsToolbox.Shared
{
	/// <summary>
	/// The LAME DirectShow encoder's settings interface. Every slot up to the last one used is
	/// declared, in the encoder's order, because COM calls go by position.
	/// </summary>
	[ComImport]
	[Guid("CA7E9EF0-1CBE-11D3-8D29-00A0C94BBFEE")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IAudioEncoderProperties
	{
		uint PESOutputEnabled { get; set; }
		/// <summary>Target bitrate in kbit/s.</summary>
		uint Bitrate { get; set; }
		uint Variable { get; set; }
		uint VariableMin { get; set; }
		uint VariableMax { get; set; }
		uint Quality { get; set; }
		uint VariableQ { get; set; }
		uint SourceSampleRate { get; }
		uint SourceChannels { get; }
		uint SampleRate { get; set; }
		uint ChannelMode { get; set; }
		uint CRCFlag { get; set; }
		uint OriginalFlag { get; set; }
		uint CopyrightFlag { get; set; }
		uint EnforceVBRmin { get; set; }
		uint VoiceMode { get; set; }
		uint KeepAllFreq { get; set; }
		uint StrictISO { get; set; }
		uint NoShortBlock { get; set; }
		uint XingTag { get; set; }
		uint ForceMS { get; set; }
		uint ModeFixed { get; set; }
		void get_ParameterBlockSize(out byte pcBlock, out uint pdwSize);
		void set_ParameterBlockSize(ref byte pcBlock, uint dwSize);
		void DefaultAudioEncoderProperties();
		void LoadAudioEncoderPropertiesFromRegistry();
		/// <summary>
		/// Keeps the changed settings (the encoder's SaveAudioEncoderPropertiesToRegistry).
		/// </summary>
		void ApplyChanges();
	}
}
