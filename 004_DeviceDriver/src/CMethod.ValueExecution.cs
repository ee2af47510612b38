using System;

using System;
using self = DeviceDriver.CMethod;
using SDKTYPELIBLib;

namespace DeviceDriver {
    /// <summary>
    /// enthält die Logik zur Abarbeitung von Methoden
    /// </summary>
    public partial class CMethod : ISDKAsyncStatus
    {
        /// <summary>
        /// startet die Ausführung der Methode, die mit attr und oNewValue als
        /// Input-Parameter ausgerufen wird
        /// </summary>
        /// <param name="attr">Referenz auf den Parameter, der die Methode darstellt</param>
        /// <param name="callBack">Funktion, die nach Ende der Methodenabarbeitung aufgerufen werden muß</param>
        /// <param name="oNewValue">neuer Wert für den Parameter</param>
        public bool StartValueExecution (
            CAttr attr, Types.tSetValueCallBack callBack, Object oNewValue) {
                // Stays idle unless one of the known attribute IDs matches below.
                enumMethodState enStartState = CMethod.enumMethodState.enMsIdle;
                bool bMethodFound = true;
    //liegt Methode aus dem Kerininfo-Block (nur hier sind Methoden implementiert)
                if (_iAttrId_battery_type == attr.AttrId) {
                    enStartState = enumMethodState.enMsSetBatteryTypeStart;
                }
                else if (_iAttrId_country_code == attr.AttrId) {
                    enStartState = enumMethodState.enMsSetCountryCodeStart;
                }
                else if (_iAttrId_join_mode == attr.AttrId
                     ||  _iAttrId_join_shed_time == attr.AttrId
                     ||  _iAttrId_network_id == attr.AttrId) {
                    // These attributes still run the menu, but in a state that accepts the value
                    // without writing it to the device.
                    enStartState = enumMethodState.enMsDontWriteToDevice;   //Methode ohne Funktion
                }
                else if (_iAttrId_simul_dev_var_code_local == attr.AttrId) {
                    enStartState = enumMethodState.enMsSimulDevVarCodeStart;
                }
                else
                    bMethodFound = false;   // es gibt keine Implementation im Treiber !
    //wenn in der if oder else if Kaskade eine der if's zugetroffen haben
                if (bMethodFound == true) {
    //wenn eine andere Methode gerade läuft
                    if (_enState != enumMethodState.enMsIdle)
                        FinalCallBack (callBack, Types.eMethodExecStatus.APP_ERROR_DRV_BUSY,attr);
                    else {
                        // Activation and the stored attribute, callback and value happen only on
                        // an idle start; a busy request leaves the running method's data
                        // untouched.
                        _db.MethodActivate (true);
                        _eMethodExecStatus = Types.eMethodExecStatus.ok;
                        _Attr = attr;
                        _CallBackOnFin = callBack;
                        _oDeviceValue = oNewValue;

        //Methode über Kernexecute starten
                        ISDKDDObjectID ddoTop = _db.SDKManager.GetObjectID (
                            enumSDKAccessType.eObjectName, _db.GetTLOName(CDataBase.AttrId2TloId (_iAttrId_menu__DDC_ADDONS_0_DDC_MENU_TOP)));
                        // The top menu and the target object are both looked up by their TLO
                        // names, derived from fixed attribute IDs.
                        ISDKDDObjectID ddoTarget = _db.SDKManager.GetObjectID (
                            enumSDKAccessType.eObjectName, _db.GetTLOName(CDataBase.AttrId2TloId (_iAttrId_method_var_blocker)));
                        // The state is set before ExecuteMenuObject starts, so the busy check
                        // above rejects any request arriving while the menu runs; this object is
                        // passed as the async status sink.
                        ChangeState (enStartState);
                        _db.SDKManager.DDProcessing.ExecuteMenuObject (ddoTop, ddoTarget, null, this);
                    }
                }
                // True means the attribute has a driver method, even when the request was refused
                // as busy; false means no callback is made here.
                return bMethodFound;
        }

        /// <summary>
        /// setzt die Sprache für die Abarbeitung von Menüs und Kommandos
        /// </summary>
        /// <param name="sLangId">Sprachkennung</param>
        public void SetLanguageId (string sLangId) {
            // Only the stored language ID changes here; a null ID is stored as given.
            if (sLangId != _sLangId)
                _sLangId = sLangId;
        }
    
        /// <summary>
        /// wechselt in den neuen Zustand und führt ihn aus
        /// </summary>
        /// <param name="newState">neuer Zustand der Methodenabarbeitung</param>
        private void RunNewState (enumMethodState newState) {
            // The state must be changed before it is executed, because ExecuteState works on the
            // current state.
            ChangeState(newState);
            ExecuteState (); 

        }
    }
}
