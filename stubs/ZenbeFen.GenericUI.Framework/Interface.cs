// Stand-in for the user interface framework "ZenbeFen.GenericUI.Framework" (outside code, no
// package is served): the interfaces between a screen (a menu element such as a custom control)
// and the view container that shows it. The view container gives a screen its SDK manager, its
// access (offline data set or device), the observers of device variables, and tells it when the
// GUI is locked and when the connection changes.
using SDKTYPELIBLib;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.GenericUI.Framework.RuntimeLayer;
using ZenbeFen.GenericUI.Framework.SdkLayer;

namespace ZenbeFen.GenericUI.Framework.Interface
{
    /// <summary>
    /// What a screen sees of the view container that shows it.
    /// </summary>
    public interface IViewContainer
    {
        /// <summary>The SDK manager that runs the device driver of the screen.</summary>
        ISDKManager SDKManager { get; }

        /// <summary>The id of the view container's module at the SDK manager.</summary>
        string SdkModuleID { get; }

        /// <summary>The access of the screen: the offline data set, or the device (online).</summary>
        enumSDKAccessType SdkAccessType { get; }

        /// <summary>Makes the observers of device variables for the screen.</summary>
        CObserverManager ObserverManager { get; }

        /// <summary>Whether the GUI is locked now (no edits, no actions).</summary>
        bool GuiLocked { get; }

        /// <summary>The connection state of the device now.</summary>
        enumSDKConnectionState ConnectionStatus { get; }

        void AddLockGuiChangedEventHandler(SdkModuleLockGuiChangedEventHandler handler);

        void RemoveLockGuiChangedEventHandler(SdkModuleLockGuiChangedEventHandler handler);

        void AddConnectionStatusChangedEventHandler(SdkModuleConnectionStatusChangedEventHandler handler);

        void RemoveConnectionStatusChangedEventHandler(SdkModuleConnectionStatusChangedEventHandler handler);
    }

    /// <summary>
    /// A menu element: the control a view container shows for a menu (a custom control) or for
    /// a parameter. The container calls one Initialize after creating it; the longer forms carry
    /// the parent menu and the element's init string ("NAME=value|NAME=value").
    /// </summary>
    public interface IMenuElement
    {
        string EditDisplayName { get; set; }

        int HandlingByEditDisplay { get; set; }

        void Initialize(IViewContainer viewContainer, string parameterName);

        void Initialize(IViewContainer viewContainer, string parameterName, string parentMenuName);

        void Initialize(IViewContainer viewContainer, string parameterName, string parentMenuName, string initString);
    }

    /// <summary>A menu element that lays out its own elements and tells when its layout changed.</summary>
    public interface ICustomControlLayout
    {
        void PerformElementsLayout();

        CDeviceParameterLayoutInfo LayoutInfo { get; }

        event DeviceParameterLayoutChangedEventHandler DeviceParameterLayoutChanged;
    }

    /// <summary>Something the view container releases before it closes (observers, handlers).</summary>
    public interface IReleasable
    {
        void Release();
    }
}
