#region Framework usings
using ZenbeFen.GenericUI.Framework.Interface;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using ZenbeFen.GenericUI.Framework.Theme;
using ZenbeFen.GenericUI.Framework.Controls;
#endregion // Framework

#region System usings
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Printing = System.Drawing.Printing;
#endregion // System

#region SDK usings
using SDKTYPELIBLib;
#endregion // SDK


namespace PeltaNo
{
    /// <summary>
    /// .NET base class of the custom controls.
    /// This class provides a container for the customized control.
    /// It handles the communication with the SDK and navigation menu.
    /// The communication with the PLC is handled through the SDK object model.
    /// </summary>
    public class ctrlCustomBase : CModuleControl, IMenuElement, ICustomControlLayout
    {
        #region Constants
        /// <summary>
        /// User role system variable.
        /// </summary>
        public const string _cstrUserRoleVariable = "__DDC__FDTUserLevel";

        /// <summary>
        /// User role level write granted.
        /// </summary>
        internal const int _ciUserLevelWrite = 3;

        /// <summary>
        /// Default language id.
        /// </summary>
        internal const string _csLangIdDefault = "en";

        /// <summary>
        /// Language id separator character.
        /// </summary>
        internal const string _csLangIdSeparator = "|";

        /// <summary>
        /// Gateway channel number.
        /// </summary>
        protected const int _ciGatewayChannel = 251;

        /// <summary>
        /// Gateway IO card number.
        /// </summary>
        protected const int _ciGatewayIoCard = 251;

        /// <summary>
        /// Undefined SDK access type.
        /// </summary>
        private const int SDK_ACCESS_TYPE_UNDEFINED = -1;
        #endregion

        #region Fields
        //////////////////////////////////////////////////////////////////////////
        // TEXT FIELDS
        //////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Information for handling by the HMI navigation menu.
        /// </summary>
        private string _strEditDisplayName = string.Empty;

        /// <summary>
        /// Small icon absolute base path.
        /// </summary>
        private string _strSmallIconBasePath = string.Empty;
        /// <summary>
        /// Small icon relative file path.
        /// </summary>
        private string _strSmallIconRelPath = string.Empty;
        /// <summary>
        /// Large icon absolute base path.
        /// </summary>
        private string _strLargeIconBasePath = string.Empty;
        /// <summary>
        /// Large icon relative file path.
        /// </summary>
        private string _strLargeIconRelPath = string.Empty;

        /// <summary>
        /// Parse often used initstring parameters to hashtable.
        /// </summary>
        private Hashtable _htInitStringItems = null;

        /// <summary>
        /// Handling by the HMI navigation menu.
        /// </summary>
        private int _iHandlingByEditDisplay = 0;

        /// <summary>
        /// User level.
        /// </summary>
        protected int _iUserLevel = _ciUserLevelWrite;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Parent menu name. Needed for entering/exiting menus.
        /// </summary>
        private string _strParentMenuName = string.Empty;

        /// <summary>
        /// Layout information helper instance in order to handle the device parameter layout automatically.
        /// </summary>
        private CDeviceParameterLayoutInfo _LayoutInfo = null;

        /// <summary>
        /// Automatically registered observer caching collection.
        /// </summary>
        private CObserverCollection _ObserversCache = null;

        /// <summary>
        /// Flag to detect, if the parent form has already been registered to the OnParentParentSizeChanged event.
        /// </summary>
        private bool _bHasParentParentSizeEvent = false;

        /// <summary>
        /// Minimum width of the control (0 = no minimum).
        /// </summary>
        private int m_MinWidth = 0;

        /// <summary>
        /// Minimum height of the control (0 = no minimum).
        /// </summary>
        private int m_MinHeight = 0;
        #endregion

        #region Constructor Destructor

