/*
 * Routes method and value requests from the framework to a set of state-machine method objects and
 * reports when they end. Initalize looks up attribute ids in the database and builds one method
 * instance per method variable, keyed by that id, all sharing one CProgress and the FinishCallback
 * delegate. StartMethodExecution, and the flush branch of StartValueExecution, pick the instance
 * by attribute id, store the caller's callback and start it. Only one method runs at a time,
 * tracked by _ActiveMethod. When an instance finishes it calls FinishCallback, which clears the
 * active method and passes the result to the stored callback, while offline writes of the network
 * id and Ethernet variables are completed locally without starting any method.
 */
using System;
using System.Collections;
using System.Linq;
using System.Timers;
using SDKTYPELIBLib;
using SDKLayer1Lib;

namespace DeviceDriver
{
    /// <summary>
    /// Read-only holder pairing a TLO with its display label and either a help text or an integer
    /// enum value. The constructor used decides which of the two is set; the other keeps its
    /// default, an empty help text or 0.
    /// </summary>
    internal class CLabelItem
    {
        enumTLO _eTlo;
        string _sLabel = string.Empty;
        string _sHelp = string.Empty;
        int _iValue = 0;

        internal CLabelItem(enumTLO etlo, string slabel, string shelp)
        {
            _eTlo = etlo;
            _sLabel = slabel;
            _sHelp = shelp;
        }

        internal CLabelItem(enumTLO etlo, string slabel, int iEnumValue)
        {
            _eTlo = etlo;
            _sLabel = slabel;
            _iValue = iEnumValue;
        }

        internal enumTLO TLO
        {
            get => _eTlo;
        }

        internal string Label
        {
            get => _sLabel;
        }

        internal string Help
        {
            get => _sHelp;
        }


        internal int Value
        {
            get => _iValue;
        }
    }

    public class CMethod
    {
        /// <summary>
        /// Maps a method attribute id (int) to its CMethodBase instance. It stays null until
        /// Initalize runs, so both start calls need Initalize first.
        /// </summary>
        Hashtable _hashMethods = null;
        /// <summary>
        /// Non-null from a start until FinishCallback. While it is set, StartMethodExecution
        /// refuses new methods and the flush branch of StartValueExecution is skipped.
        /// </summary>
        CMethodBase _ActiveMethod = null;
        CAttr _Attr = null;
        /// <summary>
        /// Holds either a tMethodExecCallBack or a tSetValueCallBack, depending on which entry
        /// point started the method; FinishCallback tells them apart by type.
        /// </summary>
        object _CallBackOnFin = null;

        /// <summary>
        /// Attribute ids of the CUSTOM_VAR variables whose offline writes StartValueExecution
        /// completes locally; each stays 0 when GetAttrId finds no attribute.
        /// </summary>
        int _iAttrId_network_id = 0;
        int _iAttrId_ether_ip_address_mode = 0;
        int _iAttrId_ether_ip_address = 0;
        int _iAttrId_ether_netmask = 0;
        int _iAttrId_ether_gateway_address = 0;
        int _iAttrId_ether_dns_server_mode = 0;
        int _iAttrId_ether_dns1 = 0;
        int _iAttrId_ether_dns2 = 0;
        /// <summary>
        /// Attribute id of the variable whose write starts CMethodWriteFlushDevice; it is also that
        /// method's key in _hashMethods.
        /// </summary>
        int _iAttrId_write_flush_device_request = 0;

        private CDataBase _Db = null;

        public CMethod()
        {
        }

