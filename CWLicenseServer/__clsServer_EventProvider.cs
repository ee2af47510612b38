using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace CWLicenseServer
{
	/// <summary>
	/// __clsServer_EventProvider is an implementation of the
	/// proxy class __clsServer_Event that
	/// raises events when they are received from the
	/// native class.
	/// </summary>
    internal sealed class __clsServer_EventProvider : __clsServer_Event, IDisposable
	{
		// IConnectionPointContainer interface of the native class.
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;

		// List containing all the registered event sinks. This is needed
		// in order to keep track of the event sinks in case the client does
		// not remove itself as a listener.
		private ArrayList m_aEventSinkHelpers = null; 


		// Connection point object through which the native
		// code provides events to the event provider.
		private UCOMIConnectionPoint m_ConnectionPoint = null; // null on purpose.

		// Initializes the EventProvider: looks up the connection point
		// for the event interface and creates the list of event sinks.
		private void Init()
		{
			// Go through the ConnectionPointContainer in order to find the
			// reference to the __clsServer_Event interface.
			UCOMIConnectionPoint ConnectionPoint = null;

			// Query for the reference to the __clsServer_Event interface.
			Guid g = new Guid(0xb3110c75, 0x4c80, 0x11d6, 0x96, 0x3c, 0x00, 0x50, 
				0xda, 0x5f, 0x99, 0x4d);
			m_ConnectionPointContainer.FindConnectionPoint(ref g, out ConnectionPoint);
			m_ConnectionPoint = ConnectionPoint;

			// Create the list containing all the event sinks.
			m_aEventSinkHelpers = new ArrayList();
		}

		// Implementation of the __clsServer_Event::add_XXX.
		/// <summary>
		/// Registers a handler for the LicenseEvent of the underlying class.
		/// </summary>
		public void add_LicenseEvent(__clsServer_LicenseEventEventHandler f) 
		{
			// Locking makes Init run once and keeps list changes in add and remove from
			// overlapping.
			lock(this)
			{
				// Make sure that the sink has been initialized.
				if (m_ConnectionPoint == null) Init();
                
				// Add the new sink to the list of sinks.
				__clsServer_SinkHelper SinkHelper = new __clsServer_SinkHelper();
                
				// Advise the connection point container of the new sink.
				int cookie = 0;
				// The cookie from Advise is kept on the sink because Unadvise needs it later.
				m_ConnectionPoint.Advise(SinkHelper, out cookie);
				SinkHelper.m_dwCookie = cookie;
				SinkHelper.m_LicenseEventDelegate = f;
                
				// The list keeps a reference to each sink for as long as it is advised.
				m_aEventSinkHelpers.Add(SinkHelper);
			}
		}
		// Implementation of the __clsServer_Event::remove_XXX.
		/// <summary>
		/// Unregisters a handler for the LicenseEvent of the underlying class.
		/// </summary>
		public void remove_LicenseEvent(__clsServer_LicenseEventEventHandler f) 
		{
			lock(this)
			{
				// Find the sink that is being removed and unregister it as a listener.
				if (m_aEventSinkHelpers == null) return;
				int count = m_aEventSinkHelpers.Count;
				// The count is read once before the loop; this holds only because the loop stops
				// right after its single RemoveAt.
				for (int i = 0; i < count; i++)
				{
					// Check if the sink that is being removed is currently
					// registered as a listener.
					__clsServer_SinkHelper SinkHelper = 
						(__clsServer_SinkHelper)m_aEventSinkHelpers[i];
					// Delegate Equals matches on target and method, so only the first matching
					// sink is removed; a handler added twice needs two removals.
					if (null != SinkHelper.m_LicenseEventDelegate &&
						SinkHelper.m_LicenseEventDelegate.Equals(f))
					{
						// Remove the event sink from the Arraylist.
						m_aEventSinkHelpers.RemoveAt(i);
                        
						// Unadvise the connection point container.
						m_ConnectionPoint.Unadvise(SinkHelper.m_dwCookie);
                        
						// If this is the last sink then release all the unmanaged code.
						if (count == 1)
						{
							// Release the connection point.
							if (Marshal.IsComObject(m_ConnectionPoint)) Marshal.ReleaseComObject(m_ConnectionPoint);
                        
							// Clearing both fields lets the next add_LicenseEvent see a null
							// connection point and call Init again, which looks it up afresh and
							// creates a new list.
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
                        
						// At this point we don't have to search through
						// the rest of the list.
						break;
					}
				}
			}
		}

        public __clsServer_EventProvider(object con)
        {
            // The cast throws if con lacks the interface; the connection point is looked up only
            // on the first subscription.
            this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)con;
        }
        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
