/*
 * Base for the driver's method state machines. Start puts the database into method mode and calls
 * the subclass's Handle_Start, which queues device transactions through AddMethodTransaction. Each
 * completed transaction comes back to OnTransaction, which records the communication result and
 * response code and then runs the subclass's Handle_ExecuteState through ExecuteState. A false
 * result or an exception there ends the method as Error through MethodExecutionFinished, which
 * leaves method mode and reports the status to the callback given at construction. The other
 * helpers read and write database variables by TLO, copy values between datasets and show message
 * boxes through the SDK.
 */
using System;
using System.Timers;
using SDKTYPELIBLib;
using SDKLayer1Lib;

namespace DeviceDriver
{
    // Abstract base class for all method implementations
    internal abstract class CMethodBase
    {
        #region Fields
        int m_AttrId = 0;
        CProgress m_Progress = null;
        CDataBase m_Db = null;
        CAttr m_Attr = null;
        Types.tMethodExecCallBack m_CallBack = null;
        /// <summary>
        /// Holds Running only before the first Start; Start sets Success and the failure paths set
        /// Error, and the value at MethodExecutionFinished is what the callback receives.
        /// </summary>
        Types.eMethodExecStatus m_eMethodExecStatus = Types.eMethodExecStatus.Running;

        /// <summary>
        /// Result of the last completed transaction, set by OnTransaction before the state machine
        /// runs, so a state reads the outcome of the transaction queued by the previous state.
        /// </summary>
        bool m_bComSuccess = false;
        byte m_byResponseCode = 0;
        #endregion

