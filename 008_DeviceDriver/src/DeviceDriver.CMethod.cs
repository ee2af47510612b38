/*
 * Keeps a table of device method objects keyed by their Execute attribute id and runs at most one
 * of them at a time. Initalize must run first: it resolves attribute ids from the database and
 * builds the table, and every method reports back to FinishCallback. StartMethodExecution picks
 * the method for an attribute and starts it. StartValueExecution intercepts writes to eight online
 * network and Ethernet attributes, stores the new value directly and completes the edit at once.
 * Both paths share _ActiveMethod, _Attr and _CallBackOnFin, which FinishCallback uses to notify
 * the caller and then clears.
 */
using System;
using System.Collections;

using DeviceDriverAccess;
using SDKTYPELIBLib;



namespace DeviceDriver
{
    public class CMethod
    {
        /// <summary>
        /// Maps an Execute attribute id (int) to its CMethodBase instance, and stays null until
        /// Initalize runs.
        /// </summary>
        private Hashtable _hashMethods = null;
        /// <summary>
        /// Set while a method runs; any further start is refused until FinishCallback clears it.
        /// </summary>
        private CMethodBase _ActiveMethod = null;
        private CAttr _Attr = null;
        /// <summary>
        /// Holds either a tMethodExecCallBack or a tSetValueCallBack, so it is typed object and
        /// FinishCallback tests which one it holds.
        /// </summary>
        private object _CallBackOnFin = null;

        /// <summary>
        /// Ids of the GetValue attributes checked in StartValueExecution; each stays 0 when its
        /// name is not found.
        /// </summary>
        private int _iAttrId_network_id = 0;
        private int _iAttrId_ether_ip_address_mode = 0;
        private int _iAttrId_ether_ip_address = 0;
        private int _iAttrId_ether_netmask = 0;
        private int _iAttrId_ether_gateway_address = 0;
        private int _iAttrId_ether_dns_server_mode = 0;
        private int _iAttrId_ether_dns1 = 0;
        private int _iAttrId_ether_dns2 = 0;

        private CDataBase _Db = null;

        public CMethod()
        {
        }

