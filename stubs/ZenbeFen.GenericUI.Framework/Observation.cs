// Stand-in for the user interface framework "ZenbeFen.GenericUI.Framework" (outside code, no
// package is served): observers of device variables. A screen asks its view container's
// observer manager for an observer of a variable (by its name), an access (offline data set or
// device) and an aspect (value or label text); the observer starts observing the variable at the
// device driver (through the SDK layer) and calls the screen's handler with the first value and
// with every change, on the screen's thread. Disposing the observer stops the observation.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SDKTYPELIBLib;
using ZenbeFen.GenericUI.Framework.SdkLayer;

namespace ZenbeFen.GenericUI.Framework.Observation
{
    /// <summary>An observer of one aspect of a device variable.</summary>
    public interface IObserver
    {
        /// <summary>The name of the observed variable (the device description's identifier).</summary>
        string DDIdentifier { get; }

        enumSDKAccessType AccessType { get; }

        enumSDKStdAttributeObserver ObserverType { get; }

        /// <summary>The last value given to the handler (null before the first).</summary>
        object Value { get; }

        /// <summary>Raised with each value, like the handler (subscribing starts the observation).</summary>
        event ObserverValueChangedEventHandler ValueCnanged;

        /// <summary>While false, values are kept (Value) but not given to the handlers.</summary>
        bool Enabled { get; set; }

        /// <summary>How many values were given to the handlers.</summary>
        int CallbackCont { get; }

        /// <summary>Gives the variable's current value to the handlers again.</summary>
        void Reset();
    }

    public delegate void ObserverValueChangedEventHandler(IObserver sender, CObserverValueChangedEventArgs e);

