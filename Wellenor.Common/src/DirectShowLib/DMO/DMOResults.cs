/*
 * Failure HRESULT codes that DMO calls can return, kept as int constants so they compare directly
 * with the int results of the msdmo.dll imports.
 */
namespace DirectShowLib.DMO
{
    public sealed class DMOResults
    {
        /// <summary>
        /// unchecked is needed because each hex value is above int.MaxValue; the cast keeps the bit
        /// pattern as a negative int.
        /// </summary>
        public const int E_InvalidStreamIndex = unchecked((int)0x80040201);
        public const int E_InvalidType = unchecked((int)0x80040202);
        public const int E_TypeNotSet = unchecked((int)0x80040203);
        public const int E_NotAccepting = unchecked((int)0x80040204);
        public const int E_TypeNotAccepted = unchecked((int)0x80040205);
        public const int E_NoMoreItems = unchecked((int)0x80040206);

        private DMOResults() { }
    }
}
