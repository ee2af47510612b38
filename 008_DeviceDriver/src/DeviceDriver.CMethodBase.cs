/*
 * Provides the shared machinery for device methods that run as state machines. Start marks the
 * status success, switches the database into method mode, stores the attribute and calls the
 * derived Handle_Start. Derived steps queue reads or writes with AddMethodTransaction. When a
 * transaction completes, OnTransaction records ComSuccess and ResponseCode and re-enters
 * ExecuteState, so each queued command resumes the machine. MethodExecutionFinished leaves method
 * mode and reports the status through the callback given at construction. The remaining helpers
 * read and write database values by TLO and show translated message boxes.
 */
using System;

using DeviceDriverAccess;

using SDKTYPELIBLib;
using System.Timers;

namespace DeviceDriver
{
    internal abstract class CMethodBase
    {

        /// <summary>
        /// Derived classes start their first state in Handle_Start and run the current state in
        /// Handle_ExecuteState, returning false for a state they do not handle.
        /// </summary>
        protected abstract void Handle_Start();
        protected abstract bool Handle_ExecuteState();

        private int m_AttrId = 0;
        private CProgress m_Progress = null;
        private CDataBase m_Db = null;
        private CAttr m_Attr = null;
        private Types.tMethodExecCallBack m_CallBack = null;
        /// <summary>
        /// Start sets this to success and derived code sets failed; MethodExecutionFinished reports
        /// whichever value it holds.
        /// </summary>
        private Types.eMethodExecStatus m_eMethodExecStatus = Types.eMethodExecStatus.inprogress;
        /// <summary>
        /// Both fields are written only by OnTransaction and describe the most recent transaction.
        /// </summary>
        private bool m_bComSuccess = false;
        private byte m_byResponseCode = 0;

