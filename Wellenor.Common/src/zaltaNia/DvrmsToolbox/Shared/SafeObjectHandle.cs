/*
 * SafeHandle wrapper for a native object handle that NativeMethods.CloseHandle closes on release;
 * 0 and -1 count as invalid, so those values are never passed to ReleaseHandle.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Security.Permissions;
using Wellenor.Common;

namespace zaltaNia.DvrmsToolbox.Shared
{
  [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
  public sealed class SafeObjectHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    #region Construction and Destruction

    private SafeObjectHandle()
      : base(true)
    {
    }

    /// <summary>
    /// With ownsHandle false, ReleaseHandle is never called and closing is left to the handle's
    /// owner.
    /// </summary>
    internal SafeObjectHandle(IntPtr preexistingHandle, bool ownsHandle)
      : base(ownsHandle)
    {
      SetHandle(preexistingHandle);
    }

    #endregion

    #region Protected and Private Resource Management Methods

    protected override bool ReleaseHandle()
    {
      return NativeMethods.CloseHandle(handle);
    }

    #endregion
  }
}
