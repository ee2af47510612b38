/*
 * Helpers on the data set that fill the upload/download parameter list, attach indexed read and
 * write commands to variables, tie commands to a variable's value attribute, and give a variable
 * one shared display and edit format. AddUpDownSharedParams calls AddUpDown for a fixed set of
 * variables in a set order. Every AddUpDown call depends on the temporary list field being set;
 * while it is null, each call is skipped. The enum-based AddIndexedCmds looks up the variable with
 * GetTlo and hands it to the variable-based overload.
 */
using System;
using System.Reflection.Emit;
using System.Security.Cryptography;
using Types;
using DeviceConnection;

namespace DeviceDriver
{
	public partial class CDataSet : CDataSetBase
	{
		private void AddUpDownSharedParams()
		{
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
			AddUpDown(enumTLO.var_input_damping);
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
			// Adds 32 entries for each of the two indexed variables, interleaved: history entry 0,
			// on/off state 0, then history entry 1, and so on, giving 64 list items.
			for (int iIdx = 0 ; iIdx < 32 ; iIdx++)
			{
				AddUpDown(enumTLO.var_read_history_entry, iIdx);
				AddUpDown(enumTLO.var_on_off_state_of_history_channel, iIdx);
			}
		}
		
		private void AddIndexedCmds(ushort index, CTLOvariable var)
		{
			// add indexed read command
			CAttrVarHandling hndlg = var.GetAttr(eAttributeTypeId.AttributeTypeId_variable_handling) as CAttrVarHandling;
			// A command is added unless the variable has a handling attribute that is constant and
			// lacks the matching bit. With no handling attribute, both the read and the write
			// command are added.
			if ((hndlg == null) || ((hndlg.GetValue() & (UInt32)eVarHandling.Read) != 0) || (hndlg.Constant == false))
			{
				AddCmd(new CCmdIndexed(_cusIdxCmdRead, index, null, new CTLOvariable[]{var}, _cCmd172RspCodes));
			}
			// add indexed write command
			if ((hndlg == null) || ((hndlg.GetValue() & (UInt32)eVarHandling.Write) != 0) || (hndlg.Constant == false))
			{
				// Unlike the read command, whose first variable list is null, the write command
				// puts the variable in both lists.
				AddCmd(new CCmdIndexed(_cusIdxCmdWrite, index, new CTLOvariable[]{var}, new CTLOvariable[]{var}, _cCmd173RspCodes));
			}
		}
		
		private void AddIndexedCmds(ushort index, enumTLO etlo)
		{
			CTLOvariable tlovar = GetTlo(etlo) as CTLOvariable;
			// Enum entries that do not resolve to a CTLOvariable add no command.
			if (tlovar != null)
			{
				AddIndexedCmds(index, tlovar);
			}
		}
		
		/// <summary>
		/// Registers cmd on the value attribute of the variable at the given index. AddWriteCmd
		/// below does the same through AddWriteCmd on that attribute.
		/// </summary>
		private void AddReadCmd(CCmd cmd, enumTLO etlo, params int[] index)
		{
			CAttrVarValue avv = GetAttrVarValue(etlo, index);
			avv.AddReadCmd(cmd);
		}
		
		private void AddWriteCmd(CCmd cmd, enumTLO etlo, params int[] index)
		{
			CAttrVarValue avv = GetAttrVarValue(etlo, index);
			avv.AddWriteCmd(cmd);
		}
		
		private void AddUpDown(enumTLO entlo, params int[] index)
		{
			// While the temporary list is null, calls are dropped silently.
			if (_alUpDownloadMenuTemp != null)
			{
				CTLO tlo = GetTlo(entlo, index);
				_alUpDownloadMenuTemp.Add(tlo);
			}
		}

		/// <summary>
		/// One format string serves both display and editing.
		/// </summary>
		private void AddFormat(CTLOvariable variable, string format)
		{
		    variable.SetDisplayFormat(new CAttrVarDisplayFormat(format));
		    variable.SetEditFormat(new CAttrVarEditFormat(format));
		}
	}
}