        public CMethodBase(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
        {
            m_AttrId = attrid;
            m_Progress = progress;
            m_Db = db;
            m_CallBack = callBack;
        }

        // accessor methods
        public int AttrId { get { return m_AttrId; } }
        protected CProgress Progress { get { return m_Progress; } }
        protected CDataBase Db { get { return m_Db; } }
        private CAttr Attr { get { return m_Attr; } }
        protected Types.eMethodExecStatus MethodExecStatus { get { return m_eMethodExecStatus; } set { m_eMethodExecStatus = value; } }
        protected bool ComSuccess { get { return m_bComSuccess; } }
        protected byte ResponseCode { get { return m_byResponseCode; } }

        /// <summary>
        /// The status is reset on each start so that an earlier failure is not reported again.
        /// </summary>
        public void Start(CAttr attr)
        {
            MethodExecStatus = Types.eMethodExecStatus.success;

            m_Db.MethodActivate(true);
            m_Attr = attr;
            Handle_Start();
        }

        /// <summary>
        /// Method mode is switched off before the owner's callback runs, and the attribute is
        /// dropped afterwards.
        /// </summary>
        protected void MethodExecutionFinished()
        {
            Db.MethodActivate(false);
            if (m_CallBack != null)
                m_CallBack(m_eMethodExecStatus);
            m_Attr = null;
        }

        /// <summary>
        /// False from the derived class means the current state is not handled; callers turn that
        /// into a failed finish.
        /// </summary>
        protected bool ExecuteState()
        {
            bool bHandled = false;
            bHandled = Handle_ExecuteState();
            return bHandled;
        }

        // returns last communication error text
        protected string ComErrorText()
        {
            string sText = CAttrVarLabel.LangText("communication error", m_Db.LanguageId);
            if (m_byResponseCode != 0)
                sText = CAttrVarLabel.LangText("command failed with response code", m_Db.LanguageId) + m_byResponseCode.ToString();
            return sText;
        }

        /// <summary>
        /// Same as the four-argument form, with the transaction callback enabled.
        /// </summary>
        protected void AddMethodTransaction(string strTloName, object oValue, bool bWrite)
        {
            AddMethodTransaction(strTloName, oValue, bWrite, true);
        }

        /// <summary>
        /// Looks up the online value attribute for the TLO name, takes its write or read command
        /// and queues it with the value. With bUseCallback false no callback is attached, so that
        /// transaction does not resume the state machine.
        /// </summary>
        protected void AddMethodTransaction(string strTloName, object oValue, bool bWrite, bool bUseCallback)
        {
            // get command
            CAttrVarValue attrVarValue = m_Db.GetAttrVarValue(Types.eOnOfflineIdx.eOnline, m_Db.GetTLOId(strTloName));

            CCmd cmd = bWrite ? attrVarValue.GetWriteCmd() : attrVarValue.GetReadCmd();
            m_Db.AddMethodTransaction(new CCmdQueueItem(m_Db, cmd, attrVarValue, oValue, bUseCallback ? new Types.tSetValueCallBack(OnTransaction) : null));
        }
        // Helper method to set an online value menu item
        protected void SetMenuItemValue(Types.eOnOfflineIdx offlineindex, enumTLO tlo, object oValue)
        {
            // Addresses the Value attribute type of the TLO.
            m_Db.ValueMenuItemSetValue(m_Db.GetTLOAttributeId(m_Db.GetTLOId(tlo), (short)Types.eTLOAttribType.Value), offlineindex, oValue, null);
        }

        // Helper method to set a value
        protected void SetValue(Types.eOnOfflineIdx offlineindex, enumTLO tlo, object oValue)
        {
            // Does nothing when the attribute is not found. SetValueWithUpdate below differs only
            // in calling SetValue(oValue, null) instead of ValueSetValue.
            CAttrVarValue attrVal = m_Db.GetAttrVarValue(offlineindex, m_Db.GetTLOId(tlo));
            if (attrVal != null)
                attrVal.ValueSetValue(oValue);
        }

        // Helper method to set a value and update entry function
        protected void SetValueWithUpdate(Types.eOnOfflineIdx offlineindex, enumTLO tlo, object oValue)
        {
            CAttrVarValue attrVal = m_Db.GetAttrVarValue(offlineindex, m_Db.GetTLOId(tlo));
            if (attrVal != null)
                attrVal.SetValue(oValue, null);
        }

        // Helper method to read a UINT value 
        protected UInt32 GetValueUInt(Types.eOnOfflineIdx offlineindex, enumTLO tlo, UInt32 defvalue)
        {
            UInt32 val = defvalue;
            CAttrVarValue av = m_Db.GetAttrVarValue(offlineindex, m_Db.GetTLOId(tlo));
            if (av == null)
                return val;
            if (av.GetType() == typeof(CAttrVarValueUInt4))
            {
                CAttrVarValueUInt4 attrVarValueUInt = av as CAttrVarValueUInt4;
                if (attrVarValueUInt != null)
                    val = attrVarValueUInt.GetValue();
            }
            else if (av.GetType() == typeof(CAttrVarValueUInt3))
            {
                CAttrVarValueUInt3 attrVarValue = av as CAttrVarValueUInt3;
                if (attrVarValue != null)
                    val = attrVarValue.GetValue();
            }
            else if (av.GetType() == typeof(CAttrVarValueUInt2))
            {
                CAttrVarValueUInt2 attrVarValue = av as CAttrVarValueUInt2;
                if (attrVarValue != null)
                    val = attrVarValue.GetValue();
            }
            else if (av.GetType() == typeof(CAttrVarValueUInt1))
            {
                CAttrVarValueUInt1 attrVarValue = av as CAttrVarValueUInt1;
                if (attrVarValue != null)
                    val = attrVarValue.GetValue();
            }
            else if (av.GetType() == typeof(CAttrVarValueBitEnum1))
            {
                CAttrVarValueBitEnum1 attrVarValue = av as CAttrVarValueBitEnum1;
                if (attrVarValue != null)
                    val = Convert.ToUInt16(attrVarValue.GetValueAnyType());
            }
            return val;
        }

        // Helper method to read a float value 
        protected float GetValueFloat(Types.eOnOfflineIdx offlineindex, enumTLO tlo, float defvalue)
        {
            float val = defvalue;
            CAttrVarValue av = m_Db.GetAttrVarValue(offlineindex, m_Db.GetTLOId(tlo));
            if (av == null)
                return val;
            if (av.GetType() == typeof(CAttrVarValueReal4))
            {
                CAttrVarValueReal4 attrVarValue = av as CAttrVarValueReal4;
                if (attrVarValue != null)
                    val = attrVarValue.GetValue();
            }
            else if (av.GetType() == typeof(CAttrVarValueUInt4))
            {
                CAttrVarValueUInt4 attrVarValue = av as CAttrVarValueUInt4;
                if (attrVarValue != null)
                    val = (float)attrVarValue.GetValue();
            }
            else if (av.GetType() == typeof(CAttrVarValueUInt3))
            {
                CAttrVarValueUInt3 attrVarValue = av as CAttrVarValueUInt3;
                if (attrVarValue != null)
                    val = (float)attrVarValue.GetValue();
            }
            else if (av.GetType() == typeof(CAttrVarValueUInt2))
            {
                CAttrVarValueUInt2 attrVarValue = av as CAttrVarValueUInt2;
                if (attrVarValue != null)
                    val = attrVarValue.GetValue();
            }
            else if (av.GetType() == typeof(CAttrVarValueUInt1))
            {
                CAttrVarValueUInt1 attrVarValue = av as CAttrVarValueUInt1;
                if (attrVarValue != null)
                    val = attrVarValue.GetValue();
            }
            else if (av.GetType() == typeof(CAttrVarValueBitEnum1))
            {
                CAttrVarValueBitEnum1 attrVarValue = av as CAttrVarValueBitEnum1;
                if (attrVarValue != null)
                    val = Convert.ToUInt16(attrVarValue.GetValueAnyType());
            }
            return val;
        }

        // Helper method to read a string 
        protected string GetValueString(Types.eOnOfflineIdx offlineindex, enumTLO tlo, string defvalue)
        {
            string s = defvalue;
            CAttrVarValue av = m_Db.GetAttrVarValue(offlineindex, m_Db.GetTLOId(tlo));
            if (av != null)
                s = av.GetValueString();
            return s;
        }
        // Helper method to read a byte array 
        protected byte[] GetValueByteArray(Types.eOnOfflineIdx offlineindex, enumTLO tlo)
        {
            // Stays null when the attribute is missing.
            byte[] b = null;
            CAttrVarValue av = m_Db.GetAttrVarValue(offlineindex, m_Db.GetTLOId(tlo));
            if (av != null)
                b = av.GetValueBytes();
            return b;
        }

        /// <summary>
        /// Copies a value for the first matching source kind, tested with `is` in the order shown;
        /// other kinds copy nothing. The destination is written with SetValueAndFlags, except for
        /// time and IPv4 values, where the destination must be of the same class as the source.
        /// </summary>
        protected void Copy(short shTloIdSrc, Types.eOnOfflineIdx eOnfSrc, short shTloIdDst, Types.eOnOfflineIdx eOnfDst)
        {
            CAttrVarValue avSrc = m_Db.GetAttrVarValue(eOnfSrc, shTloIdSrc);
            if (avSrc is CAttrVarValueUInt2)
            {
                ushort shVal = ((CAttrVarValueUInt2)avSrc).GetValue();
                m_Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(shVal);
                return;
            }
            if (avSrc is CAttrVarValueEnum2)
            {
                ushort shVal = ((CAttrVarValueEnum2)avSrc).GetValue();
                m_Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(shVal);
                return;
            }
            if (avSrc is CAttrVarValueEnum1)
            {
                byte byVal = ((CAttrVarValueEnum1)avSrc).GetValue();
                m_Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(byVal);
                return;
            }
            if (avSrc is CAttrVarValueBitEnum1)
            {
                // The byte is read through the bit enum's IAttrValueUnsignedInteger1 interface.
                byte BVall = ((Types.IAttrValueUnsignedInteger1)(CAttrVarValueBitEnum1)avSrc).GetValue();
                m_Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(BVall);
                return;
            }
            if (avSrc is CAttrVarValueTimeValue4)
            {
                long lVal = 0;
                ((CAttrVarValueTimeValue4)avSrc).GetValueParts(out lVal);
                ((CAttrVarValueTimeValue4)m_Db.GetAttrVarValue(eOnfDst, shTloIdDst)).SetValueParts(lVal);
                return;
            }
            if (avSrc is CAttrVarValueReal4)
            {
                float flVal = ((CAttrVarValueReal4)avSrc).GetValue();
                m_Db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(flVal);
                return;
            }
            if (avSrc is CAttrVarValueUInt4IPV4Address)
            {
                int itmp = 0;
                ((CAttrVarValueUInt4IPV4Address)m_Db.GetAttrVarValue(eOnfDst, shTloIdDst)).SetValueBytes(
                        ((CAttrVarValueUInt4IPV4Address)avSrc).GetValueBytes(), ref itmp);
                return;
            }
        }

        /// <summary>
        /// Uses the same TLO id, including any indexes, for both sides, copying the offline value
        /// into online.
        /// </summary>
        protected void CopyToOnline(enumTLO eTlo, params int[] index)
        {
            Copy(m_Db.GetTLOId(eTlo, index), Types.eOnOfflineIdx.eOffline, m_Db.GetTLOId(eTlo, index), Types.eOnOfflineIdx.eOnline);
        }

        /// <summary>
        /// Finishes the edit and then triggers the update for that attribute; nothing happens if
        /// the attribute is missing.
        /// </summary>
        protected void EditDone(enumTLO etlo, Types.eOnOfflineIdx online)
        {
            CAttrVarValue avSrc = m_Db.GetAttrVarValue(online, m_Db.GetTLOId(etlo));
            if (avSrc != null)
            {
                avSrc.EditDone();
                avSrc.CallUpdate();
            }
        }
        
        // Merge to languages, they must be translated
        internal string MergeLangs(string sa, string sb)
        {
            return CAttrVarLabel.LangText(sa, m_Db.LanguageId) + CAttrVarLabel.LangText(sb, m_Db.LanguageId);
        }

        // User exclamation with ok or cancel answer. Returns true when OK clicked.
        protected bool UserExclamation(string sMsg)
        {
            return MessageBox(sMsg, enumSDKMessageBoxTypes.eSDKMessageBoxExclamation, 
                enumSDKMessageBoxButtonGroup.eSDKMessageBoxGroupOKCancel, enumSDKMessageBoxButton.eSDKMessageBoxCancel) == enumSDKMessageBoxButton.eSDKMessageBoxOK;
        }

        // User message with ok answer.
        protected void UserMessage(string sMsg)
        {
            MessageBox(sMsg, enumSDKMessageBoxTypes.eSDKMessageBoxInformation, enumSDKMessageBoxButtonGroup.eSDKMessageBoxGroupOK, 
                enumSDKMessageBoxButton.eSDKMessageBoxOK);
        }


        // User query with yes or no answer. Returns true when yes clicked.
        protected bool UserQuery(string sMsg)
        {
            return MessageBox(sMsg, enumSDKMessageBoxTypes.eSDKMessageBoxQuestion,  
                enumSDKMessageBoxButtonGroup.eSDKMessageBoxGroupYesNoCancel, enumSDKMessageBoxButton.eSDKMessageBoxYes) == enumSDKMessageBoxButton.eSDKMessageBoxYes;
        }

        // Display a message box within SDK.
        protected enumSDKMessageBoxButton MessageBox(string sMsgText, enumSDKMessageBoxTypes enType, enumSDKMessageBoxButtonGroup enButtons, enumSDKMessageBoxButton enDefault)
        {
            enumSDKMessageBoxButton eRetVal = enumSDKMessageBoxButton.eSDKMessageBoxNone;
            try
            {
                eRetVal = ((ISDKUserInteraction)m_Db.SDKManager).MessageBox(m_Db.ModuleID, CAttrVarLabel.LangText(sMsgText, m_Db.LanguageId), enType, enButtons, enDefault);
            }
            catch (Exception)
            {
            }
            return eRetVal;
        }


        // general transaction callback provided for derived methods
        protected void OnTransaction(Types.IAttributeValueBase value, Types.tParamFlags enFlags, int iAttributeId, Types.eOnOfflineIdx onOffline)
        {
            // Without the comError flag the transaction counts as a success and the response code
            // is cleared. Otherwise the attribute's last response code is kept for ComErrorText.
            if ((enFlags & Types.tParamFlags.comError) == 0)
            {
                m_byResponseCode = 0;
                m_bComSuccess = true;
            }
            else
            {
                m_byResponseCode = ((CAttrVarValue)m_Db.GetAttr(iAttributeId, onOffline)).LastResponseCode;
                m_bComSuccess = false;
            }

            // Resumes the derived state machine in its current state; an unhandled state fails and
            // finishes the method.
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.failed;
                MethodExecutionFinished();
            }

        }

    }
}
