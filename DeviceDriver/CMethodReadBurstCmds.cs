/*
 * Reads a device's burst command count and each burst command with its packet count, then stores
 * them as an XML list in var_device_burst_list. ReadVariablesStart clears the list, checks and
 * converts the hex long address, and queues one transaction. On success, WaitReadVariablesResponse
 * builds a new XmlDocument in XmlInitDeviceData and appends one Cmd element per command with
 * XmlAddBurstCmd. XmlUpdateDeviceVariable then stores the document and discards it. These three
 * calls must run in that order, because the later two use the document fields that the first
 * creates. ChangeState and RunNewState guard the state moves and report COMM_ERROR on failure.
 */
using System;
using System.Xml;

namespace DeviceDriver
{
    class CMethodReadBurstCmds : CMethodBase
    {
        /// <summary>
        /// These are the element and attribute names of the stored list, for example
        /// &lt;Cmds&gt;&lt;Cmd id="1" cmd="…" packets="…" /&gt;&lt;/Cmds&gt;.
        /// </summary>
        const string CELEMENT_CMDS = "Cmds";
        const string CELEMENT_CMD = "Cmd";
        const string CATTR_ID = "id";
        const string CATTR_CMD = "cmd";
        const string CATTR_PACKETS = "packets";


        enum enumMethodState
        {
            Idle = 0,
            ReadVariablesStart,
            WaitReadVariablesResponse,
            Final
        };

        enumMethodState _enState = enumMethodState.Idle;

        /// <summary>
        /// Both fields are set in XmlInitDeviceData and nulled in XmlUpdateDeviceVariable, so
        /// XmlAddBurstCmd works only between those two calls.
        /// </summary>
        XmlDocument m_XmlDeviceData = null;
        XmlElement m_XmlDevices = null;


        // constructor

        public CMethodReadBurstCmds(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {

        }

        protected override void Handle_Start()
        {
            RunNewState(enumMethodState.ReadVariablesStart);
        }


        protected override bool Handle_ExecuteState()
        {
            bool iRet = true;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    iRet = false;
                    break;

                case enumMethodState.ReadVariablesStart:
                    {
                        string sAddr = "";

                        // The list is cleared first, so a skipped or failed read leaves it empty.
                        SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_burst_list, "");

                        sAddr = GetValueString(TOnOfflineIndex, enumTLO.var_device_longaddress_hex, "");

                        // A hex address under ten characters, or an iocard value equal to the 251
                        // fallback whether stored or absent, ends the method at Final without an
                        // error status.
                        if (sAddr.Length < 10 || GetValueUInt(TOnOfflineIndex, enumTLO.var_device_iocard, 251u) == 251u)
                        {
                            // no address for deviceid or deviceid is non essential iocard
                            RunNewState(enumMethodState.Final);
                            break;
                        }

                        byte[] bAddr = new byte[5];

                        // Each two hex digits become one byte, so "0A1B2C3D4E" gives 0x0A, 0x1B,
                        // 0x2C, 0x3D, 0x4E. A pair that is not valid hex becomes 0, and characters
                        // after the tenth are ignored.
                        for (int i = 0; i < 5; i++)
                        {
                            try
                            {
                                bAddr[i] = Convert.ToByte(sAddr.Substring(i * 2, 2), 16);
                            }
                            catch
                            {
                                bAddr[i] = 0;
                            }
                        }

                        SetValue(TOnOfflineIndex, enumTLO.var_device_longaddress, bAddr);

                        // The wait state is set before the transaction is queued, so the next
                        // ExecuteState call processes the reply.
                        ChangeState(enumMethodState.WaitReadVariablesResponse);

                        AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_burst_num_cmds), null, false, true);
                    }
                    break;

                case enumMethodState.WaitReadVariablesResponse:

                    if (ComSuccess == false)
                    {
                        RunNewState(enumMethodState.Final);
                    }
                    else
                    {
                        byte bBurstNum = 0;

                        XmlInitDeviceData();

                        // The count is cut to a byte, so a stored value above 255 wraps; for
                        // example, 260 becomes 4. With 0 the list holds only the declaration and
                        // an empty Cmds element.
                        bBurstNum = (byte) GetValueUInt(TOnOfflineIndex, enumTLO.var_device_burst_num_cmds, 0u);

                        for (int i = 0; i < bBurstNum; i++)
                        {
                            XmlAddBurstCmd(i);
                        }

                        XmlUpdateDeviceVariable();

                        RunNewState(enumMethodState.Final);
                    }