    /// <summary>A value given to an observer's handler, with the value it had before.</summary>
    public class CObserverValueChangedEventArgs : EventArgs
    {
        public CObserverValueChangedEventArgs(string ddIdentifier, object oldValue, object newValue)
        {
            DDIdentifier = ddIdentifier;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string DDIdentifier { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }

    /// <summary>A list of observers (a screen keeps its observers in one to release them).</summary>
    public class CObserverCollection : CollectionBase
    {
        public IObserver this[int index]
        {
            get { return (IObserver)List[index]; }
        }

        public int Add(IObserver observer)
        {
            return List.Add(observer);
        }

        public bool Contains(IObserver observer)
        {
            return List.Contains(observer);
        }

        public void Remove(IObserver observer)
        {
            List.Remove(observer);
        }

        /// <summary>The observer of the variable and aspect; null when there is none.</summary>
        public IObserver this[string ddIdentifier, enumSDKStdAttributeObserver observerType]
        {
            get
            {
                foreach (IObserver observer in List)
                {
                    if (observer.DDIdentifier == ddIdentifier && observer.ObserverType == observerType)
                    {
                        return observer;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Makes the observers of a view container: they observe through the container's device
    /// driver link and call their handlers on the thread of the container's control.
    /// </summary>
    public class CObserverManager
    {
        private readonly CSdkDeviceDriverLink _link;
        private readonly Control _owner;

        /// <param name="link">The device driver the observers observe.</param>
        /// <param name="owner">The control on whose thread the handlers run (null: the calling thread).</param>
        public CObserverManager(CSdkDeviceDriverLink link, Control owner)
        {
            _link = link;
            _owner = owner;
        }

        /// <summary>
        /// An observer of the variable: it gives the handler the variable's value (aspect value or
        /// value text) or its label text (aspect text alone). A variable without a value (a text
        /// that only has a label), a menu or a method gives its label for the value too. An
        /// unknown name gives an observer that never calls the handler. The first value is given at
        /// once, unless the variable has none yet (an empty text).
        /// </summary>
        public IObserver GetObserver(enumSDKAccessType accessType, string ddIdentifier, enumSDKStdAttributeObserver observerType, ObserverValueChangedEventHandler handler)
        {
            CObserver observer = new CObserver(_link, _owner, accessType, ddIdentifier, observerType, handler);
            observer.Start();
            return observer;
        }

        /// <summary>
        /// An observer of the variable (see above) whose values go to its ValueCnanged event; it
        /// starts when the first handler subscribes.
        /// </summary>
        public IObserver GetObserver(enumSDKAccessType accessType, string ddIdentifier, enumSDKStdAttributeObserver observerType)
        {
            return new CObserver(_link, _owner, accessType, ddIdentifier, observerType, null);
        }
    }

    /// <summary>The observer the manager makes.</summary>
    internal class CObserver : IObserver, IDisposable
    {
        private readonly CSdkDeviceDriverLink _link;
        private readonly Control _owner;
        private readonly ObserverValueChangedEventHandler _handler;
        private readonly Types.tObserverCallBack _callback;
        private readonly object _sync = new object();
        private int _attrId;
        private Types.eOnOfflineIdx _dataSet;
        private object _value;
        private bool _disposed;
        private bool _pending;
        private bool _delivered;
        private object _pendingValue;
        private bool _started;
        private bool _enabled = true;
        private int _callbacks;
        private ObserverValueChangedEventHandler _event;

        public event ObserverValueChangedEventHandler ValueCnanged
        {
            add
            {
                _event += value;
                if (!_started)
                {
                    Start();
                }
            }
            remove { _event -= value; }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public int CallbackCont
        {
            get { return _callbacks; }
        }

        public void Reset()
        {
            if (_link == null || _attrId == 0 || _disposed)
            {
                return;
            }
            lock (_sync)
            {
                _delivered = false;
                _value = null;
            }
            Types.tAttributeFlags attrFlags;
            Types.tParamFlags paramFlags;
            OnValue(CSdkDeviceDriverLink.ToObject(_link.Driver.TriggerObserve(_attrId, _dataSet, out attrFlags, out paramFlags)));
        }


        internal CObserver(CSdkDeviceDriverLink link, Control owner, enumSDKAccessType accessType, string ddIdentifier, enumSDKStdAttributeObserver observerType, ObserverValueChangedEventHandler handler)
        {
            _link = link;
            _owner = owner;
            AccessType = accessType;
            DDIdentifier = ddIdentifier;
            ObserverType = observerType;
            _handler = handler;
            _callback = new Types.tObserverCallBack(OnDriverValue);
        }

        public string DDIdentifier { get; private set; }

        public enumSDKAccessType AccessType { get; private set; }

        public enumSDKStdAttributeObserver ObserverType { get; private set; }

        public object Value
        {
            get
            {
                lock (_sync)
                {
                    return _value;
                }
            }
        }

        internal void Start()
        {
            _started = true;
            if (_link == null)
            {
                return;
            }
            _dataSet = CSdkDeviceDriverLink.DataSetOf(AccessType);
            _attrId = _link.ObservedAttribute(DDIdentifier, ObserverType);
            if (_attrId == 0)
            {
                return;
            }
            _link.HoldReleased += OnHoldReleased;
            Types.IAttributeValueBase first = _link.StartObserve(_attrId, _dataSet, _callback);
            OnValue(CSdkDeviceDriverLink.ToObject(first));
        }

        private void OnDriverValue(Types.IAttributeValueBase pValue, Types.tAttributeFlags enAttrflags, Types.tParamFlags enParamflags, int attr, Types.eOnOfflineIdx enStatus)
        {
            OnValue(CSdkDeviceDriverLink.ToObject(pValue));
        }

        /// <summary>A value from the driver: kept while the variable is held, else given on.</summary>
        private void OnValue(object value)
        {
            lock (_sync)
            {
                if (_link.IsHeld(_attrId))
                {
                    _pending = true;
                    _pendingValue = value;
                    return;
                }
            }
            Deliver(value);
        }

        private void OnHoldReleased(int attrId)
        {
            object value;
            lock (_sync)
            {
                if (attrId != _attrId || !_pending)
                {
                    return;
                }
                _pending = false;
                value = _pendingValue;
                _pendingValue = null;
            }
            Deliver(value);
        }

        /// <summary>Calls the handler with the new value, on the owner's thread when it has one.</summary>
        private void Deliver(object newValue)
        {
            Control owner = _owner;
            if (owner != null && owner.IsHandleCreated && !owner.IsDisposed)
            {
                try
                {
                    owner.BeginInvoke(new MethodInvoker(() => Call(newValue)));
                    return;
                }
                catch (InvalidOperationException)
                {
                    // The control's window went away meanwhile: the value is given here.
                }
            }
            Call(newValue);
        }

        private void Call(object newValue)
        {
            object oldValue;
            lock (_sync)
            {
                // A variable that has no value yet (none, or an empty text) is not reported until
                // it gets one.
                if (_disposed || (!_delivered && (newValue == null || (newValue is string && ((string)newValue).Length == 0))))
                {
                    return;
                }
                _delivered = true;
                oldValue = _value;
                _value = newValue;
                if (!_enabled)
                {
                    return;
                }
                _callbacks++;
            }
            ObserverValueChangedEventHandler handlers = _handler + _event;
            if (handlers != null)
            {
                try
                {
                    handlers(this, new CObserverValueChangedEventArgs(DDIdentifier, oldValue, newValue));
                }
                catch (Exception e)
                {
                    // A failing handler must not stop the framework's delivery to the others.
                    Console.Error.WriteLine("observer " + DDIdentifier + ": " + e.GetType().Name + ": " + e.Message);
                }
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                if (_disposed)
                {
                    return;
                }
                _disposed = true;
            }
            if (_attrId != 0 && _link != null)
            {
                _link.HoldReleased -= OnHoldReleased;
                _link.StopObserve(_attrId, _dataSet, _callback);
            }
        }
    }
}
