// Stand-in for the licence server COM class CWLicenseServer.clsServer and its outgoing event
// interface __clsServer (outside code, no package is served). Only what the project's
// __clsServer_EventProvider uses: the connection point container and the connection point of
// __clsServer, which keep the advised sinks and raise LicenseEvent to each of them.
// This server grants no licence: every request is refused and reported as not licensed.
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace CWLicenseServer
{
    /// <summary>
    /// Outgoing event interface of the licence server; an event sink implements it and is
    /// advised on the server's connection point.
    /// </summary>
    [Guid("B3110C75-4C80-11D6-963C-0050DA5F994D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface __clsServer
    {
        /// <summary>
        /// Reports the outcome of a licence request.
        /// </summary>
        /// <param name="bLicensed">True if the licence was granted.</param>
        [DispId(1)]
        void LicenseEvent(bool bLicensed);
    }

    /// <summary>
    /// The licence server. It holds the connection point of __clsServer and refuses every licence.
    /// </summary>
    public class clsServer : UCOMIConnectionPointContainer
    {
        // CONNECT_E_NOCONNECTION: no such connection point or cookie.
        private const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        // CONNECT_E_CANNOTCONNECT: the sink does not implement the event interface.
        private const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);

        private readonly ConnectionPoint _licenseEventPoint;

        public clsServer()
        {
            _licenseEventPoint = new ConnectionPoint(this);
        }

        /// <summary>
        /// Asks for a licence. The request is always refused: every connected sink receives
        /// LicenseEvent(false) and false is returned.
        /// </summary>
        public bool RequestLicense()
        {
            const bool bLicensed = false;
            _licenseEventPoint.Raise(bLicensed);
            return bLicensed;
        }

        public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
        {
            if (riid != typeof(__clsServer).GUID)
            {
                throw new COMException("The licence server has no connection point for " + riid + ".", CONNECT_E_NOCONNECTION);
            }
            ppCP = _licenseEventPoint;
        }

        public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
        {
            // Not used by the callers.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Connection point of __clsServer: keeps the advised sinks by cookie.
        /// </summary>
        private sealed class ConnectionPoint : UCOMIConnectionPoint
        {
            private readonly clsServer _container;
            private readonly Hashtable _sinks = new Hashtable();
            private int _lastCookie;

            internal ConnectionPoint(clsServer container)
            {
                _container = container;
            }

            internal void Raise(bool bLicensed)
            {
                ArrayList sinks;
                lock (_sinks)
                {
                    sinks = new ArrayList(_sinks.Values);
                }
                foreach (__clsServer sink in sinks)
                {
                    sink.LicenseEvent(bLicensed);
                }
            }

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                __clsServer sink = pUnkSink as __clsServer;
                if (sink == null)
                {
                    throw new COMException("The sink does not implement __clsServer.", CONNECT_E_CANNOTCONNECT);
                }
                lock (_sinks)
                {
                    pdwCookie = ++_lastCookie;
                    _sinks[pdwCookie] = sink;
                }
            }

            public void Unadvise(int dwCookie)
            {
                lock (_sinks)
                {
                    if (!_sinks.ContainsKey(dwCookie))
                    {
                        throw new COMException("No sink is advised with cookie " + dwCookie + ".", CONNECT_E_NOCONNECTION);
                    }
                    _sinks.Remove(dwCookie);
                }
            }

            public void GetConnectionInterface(out Guid pIID)
            {
                pIID = typeof(__clsServer).GUID;
            }

            public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
            {
                ppCPC = _container;
            }

            public void EnumConnections(out UCOMIEnumConnections ppEnum)
            {
                // Not used by the callers.
                throw new NotImplementedException();
            }
        }
    }
}
