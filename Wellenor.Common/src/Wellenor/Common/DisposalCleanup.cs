using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Wellenor.Common
{
    /// <summary>
    /// Collects objects to free together, in reverse order of adding: IDisposable objects are
    /// disposed and COM objects are released.
    /// </summary>
    public class DisposalCleanup : IDisposable
    {
        private List<object> _toDispose = new List<object>();

        /// <summary>
        /// Adds an object to free later; null is ignored, so a call's result can be added unchecked.
        /// </summary>
        public void Add(object toDispose)
        {
            if (toDispose != null)
            {
                _toDispose.Add(toDispose);
            }
        }

        public void Dispose()
        {
            for (int i = _toDispose.Count - 1; i >= 0; i--)
            {
                object obj = _toDispose[i];
                if (obj is IDisposable)
                {
                    ((IDisposable)obj).Dispose();
                }
                else if (Marshal.IsComObject(obj))
                {
                    Marshal.ReleaseComObject(obj);
                }
            }
            _toDispose.Clear();
        }
    }
}
