/*
 * Platform-invoke declarations for the DirectX Media Object functions in msdmo.dll. They cover
 * enumerating DMOs by category and media type, registering and unregistering them, reading a DMO's
 * name and type lists, and initializing or copying media type structures. Each returns the raw
 * HRESULT as an int instead of throwing, so callers check it themselves, for example against the
 * DMOResults codes.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace DirectShowLib.DMO
{
    public sealed class DMOUtils
    {
        /// <summary>
        /// Each media type array is marshalled as a pointer to its first element, so cInTypes and
        /// cOutTypes tell the native side how many entries to read; the enumerator comes back
        /// through ppEnum.
        /// </summary>
        [DllImport("msdmo.dll", EntryPoint = "DMOEnum")]
        public static extern int DMOEnum(
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid DMOCategory,
            DMOEnumerator dwFlags,
            int cInTypes,
            [In] DMOPartialMediatype[] pInTypes,
            int cOutTypes,
            [In] DMOPartialMediatype[] pOutTypes,
            out IEnumDMO ppEnum);

        [DllImport("msdmo.dll", EntryPoint = "MoInitMediaType")]
        public static extern int MoInitMediaType(
            [Out] AMMediaType pmt,
            int i);

        [DllImport("msdmo.dll", EntryPoint = "MoCopyMediaType")]
        public static extern int MoCopyMediaType(
            [Out, MarshalAs(UnmanagedType.LPStruct)] AMMediaType dst,
            [In, MarshalAs(UnmanagedType.LPStruct)] AMMediaType src);

        [DllImport("MSDmo.dll")]
        public static extern int DMORegister(
            [In, MarshalAs(UnmanagedType.LPWStr)] string szName,
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid clsidDMO,
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid DMOCategory,
            DMORegisterFlags dwFlags,
            int cInTypes,
            [In] DMOPartialMediatype[] pInTypes,
            int cOutTypes,
            [In] DMOPartialMediatype[] pOutTypes);

        [DllImport("MSDmo.dll")]
        public static extern int DMOUnregister(
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid clsidDMO,
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid guidCategory);

        /// <summary>
        /// szName is filled in place, so the StringBuilder must be created with enough capacity
        /// before the call.
        /// </summary>
        [DllImport("MSDmo.dll")]
        public static extern int DMOGetName(
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid clsidDMO,
            [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder szName);

        /// <summary>
        /// The requested counts give the capacity of the two output arrays, and the supplied counts
        /// report how many entries were written into them.
        /// </summary>
        [DllImport("MSDmo.dll")]
        public static extern int DMOGetTypes(
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid clsidDMO,
            int ulInputTypesRequested,
            out int pulInputTypesSupplied,
            [Out] DMOPartialMediatype[] pInTypes,
            int ulOutputTypesRequested,
            out int pulOutputTypesSupplied,
            [Out] DMOPartialMediatype[] pOutTypes);

        private DMOUtils() { }
    }
}
