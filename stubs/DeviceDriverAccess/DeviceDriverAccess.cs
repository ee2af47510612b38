// Stand-in for the device driver access library "DeviceDriverAccess": the interfaces through
// which a DTM drives a device driver (DeviceDriver.CDeviceDriver implements all of them). The
// members are the ones the driver defines for each interface and the DTM calls through them.
using System;
using System.Collections;
using Types;

namespace DeviceDriverAccess
{
    /// <summary>
    /// The whole device driver as the DTM holds it: every access interface in one.
    /// </summary>
    public interface IDeviceDriver : ISimpleObserve, IControlManagement, IDriverManagement, ICommunicationCallback, IDebugger, IDeviceType, IAttributeIDTable
    {
    }

    /// <summary>Observation of attribute values.</summary>
    public interface ISimpleObserve
    {
        /// <summary>Starts observing an attribute and returns its current value.</summary>
        IAttributeValueBase StartObserve(int attr, eOnOfflineIdx enOnOffline, tObserverCallBack observer, out tAttributeFlags enAttrflags, out tParamFlags enParamflags);

        /// <summary>Returns the current value once, without keeping an observer.</summary>
        IAttributeValueBase TriggerObserve(int attr, eOnOfflineIdx onOffline, out tAttributeFlags enAttrflags, out tParamFlags enParamflags);

        /// <summary>Returns the current value once and reports it to the observer.</summary>
        IAttributeValueBase TriggerObserve(int attr, eOnOfflineIdx onOffline, tObserverCallBack observer, out tAttributeFlags enAttrflags, out tParamFlags enParamflags);

        /// <summary>Stops observing an attribute.</summary>
        void StopObserve(int attr, eOnOfflineIdx enOnOffline, tObserverCallBack observer);
    }

    /// <summary>Menus, methods and value changes.</summary>
    public interface IControlManagement
    {
        void MethodMenuItemExecute(int item, eOnOfflineIdx enOnOffline, tMethodExecCallBack callback);

        void AnyMenuItemEnterScope(int iTloId, eOnOfflineIdx idx, tChangeScopeCallback callback);

        void AnyMenuItemExitScope(int iTloId, eOnOfflineIdx idx, tChangeScopeCallback callback);

        void ValueMenuItemSetValue(int item, eOnOfflineIdx enOnOffline, object value, tSetValueCallBack callback);
    }

    /// <summary>Life cycle, persistence, upload and download of the driver.</summary>
    public interface IDriverManagement
    {
        void StartDeviceDriver();

        void StopDeviceDriver();

        void CancelUpDownload();

        bool ReadPersistency(object Data);

        object CreatePersistency();

        /// <summary>Uploads and copies the uploaded values to the offline data set.</summary>
        bool PerformUploadFromDevice();

        /// <summary>Uploads; CopyToOffline tells whether the values go to the offline data set.</summary>
        bool PerformUploadFromDevice(bool CopyToOffline);

        bool PerformDownloadToDevice();

        void StopTransactionCreation();

        void TransactionEnd(object s);
    }

    /// <summary>
    /// Communication callbacks of the driver. The driver defines no member for it (its
    /// transaction members belong to IDriverManagement).
    /// </summary>
    public interface ICommunicationCallback
    {
    }

    /// <summary>Debugging hooks of the driver.</summary>
    public interface IDebugger
    {
        void SingleStep();

        void BreakPoint();

        void Modify();

        void Query();

        void Continue();
    }

    /// <summary>The identity of the device type the driver is for.</summary>
    public interface IDeviceType
    {
        uint ManufacturerId { get; }

        string ClassificationName { get; }

        string SubDeviceType { get; }

        string VendorName { get; }

        string Information { get; }

        string DeviceName { get; }

        int ClassificationId { get; }

        uint DeviceTypeId { get; }

        uint DDRevisionId { get; }

        DateTime CompileDate { get; }

        uint DeviceRevisionId { get; }

        string DeviceTypeVersion { get; }
    }

    /// <summary>Name and id look-up of the driver's top level objects (TLOs) and attributes.</summary>
    public interface IAttributeIDTable
    {
        eTLOKind GetTLOKind(short TLO);

        /// <summary>The TLO id of a name; 0 when there is none.</summary>
        short GetTLOId(string TLOName);

        string GetTLOName(short TLO);

        IEnumerator GetTLOEnumerator();

        /// <summary>The attribute id of a TLO's attribute; 0 when there is none.</summary>
        int GetTLOAttributeId(short TLO, short AttributeTypeId);
    }
}
