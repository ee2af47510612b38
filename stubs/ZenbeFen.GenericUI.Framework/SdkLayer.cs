// Stand-in for the user interface framework "ZenbeFen.GenericUI.Framework" (outside code, no
// package is served): its SDK layer, through which screens reach the device driver that the SDK
// manager runs. A screen names device objects (variables, methods) by their identifiers; the
// layer finds them in the driver (DeviceDriverAccess), observes variables, writes values and
// runs methods, and reports each action's progress in a CSdkAsyncStatus. The view container
// links an SDK manager to its device driver (CSdkDeviceDriverLink.Register) before it
// initializes its screens.
//
// Attribute numbers of the driver: label 0, a method's execute attribute 2, a variable's value 7.
// Values come from the driver as Types interfaces and are given to screens as plain values:
// unsigned integers of 1, 2, 4 bytes as byte, ushort, uint; a signed 4-byte integer as int;
// anything else (texts, lists, labels) as its text.
using System;
using System.Collections.Generic;
using DeviceDriverAccess;
using SDKTYPELIBLib;
using Types;

namespace ZenbeFen.GenericUI.Framework.SdkLayer
{
    /// <summary>The state of an action a screen started (a write or a method), with its handler.</summary>
    public class CSdkAsyncStatus : ISDKAsyncStatus
    {
        private readonly object _sync = new object();
        private enumSDKAsyncStatus _status = enumSDKAsyncStatus.SDK_as_NotStarted;
        private EventHandler _handler;

        public CSdkAsyncStatus()
        {
        }

        public CSdkAsyncStatus(EventHandler handler)
        {
            _handler = handler;
        }