        /// <summary>
        /// Constructor creates components etc.
        /// </summary>
        public ctrlCustomBase()
        {
            // Required designer call.
            InitializeComponent();

            // Created after InitializeComponent so that the layout info sees the initialized
            // control.
            _LayoutInfo = new CDeviceParameterLayoutInfo(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Releases all resources.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        /// <seealso cref="CDisposable"/>
        protected override void Release(bool disposing)
        {
            if (disposing)
            {
                // Remove the SDK events of the status and editing indicator and set the
                // instances to null.
                IViewContainer pViewContainer = ViewContainer;

                // Deregister Events.
                if (pViewContainer != null)
                {
                    // New delegate instances still remove the earlier ones, because delegates
                    // compare equal by target and method.
                    pViewContainer.RemoveLockGuiChangedEventHandler(new SdkModuleLockGuiChangedEventHandler(LockGuiChangedEvent));
                    pViewContainer.RemoveConnectionStatusChangedEventHandler(new SdkModuleConnectionStatusChangedEventHandler(ConnectionStatusChangedEvent));
                }

                if (_ObserversCache != null)
                {
                    // Only observers that implement IDisposable are disposed. The rest are just
                    // dropped with the cache.
                    foreach (IObserver pObserver in _ObserversCache)
                    {
                        if (pObserver is IDisposable)
                        {
                            ((IDisposable)pObserver).Dispose();
                        }
                    }

                    // Components are released only when the cache existed, which means after a
                    // menu Initialize.
                    _ObserversCache.Clear();

                    // Release all created objects of type 'Component' in controls
                    // in the 'Components' collection.
                    ReleaseComponents(components);
                }
            }

            // Set all the instances to null.
            _ObserversCache = null;

            // Runs whether or not disposing is true, after the cache reference has been cleared.
            base.Release(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackColor = SystemColors.Control;
            this.Name = "ctrlCustomBase";
            this.Size = new System.Drawing.Size(352, 160);

        }
        #endregion

        #region Custom layout
        private void OnLayoutChanged()
        {
            if (DeviceParameterLayoutChanged != null)
            {
                DeviceParameterLayoutChanged(this, CDeviceParameterLayoutChangedEventArgs.Empty);
            }
        }

        /// <summary>
        /// Reorganize layout
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (!DesignMode)
            {
                if (Parent != null && Parent.Parent != null)
                {
                    // Grows the control from its own position to fill the grandparent's client
                    // area. For example, a client width of 800 with Left 20 gives a width of 780.
                    int cx = Parent.Parent.ClientSize.Width - Left;
                    int cy = Parent.Parent.ClientSize.Height - Top;
                    // A minimum of 0 or less means no clamp. A positive minimum can make the
                    // control larger than the visible area.
                    if (m_MinWidth > 0 && cx < m_MinWidth)
                    {
                        cx = m_MinWidth;
                    }
                    if (m_MinHeight > 0 && cy < m_MinHeight)
                    {
                        cy = m_MinHeight;
                    }
                    Size = new Size(cx, cy);
                    // Subscribes to the grandparent only once, so that later resizes do not add
                    // duplicate handlers.
                    if (!_bHasParentParentSizeEvent)
                    {
                        _bHasParentParentSizeEvent = true;
                        Parent.Parent.SizeChanged += new System.EventHandler(ParentParentSizeChanged);
                    }
                }

                // The layout-changed event fires on every resize outside design mode, even without
                // a grandparent.
                OnLayoutChanged();
            }
        }

        private void ParentParentSizeChanged(object sender, EventArgs e)
        {
            // The handler stays attached to the grandparent. This guard keeps a released or
            // disposed control from resizing itself.
            if (!IsDisposed && !Disposing && !Released)
            {
                // Passes null EventArgs, so overrides of OnResize must not rely on e.
                OnResize(null);
            }
        }
        #endregion

        #region Properties
        #region User level information
        /// <summary>
        /// Write access granted.
        /// </summary>
        protected bool UserLevelWrite
        {
            get
            {
                // Write access needs level 3 or higher. Until the observer reports a value, the
                // level defaults to write.
                return _iUserLevel >= _ciUserLevelWrite;
            }
        }
        #endregion
        #endregion

        #region Register for observer variables that are registered automatically as cache
        /**
         * Adds an observer with the current SDK accesstype.
         **/
        protected bool AddObserver(string varname, enumSDKStdAttributeObserver attrtype,
                                                ObserverValueChangedEventHandler handler)
        {
            // Uses the control's current SDK access type. The user-level observer instead passes
            // satApplication explicitly.
            return AddObserver(varname, SdkAccessType, attrtype, handler);
        }

        /// <summary>
        /// Adds an observer with the given access type.
        /// </summary>
        protected bool AddObserver(string varname, enumSDKAccessType accesstype, enumSDKStdAttributeObserver attrtype,
                                                ObserverValueChangedEventHandler handler)
        {
            bool bSuccess = false;
            // Returns false without registering anything before the menu Initialize has run or
            // after Release has cleared the cache.
            if (_ObserversCache != null)
            {
                // The observer is kept in the cache so that Release can dispose it.
                _ObserversCache.Add(ViewContainer.ObserverManager.GetObserver(accesstype, varname, attrtype, handler));
                bSuccess = true;
            }
            return bSuccess;
        }
        #endregion

        #region Execution helper methods
        /// <summary>
        /// Executes a TLO (menu object), with a callback on finished.
        /// </summary>
        /// <param name="strTLO">TLO to execute.</param>
        /// <param name="oValue">Value to pass to the TLO.</param>
        /// <param name="eventHandler">Callback.</param>
        protected void ExecuteObject(string strTLO, object oValue, EventHandler eventHandler)
        {
            IViewContainer pViewContainer = ViewContainer;
            ISDKManager pSDKManager = null;
            // The access type stays undefined (-1) when there is no view container. In that case
            // there is also no SDK manager, so no calls follow.
            enumSDKAccessType eSdkAccessType = (enumSDKAccessType)SDK_ACCESS_TYPE_UNDEFINED;

            if (pViewContainer != null)
            {
                pSDKManager = pViewContainer.SDKManager;
                eSdkAccessType = pViewContainer.SdkAccessType;
            }

            if (pSDKManager != null)
            {
                // 1 => Start/Enter/Execute/Exit/End menu.
                CSdkAsyncStatusHelper.StartMenu(pSDKManager, eSdkAccessType, _strParentMenuName, null, null, this);
                CSdkAsyncStatusHelper.EnterMenuObject(pSDKManager, eSdkAccessType, strTLO, _strParentMenuName, null, this);
                CSdkAsyncStatusHelper.ExecuteMenuObject(pSDKManager, eSdkAccessType, strTLO, _strParentMenuName, oValue, eventHandler, this);
                CSdkAsyncStatusHelper.ExitMenuObject(pSDKManager, eSdkAccessType, strTLO, _strParentMenuName, null, this);
                CSdkAsyncStatusHelper.ExitMenu(pSDKManager, eSdkAccessType, _strParentMenuName, null, null, this);
            }
        }

        /// <summary>
        /// Write to system variable.
        /// </summary>
        /// <param name="strTLO">Variable name.</param>
        /// <param name="value">Value to write.</param>
        protected void WriteValue(string strTLO, object value)
        {
            // A write is a menu execution with the value and no completion callback.
            ExecuteObject(strTLO, value, null);
        }

        /// <summary>
        /// Sets the minimum size of the control used when resizing to the parent.
        /// </summary>
        /// <param name="width">Minimum width (0 = no minimum).</param>
        /// <param name="height">Minimum height (0 = no minimum).</param>
        protected void SetMinSize(int width, int height)
        {
            m_MinWidth = width;
            m_MinHeight = height;
        }
        #endregion

        #region IMenuElement
        /// <summary>
        /// HMI navigation menu element displayname
        /// </summary>
        string IMenuElement.EditDisplayName
        {
            get
            {
                return _strEditDisplayName;
            }
            set
            {
                _strEditDisplayName = (string)value;
            }
        }

        /// <summary>
        /// HMI navigation menu element handling by the navigation.
        /// </summary>
        int IMenuElement.HandlingByEditDisplay
        {
            get
            {
                return _iHandlingByEditDisplay;
            }
            set
            {
                _iHandlingByEditDisplay = (int)value;
            }
        }

        /// <summary>
        /// HMI navigation menu element initilize.
        /// </summary>
        void IMenuElement.Initialize(IViewContainer pViewContainer, string strParameterName, string strParentMenuName, string strInitString)
        {
            // Parsing comes first so that start settings are already available inside
            // OnInitialized, which the chained Initialize calls at its end.
            ParseInitString(strInitString, out _htInitStringItems);

            ((IMenuElement)this).Initialize(pViewContainer, strParameterName, strParentMenuName);
        }

        /// <summary>
        /// HMI navigation menu element initilize.
        /// </summary>
        void IMenuElement.Initialize(IViewContainer pViewContainer, string strParameterName, string strParentMenuName)
        {
            // Stored before the next Initialize call so that later menu actions use the right
            // parent menu.
            _strParentMenuName = strParentMenuName;

            ((IMenuElement)this).Initialize(pViewContainer, strParameterName);
        }

        /// <summary>
        /// HMI navigation menu element initilize.
        /// </summary>
        void IMenuElement.Initialize(IViewContainer pViewContainer, string strParameterName)
        {
            // Initialize the parent (which contains the SDK components).
            Initialize(pViewContainer);
            // The cache must exist before the AddObserver call below. Otherwise AddObserver
            // returns false and the user-level observer is never registered.
            _ObserversCache = new CObserverCollection();
            
            // Register to the SDK events of the status and the editing indicator.
            pViewContainer.AddLockGuiChangedEventHandler(new SdkModuleLockGuiChangedEventHandler(LockGuiChangedEvent));
            pViewContainer.AddConnectionStatusChangedEventHandler(new SdkModuleConnectionStatusChangedEventHandler(ConnectionStatusChangedEvent));

            // Register for external items.
            AddObserver(_cstrUserRoleVariable, enumSDKAccessType.satApplication, enumSDKStdAttributeObserver.soaValue, new ObserverValueChangedEventHandler(OnUserLevel));

            // Runs last, so that overrides see the cache, the lock and connection handlers and the
            // user-level observer already in place.
            OnInitialized();
        }
        #endregion

        #region ICustomControlLayout

        /// <summary>
        /// User layout has been changed.
        /// </summary>
        public event DeviceParameterLayoutChangedEventHandler DeviceParameterLayoutChanged;

        /// <summary>
        /// Control layout has to be performed.
        /// </summary>
        void ICustomControlLayout.PerformElementsLayout()
        {
        }

        /// <summary>
        /// Returns the layout information of this custom control.
        /// </summary>
        CDeviceParameterLayoutInfo ICustomControlLayout.LayoutInfo
        {
            get
            {
                return _LayoutInfo;
            }
        }
        #endregion
        #region EventHandlers

        /// <summary>
        /// EventHandler if the project editing status has changed.
        /// </summary>
        /// <param name="oSender">SDK object (pModule).</param>
        /// <param name="eventArgs">Event parameters.</param>
        private void LockGuiChangedEvent(object oSender, CSdkModuleLockGuiChangedEventArgs eventArgs)
        {
            OnLockGuiChanged(eventArgs.GuiLocked);
        }

        /// <summary>
        /// EventHandler if the online connection status has changed.
        /// </summary>
        /// <param name="oSender">SDK object (pModule).</param>
        /// <param name="eventArgs">Event parameters.</param>
        private void ConnectionStatusChangedEvent(object oSender, CSdkModuleConnectionStatusChangedEventArgs eventArgs)
        {
            OnConnectionStateChanged(eventArgs.NewConnectionStatus);
        }

        /// <summary>
        /// EventHandler if the user level has changed.
        /// </summary>
        /// <param name="sender">Observer.</param>
        /// <param name="e">Event parameters.</param>
        private void OnUserLevel(IObserver sender, CObserverValueChangedEventArgs e)
        {
            // Convert.ToInt32 accepts any convertible value type and returns 0 for null. After the
            // level is stored, subclasses are notified.
            _iUserLevel = Convert.ToInt32(e.NewValue);

            OnUserLevelUpdate();
        }
        #endregion
        #region Virtual methods
        /// <summary>
        /// OnUserLevelUpdate
        /// </summary>
        protected virtual void OnUserLevelUpdate()
        {
        }

        /// <summary>
        /// User control has initialized.
        /// </summary>
        protected virtual void OnInitialized()
        {
        }

        /// <summary>
        /// User control locking has changed.
        /// </summary>
        /// <param name="locked">Is the project locked for editing.</param>
        protected virtual void OnLockGuiChanged(bool locked)
        {
        }

        /// <summary>
        /// User control connection state has changed.
        /// </summary>
        /// <param name="state">New connection state.</param>
        protected virtual void OnConnectionStateChanged(enumSDKConnectionState state)
        {
        }
        #endregion

        #region Name helper methods
        #region Language dependent strings
        /// <summary>
        /// Returns language dependent string for display layout element id.
        /// </summary>
        /// <param name="sText">Multi language string text.</param>
        /// <param name="sLang">Requested language.</param>
        /// <returns>Text string</returns>
        internal static string LangText(string sText, string sLang)
        {
            // Null inputs are treated as empty, so the lookups never throw on null.
            if (sText == null)
            {
                sText = String.Empty;
            }
            if (sLang == null)
            {
                sLang = String.Empty;
            }
            // Lookup order is the requested language, then the default "en", then the leading
            // untagged text. For "Hallo|en|Hello" with "fr", the "en" lookup gives "Hello";
            // without an "en" tag the result would be "Hallo". An empty section counts as not
            // found, so it falls through too.
            string sRet = GetLangText(sText, sLang);
            if (sRet == String.Empty)
            {
                sRet = GetLangText(sText, _csLangIdDefault);
                if (sRet == String.Empty)
                {
                    // Text from position 0 up to the first single separator, which is the untagged
                    // leading part.
                    sRet = GetLangTextFrom(sText, 0);
                }
            }
            return sRet;
        }

        /**
         * Returns language dependent string for display layout element id.
         **/
        private static string GetLangText(string sText, string sLang)
        {
            if (sText == null)
            {
                sText = String.Empty;
            }
            if (sLang == null)
            {
                sLang = String.Empty;
            }

            string sRet = String.Empty;
            // Wraps the id in separators so only a whole tag matches. For example "en" becomes
            // "|en|", which cannot match inside a longer id or inside the text itself.
            sLang = _csLangIdSeparator + sLang + _csLangIdSeparator;

            int idx = sText.IndexOf(sLang);
            if (idx >= 0)
            {
                // The text for this language starts just after the closing separator of the tag
                // and runs to the next single separator.
                sRet = GetLangTextFrom(sText, idx + sLang.Length);
            }

            return sRet;
        }

        /**
         * FindSeparatorPos
         **/
        private static int FindSeparatorPos(string sText, int iPos)
        {
            // Finds the end of one language section. A doubled "||" is an escaped literal
            // separator and is stepped over. The first single "|" at or after iPos ends the
            // section; with none, the end is the string length.
            bool bSeparator = true;
            while (bSeparator && (iPos < sText.Length))
            {
                int idxSeparator = sText.IndexOf(_csLangIdSeparator, iPos);
                if (idxSeparator < 0)
                {
                    bSeparator = false;
                    iPos = sText.Length;
                }
                else
                {
                    iPos = idxSeparator;
                    // A separator followed by another separator is a literal pair, so the search
                    // moves on two characters.
                    if ((iPos + 1 < sText.Length) && (sText.Substring(iPos + 1, 1) == _csLangIdSeparator))
                    {
                        iPos = iPos + 2;
                    }
                    else
                    {
                        bSeparator = false;
                    }
                }
            }
            if (bSeparator)
            {
                iPos = sText.Length;
            }
            return iPos;
        }

        /**
         * Returns string from given starting position.
         **/
        private static string GetLangTextFrom(string sText, int idx)
        {
            if (sText == null)
            {
                sText = String.Empty;
            }

            // Starting the search one past idx means the first character is always taken as text,
            // even if it is a separator. Worked example: for "Hallo|en|Hello|de|Hallo" with idx 9,
            // the end is 14, giving "Hello".
            int iEnd = FindSeparatorPos(sText, idx + 1);
            string sRet = sText.Substring(idx, iEnd - idx);
            // Turns escaped "||" back into a single "|" once the section boundaries are known.
            sRet = sRet.Replace(_csLangIdSeparator + _csLangIdSeparator, _csLangIdSeparator);
            return sRet;
        }
        #endregion
        #endregion

        #region Helper methods
        #region InitString parsing
        internal string GetInitParameter(string strParameter)
        {
            string strRet = null;
            // Stored keys are upper-case, so lookups ignore case. The result is null when the key
            // is absent or no start string was parsed.
            strParameter = strParameter.ToUpper();
            if ((_htInitStringItems != null) && (_htInitStringItems.Contains(strParameter)))
            {
                strRet = (string)_htInitStringItems[strParameter];
            }
            return strRet;
        }

        internal void ParseInitString(string strParse, out Hashtable htInitStringItems)
        {
            ArrayList arItems = null;
            ParseInitString(strParse, out htInitStringItems, ref arItems);
        }

        /// <summary>
        /// Splits "key=value|key=value" start settings into the table. Keys are upper-cased, and
        /// "||" inside a value stands for a literal "|". Worked example: "Mode=Auto|Title=A||B"
        /// gives MODE=Auto and TITLE=A|B. With a non-null arItems, the keys are also collected
        /// there in their original order.
        /// </summary>
        internal void ParseInitString(string strParse, out Hashtable htInitStringItems, ref ArrayList arItems)
        {
            htInitStringItems = null;

            // A new table is always returned, even when nothing is parsed.
            htInitStringItems = new Hashtable();

            int idx;
            int idxPos;
            do
            {
                idx = strParse.IndexOf('=');
                // Parsing stops at the first part that has no "=" or starts with "=". Nothing
                // after that point is read.
                if (idx > 0)
                {
                    string strKey = strParse.Substring(0, idx);
                    string strVal;

                    bool bFound = false;

                    // Handle 2x '|' to insert an '|' literal
                    idxPos = idx;
                    // Removes the second "|" of each doubled pair in place, then keeps searching
                    // past it until a single separator or the end is reached.
                    do
                    {
                        idx = strParse.IndexOf('|', idxPos);

                        if ((strParse.Length >= (idx + 2)) && (strParse[idx + 1] == '|'))
                        {
                            // Delete 2nd '|'
                            strParse = strParse.Remove(idx + 1, 1);
                            idxPos = idx + 1;
                        }
                        else
                        {
                            bFound = true;
                        }
                    }
                    while (bFound == false);

                    if (idx > 0)
                    {
                        // The value lies between the "=" and the separator. The rest of the string
                        // after the separator is parsed next.
                        strVal = strParse.Substring(strKey.Length + 1, idx - strKey.Length - 1);
                        strParse = strParse.Substring(idx + 1);
                    }
                    else
                    {
                        // With no separator left, the remainder is the last value.
                        strVal = strParse.Substring(strKey.Length + 1);
                        strParse = string.Empty;
                    }

                    strKey = strKey.ToUpper();
                    // Hashtable.Add throws ArgumentException on a repeated key. Keys differing
                    // only in case count as repeats because of the upper-casing.
                    htInitStringItems.Add(strKey, strVal);
                    if (arItems != null)
                    {
                        arItems.Add(strKey);
                    }
                }
                else
                {
                    strParse = string.Empty;
                }
            }
            while (strParse.Length > 0);
        }
        #endregion
        #endregion
    }
}