                    break;

                case enumMethodState.Final:

                    MethodExecutionFinished();
                    ChangeState(enumMethodState.Idle);
                    break;

                default:
                    iRet = false;
                    break;
            }

            return iRet;
        }

        void XmlUpdateDeviceVariable()
        {
            // InnerXml of the whole document includes the XML declaration. The fields are cleared
            // afterwards so that each read starts from a new document.
            SetValueWithUpdate(TOnOfflineIndex, enumTLO.var_device_burst_list, m_XmlDeviceData.InnerXml);

            m_XmlDeviceData = null;
            m_XmlDevices = null;
        }

        void XmlInitDeviceData()
        {
            m_XmlDeviceData = new XmlDocument();

            // With empty encoding and standalone arguments, the declaration is written as <?xml
            // version="1.0"?>.
            m_XmlDeviceData.AppendChild(m_XmlDeviceData.CreateXmlDeclaration("1.0", "", ""));

            m_XmlDevices = m_XmlDeviceData.CreateElement(CELEMENT_CMDS);

            m_XmlDeviceData.AppendChild(m_XmlDevices);
        }

        void XmlAddBurstCmd(int index)
        {
            XmlElement eDevice = null;
            uint iCmd = 0u;
            uint iPackets = 0u;

            // The command and packet variables are found by offset from the first of each, which
            // relies on their enum values being consecutive. For example, index 2 reads the third
            // command and the third packet count.
            iCmd = GetValueUInt(TOnOfflineIndex, (enumTLO) ((int)enumTLO.var_device_burst_cmd1 + index), 0u);
            iPackets = GetValueUInt(TOnOfflineIndex, (enumTLO)((int)enumTLO.var_device_burst_packets1 + index), 0u);

            eDevice = m_XmlDeviceData.CreateElement(CELEMENT_CMD);

            // id is one-based while index is zero-based, so index 0 is written as id="1".
            eDevice.SetAttribute(CATTR_ID, (index + 1).ToString());
            eDevice.SetAttribute(CATTR_CMD, iCmd.ToString());
            eDevice.SetAttribute(CATTR_PACKETS, iPackets.ToString());
            
            m_XmlDevices.AppendChild(eDevice);
        }


        /// <summary>
        /// Moves to newState and runs it at once. A refused move or a false result from
        /// ExecuteState sets COMM_ERROR and finishes the method.
        /// </summary>
        void RunNewState(enumMethodState newState)
        {
            bool iRet = false;

            iRet = ChangeState(newState);

            if (iRet)
            {
                iRet = ExecuteState();
            }

            if (!iRet)
            {
                MethodExecStatus = Types.eMethodExecStatus.COMM_ERROR;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Allowed moves are Idle to ReadVariablesStart or Final, ReadVariablesStart to
        /// WaitReadVariablesResponse or Final, WaitReadVariablesResponse to Final, and Final to
        /// Idle. Anything else forces Final and returns false.
        /// </summary>
        bool ChangeState(enumMethodState newState)
        {
            bool iRet = false;

            switch (_enState)
            {
                case enumMethodState.Idle:
                    switch (newState)
                    {
                        case enumMethodState.ReadVariablesStart:
                        case enumMethodState.Final:
                            iRet = true;
                            break;
                    };
                    break;

                case enumMethodState.ReadVariablesStart:
                    switch (newState)
                    {
                        case enumMethodState.WaitReadVariablesResponse:
                        case enumMethodState.Final:
                            iRet = true;
                            break;
                    };
                    break;


                case enumMethodState.WaitReadVariablesResponse:
                    switch (newState)
                    {
                        case enumMethodState.Final:
                            iRet = true;
                            break;
                    };
                    break;

                case enumMethodState.Final:
                    iRet = (newState == enumMethodState.Idle);
                    break;
            };

            if (iRet)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumMethodState.Final;
            }

            return iRet;
        }

        /// <summary>
        /// Re-runs the current state through ExecuteState and finishes the method as COMM_ERROR if
        /// that returns false.
        /// </summary>
        protected void OnResetWait(object sender)
        {
            if (!ExecuteState())
            {
                MethodExecStatus = Types.eMethodExecStatus.COMM_ERROR;
                MethodExecutionFinished();
            }
        }
    }
}
