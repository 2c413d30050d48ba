/*
 * Waits on a DirectShow filter graph's broadcast event service until one specific event ID
 * arrives. The constructor gets the service from the graph through IServiceProvider; if that query
 * fails, it creates a service and registers it with the graph. RegisterForTunerEvents then
 * subscribes this object as the event sink. When FireEx receives the matching ID it signals a
 * ManualResetEvent, which releases any thread parked in Block. Dispose unsubscribes, closes the
 * wait handle and releases the service.
 */
using System;
using DirectShowLib;
using DirectShowLib.BDA;
using System.Runtime.InteropServices;
using System.Threading;

namespace zaltania.AdvancedActions
{
    public class TunerEvent : IBroadcastEventEx, IDisposable
    {
        private IBroadcastEvent m_spBroadcastEvent;
        /// <summary>
        /// Connection-point cookie; zero means no subscription is active, which both register and
        /// unregister check.
        /// </summary>
        private int m_dwBroadcastEventCookie;
        private bool _disposed;
        private IBaseFilter spSBEFilter;

        private static readonly Guid SBE2_STREAM_DESC_EVENT = new Guid(0x2313a4ed, 0xbf2d, 0x454f, 0xad, 0x8a, 0xd9, 0x5b, 0xa7, 0xf9, 0x1f, 0xee);
        private static readonly Guid SBE2_V2_STREAMS_CREATION_EVENT = new Guid(0xa72530a3, 0x0344, 0x4cab, 0xa2, 0xd0, 0xfe, 0x93, 0x7d, 0xbd, 0xca, 0xb3);
        /// <summary>
        /// Manual-reset and created unsignaled, so Block waits until FireEx sets it; once set it
        /// stays set and later Block calls return at once.
        /// </summary>
        private ManualResetEvent mre;

        public TunerEvent(IFilterGraph pGraph, IBaseFilter pSource)
        {
            spSBEFilter = pSource;
            HookupGraphEventService(pGraph);
            mre = new ManualResetEvent(false);
        }

        public void Block()
        {
            mre.WaitOne();
        }

        /// <summary>
        /// Does nothing while a service is already cached and returns the last HRESULT, which the
        /// constructor discards.
        /// </summary>
        private int HookupGraphEventService(IFilterGraph pGraph)
        {
            int hrInner = 0;
            IServiceProvider pSP = null;
            IRegisterServiceProvider pRSP = null;

            if (m_spBroadcastEvent == null)
            {
                pSP = pGraph as IServiceProvider;
                if (pSP == null)
                {
                    throw new NullReferenceException();
                }
                object service;
                hrInner = pSP.QueryService(new DsGuid("0B3FFB92-0919-4934-9D5B-619C719D0202"), new DsGuid("3B21263F-26E8-489d-AAC4-924F7EFD9511"), out service);
                m_spBroadcastEvent = service as IBroadcastEvent;

                // A negative HRESULT means the graph offered no service, so a new one is created
                // and registered under the same service GUID.
                if (hrInner < 0)
                {
                    m_spBroadcastEvent = new BroadcastEventService() as IBroadcastEvent;
                    pRSP = pGraph as IRegisterServiceProvider;
                    hrInner = pRSP.RegisterService(new Guid("0B3FFB92-0919-4934-9D5B-619C719D0202"), m_spBroadcastEvent);
                }
            }

            return hrInner;
        }

        // Register for events
        public int RegisterForTunerEvents()
        {
            if (m_spBroadcastEvent == null)
            {
                return -1;
            }

            // A nonzero cookie means already advised; a second Advise would overwrite the cookie
            // needed to unsubscribe.
            if (m_dwBroadcastEventCookie > 0)
            {
                return -1;
            }

            System.Runtime.InteropServices.ComTypes.IConnectionPoint pIConn = null;
            pIConn = m_spBroadcastEvent as System.Runtime.InteropServices.ComTypes.IConnectionPoint;

            if (pIConn == null)
            {
                return -1;
            }

            // Hands this object to the service as its sink so FireEx gets called; the cookie is
            // kept for Unadvise.
            pIConn.Advise(this, out m_dwBroadcastEventCookie);
            return 0;
        }

        // UnRegister for events
        public int UnRegisterForTunerEvents()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pIConn = null;
            if (m_dwBroadcastEventCookie == 0)
            {
                return -1;
            }

            pIConn = m_spBroadcastEvent as System.Runtime.InteropServices.ComTypes.IConnectionPoint;
            if (pIConn == null)
            {
                return -1;
            }

            pIConn.Unadvise(m_dwBroadcastEventCookie);
            // Clearing the cookie lets RegisterForTunerEvents subscribe again and makes a repeat
            // unregister return -1.
            m_dwBroadcastEventCookie = 0;

            return 0;
        }

        #region IBroadcastEventEx Members

        public int Fire(Guid EventID)
        {
            // Plain Fire events are acknowledged and otherwise ignored.
            return 0;
        }

        public int FireEx(Guid EventID, int Param1, int Param2, int Param3, int Param4)
        {
            // Param1 to Param4 are ignored; only the event ID decides whether waiters are
            // released.
            if (EventID == SBE2_V2_STREAMS_CREATION_EVENT)
            {
                mre.Set();
            }
            return 0;
        }

        #endregion

        /// <summary>
        /// With disposing false only the COM reference is released; the _disposed flag makes repeat
        /// calls do nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                // Ends the Advise subscription first, so the service no longer fires into this
                // object once mre is gone.
                UnRegisterForTunerEvents();
                if (disposing)
                {
                    if (mre != null)
                    {
                        mre.Close();
                    }
                    mre = null;

                }

                if (m_spBroadcastEvent != null)
                {
                    Marshal.ReleaseComObject(m_spBroadcastEvent);
                    m_spBroadcastEvent = null;
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
