// Stand-in for DirectShowLib (outside library), namespace DirectShowLib.DMO: the types that the
// project's own DMOUtils P/Invoke declarations (Wellenor.Common) name but do not declare. Their
// values follow msdmo's DMO_ENUM_FLAGS, DMO_REGISTER_FLAGS and DMO_PARTIAL_MEDIATYPE.

using System;
using System.Runtime.InteropServices;

namespace DirectShowLib.DMO
{
    /// <summary>
    /// The DMO enumerator that DMOUtils.DMOEnum returns. No caller uses its methods.
    /// </summary>
    public interface IEnumDMO
    {
    }

    [Flags]
    public enum DMOEnumerator
    {
    }

    [Flags]
    public enum DMORegisterFlags
    {
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct DMOPartialMediatype
    {
        public Guid type;
        public Guid subtype;
    }
}
