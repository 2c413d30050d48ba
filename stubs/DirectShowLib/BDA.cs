// Stand-in for DirectShowLib (outside library), namespace DirectShowLib.BDA: the broadcast event
// interfaces and the broadcast event service (CLSID_BroadcastEventService) that a graph client
// registers with. The service passes Fire/FireEx on to the sinks advised through its connection
// point; nothing in the stand-in graph fires events by itself.

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

namespace DirectShowLib.BDA
{
    public interface IBroadcastEvent
    {
        int Fire(Guid EventID);
    }

    public interface IBroadcastEventEx : IBroadcastEvent
    {
        int FireEx(Guid EventID, int Param1, int Param2, int Param3, int Param4);
    }

    public class BroadcastEventService : IBroadcastEventEx, IConnectionPoint
    {
        private readonly Dictionary<int, object> _sinks = new Dictionary<int, object>();
        private int _nextCookie = 1;

        public int Fire(Guid EventID)
        {
            foreach (object sink in Sinks())
            {
                IBroadcastEvent target = sink as IBroadcastEvent;
                if (target != null)
                {
                    target.Fire(EventID);
                }
            }
            return 0;
        }

        public int FireEx(Guid EventID, int Param1, int Param2, int Param3, int Param4)
        {
            foreach (object sink in Sinks())
            {
                IBroadcastEventEx target = sink as IBroadcastEventEx;
                if (target != null)
                {
                    target.FireEx(EventID, Param1, Param2, Param3, Param4);
                }
            }
            return 0;
        }

        private object[] Sinks()
        {
            lock (_sinks)
            {
                object[] copy = new object[_sinks.Count];
                _sinks.Values.CopyTo(copy, 0);
                return copy;
            }
        }

        /// <summary>
        /// Accepts any non-null object; a COM connection point refuses a sink that lacks its
        /// outgoing interface, while this stub keeps it and Fire skips it.
        /// </summary>
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            if (pUnkSink == null)
            {
                throw new ArgumentNullException("pUnkSink");
            }
            lock (_sinks)
            {
                pdwCookie = _nextCookie++;
                _sinks[pdwCookie] = pUnkSink;
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (_sinks)
            {
                _sinks.Remove(dwCookie);
            }
        }

        /// <summary>
        /// Throws in this stub, whereas a COM connection point reports the IID of its outgoing
        /// interface.
        /// </summary>
        public void GetConnectionInterface(out Guid pIID)
        {
            throw new NotSupportedException("Not used by the callers of the stand-in.");
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            throw new NotSupportedException("Not used by the callers of the stand-in.");
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            throw new NotSupportedException("Not used by the callers of the stand-in.");
        }
    }
}