        /// <summary>The state; setting it calls the handler (sender: this status) on the calling thread.</summary>
        public enumSDKAsyncStatus Status
        {
            get
            {
                lock (_sync)
                {
                    return _status;
                }
            }
            set
            {
                EventHandler handler;
                lock (_sync)
                {
                    _status = value;
                    handler = _handler;
                }
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>Whether the action has ended (succeeded, with warnings, or failed).</summary>
        public bool Finished
        {
            get
            {
                enumSDKAsyncStatus s = Status;
                return s == enumSDKAsyncStatus.SDK_as_Succeeded || s == enumSDKAsyncStatus.SDK_as_Failed || s == enumSDKAsyncStatus.enumSDKAsyncExecutedWithSuccessWithWarnings;
            }
        }

        public event EventHandler StatusChanged
        {
            add
            {
                lock (_sync)
                {
                    _handler += value;
                }
            }
            remove
            {
                lock (_sync)
                {
                    _handler -= value;
                }
            }
        }
    }

    /// <summary>
    /// Menu actions of a screen at the SDK manager's device driver: a menu bracket (start menu,
    /// enter object, execute, exit object, exit menu) around writing a variable or running a
    /// method. Only the execute step acts; the other steps are the scope brackets of the SDK.
    /// </summary>
    public static class CSdkAsyncStatusHelper
    {
        public static CSdkAsyncStatus StartMenu(ISDKManager sdkManager, enumSDKAccessType accessType, string menuName, object value, EventHandler handler, object sender)
        {
            return Done(handler);
        }

        public static CSdkAsyncStatus EnterMenuObject(ISDKManager sdkManager, enumSDKAccessType accessType, string objectName, string menuName, EventHandler handler, object sender)
        {
            return Done(handler);
        }

        /// <summary>
        /// Writes the value to the variable, or runs the method, of the name. The status goes to
        /// in progress and, when the driver has done it, to succeeded or failed; an unknown name,
        /// or no driver for the SDK manager, fails at once. A variable given no value is left as
        /// it is (succeeded).
        /// </summary>
        public static CSdkAsyncStatus ExecuteMenuObject(ISDKManager sdkManager, enumSDKAccessType accessType, string objectName, string menuName, object value, EventHandler handler, object sender)
        {
            CSdkAsyncStatus status = new CSdkAsyncStatus(handler);
            CSdkDeviceDriverLink link = CSdkDeviceDriverLink.Of(sdkManager);
            if (link == null)
            {
                status.Status = enumSDKAsyncStatus.SDK_as_Failed;
                return status;
            }
            link.Execute(objectName, CSdkDeviceDriverLink.DataSetOf(accessType), value, status);
            return status;
        }

        public static CSdkAsyncStatus ExitMenuObject(ISDKManager sdkManager, enumSDKAccessType accessType, string objectName, string menuName, EventHandler handler, object sender)
        {
            return Done(handler);
        }

        public static CSdkAsyncStatus ExitMenu(ISDKManager sdkManager, enumSDKAccessType accessType, string menuName, object value, EventHandler handler, object sender)
        {
            return Done(handler);
        }

        private static CSdkAsyncStatus Done(EventHandler handler)
        {
            CSdkAsyncStatus status = new CSdkAsyncStatus(handler);
            status.Status = enumSDKAsyncStatus.SDK_as_Succeeded;
            return status;
        }
    }

    /// <summary>
    /// The link of an SDK manager to the device driver it runs: finds device objects by name and
    /// observes, writes and runs them.
    /// </summary>
    public class CSdkDeviceDriverLink
    {
        private const short AttrLabel = 0;
        private const short AttrMethodExecute = 2;
        private const short AttrValue = 7;

        private static readonly Dictionary<ISDKManager, CSdkDeviceDriverLink> _links = new Dictionary<ISDKManager, CSdkDeviceDriverLink>();

        private readonly IDeviceDriver _driver;
        private int _users;

        private CSdkDeviceDriverLink(IDeviceDriver driver)
        {
            _driver = driver;
        }

        /// <summary>The device driver.</summary>
        public IDeviceDriver Driver
        {
            get { return _driver; }
        }

        /// <summary>Links the SDK manager to its device driver (each Register needs an Unregister).</summary>
        public static CSdkDeviceDriverLink Register(ISDKManager sdkManager, IDeviceDriver driver)
        {
            lock (_links)
            {
                CSdkDeviceDriverLink link;
                if (!_links.TryGetValue(sdkManager, out link) || !ReferenceEquals(link._driver, driver))
                {
                    link = new CSdkDeviceDriverLink(driver);
                    _links[sdkManager] = link;
                }
                link._users++;
                return link;
            }
        }

        public static void Unregister(ISDKManager sdkManager)
        {
            lock (_links)
            {
                CSdkDeviceDriverLink link;
                if (_links.TryGetValue(sdkManager, out link) && --link._users <= 0)
                {
                    _links.Remove(sdkManager);
                }
            }
        }

        /// <summary>The link of the SDK manager; null when it has none.</summary>
        public static CSdkDeviceDriverLink Of(ISDKManager sdkManager)
        {
            if (sdkManager == null)
            {
                return null;
            }
            lock (_links)
            {
                CSdkDeviceDriverLink link;
                return _links.TryGetValue(sdkManager, out link) ? link : null;
            }
        }

        /// <summary>The driver's data set of an access: the offline data set or the device.</summary>
        public static eOnOfflineIdx DataSetOf(enumSDKAccessType accessType)
        {
            return accessType == enumSDKAccessType.Online ? eOnOfflineIdx.Online : eOnOfflineIdx.Offline;
        }

        /// <summary>A driver value as a plain value (see the top of this file); null stays null.</summary>
        public static object ToObject(IAttributeValueBase value)
        {
            if (value is IAttrValueUnsignedInteger1)
            {
                return ((IAttrValueUnsignedInteger1)value).GetValue();
            }
            if (value is IAttrValueUnsignedInteger2)
            {
                return ((IAttrValueUnsignedInteger2)value).GetValue();
            }
            if (value is IAttrValueUnsignedInteger4)
            {
                return ((IAttrValueUnsignedInteger4)value).GetValue();
            }
            if (value is IAttrValueSignedInteger4)
            {
                return ((IAttrValueSignedInteger4)value).GetValue();
            }
            if (value is IParamValueString)
            {
                return ((IParamValueString)value).GetValueString();
            }
            if (value is IAttrValueStringId)
            {
                return ((IAttrValueStringId)value).GetValueString();
            }
            // A range attribute of the driver: its bounds (Min, Max) as a pair.
            if (value != null)
            {
                System.Reflection.PropertyInfo min = value.GetType().GetProperty("Min", typeof(double));
                System.Reflection.PropertyInfo max = value.GetType().GetProperty("Max", typeof(double));
                if (min != null && max != null)
                {
                    return new double[] { (double)min.GetValue(value, null), (double)max.GetValue(value, null) };
                }
            }
            return null;
        }

        /// <summary>The TLO id of a name; 0 when the driver has none.</summary>
        public short TloOf(string name)
        {
            return string.IsNullOrEmpty(name) ? (short)0 : _driver.GetTLOId(name);
        }

        /// <summary>
        /// The attribute an observer of the aspect watches: a variable's value for the value
        /// aspects (or no aspect), else its label; the label of a variable without a value, a menu
        /// or a method. 0 for an unknown name.
        /// </summary>
        public int ObservedAttribute(string name, enumSDKStdAttributeObserver aspect)
        {
            short tlo = TloOf(name);
            if (tlo == 0)
            {
                return 0;
            }
            // The ranges, display format and edit format of a variable: their own attributes
            // (none for a variable without them).
            int own = aspect == enumSDKStdAttributeObserver.OBSERVE_VARIABLE_RANGES ? 4
                : aspect == enumSDKStdAttributeObserver.OBSERVE_FORMAT_STRING ? 9
                : aspect == enumSDKStdAttributeObserver.OBSERVE_EDIT_FORMAT_STRING ? 10 : -1;
            if (own >= 0)
            {
                return _driver.GetTLOKind(tlo) == eTLOKind.variable ? _driver.GetTLOAttributeId(tlo, (short)own) : 0;
            }
            const int valueAspects = (int)(enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_Value | enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_ValueString);
            bool wantsValue = ((int)aspect & valueAspects) != 0 || ((int)aspect & (int)enumSDKStdAttributeObserver.esAll) == 0;
            // The value and text (enSDKScToPV) of an enumeration item (en_…: a text with its code)
            // is its text; of any other variable, its value.
            wantsValue &= !(aspect == enumSDKStdAttributeObserver.enSDKScToPV && name.StartsWith("en_", StringComparison.Ordinal));
            if (wantsValue && _driver.GetTLOKind(tlo) == eTLOKind.variable)
            {
                int value = _driver.GetTLOAttributeId(tlo, AttrValue);
                if (value != 0)
                {
                    return value;
                }
            }
            return _driver.GetTLOAttributeId(tlo, AttrLabel);
        }

        public IAttributeValueBase StartObserve(int attrId, eOnOfflineIdx dataSet, tObserverCallBack callback)
        {
            tAttributeFlags attrFlags;
            tParamFlags paramFlags;
            return _driver.StartObserve(attrId, dataSet, callback, out attrFlags, out paramFlags);
        }

        public void StopObserve(int attrId, eOnOfflineIdx dataSet, tObserverCallBack callback)
        {
            _driver.StopObserve(attrId, dataSet, callback);
        }

        private readonly Dictionary<int, int> _held = new Dictionary<int, int>();

        /// <summary>Raised with a variable's value attribute when its observers are no longer held.</summary>
        internal event Action<int> HoldReleased;

        /// <summary>
        /// Holds the observers of a variable until the returned object is disposed: meanwhile they
        /// keep only the newest value and give it to their handlers at the end (a host composes a
        /// value in steps and the screens see only the finished one).
        /// </summary>
        public IDisposable Hold(string name)
        {
            short tlo = TloOf(name);
            int attr = tlo == 0 ? 0 : _driver.GetTLOAttributeId(tlo, AttrValue);
            if (attr != 0)
            {
                lock (_held)
                {
                    int n;
                    _held.TryGetValue(attr, out n);
                    _held[attr] = n + 1;
                }
            }
            return new HoldScope(this, attr);
        }

        internal bool IsHeld(int attrId)
        {
            lock (_held)
            {
                return _held.ContainsKey(attrId);
            }
        }

        private void Unhold(int attrId)
        {
            bool released = false;
            lock (_held)
            {
                int n;
                if (_held.TryGetValue(attrId, out n))
                {
                    if (n <= 1)
                    {
                        _held.Remove(attrId);
                        released = true;
                    }
                    else
                    {
                        _held[attrId] = n - 1;
                    }
                }
            }
            Action<int> handler = HoldReleased;
            if (released && handler != null)
            {
                handler(attrId);
            }
        }

        private class HoldScope : IDisposable
        {
            private CSdkDeviceDriverLink _link;
            private readonly int _attr;

            internal HoldScope(CSdkDeviceDriverLink link, int attr)
            {
                _link = link;
                _attr = attr;
            }

            public void Dispose()
            {
                CSdkDeviceDriverLink link = _link;
                _link = null;
                if (link != null && _attr != 0)
                {
                    link.Unhold(_attr);
                }
            }
        }

        /// <summary>The current value of a variable (or the label of a text) as a plain value; null if unknown.</summary>
        public object Read(string name, eOnOfflineIdx dataSet)
        {
            int attr = ObservedAttribute(name, enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_Value);
            if (attr == 0)
            {
                return null;
            }
            tAttributeFlags attrFlags;
            tParamFlags paramFlags;
            return ToObject(_driver.TriggerObserve(attr, dataSet, out attrFlags, out paramFlags));
        }

        /// <summary>Writes a variable or runs a method of the name (see CSdkAsyncStatusHelper.ExecuteMenuObject).</summary>
        public void Execute(string name, eOnOfflineIdx dataSet, object value, CSdkAsyncStatus status)
        {
            short tlo = TloOf(name);
            eTLOKind kind = tlo == 0 ? eTLOKind.unknown : _driver.GetTLOKind(tlo);
            if (kind == eTLOKind.method)
            {
                int attr = _driver.GetTLOAttributeId(tlo, AttrMethodExecute);
                if (attr == 0)
                {
                    status.Status = enumSDKAsyncStatus.SDK_as_Failed;
                    return;
                }
                status.Status = enumSDKAsyncStatus.enumSDKAsyncStatus_InProgress;
                _driver.MethodMenuItemExecute(attr, dataSet, s =>
                {
                    status.Status = s == eMethodExecStatus.Success ? enumSDKAsyncStatus.SDK_as_Succeeded : enumSDKAsyncStatus.SDK_as_Failed;
                });
            }
            else if (kind == eTLOKind.variable)
            {
                int attr = _driver.GetTLOAttributeId(tlo, AttrValue);
                if (attr == 0)
                {
                    status.Status = enumSDKAsyncStatus.SDK_as_Failed;
                    return;
                }
                if (value == null)
                {
                    status.Status = enumSDKAsyncStatus.SDK_as_Succeeded;
                    return;
                }
                status.Status = enumSDKAsyncStatus.enumSDKAsyncStatus_InProgress;
                _driver.ValueMenuItemSetValue(attr, dataSet, value, (v, flags, id, set) =>
                {
                    status.Status = (flags & tParamFlags.ENF_COMM_ERROR) != 0 ? enumSDKAsyncStatus.SDK_as_Failed : enumSDKAsyncStatus.SDK_as_Succeeded;
                });
            }
            else
            {
                status.Status = enumSDKAsyncStatus.SDK_as_Failed;
            }
        }
    }

    public delegate void SdkModuleLockGuiChangedEventHandler(object sender, CSdkModuleLockGuiChangedEventArgs eventArgs);

    public class CSdkModuleLockGuiChangedEventArgs : EventArgs
    {
        public CSdkModuleLockGuiChangedEventArgs(bool guiLocked)
        {
            GuiLocked = guiLocked;
        }

        public bool GuiLocked { get; private set; }
    }

    public delegate void SdkModuleConnectionStatusChangedEventHandler(object sender, CSdkModuleConnectionStatusChangedEventArgs eventArgs);

    public class CSdkModuleConnectionStatusChangedEventArgs : EventArgs
    {
        public CSdkModuleConnectionStatusChangedEventArgs(enumSDKConnectionState newConnectionStatus)
        {
            NewConnectionStatus = newConnectionStatus;
        }

        public enumSDKConnectionState NewConnectionStatus { get; private set; }
    }
}
