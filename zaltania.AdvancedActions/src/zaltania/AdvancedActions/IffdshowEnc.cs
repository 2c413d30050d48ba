/*
 * Declares a COM interface, identified by its Guid attribute and derived from IUnknown, whose
 * methods map in declaration order onto native vtable slots, so adding, removing or reordering
 * members shifts every later call. Without PreserveSig, a failing HRESULT from any method surfaces
 * as an exception, and pointers come back as raw IntPtr values for the caller to interpret.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace zaltania.AdvancedActions
{
    [ComImport]
    [Guid("CED9A2C3-8534-4bcc-AAB2-10E010001C28")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IffdshowEnc
    {
        void getEncStats([Out]IntPtr encStatsPtr);
        void getFFproc([Out]IntPtr procPtr);
        Boolean isLAVCadaptiveQuant();
        Boolean isQuantControlActive();
        void getCustomQuantMatrixes(out StringBuilder intra8, out StringBuilder inter8, out StringBuilder intra4Y, out StringBuilder inter4Y, out StringBuilder intra4C, out StringBuilder inter4C);
        void getEncoder(Int32 codecId, out IntPtr encPtr);
        Int32 getQuantType2(Int32 quant);
        void getCoSettingsPtr(out IntPtr coSettingsPtr);
        void setCoSettingsPtr([In]IntPtr coSettingsPtr);
        void loadEncodingSettings();
        void saveEncodingSettings();
        /// <summary>
        /// The Int32 result is the native method's final out value, not its HRESULT, because
        /// PreserveSig is absent.
        /// </summary>
        Int32 loadEncodingSettingsMem(out IntPtr buf, Int32 len);
        Int32 saveEncodingSettingsMem([In]IntPtr buf, Int32 len);
        void showGraph([In]IntPtr parent);
        void getVideoCodecs(out IntPtr codecs);
        void getCoPtr(out IntPtr coPtr);
        void _release();
        void muxHeader(out IntPtr data, out UInt32 datalen, out Int32 flush);
        void setHgraph([In]IntPtr hwnd);
        IntPtr getHgraph();
    }
}
