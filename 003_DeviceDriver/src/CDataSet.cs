/*
 * Sets up parts of the data set: it collects the variables handled by upload and download,
 * registers indexed read and write commands for a variable according to its handling attribute,
 * attaches commands and formats to variable values, and turns two device error responses into
 * success. Variables are looked up by enum through GetTlo and GetAttrVarValue, so these helpers
 * act on TLOs and values the data set already knows.
 */
using DeviceDriver;

namespace DeviceDriver
{
    public partial class CDataSet : CDataSetBase
    {
        private void AddUpDownSharedParams()
        {
            // Each call goes through AddUpDown, so the whole list is dropped silently while
            // _alUpDownloadMenuTemp is null.
            AddUpDown(enumTLO.var_country_code);
            AddUpDown(enumTLO.var_si_units_only);
            AddUpDown(enumTLO.var_sv_code);
            AddUpDown(enumTLO.var_tv_code);
            AddUpDown(enumTLO.var_qv_code);
            AddUpDown(enumTLO.var_pv_unit);
            AddUpDown(enumTLO.var_sv_unit);
            AddUpDown(enumTLO.var_tv_unit);
            AddUpDown(enumTLO.var_qv_unit);
            AddUpDown(enumTLO.__DDC__BUS_ADDRESS);
            AddUpDown(enumTLO.var_loop_current_mode);
            AddUpDown(enumTLO.var_message);
            AddUpDown(enumTLO.var_short_tag);
            AddUpDown(enumTLO.var_descriptor);
            AddUpDown(enumTLO.var_date_code);
            AddUpDown(enumTLO.var_long_tag);
            AddUpDown(enumTLO.var_number_of_preambles);
            AddUpDown(enumTLO.var_primary_variable_range_upper);
            AddUpDown(enumTLO.var_primary_variable_range_lower);
            AddUpDown(enumTLO.var_pv_transfer_function_code);
            AddUpDown(enumTLO.var_master_mode);
            AddUpDown(enumTLO.var_retry_count);
            AddUpDown(enumTLO.var_join_mode);
            AddUpDown(enumTLO.var_join_shed_time);
            AddUpDown(enumTLO.var_network_id);
            AddUpDown(enumTLO.var_radio_power);
            AddUpDown(enumTLO.var_lowest_scan_address);
            AddUpDown(enumTLO.var_highest_scan_address);
            AddUpDown(enumTLO.var_wakeup_hart);
            AddUpDown(enumTLO.var_configure_lower_false_current_warning);
            AddUpDown(enumTLO.var_configure_upper_false_current_warning);
            AddUpDown(enumTLO.var_configure_lower_false_current_alarm);
            AddUpDown(enumTLO.var_configure_upper_false_current_alarm);
            AddUpDown(enumTLO.var_startup_voltage);
            AddUpDown(enumTLO.var_startup_time);
            AddUpDown(enumTLO.var_operating_voltage);
            AddUpDown(enumTLO.var_operating_time);
            AddUpDown(enumTLO.var_startup_current);
            AddUpDown(enumTLO.var_power_mode);
            AddUpDown(enumTLO.var_poweron_time_after_external_trigger);
            AddUpDown(enumTLO.var_configuration_time);

            // Additional Commands List
            for (int i = 0; i < 32; i++)
            {
                // Registers private command slots 0 to 31 for both variables, interleaved per
                // index.
                AddUpDown(enumTLO.var_private_command, i);
                AddUpDown(enumTLO.var_time_between_private_commands, i);
            }
        }

        private void AddIndexedCmds (ushort index, CTLOvariable var)
        {
            // The handling attribute is read as bit flags: bit 0 allows the read command and bit 1
            // allows the write command. The bits only restrict commands when the attribute is
            // constant.
            CAttrVarHandling attrHandling = var.GetAttr(2) as CAttrVarHandling;
            // A null or non-constant attribute adds both commands. With a constant value of 1 only
            // the read command is added, with 3 both are added, and with 0 neither is added.
            if ((attrHandling == null) || (((int)attrHandling.GetValue() & 1) != 0) || !attrHandling.Constant)
            {
                AddCmd(new CCmdIndexed(_cusIdxCmdRead, index, null, new CTLOvariable[] { var }, _cCmd172RspCodes));
            }
            if ((attrHandling == null) || (((int)attrHandling.GetValue() & 2) != 0) || !attrHandling.Constant)
            {
                // The write command lists the variable both as request data and as response data,
                // so the device's answer is read back into the same variable.
                AddCmd(new CCmdIndexed(_cusIdxCmdWrite, index, new CTLOvariable[] { var }, new CTLOvariable[] { var }, _cCmd173RspCodes));
            }
        }       

        private void AddIndexedCmds(ushort index, enumTLO etlo)
        {
            // The as-cast yields null when the TLO is not a CTLOvariable, and then no command is
            // registered.
            CTLOvariable var = GetTlo(etlo) as CTLOvariable;
            if (var != null)
            {
                AddIndexedCmds(index, var);
            }
        }

        private void AddReadCmd(CCmd cmd, enumTLO etlo, params int[] index)
        {
            // Attaches the command to the value attribute at the given index; av is not checked
            // for null before use.
            CAttrVarValue av = GetAttrVarValue(etlo, index);
            av.AddReadCmd(cmd);
        }

        private void AddWriteCmd(CCmd cmd, enumTLO etlo, params int[] index)
        {
            CAttrVarValue av = GetAttrVarValue(etlo, index);
            av.AddWriteCmd(cmd);
        }

        private void AddUpDown(enumTLO entlo, params int[] index)
        {
            if (_alUpDownloadMenuTemp != null)
            {
                CTLO tlo = GetTlo(entlo, index);
                _alUpDownloadMenuTemp.Add(tlo);
            }
        }

        private void AddFormat(CTLOvariable variable, string format)
        {
            // Display and edit use the same format string.
            variable.SetDisplayFormat(new CAttrVarDisplayFormat(format));
            variable.SetEditFormat(new CAttrVarEditFormat(format));
        }

        /// <summary>
        /// If the device answers with "invalid selection" or "access restricted",
        /// the total number of neighbors is set to 0 and the response is treated as success
        /// </summary>
        private void FixNotJoinedResponse(ref bool bRun, ref bool bSucc, ref byte byRspCode, ref string sResponseCodeMessage)
        {
            // Any other response code leaves all four ref arguments unchanged. bRun is never
            // modified.
            if ((byRspCode == _crc2InvalidSelection.ResponseCode) || (byRspCode == _crc16AccRestr.ResponseCode))
            {
                CAttrVarValue av = GetAttrVarValue(enumTLO.var_total_number_of_neighbors);
                int iOffset = 0;
                // Stores a single zero byte at offset 0, so the neighbor count reads as 0 when the
                // device rejects the request.
                av.SetValueBytes(new byte[] { 0 }, ref iOffset);
                byRspCode = 0;
                bSucc = true;
                // Clearing the code and the message together with setting bSucc makes the caller
                // treat the exchange as a normal success.
                sResponseCodeMessage = null;
            }
        }
    }
}