        public CMethodBase(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
        {
            m_AttrId = attrid;
            m_Progress = progress;
            m_Db = db;
            m_CallBack = callBack;
        }

        #region Properties
        public int AttrId => m_AttrId;

        protected CProgress Progress { get => m_Progress; }

        protected CDataBase Db { get => m_Db; }

        CAttr Attr { get => m_Attr; }
        protected Types.eMethodExecStatus MethodExecStatus { get => m_eMethodExecStatus; set => m_eMethodExecStatus = value; }
        /// <summary>
        /// The dataset whose variables the methods read and set for their transactions.
        /// </summary>
        protected const Types.eOnOfflineIdx TOnOfflineIndex = Types.eOnOfflineIdx.Online;
        protected bool ComSuccess { get => m_bComSuccess; }
        protected byte ResponseCode { get => m_byResponseCode; }
        #endregion

        /// <summary>
        /// Sets the database into method mode before Handle_Start; every path must end in
        /// MethodExecutionFinished to leave that mode, a method that throws too (as failed).
        /// </summary>
        public void Start(CAttr attr)
        {
            // Success is the default result, so a method that reaches MethodExecutionFinished
            // without setting Error reports success.
            MethodExecStatus = Types.eMethodExecStatus.Success;
            m_Db.MethodActivate(true);
            m_Attr = attr;
            try
            {
                Handle_Start();
            }
            catch (Exception)
            {
                // An exception from Handle_Start stops the shared progress and finishes the method
                // as Error, so the database leaves method mode and the caller still gets a result.
                Progress.Stop();
                MethodExecStatus = Types.eMethodExecStatus.Error;
                MethodExecutionFinished();
            }
        }

        protected abstract void Handle_Start();

        /// <summary>
        /// Leaves method mode before invoking the callback, so anything the callback starts finds
        /// the database already out of method mode; m_Attr is cleared only after the callback
        /// returns. Each call fires the callback again, so a method should reach this once per
        /// Start.
        /// </summary>
        protected void MethodExecutionFinished()
        {
            Db.MethodActivate(false);
            m_CallBack?.Invoke(m_eMethodExecStatus);
            
            m_Attr = null;
        }

        /// <summary>
        /// Lets a class registered for several TLOs, such as the Modbus list writes in CMethod,
        /// tell which entry this instance serves by comparing its attribute id with the VALUE_FLAGS
        /// attribute id of tloId.
        /// </summary>
        protected bool ThisMethodIs(enumTLO tloId) => (m_AttrId == m_Db.GetTLOAttributeId(m_Db.GetTLOId(tloId), ATTRIBUTE_TYPE_ID.VALUE_FLAGS));

        /// <summary>
        /// True means the state machine keeps running and waits for further events; callers treat
        /// false as failure and finish the method with Error.
        /// </summary>
        protected bool ExecuteState()
        {
            bool bIsRunning = false;
            bIsRunning = Handle_ExecuteState();
            return (bIsRunning);
        }

        protected abstract bool Handle_ExecuteState();

        /// <summary>
        /// Gives the plain communication error text when the device returned no response code (0).
        /// Otherwise it gives the command failure text followed by the code in decimal, so a code
        /// of 5 appends 5.
        /// </summary>
        protected string ComErrorText()
        {
            string errorText = CAttrVarLabel.LangText("communication error|jp|通信エラー", m_Db.LanguageId);
            if (m_byResponseCode != 0)
            {
                errorText = CAttrVarLabel.LangText("command failed with response code|jp|コマンドが失敗しました。レスポンスコードがあります。", m_Db.LanguageId) + m_byResponseCode;
            }

            return errorText;
        }

        protected void AddMethodTransaction(string strTloName, object oValue, bool bWrite = false)
        {
            AddMethodTransaction(strTloName, oValue, bWrite, true);
        }
        
        /// <summary>
        /// Takes the read or write command of the variable named strTloName in the Offline dataset
        /// and queues it with oValue. With bUseCallback set, the queue item calls OnTransaction
        /// when it ends, which advances the state machine. Without it no callback is passed, so
        /// that item does not advance the machine.
        /// </summary>
        protected void AddMethodTransaction(string strTloName, object oValue, bool bWrite, bool bUseCallback)
        {
            CAttrVarValue oCur = m_Db.GetAttrVarValue(Types.eOnOfflineIdx.Offline,
                                                          m_Db.GetTLOId(strTloName));
            CCmd cmd;
            if (bWrite)
            {
                cmd = oCur.GetWriteCmd();
            }
            else
            {
                cmd = oCur.GetReadCmd();
            }

            m_Db.AddMethodTransaction(new CCmdQueueItem(m_Db, cmd, oCur, oValue, bUseCallback ? OnTransaction : (Types.tSetValueCallBack)null));
        }

        /// <summary>
        /// Sets the CUSTOM_VAR attribute of tlo through the database's menu item setter.
        /// </summary>
        protected void SetMenuItemValue(Types.eOnOfflineIdx offlineindex, enumTLO tlo, object oValue)
        {
            Db.ValueMenuItemSetValue(Db.GetTLOAttributeId(Db.GetTLOId(tlo), ATTRIBUTE_TYPE_ID.CUSTOM_VAR), offlineindex, oValue);
        }

        /// <summary>
        /// Does nothing when the variable is missing in the chosen dataset; SetValueWithUpdate
        /// works the same way but calls SetValue instead of ValueSetValue.
        /// </summary>
        protected void SetValue(Types.eOnOfflineIdx offlineindex, enumTLO tlo, object oValue)
        {
            CAttrVarValue attrOv = Db.GetAttrVarValue(offlineindex, Db.GetTLOId(tlo));
            attrOv?.ValueSetValue(oValue);
        }

        protected void SetValueWithUpdate(Types.eOnOfflineIdx offlineindex, enumTLO tlo, object oValue)
        {
            CAttrVarValue attrOv = Db.GetAttrVarValue(offlineindex, Db.GetTLOId(tlo));
            attrOv?.SetValue(oValue);
        }

        /// <summary>
        /// Returns defvalue for any type not listed and when the variable does not exist.
        /// </summary>
        protected uint GetValueUInt(Types.eOnOfflineIdx offlineindex, enumTLO tlo, uint defvalue = 0)
        {
            uint v = defvalue;
            CAttrVarValue attrV = Db.GetAttrVarValue(offlineindex, Db.GetTLOId(tlo));
            if (attrV == null)
                return v;
            // Types are matched exactly with GetType(), so a subclass of a listed type gets
            // defvalue. The enum types go through GetValueAnyType and Convert.ToUInt16, which
            // throws OverflowException for a value outside 0 to 65535.
            if (attrV.GetType() == typeof(CAttrVarValueUInt4))
            {
                CAttrVarValueUInt4 attrVal = attrV as CAttrVarValueUInt4;
                if (attrVal != null)
                    v = attrVal.GetValue();
            }
            else if (attrV.GetType() == typeof(CAttrVarValueUInt3))
            {
                CAttrVarValueUInt3 attrVal = attrV as CAttrVarValueUInt3;
                if (attrVal != null)
                    v = attrVal.GetValue();
            }
            else if (attrV.GetType() == typeof(CAttrVarValueUInt2))
            {
                CAttrVarValueUInt2 attrVal = attrV as CAttrVarValueUInt2;
                if (attrVal != null)
                    v = attrVal.GetValue();
            }
            else if (attrV.GetType() == typeof(CAttrVarValueUInt1))
            {
                CAttrVarValueUInt1 attrVal = attrV as CAttrVarValueUInt1;
                if (attrVal != null)
                    v = attrVal.GetValue();
            }
            else if (attrV.GetType() == typeof(CAttrVarValueBitEnum1))
            {
                CAttrVarValueBitEnum1 attrVal = attrV as CAttrVarValueBitEnum1;
                if (attrVal != null)
                    v = Convert.ToUInt16(attrVal.GetValueAnyType());
            }
            else if (attrV.GetType() == typeof(CAttrVarValueEnum1))
            {
                CAttrVarValueEnum1 attrVal = attrV as CAttrVarValueEnum1;
                if (attrVal != null)
                    v = Convert.ToUInt16(attrVal.GetValueAnyType());
            }
            return v;
        }

        /// <summary>
        /// Uses the same exact-type dispatch as GetValueUInt plus CAttrVarValueReal4, but has no
        /// CAttrVarValueEnum1 branch, so that type yields defvalue here. Integers are converted to
        /// float, so a UInt4 above 16777216 may round; for example, 16777217 reads as 16777216.
        /// </summary>
        protected float GetValueFloat(Types.eOnOfflineIdx offlineindex, enumTLO tlo, float defvalue)
        {
            float v = defvalue;
            CAttrVarValue attrV = Db.GetAttrVarValue(offlineindex, Db.GetTLOId(tlo));
            if (attrV == null)
                return v;

            if (attrV.GetType() == typeof(CAttrVarValueReal4))
            {
                CAttrVarValueReal4 attrVal = attrV as CAttrVarValueReal4;
                if (attrVal != null)
                    v = attrVal.GetValue();
            }
            else if (attrV.GetType() == typeof(CAttrVarValueUInt4))
            {
                CAttrVarValueUInt4 attrVal = attrV as CAttrVarValueUInt4;
                if (attrVal != null)
                    v = attrVal.GetValue();
            }
            else if (attrV.GetType() == typeof(CAttrVarValueUInt3))
            {
                CAttrVarValueUInt3 attrVal = attrV as CAttrVarValueUInt3;
                if (attrVal != null)
                    v = attrVal.GetValue();
            }
            else if (attrV.GetType() == typeof(CAttrVarValueUInt2))
            {
                CAttrVarValueUInt2 attrVal = attrV as CAttrVarValueUInt2;
                if (attrVal != null)
                    v = attrVal.GetValue();
            }
            else if (attrV.GetType() == typeof(CAttrVarValueUInt1))
            {
                CAttrVarValueUInt1 attrVal = attrV as CAttrVarValueUInt1;
                if (attrVal != null)
                    v = attrVal.GetValue();
            }
            else if (attrV.GetType() == typeof(CAttrVarValueBitEnum1))
            {
                CAttrVarValueBitEnum1 attrVal = attrV as CAttrVarValueBitEnum1;
                if (attrVal != null)
                    v = Convert.ToUInt16(attrVal.GetValueAnyType());
            }
            return v;
        }

        /// <summary>
        /// Returns defvalue only when the variable is missing in the dataset.
        /// </summary>
        protected string GetValueString(Types.eOnOfflineIdx offlineindex, enumTLO tlo, string defvalue = "")
        {
            string v = defvalue;
            CAttrVarValue attrV = Db.GetAttrVarValue(offlineindex, Db.GetTLOId(tlo));
            if (attrV != null)
            {
                v = attrV.GetValueString();
            }
            return v;
        }

        /// <summary>
        /// Returns null when the variable is missing, so callers must check before using the bytes.
        /// </summary>
        protected byte[] GetValueByteArray(Types.eOnOfflineIdx offlineindex, enumTLO tlo)
        {
            byte[] bResult = null;

            CAttrVarValue attrV = Db.GetAttrVarValue(offlineindex, Db.GetTLOId(tlo));
            if (attrV != null)
            {
                bResult = attrV.GetValueBytes();
            }

            return bResult;
        }

        /// <summary>
        /// Copies one variable between datasets based on the runtime type of the source. The first
        /// matching is branch wins, and a null source or an unlisted type copies nothing. The
        /// destination is used without a null check, and for time and IPv4 values it is cast to the
        /// source's type, so it must exist and be of a matching type.
        /// </summary>
        protected void Copy(short shTloIdSrc, Types.eOnOfflineIdx eOnfSrc, short shTloIdDst, Types.eOnOfflineIdx eOnfDst)
        {
            CAttrVarValue attrv = Db.GetAttrVarValue(eOnfSrc, shTloIdSrc);
            if (attrv is CAttrVarValueUInt2)
            {
                ushort value = ((CAttrVarValueUInt2)attrv).GetValue();
                Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(value);
            }
            else if (attrv is CAttrVarValueEnum2)
            {
                ushort value = ((CAttrVarValueEnum2)attrv).GetValue();
                Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(value);
            }
            else if (attrv is CAttrVarValueEnum1)
            {
                byte value = ((CAttrVarValueEnum1)attrv).GetValue();
                Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(value);
            }
            else if (attrv is CAttrVarValueBitEnum1)
            {
                byte value = ((CAttrVarValueBitEnum1)attrv).GetValue();
                Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(value);
            }
            else if (attrv is CAttrVarValueTimeValue4)
            {
                long lval = 0;
                ((CAttrVarValueTimeValue4)attrv).GetValueParts(out lval);
                ((CAttrVarValueTimeValue4)Db.GetAttrVarValue(eOnfDst, shTloIdDst)).SetValueParts(lval);
            }
            else if (attrv is CAttrVarValueReal4)
            {
                float value = ((CAttrVarValueReal4)attrv).GetValue();
                Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(value);
            }
            else if (attrv is CAttrVarValueUInt4IPV4Address)
            {
                int offset = 0;
                ((CAttrVarValueUInt4IPV4Address)Db.GetAttrVarValue(eOnfDst, shTloIdDst)).SetValueBytes(((CAttrVarValueUInt4IPV4Address)attrv).GetValueBytes(), ref offset);
            }
            else if (attrv is CAttrVarValueAsciiString)
            {
                string str = ((CAttrVarValueAsciiString)attrv).GetValueString();
                Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(str);
            }
        }

        /// <summary>
        /// Copies the Online value of eTlo at the given index into the Offline dataset.
        /// </summary>
        protected void CopyToOnline(enumTLO eTlo, params int[] index)
        {
            Copy(Db.GetTLOId(eTlo, index), Types.eOnOfflineIdx.Online, Db.GetTLOId(eTlo, index), Types.eOnOfflineIdx.Offline);
        }

        protected void EditDone(enumTLO etlo, Types.eOnOfflineIdx online)
        {
            CAttrVarValue attr = Db.GetAttrVarValue(online, Db.GetTLOId(etlo));
            if (attr != null)
            {
                attr.EditDone();
                attr.CallUpdate();
            }
        }

        internal string MergeLangs(string sa, string sb)
        {
            return CAttrVarLabel.LangText(sa, m_Db.LanguageId) + CAttrVarLabel.LangText(sb, m_Db.LanguageId);
        }

        /// <summary>
        /// True only when the user presses OK; Cancel is the default button, and any failure of the
        /// message box gives false.
        /// </summary>
        protected bool UserExclamation(string sMsg)
        {
            return MessageBox(sMsg,
                              enumSDKMessageBoxTypes.enSDKMessageBoxWarning, enumSDKMessageBoxButtonGroup.enSDKMessageBoxButtonGroupOkCancel,
                              enumSDKMessageBoxButton.enSDKMessageBoxButtonCancel) == enumSDKMessageBoxButton.enSDKMessageBoxButtonOk;
        }

        protected void UserMessage(string sMsg)
        {
            MessageBox(sMsg, enumSDKMessageBoxTypes.enSDKMessageBoxInformation, enumSDKMessageBoxButtonGroup.enSDKMessageBoxButtonGroupOk, enumSDKMessageBoxButton.enSDKMessageBoxButtonOk);
        }

        /// <summary>
        /// True only for Yes, which is also the default button; a failed message box counts as No.
        /// </summary>
        protected bool UserQuery(string sMsg)
        {
            return MessageBox(sMsg,
                              enumSDKMessageBoxTypes.enSDKMessageBoxQuestion, enumSDKMessageBoxButtonGroup.enSDKMessageBoxButtonGroupYesNo,
                              enumSDKMessageBoxButton.enSDKMessageBoxButtonYes) == enumSDKMessageBoxButton.enSDKMessageBoxButtonYes;
        }

        /// <summary>
        /// Translates the text, then shows it through the SDK manager's ISDKUserInteraction. Any
        /// exception, including a failed cast, is swallowed and returns
        /// enSDKMessageBoxButtonInvalid, which none of the wrappers treat as consent.
        /// </summary>
        protected enumSDKMessageBoxButton MessageBox(string sMsgText, enumSDKMessageBoxTypes enType, enumSDKMessageBoxButtonGroup enButtons, enumSDKMessageBoxButton enDefault)
        {
            enumSDKMessageBoxButton result = enumSDKMessageBoxButton.enSDKMessageBoxButtonInvalid;
            try
            {
                result = ((ISDKUserInteraction)m_Db.SDKManager).MessageBox(m_Db.ModuleID, CAttrVarLabel.LangText(sMsgText, m_Db.LanguageId), enType, enButtons, enDefault);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Completion of a queued transaction: records the response code and communication result
        /// for the next state, then advances the state machine; a state that can't proceed or
        /// throws ends the method as failed.
        /// </summary>
        protected void OnTransaction(Types.IAttributeValueBase value, Types.tParamFlags enFlags, int iAttributeId, Types.eOnOfflineIdx onOffline)
        {
            // A result for an attribute the database can't find records response code 0, which
            // ComErrorText reports as a plain communication error.
            CAttrVarValue oCur = (CAttrVarValue)m_Db.GetAttr(iAttributeId, onOffline);
            if (oCur != null)
            {
                m_byResponseCode = oCur.LastResponseCode;
            }
            else
            {
                m_byResponseCode = 0;
            }
            // Only the ENF_COMM_ERROR bit decides success; other flags are ignored.
            m_bComSuccess = ((enFlags & Types.tParamFlags.ENF_COMM_ERROR) == 0);
            bool bIsRunning = false;
            try
            {
                bIsRunning = ExecuteState();
            }
            catch (Exception)
            {
                // An exception counts as not running, so the method is finished as Error just
                // below.
                Progress.Stop();
            }
            if (!bIsRunning)
            {
                MethodExecStatus = Types.eMethodExecStatus.Error;
                MethodExecutionFinished();
            }
        }
    }
}
