/*
 * Same pattern for a process handle: a SafeHandle whose release calls NativeMethods.CloseHandle,
 * treating 0 and -1 as invalid so they are never closed.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Security.Permissions;
using Wellenor.Common;

namespace zaltaNia.DvrmsToolbox.Shared
{
  [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
  public sealed class SafeProcessHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    #region Construction and Destruction

    /// <summary>
    /// The private parameterless constructor, which owns its handle, lets the interop marshaler
    /// create instances when a native call returns this type.
    /// </summary>
    private SafeProcessHandle()
      : base(true)
    {
    }

    internal SafeProcessHandle(IntPtr preexistingHandle, bool ownsHandle)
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