        public void Initalize(CDataBase db)
        {
            int iAttrId = 0;
            CProgress progress = null;
            _Db = db;
            // Each call rebuilds the table, replacing any earlier method objects.
            _hashMethods = new Hashtable();
            // One progress object is shared by all method instances.
            progress = new CProgress(db);
            // Every method gets this callback, so each finish, success or failure, reaches
            // FinishCallback and frees _ActiveMethod.
            Types.tMethodExecCallBack FinishCallBack = new Types.tMethodExecCallBack(this.FinishCallback);

            // get attributeid for node address write
            _iAttrId_network_id = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_network_id), (short)Types.eTLOAttribType.GetValue);
            _iAttrId_ether_ip_address_mode = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_ip_address_mode), (short)Types.eTLOAttribType.GetValue);
            _iAttrId_ether_ip_address = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_ip_address), (short)Types.eTLOAttribType.GetValue);
            _iAttrId_ether_netmask = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_netmask), (short)Types.eTLOAttribType.GetValue);
            _iAttrId_ether_gateway_address = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_gateway_address), (short)Types.eTLOAttribType.GetValue);
            _iAttrId_ether_dns_server_mode = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_dns_server_mode), (short)Types.eTLOAttribType.GetValue);
            _iAttrId_ether_dns1 = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_dns1), (short)Types.eTLOAttribType.GetValue);
            _iAttrId_ether_dns2 = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.var_ether_dns2), (short)Types.eTLOAttribType.GetValue);

            // panel methods
            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_reset), (short)Types.eTLOAttribType.Execute);
            // Hashtable.Add throws on a key already present, so every Execute attribute must
            // resolve to a distinct id. Two names that are both not found would both give 0, and
            // the second Add would throw.
            _hashMethods.Add(iAttrId, new CMethodReset(iAttrId, db, progress, FinishCallBack));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_reset_instrumentlist), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodResetInstrumentList(iAttrId, db, progress, FinishCallBack));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_reform_network), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodReformNetwork(iAttrId, db, progress, FinishCallBack));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_refresh_live_list), (short)Types.eTLOAttribType.Execute);
            // The same class serves four Execute attributes; the enumTLO argument tells each
            // instance which list it handles.
            _hashMethods.Add(iAttrId, new CMethodRefreshLiveList(iAttrId, db, progress, FinishCallBack, enumTLO.method_refresh_live_list));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_refresh_device_list), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodRefreshLiveList(iAttrId, db, progress, FinishCallBack, enumTLO.method_refresh_device_list));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_read_shadowlist), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodRefreshLiveList(iAttrId, db, progress, FinishCallBack, enumTLO.method_read_shadowlist));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_refresh_scan_list), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodRefreshLiveList(iAttrId, db, progress, FinishCallBack, enumTLO.method_refresh_scan_list));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_write_ethernet_variables), (short)Types.eTLOAttribType.Execute);
            // Registered twice, for the normal and the quiet variant, with the enumTLO value
            // telling them apart.
            _hashMethods.Add(iAttrId, new CMethodWriteEthernetVariables(iAttrId, db, progress, FinishCallBack, enumTLO.method_write_ethernet_variables));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_write_ethernet_variables_quiet), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodWriteEthernetVariables(iAttrId, db, progress, FinishCallBack, enumTLO.method_write_ethernet_variables_quiet));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_join_network), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodWriteJoinKey(iAttrId, db, progress, FinishCallBack));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_write_channel_blacklist), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodWriteChannelBlackList(iAttrId, db, progress, FinishCallBack));            

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_read_device_variables), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodReadDeviceVariables(iAttrId, db, progress, FinishCallBack));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_read_device_statistics), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodReadDeviceStatistics(iAttrId, db, progress, FinishCallBack));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_read_burst_cmdlist), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodReadBurstCmds(iAttrId, db, progress, FinishCallBack));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_perform_self_test), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodSelftest(iAttrId, db, progress, FinishCallBack));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_write_shadowlist), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodWriteShadowList(iAttrId, db, progress, FinishCallBack));

            iAttrId = GetAttrId(db, CConsts.GetEnumDescription(enumTLO.method_delete_sub_device), (short)Types.eTLOAttribType.Execute);
            _hashMethods.Add(iAttrId, new CMethodDeleteSubDevice(iAttrId, db, progress, FinishCallBack));
        }

        /// <summary>
        /// A refusal is reported at once through the callback with failed, either when another
        /// method is running or when no method is registered for the attribute. A null callback is
        /// allowed, and then nothing is reported.
        /// </summary>
        public void StartMethodExecution(CAttr attr, Types.tMethodExecCallBack callBack)
        {
            if (_ActiveMethod != null)
            {
                if (callBack != null)
                    callBack(Types.eMethodExecStatus.failed);
            }
            else
            {
                if (!_hashMethods.ContainsKey(attr.AttrId))
                {
                    if (callBack != null)
                        callBack(Types.eMethodExecStatus.failed);
                }
                else
                {
                    // The callback and attribute are stored before Start because the method can
                    // finish inside Start, for example when the user declines, and FinishCallback
                    // needs them then.
                    _CallBackOnFin = callBack;
                    _Attr = attr;
                    _ActiveMethod = _hashMethods[attr.AttrId] as CMethodBase;
                    _ActiveMethod.Start(attr);
                }
            }
        }

        /// <summary>
        /// Returns true (veto) when an online attribute is one of the eight network or Ethernet
        /// ids, and writes the new value straight into the database attribute with
        /// SetValueAndFlags. Offline attributes and all other ids return false and are left alone.
        /// </summary>
        public bool StartValueExecution(CAttr attr, Types.tSetValueCallBack callBack, object oNewValue)
        {
            bool bveto = false;

            if (attr.OnOffline == Types.eOnOfflineIdx.eOnline)
            {
                // did the user change any values ?
                if (attr.AttrId == _iAttrId_network_id
                    || attr.AttrId == _iAttrId_ether_ip_address_mode
                    || attr.AttrId == _iAttrId_ether_ip_address
                    || attr.AttrId == _iAttrId_ether_netmask
                    || attr.AttrId == _iAttrId_ether_gateway_address
                    || attr.AttrId == _iAttrId_ether_dns_server_mode
                    || attr.AttrId == _iAttrId_ether_dns1
                    || attr.AttrId == _iAttrId_ether_dns2)
                {
                    ((CAttrVarValue)_Db.GetAttr(attr.AttrId, attr.OnOffline)).SetValueAndFlags(oNewValue);
                    bveto = true;
                }
            }

            // The edit is completed here only when no method is running. If one is active, the
            // value is still stored and vetoed, but no callback is made.
            if (_ActiveMethod == null)
            {
                if (bveto)
                {
                    // need to switch methodactivation on off to avoid updated during value check in editdone 
                    _Db.MethodActivate(true);
                    _Db.MethodActivate(false);
                    _Attr = attr;
                    _CallBackOnFin = callBack;
                    // Because _CallBackOnFin now holds a tSetValueCallBack, FinishCallback takes
                    // the value branch and hands back the attribute with the proceed flag.
                    FinishCallback(Types.eMethodExecStatus.success);
                }
            }
            return bveto;
        }

        /// <summary>
        /// Does nothing; the method classes read the language from the database's LanguageId.
        /// </summary>
        public void SetLanguageId(string sLangId)
        {
        }

        /// <summary>
        /// Turns a TLO name and attribute type into an attribute id through TLOAttrTypeId2AttrId,
        /// then confirms it by looking up the offline attribute. Returns 0 when db is null or no
        /// such attribute exists.
        /// </summary>
        private int GetAttrId(CDataBase db, string sAttrName, short shAttribType)
        {
            int iAttrId = 0;
            if (db != null)
            {
                CAttr attr = db.GetAttr(
                    CDataBase.TLOAttrTypeId2AttrId(db.GetTLOId(sAttrName), shAttribType),
                    Types.eOnOfflineIdx.eOffline);
                if (attr != null)
                    iAttrId = attr.AttrId;
            }
            return iAttrId;
        }

        /// <summary>
        /// Common end point for methods and for vetoed value edits. Exceptions from the caller's
        /// callback are swallowed, so the stored callback and _ActiveMethod are cleared afterwards
        /// and the object is ready for the next start.
        /// </summary>
        private void FinishCallback(Types.eMethodExecStatus state)
        {
            if (_CallBackOnFin != null)
            {
                if (_CallBackOnFin is Types.tMethodExecCallBack)
                {
                    Types.tMethodExecCallBack methodFinCallBack = (Types.tMethodExecCallBack)_CallBackOnFin;
                    try
                    {
                        methodFinCallBack(state);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else if (_CallBackOnFin is Types.tSetValueCallBack)
                {
                    Types.tSetValueCallBack methodFinCallBack = (Types.tSetValueCallBack)_CallBackOnFin;
                    ((CAttrVarValue)_Attr).EditActive(); // to get a valid flag state

                    Types.tAttributeFlags eAttrFlags;
                    Types.tParamFlags eParamFlags;
                    _Attr.GetFlags(out eAttrFlags, out eParamFlags);

                    try
                    {
                        // Passes on the current parameter flags with proceed added.
                        methodFinCallBack(_Attr, eParamFlags | Types.tParamFlags.proceed, _Attr.AttrId, _Attr.OnOffline);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                _CallBackOnFin = null;
            }
            _ActiveMethod = null;
        }

    }
}