        /// <summary>
        /// Must run before any start call. Methods are keyed by the VALUE_FLAGS attribute of their
        /// TLO, while the Ethernet variables and the flush request are looked up as CUSTOM_VAR.
        /// </summary>
        public void Initalize(CDataBase db)
        {
            CProgress _progress = null;
            Types.tMethodExecCallBack _callback = null;

            _Db = db;

            _hashMethods = new Hashtable();
            _progress = new CProgress(db);
            // Every method instance gets this same delegate, so the end of any method lands in
            // FinishCallback; the one CProgress is shared by all of them as well.
            _callback = new Types.tMethodExecCallBack(FinishCallback);

            _iAttrId_network_id = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_network_id), ATTRIBUTE_TYPE_ID.CUSTOM_VAR);
            _iAttrId_ether_ip_address_mode = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_ip_address_mode), ATTRIBUTE_TYPE_ID.CUSTOM_VAR);
            _iAttrId_ether_ip_address = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_ip_address), ATTRIBUTE_TYPE_ID.CUSTOM_VAR);
            _iAttrId_ether_netmask = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_netmask), ATTRIBUTE_TYPE_ID.CUSTOM_VAR);
            _iAttrId_ether_gateway_address = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_gateway_address), ATTRIBUTE_TYPE_ID.CUSTOM_VAR);
            _iAttrId_ether_dns_server_mode = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_dns_server_mode), ATTRIBUTE_TYPE_ID.CUSTOM_VAR);
            _iAttrId_ether_dns1 = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_dns1), ATTRIBUTE_TYPE_ID.CUSTOM_VAR);
            _iAttrId_ether_dns2 = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_dns2), ATTRIBUTE_TYPE_ID.CUSTOM_VAR);

            // Each call creates a separate instance even when the class repeats, as for the upload
            // and plain reads of the instrument list, so instances keep their own state and
            // attribute id. Hashtable.Add throws if two TLOs resolve to the same id, for example
            // two missing attributes that both give 0.
            AddMethod(_progress, _callback, enumTLO.method_reset, typeof(CMethodReset));
            AddMethod(_progress, _callback, enumTLO.method_reset_instrumentlist, typeof(CMethodResetInstrumentList));
            AddMethod(_progress, _callback, enumTLO.method_reform_network, typeof(CMethodReformNetwork));

            AddMethod(_progress, _callback, enumTLO.method_read_instrument_list, typeof(CmethodReadInstrumentList));
            AddMethod(_progress, _callback, enumTLO.method_read_instrument_list_upload, typeof(CmethodReadInstrumentList));
            AddMethod(_progress, _callback, enumTLO.method_read_topology_upload, typeof(CMethodReadTopology));

            AddMethod(_progress, _callback, enumTLO.method_write_ethernet_variables, typeof(CMethodWriteEthernetVariables));
            AddMethod(_progress, _callback, enumTLO.method_write_ethernet_variables_quiet, typeof(CMethodWriteEthernetVariables));
            AddMethod(_progress, _callback, enumTLO.method_join_network, typeof(CMethodWriteJoinKey));

            AddMethod(_progress, _callback, enumTLO.method_activate_global_advertising, typeof(CMethodWriteGlobalAdvertising));
            AddMethod(_progress, _callback, enumTLO.method_write_channel_blacklist, typeof(CMethodWriteChannelBlackList));

            AddMethod(_progress, _callback, enumTLO.method_read_device_statistics, typeof(CMethodReadDeviceStatistics));
            AddMethod(_progress, _callback, enumTLO.method_perform_self_test, typeof(CMethodSelftest));

            AddMethod(_progress, _callback, enumTLO.method_write_shadow_list, typeof(CMethodWriteShadowList));
            AddMethod(_progress, _callback, enumTLO.method_write_shadow_list_download, typeof(CMethodWriteShadowList));

            AddMethod(_progress, _callback, enumTLO.method_delete_sub_device, typeof(CMethodDeleteSubDevice));

            AddMethod(_progress, _callback, enumTLO.method_write_coordinate, typeof(CMethodWriteCoordinate));
            AddMethod(_progress, _callback, enumTLO.method_write_coordinate_download, typeof(CMethodWriteCoordinate));

            AddMethod(_progress, _callback, enumTLO.method_reset_diagnostic_bits, typeof(CMethodResetDiagnosticBits));

            AddMethod(_progress, _callback, enumTLO.method_read_modbus_list, typeof(CMethodReadModBusList));
            AddMethod(_progress, _callback, enumTLO.method_read_modbus_list_upload, typeof(CMethodReadModBusList));
            AddMethod(_progress, _callback, enumTLO.method_write_modbus_list_input_register, typeof(CMethodWriteModBusList));
            AddMethod(_progress, _callback, enumTLO.method_write_modbus_list_input_register_download, typeof(CMethodWriteModBusList));
            AddMethod(_progress, _callback, enumTLO.method_write_modbus_list_input_status, typeof(CMethodWriteModBusList));
            AddMethod(_progress, _callback, enumTLO.method_write_modbus_list_input_status_download, typeof(CMethodWriteModBusList));
            AddMethod(_progress, _callback, enumTLO.method_write_modbus_list_coils, typeof(CMethodWriteModBusList));
            AddMethod(_progress, _callback, enumTLO.method_write_modbus_list_holding_register, typeof(CMethodWriteModBusList));
            AddMethod(_progress, _callback, enumTLO.method_read_device_variables, typeof(CMethodReadDeviceVariables));
            AddMethod(_progress, _callback, enumTLO.method_read_burst_list, typeof(CMethodReadBurstCmds));

            // The white list, substitution value and downstream communication screens.
            AddMethod(_progress, _callback, enumTLO.method_read_white_list, typeof(CMethodReadWhiteList));
            AddMethod(_progress, _callback, enumTLO.method_delete_from_white_list, typeof(CMethodDeleteFromWhiteList));
            AddMethod(_progress, _callback, enumTLO.method_read_substitution_values, typeof(CMethodReadSubstitutionValues));
            AddMethod(_progress, _callback, enumTLO.method_write_substitution_values, typeof(CMethodWriteSubstitutionValues));
            AddMethod(_progress, _callback, enumTLO.method_read_downstream_periods, typeof(CMethodReadDownstreamPeriods));
            AddMethod(_progress, _callback, enumTLO.method_write_downstream_periods, typeof(CMethodWriteDownstreamPeriods));

            // The live list methods are one class that is told which list it reads.
            AddMethod(_progress, _callback, enumTLO.method_refresh_scan_list, typeof(CMethodRefreshLiveList), enumTLO.method_refresh_scan_list);
            AddMethod(_progress, _callback, enumTLO.method_refresh_live_list, typeof(CMethodRefreshLiveList), enumTLO.method_refresh_live_list);
            AddMethod(_progress, _callback, enumTLO.method_read_shadowlist, typeof(CMethodRefreshLiveList), enumTLO.method_read_shadowlist);
            AddMethod(_progress, _callback, enumTLO.method_refresh_device_list, typeof(CMethodRefreshLiveList), enumTLO.method_refresh_device_list);

            // The flush runs when its request variable is written (StartValueExecution).
            _iAttrId_write_flush_device_request = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_write_flush_device_request), ATTRIBUTE_TYPE_ID.CUSTOM_VAR);
            // Added directly rather than through AddMethod because its key is the CUSTOM_VAR
            // variable id, not a VALUE_FLAGS method attribute.
            _hashMethods.Add(_iAttrId_write_flush_device_request, new CMethodWriteFlushDevice(_iAttrId_write_flush_device_request, db, _progress, _callback));
        }

        public void DeviceIsOffline()
        {
        }

        /// <summary>
        /// Builds the constructor arguments as (attribute id, database, progress, callback)
        /// followed by args, so typ needs a constructor of exactly that shape; otherwise
        /// Activator.CreateInstance throws MissingMethodException. For the live list entries args
        /// is one enumTLO, which gives a five-argument constructor.
        /// </summary>
        private void AddMethod(CProgress progress, Types.tMethodExecCallBack callback, enumTLO methodTlo, Type typ, params object[] args)
        {
            int iAttrId_Method = GetAttrId(_Db, CConsts.GetEnumDescription(methodTlo), ATTRIBUTE_TYPE_ID.VALUE_FLAGS);

            object[] ctorArgs = new object[] { iAttrId_Method, _Db, progress, callback };
            object objMethod = Activator.CreateInstance(typ, (object[])ctorArgs.Concat(args).ToArray());
            _hashMethods.Add(iAttrId_Method, objMethod);
        }


        /// <summary>
        /// Refuses with an immediate Error callback, and stores nothing, when another method is
        /// running or the attribute id has no registered method; a null callBack is simply skipped.
        /// </summary>
        public void StartMethodExecution(CAttr attr, Types.tMethodExecCallBack callBack)
        {
            if (_ActiveMethod != null)
            {
                callBack?.Invoke(Types.eMethodExecStatus.Error);
                return;
            }

            if (!_hashMethods.ContainsKey(attr.AttrId))
            {
                callBack?.Invoke(Types.eMethodExecStatus.Error);
                return;
            }

            // The callback, attribute and active method are stored before Start because Start can
            // run a whole method synchronously, for example when the user declines a query, and
            // call FinishCallback before returning. Stored afterwards, that result would be lost
            // and _ActiveMethod would stay set, blocking every later start.
            _CallBackOnFin = callBack;

            _Attr = attr;
            _ActiveMethod = (CMethodBase)_hashMethods[attr.AttrId];

            _ActiveMethod.Start(attr);
        }

        /// <summary>
        /// Returns true when the value was handled here, either by starting the flush or by
        /// completing an offline network or Ethernet write. It returns false in every other case,
        /// including a flush request made while a method runs.
        /// </summary>
        public bool StartValueExecution(CAttr attr, Types.tSetValueCallBack callBack, object oNewValue)
        {
            bool bValueBypassed = false;
            // A value that starts a method (the flush request) is set, then its method runs and
            // its end calls back.
            if (attr.AttrId == _iAttrId_write_flush_device_request && _ActiveMethod == null)
            {
                ((CAttrVarValue)attr).ValueSetValue(oNewValue);
                // The set-value callback goes into the same slot as method callbacks;
                // FinishCallback recognises it by its type and reports the attribute instead of a
                // status.
                _CallBackOnFin = callBack;
                _Attr = attr;
                _ActiveMethod = (CMethodBase)_hashMethods[attr.AttrId];
                _ActiveMethod.Start(attr);
                return true;
            }
            // Only these offline variables are bypassed; any other attribute, or the same ones
            // online, leaves bValueBypassed false.
            if (attr.OnOffline == Types.eOnOfflineIdx.Offline)
            {
                if (attr.AttrId == _iAttrId_network_id ||
                     attr.AttrId == _iAttrId_ether_ip_address_mode ||
                     attr.AttrId == _iAttrId_ether_ip_address ||
                     attr.AttrId == _iAttrId_ether_netmask ||
                     attr.AttrId == _iAttrId_ether_gateway_address ||
                     attr.AttrId == _iAttrId_ether_dns_server_mode ||
                     attr.AttrId == _iAttrId_ether_dns1 ||
                     attr.AttrId == _iAttrId_ether_dns2)
                {
                    // The database's own attribute object for this id and dataset is updated, not
                    // attr itself.
                    CAttrVarValue oCur = (CAttrVarValue)_Db.GetAttr(attr.AttrId, attr.OnOffline);

                    oCur.ValueSetValue(oNewValue);
                    oCur.WriteActiveInc();

                    // Simulate that the write was a success
                    oCur.CommunicationDone(true, 0, false);

                    // Inform the framework that the data was successfully written
                    if (callBack != null)
                    {
                        // Exceptions from the framework callback are swallowed, so the value still
                        // counts as bypassed.
                        try
                        {
                            oCur.SetEditFlag();
                            callBack(oCur, oCur.ParamFlags, oCur.AttrId, oCur.OnOffline);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    bValueBypassed = true;
                }
            }

            return bValueBypassed;
        }



        public void SetLanguageId(string sLangId)
        {
        }

        /// <summary>
        /// Turns a TLO name plus attribute type into an attribute id through the TLO id, then looks
        /// it up in the Online dataset. It returns 0 when db is null or no such attribute exists,
        /// which callers can't tell apart from a real id of 0.
        /// </summary>
        private int GetAttrId(CDataBase db, string sAttrName, short shAttribType)
        {
            int iAttributeId = 0;
            if (db != null)
            {
                CAttr oAttr = db.GetAttr(CDataBase.TLOAttrTypeId2AttrId(db.GetTLOId(sAttrName), shAttribType), Types.eOnOfflineIdx.Online);
                if (oAttr != null)
                {
                    iAttributeId = oAttr.AttrId;
                }
            }

            return iAttributeId;
        }

        /// <summary>
        /// Clears _ActiveMethod first so a new method can start as soon as this one reports, even
        /// from inside the callback. A method callback gets the status. A set-value callback
        /// instead gets the attribute, marked edit-active and with ENF_EDITACTIVE added to its
        /// parameter flags, and does not get the status. Exceptions from either callback are
        /// swallowed.
        /// </summary>
        private void FinishCallback(Types.eMethodExecStatus state)
        {
            _ActiveMethod = null;

            if (_CallBackOnFin != null)
            {
                // Cleared before notifying so that each start produces at most one completion call,
                // and a method started from inside the callback keeps its own stored callback.
                object oCallBack = _CallBackOnFin;
                _CallBackOnFin = null;

                if (oCallBack is Types.tMethodExecCallBack)
                {
                    Types.tMethodExecCallBack _cb = (Types.tMethodExecCallBack)oCallBack;
                    try
                    {
                        _cb(state);
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (oCallBack is Types.tSetValueCallBack)
                {
                    Types.tSetValueCallBack _cb = (Types.tSetValueCallBack)oCallBack;
                    ((CAttrVarValue)_Attr).EditActive();
                    _Attr.GetFlags(out Types.tAttributeFlags aFlags, out Types.tParamFlags pFlags);

                    try
                    {
                        _cb(_Attr, pFlags | Types.tParamFlags.ENF_EDITACTIVE, _Attr.AttrId, _Attr.OnOffline);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
    }
}
