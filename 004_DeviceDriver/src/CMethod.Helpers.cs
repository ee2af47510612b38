using System;
using System.IO;
using System.Xml;
using SDKTYPELIBLib;
using IniFile;

namespace DeviceDriver
{
	#region CMethod

	/// <summary>
	/// This class handles all methods.
	/// The remainig part is the state machine that is used to implement some methods.
	/// </summary>
	public partial class CMethod : SDKTYPELIBLib.ISDKAsyncStatus
	{
		/// <summary>
		/// States of the method state machine; enMsFinal is entered to end any method.
		/// </summary>
		private enum enumMethodState
		{
			// general                     
			enMsIdle,						// only used to start state machine

			# region AppDD wizard write
			
			enMsSetBatteryTypeStart, // Set correct BatteryTimeLife during AppDD Wizard
			
			enMsBatteryChangedStart, // Checks if MaxSampPerDay must be recalculated
                                     // when battery life change during AppDD Wizard
			
			enMsSetCountryCodeStart, // Checks if some variables must be recalculated
                                     // when country code change during AppDD Wizard
			
			// Offline copy for burst simulation data
			//-----------------------------------------------------------

			enMsDontWriteToDevice, // Use to cancel AppDD wizard write

			enMsWriteOfflineBurst0Start,
			enMsWriteOfflineBurst1Start,
			enMsWriteOfflineBurst2Start,
			enMsWriteOfflineBurst3Start,
			enMsWriteOfflineBurst4Start,
			enMsWriteOfflineBurst5Start,
			enMsWriteOfflineBurst6Start,
			enMsWriteOfflineBurst7Start,
			enMsWriteOfflineBurst8Start,
			enMsWriteOfflineBurst9Start,
            
			// Write burst simulation data
			//-----------------------------------------------------------

			enMsWriteBurst0Start,
			enMsWriteBurst1Start,
			enMsWriteBurst2Start,
			enMsWriteBurst3Start,
			enMsWriteBurst4Start,
			enMsWriteBurst5Start,
			enMsWriteBurst6Start,
			enMsWriteBurst7Start,
			enMsWriteBurst8Start,
			enMsWriteBurst9Start,

			enMsWriteBurstIndex,

			enMsWriteBurstsWaitOff,
			enMsWriteBurstsWaitCmd102,
			enMsWriteBurstsWaitCmd108,
			enMsWriteBurstsWaitCmd107,
			enMsWriteBurstsWaitCmd103,
			enMsWriteBurstsWaitCmd104,
			enMsWriteBurstsWaitCmd109,

			// Offline copy for event simulation data
			//-----------------------------------------------------------

			enMsWriteOfflineEvent0Start,
			enMsWriteOfflineEvent1Start,
			enMsWriteOfflineEvent2Start,
			enMsWriteOfflineEvent3Start,
			enMsWriteOfflineEvent4Start,

			// Write event simulation data
			//-----------------------------------------------------------

			enMsWriteEvent0Start,
			enMsWriteEvent1Start,
			enMsWriteEvent2Start,
			enMsWriteEvent3Start,
			enMsWriteEvent4Start,

			enMsWriteEventIndex,

			enMsWriteEventsWaitOff,
			enMsWriteEventsWaitCmd102,
			enMsWriteEventsWaitCmd116,
			enMsWriteEventsWaitCmd117,
			enMsWriteEventsWaitCmd118,

			#endregion App DD wizard write


			# region Trim methods

			enMsTrimZeroStart, // Store original values
			enMsTrimZeroWaitRead, // Read temp filt const used in trim

			enMsTrimZeroEnabled, // User input | Restore temp filt const

			enMsTrimGainStart,     // Store original values
			enMsTrimGainWaitRead,  // Read temp filt const used in trim

			enMsTrimGainEnabled, // User input | Restore temp filt const

			enMsTrimWaitWrite, // Wait for Trim execution

			enMsTrimFin, // Read sensor status

			#endregion Trim methods
			
			#region Linearisation Table

			// Read poly table 1
			enMsLinTabReadStart,
			enMsLinTabReadRow,

			// Read user defined linearisation table
			enMsLinTabReadStartUDL,
			enMsLinTabReadRowUDL,

			// Write poly table 1
			enMsLinTabWriteStart,
			enMsLinTabWriteRow,

			// Write user defined linearisation table
			enMsLinTabWriteStartUDL,
			enMsLinTabWriteRowUDL,

			#endregion Linearisation Table
            
			#region Mesure start up voltage/time/current methods

			enMsStartupVoltageStart,
			enMsStartupVoltageWaitReadNumDevs,
			enMsStartupVoltagePollDevices,
			enMsStartupVoltageWaitWriteValues,
			enMsStartupVoltageFin,

			#endregion

			# region Scan network methods

			enMsStartScanStart,
		
			enMsStartScanStartSilent,
			enMsStartScanReadScanRangeLower,
			enMsStartScanReadScanRangeUpper,
			enMsStartScanExecuteScan,
			
			enMsStartScanExecuteScanRsp, // Response to Cmd 240
			
			enMsStartScanWaitStartTimer,  // Start poll timer (delay)
			
			enMsStartScanCmd48Rsp,        // response to cmd 48
			enMsStartScanWaitPollTimer,   // poll timer running (6 sec)
            
			enMsStartScanNumberOfSubDevicesReadRsp,

			#endregion

			# region Execute simulation methods

			enMsExecuteSimulationStart,
			enMsExecuteSimulationWaitUnitsRead,
			enMsExecuteSimulationWait,
			enMsSimulDevVarCodeStart, // Simul. activated. continous start timer for every code var RPC 1
			enMsSimulDevVarCodeRead, // Simul. activated. reading codes RPC 1 -> RPC 0

			#endregion Execute simulation methods

			#region Self check methods

			enMsSelfTestStart,
			enMsSelfTestWaitResponse,

			#endregion Self check methods
			#region Device reset methods

			enMsDeviceResetStart,
			enMsDeviceResetWaitResponse,
			enMsDeviceResetWaitDuration,
			enMsDeviceResetFin,

			#endregion Device reset methods
			#region Update firmware methods

			enMsUpdateFirmwareStart,
			enMsUpdateFirmwareResetPort,
			enMsUpdateFirmwareResetTimeOut,
			enMsUpdateFirmwareOpenPort,

			enMsUpdateFirmwareTransfer,

			enMsUpdateFirmwareClosePort,
			enMsUpdateFirmwareCloseWaitFinal,
			enMsUpdateFirmwareTryUpdate,
			enMsUpdateFirmwareWaitReset,
			enMsUpdateFirmwareWaitingForOk,
			enMsUpdateFirmwareWaitUpdateOk,
			enMsUpdateFirmwareWaitVersionRead,

			#endregion Update firmware methods

			# region WaveFlow methods

			enMsJoinNetworkStart,
			enMsJoinNetworkWaitKeyWrittenStatus,    // Key (write cmd 150) written. New status received.
			enMsJoinNetworkWaitIdWritten,           // Slot id (write cmd 151) written.
			enMsJoinNetworkWaitResponse,           // Cmd 156 newtwork JOIN cmd sent. Here we wait for the response.

			enMsRequestActiveAdvertisingStart,
			enMsRequestActiveAdvertisingWaitResponse,  // Response to write cmd 163 , Request active advertising

			#endregion WaveFlow methods

			# region Reset temperature Min/Max methods

			enMsResetTempMinMaxStart,
			enMsResetTempMinMaxWaitResponse,

			# endregion Reset temperature Min/Max methods

			//burst edit
			enMsBurstEditWrittenStart,
			
			# region Refresh LiveList commands

			enMsRefreshLiveListStart,
			enMsRefreshLiveListNbrSubDevs,
			enMsRefreshLiveListReadSubDev,
			# endregion

			enMsFinal
		}

		/// <summary>
		/// Shared by all CMethod instances.
		/// </summary>
		private static CBatteryType[] _cBatteryTypes = new CBatteryType[]
		{
			new CBatteryType1(),
			new CBatteryType2()
		};

		private bool UserQueryScanAbort()
		{
			//IDD_222_ERR_COMM
			//COMMUNICATION ERROR 
			//Do you want to abort the method?  ERROR: 
			bool bAbortScan = false;
			if (!_bComSuccess)
			{
				// Without user interaction no dialog is shown and any communication error aborts
				// the method. The result is true only after progress is stopped and the final
				// state is entered.
				if (!_bUserInteraction || UserQuery(MergeLangs(
					"A communication error occured. Do you want to abort the method? Error:|de|Es hat sich ein Kommunikationsfehler ereignet. Möchten Sie die Methode abbrechen? Fehler: |fr|Une erreur de communication est survenue. Voulez-vous interrompre cette méthode ? Erreur : |es|Ha ocurrido un error de comunicación. ¿Desea cancelar el método? Error: |it|Si è verificato un errore di comunicazione. Annullare il metodo? Errore: ",
					ComErrorText())))
				{
					_Progress.Stop();
					RunNewState(enumMethodState.enMsFinal);
					bAbortScan = true;
				}
			}
			return bAbortScan;
		}
		private bool UserExclamation(string sMsg)
		{
			// True only for Ok; Cancel is the default button.
			return MessageBox(sMsg, enumSDKMessageBoxTypes.enumSDKMessageBoxExclamation, enumSDKMessageBoxButtonGroup.enumSDKMessageBoxButtonGroupOkCancel, enumSDKMessageBoxButton.enumSDKMessageBoxButtonCancel) == enumSDKMessageBoxButton.enumSDKMessageBoxButtonOk;
		}
		private bool UserMessage(string sMsg)
		{
			return MessageBox(sMsg, enumSDKMessageBoxTypes.enumSDKMessageBoxMessage, enumSDKMessageBoxButtonGroup.enumSDKMessageBoxButtonGroupOkCancel, enumSDKMessageBoxButton.enumSDKMessageBoxButtonCancel) == enumSDKMessageBoxButton.enumSDKMessageBoxButtonOk;
		}
		private void UserConfirmComError(string sMsg)
		{
			// The caller's text is followed by the current communication error text, both in the
			// current language.
			sMsg = MergeLangs(sMsg, ComErrorText());
			MessageBox(sMsg, enumSDKMessageBoxTypes.enumSDKMessageBoxMessage, enumSDKMessageBoxButtonGroup.enumSDKMessageBoxButtonGroupOk, enumSDKMessageBoxButton.enumSDKMessageBoxButtonOk);
		}
		private void UserConfirm(string sMsg)
		{
			MessageBox(sMsg, enumSDKMessageBoxTypes.enumSDKMessageBoxMessage, enumSDKMessageBoxButtonGroup.enumSDKMessageBoxButtonGroupOk, enumSDKMessageBoxButton.enumSDKMessageBoxButtonOk);
		}
		private bool UserQuery(string sMsg)
		{
			// True only for Yes, which is also the default button.
			return MessageBox(sMsg, enumSDKMessageBoxTypes.enumSDKMessageBoxWarning,
				enumSDKMessageBoxButtonGroup.enumSDKMessageBoxButtonGroupYesNo, enumSDKMessageBoxButton.enumSDKMessageBoxButtonYes) == enumSDKMessageBoxButton.enumSDKMessageBoxButtonYes;
		}
		private SDKTYPELIBLib.enumSDKMessageBoxButton MessageBox(
					string sMsgText,
					enumSDKMessageBoxTypes enType,
					enumSDKMessageBoxButtonGroup enButtons,
					enumSDKMessageBoxButton enDefault)
		{
			// This raw value 1 is returned when the host call throws, which includes an SDK
			// manager that does not implement ISDKUserInteraction; callers compare it against Ok
			// or Yes like any other result.
			enumSDKMessageBoxButton enUserChoice = (enumSDKMessageBoxButton)1;
			try
			{
				enUserChoice = (_db.SDKManager as ISDKUserInteraction).MessageBox(_db.ModuleID,
					CAttrVarLabel.LangText(sMsgText, _sLangId), enType, enButtons, enDefault);
			}
			catch (System.Exception)
			{ }
			return enUserChoice;
		}
		/// <summary>
		/// Each part is reduced to the current language on its own before joining, so both parts
		/// may use the "text|de|...|fr|..." form.
		/// </summary>
		private string MergeLangs(string sa, string sb)
		{
			return CAttrVarLabel.LangText(sa, _sLangId) + CAttrVarLabel.LangText(sb, _sLangId);
		}

		#region Method helpers
		/// <summary>
		/// Edit flags are cleared on both the offline and the online value; a side with no value is
		/// skipped.
		/// </summary>
		private void ResetEditFlags(enumTLO tlo, params int[] idx)
		{
			short shTLOId;
			CAttrVarValue CAttrVarValueOffline;
			CAttrVarValue CAttrVarValueOnline;

			shTLOId = _db.GetTLOId(tlo, idx);

			CAttrVarValueOffline = _db.GetAttrVarValue(Types.eOnOfflineIdx.offline, shTLOId);
			if (CAttrVarValueOffline != null)
			{
				CAttrVarValueOffline.ResetEditFlags();
			}

			CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online, shTLOId);
			if (CAttrVarValueOnline != null)
			{
				CAttrVarValueOnline.ResetEditFlags();
			}
		}
		/// <summary>
		/// This overload always registers OnTransaction as the completion callback.
		/// </summary>
		private void AddMethodTransaction(string strTloName, object oValue, bool bWrite)
		{
			AddMethodTransaction(strTloName, oValue, bWrite, true);
		}
		private void AddMethodTransaction(string strTloName, object oValue, bool bWrite, bool bUseCallback)
		{
			CAttrVarValue CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online, _db.GetTLOId(strTloName));
			// The online variable's write or read command is queued; with bUseCallback false its
			// completion reaches no callback.
			CCmd CCmdAction = bWrite ? CAttrVarValueOnline.GetWriteCmd() : CAttrVarValueOnline.GetReadCmd();

			_db.AddMethodTransaction(new CCmdQueueItem(_db, CCmdAction, CAttrVarValueOnline, oValue,
				bUseCallback ? new Types.tSetValueCallBack(OnTransaction) : null));
		}

		/// <summary>
		/// Sets only the offline value; no device command is queued.
		/// </summary>
		private void SetOfflineValue(string strTloName, object oValue)
		{
			CAttrVarValue CAttrVarValueOffline = _db.GetAttrVarValue(Types.eOnOfflineIdx.offline, _db.GetTLOId(strTloName));
			CAttrVarValueOffline.ValueSetValue(oValue);
		}
		private void Copy(short shTloIdSrc, Types.eOnOfflineIdx eOnfSrc, short shTloIdDst, Types.eOnOfflineIdx eOnfDst)
		{
			// Only the six value types below are copied; a source of any other type, or a null
			// source, leaves the destination untouched.
			CAttrVarValue CAttrVarValueSrc = _db.GetAttrVarValue(eOnfSrc, shTloIdSrc);

			// Integer and enum values are copied through SetValueAndFlags, so the destination
			// flags are set along with the value.
			if (CAttrVarValueSrc is CAttrVarValueUInt2)
			{
				ushort us = ((CAttrVarValueUInt2)CAttrVarValueSrc).GetValue();
				_db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(us);
			}
			else if (CAttrVarValueSrc is CAttrVarValueEnum2)
			{
				ushort us = ((CAttrVarValueEnum2)CAttrVarValueSrc).GetValue();
				_db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(us);
			}
			else if (CAttrVarValueSrc is CAttrVarValueEnum1)
			{
				byte us = ((CAttrVarValueEnum1)CAttrVarValueSrc).GetValue();
				_db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(us);
			}
			else if (CAttrVarValueSrc is CAttrVarValueBitEnum1)
			{
				byte us = ((Types.IAttrValueUnsignedInteger1)(CAttrVarValueBitEnum1)CAttrVarValueSrc).GetValue();
				_db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(us);
			}
			else if (CAttrVarValueSrc is CAttrVarValueTimeValue4)
			{
				Int64 year2000ms = 0;
				((CAttrVarValueTimeValue4)CAttrVarValueSrc).GetValueParts(out year2000ms);

				((CAttrVarValueTimeValue4)_db.GetAttrVarValue(eOnfDst, shTloIdDst)).SetValueParts(year2000ms);
			}
			else if (CAttrVarValueSrc is CAttrVarValueReal4)
			{
				float us = ((CAttrVarValueReal4)CAttrVarValueSrc).GetValue();
				_db.GetAttrVarValue(eOnfDst, shTloIdDst).SetValueAndFlags(us);
			}
		}
		private void Copy(short shTloIdSrc, short shTloIdDst)
		{
			// Both source and destination use the side currently chosen by _Attr.OnOffline.
			Copy(shTloIdSrc, _Attr.OnOffline, shTloIdDst, _Attr.OnOffline);
		}
		private void Copy(enumTLO eSrc, enumTLO eDst, params int[] index)
		{
			Copy(_db.GetTLOId(eSrc, index), _Attr.OnOffline, _db.GetTLOId(eDst, index), _Attr.OnOffline);
		}
		private void CopyOE(enumTLO eSrc, enumTLO eDst, params int[] index)
		{
			if (_bCopyOffline)
			{
				// In offline-copy mode eSrc is ignored and the destination variable's offline
				// value is copied into its own online value; otherwise eSrc is copied to eDst on
				// the side chosen by _Attr.OnOffline.
				Copy(_db.GetTLOId(eDst, index), Types.eOnOfflineIdx.offline
					, _db.GetTLOId(eDst, index), Types.eOnOfflineIdx.online);
			}
			else
			{
				Copy(_db.GetTLOId(eSrc, index), _Attr.OnOffline
					, _db.GetTLOId(eDst, index), _Attr.OnOffline);
			}
		}
		/// <summary>
		/// Returns 0 when there is no database or the attribute is not found.
		/// </summary>
		private int GetAttrId(string sAttrName, short shAttribType)
		{
			int iAttrId = 0;
			if (_db != null)
			{
				CAttr CAttribute = _db.GetAttr(CDataBase.TLOAttrTypeId2AttrId(_db.GetTLOId(sAttrName), shAttribType), Types.eOnOfflineIdx.offline);
				if (CAttribute != null)
				{
					iAttrId = CAttribute.AttrId;
				}
			}
			return iAttrId;
		}

		private string ComErrorText()
		{
			string SpecCmdResponseErr = "communication error|de| Kommunikationsfehler|fr| erreur de communication|es|error en la comunicación|it| errore di comunicazione:";

			// Response code 0 and the field-device-specific response code both keep the generic
			// communication-error text; any other code is reported by its number.
			if (_byResponseCode != 0 && _byResponseCode != _ciHARTFieldDeviceSpecificeResponseCode)
				SpecCmdResponseErr = MergeLangs("command replied with response code:|de| Befehl hat mit folgendem Antwortcode geantwortet: |fr| commande répondue avec code de réponse : |es| El comando ha respondido con un código de respuesta: |it| il comando ha risposto con il seguente codice: ", _byResponseCode.ToString());

			return SpecCmdResponseErr;
		}

		private void StartupVoltageWriteValuesIntoAdapter(string strMessage, IniFile.CIniFileDeviceType dtValues)
		{
			//Set default values 
			UserConfirm(strMessage);
			AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_startup_voltage),
				dtValues.StartupVoltage, true, false);
			AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_startup_time),
				dtValues.StartupTime, true, false);
			AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_startup_current),
				dtValues.StartupCurrent, true, false);
			AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_operating_voltage),
				dtValues.OperatingVoltage, true, false);
			// Only the last of these five writes carries the OnTransaction callback, so the state
			// must be set to WaitWriteValues before that write is queued; the four writes before
			// it report nothing back.
			ChangeState(enumMethodState.enMsStartupVoltageWaitWriteValues);
			AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_operating_time),
				dtValues.OperatingTime, true);
		}

		
		/// <summary>
		/// Shows the given error, then the recovery notice, then stops progress and ends the
		/// method.
		/// </summary>
		private void FlashFailed(string sErrorMessage)
		{
			UserConfirm(sErrorMessage);
			UserConfirm("Software update failed. Old firmware was recovered.|de|Software-Aktualisierung ist fehlgeschlagen. Die alte Firmware wurde wiederhergestellt.|fr|Echec de la mise à jour du logiciel. L'ancien firmware a été restauré.|es|La actualización de software ha fallado. Se ha restituido el firmware anterior.|it|Aggiornamento del software non riuscito. È stato ripristinato il vecchio firmware.");
			_Progress.Stop();
			RunNewState(enumMethodState.enMsFinal);
		}

		private void ReportAddressControlLiveList(int iNbrSubDevices)
		{
			XmlDocument devicesDoc = null;
			XmlElement devices = null;
			XmlElement device = null;
			
			devicesDoc = new XmlDocument();
			devicesDoc.AppendChild(devicesDoc.CreateXmlDeclaration("1.0", "", ""));
			devices = devicesDoc.CreateElement(_cstrELEMENT_DEVICES);
			devicesDoc.AppendChild(devices);

			CAttrVarValue CAttrVarValueOnline;
			CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online, _db.GetTLOId(enumTLO.var_number_of_devices_detected));
			int iNbrDetectedDevices = ((CAttrVarValueUInt2)CAttrVarValueOnline).GetValue();

			// The ini database is loaded on first need and kept for later calls; with zero devices
			// it is not loaded here and the list written is an empty devices element.
			if (iNbrDetectedDevices > 0 && _IniFileDataBase == null)
			{
				_IniFileDataBase = new CIniFileDataBase(_db.SDKManager.DDInformation.DataPath + System.IO.Path.DirectorySeparatorChar + "ehswa70config.ini");
			}

			int iDeviceNbr = 0;
			// Device numbers run from 1 to the detected count, since the counter is raised before
			// use; the same number indexes the sub-device variables and becomes the id attribute.
			while (iDeviceNbr < iNbrDetectedDevices)
			{
				// Move to next device.
				iDeviceNbr++;

				device = devicesDoc.CreateElement(_cstrELEMENT_DEVICE);

				device.SetAttribute(_cstrATTR_ID, iDeviceNbr.ToString());
				
				// First display the device's manufacturer.
				CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online,_db.GetTLOId(enumTLO.var_manufacturer_id, iDeviceNbr));
				uint uiDeviceManufacturerId = ((CAttrVarValueUInt2)CAttrVarValueOnline).GetValue();
				device.SetAttribute(_cstrATTR_MANUFACTURERID, uiDeviceManufacturerId.ToString());
				device.SetAttribute(_cstrATTR_MANUFACTURER, _IniFileDataBase.Name(uiDeviceManufacturerId));
				
				// Get the device's device type.
				CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online,_db.GetTLOId(enumTLO.var_device_type_identifier, iDeviceNbr));
				uint uiDeviceDeviceId = ((CAttrVarValueUInt2)CAttrVarValueOnline).GetValue();
				device.SetAttribute(_cstrATTR_DEVICEID, uiDeviceDeviceId.ToString());
			
				// Pass manufacturer and device type data to ini file obj.
				IniFile.CIniFileDeviceType deviceType = new IniFile.CIniFileDeviceType(_IniFileDataBase.DeviceData(uiDeviceManufacturerId, uiDeviceDeviceId));

				if (deviceType!=null)
					device.SetAttribute(_cstrATTR_DEVICE, deviceType.Description);

				// Get the device's tag.
				CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online,_db.GetTLOId(enumTLO.var_tag, iDeviceNbr));
				String sTag = ((CAttrVarValueAsciiString)CAttrVarValueOnline).GetValueString().Trim();
				device.SetAttribute(_cstrATTR_TAG, sTag);

				// Get the device's address.
				CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online,_db.GetTLOId(enumTLO.var_short_address, iDeviceNbr));
				int iShortAddress = ((CAttrVarValueUInt1)CAttrVarValueOnline).GetValue();
				device.SetAttribute(_cstrATTR_ADDRESS, iShortAddress.ToString());
				
				// Get the device's io-card.
				CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online,_db.GetTLOId(enumTLO.var_io_card_number, iDeviceNbr));
				byte byIOCard = ((CAttrVarValueUInt1)CAttrVarValueOnline).GetValue();
				device.SetAttribute(_cstrATTR_IOCARD, byIOCard.ToString());
				
				// Get the device's channel.
				CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online,_db.GetTLOId(enumTLO.var_io_channel_number, iDeviceNbr));
				byte byChannel = ((CAttrVarValueUInt1)CAttrVarValueOnline).GetValue();
				device.SetAttribute(_cstrATTR_CHANNEL, byChannel.ToString());
				
				// Get the gateway's preamble configuration.
				CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online,_db.GetTLOId(enumTLO.var_number_of_preambles));
				byte byPreamble = ((CAttrVarValueUInt1)CAttrVarValueOnline).GetValue();
				device.SetAttribute(_cstrATTR_PREAMBLE, byPreamble.ToString());
				
				// Get the device's long address.
				byte[] byLongAddress = new byte[5];
				// The long address is five bytes: the two low bytes of the device type id, high
				// byte first, then the three low bytes of the serial number, high byte first.
				// Example: type 0x1234 and serial 0xABCDEF give 12 34 AB CD EF.
				int i = 0;
				byLongAddress[i++] = (byte)((uiDeviceDeviceId >> 8) & 0xFF);
				byLongAddress[i++] = (byte)((uiDeviceDeviceId) & 0xFF);
				
				CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.online,_db.GetTLOId(enumTLO.var_device_serial_number, iDeviceNbr));
				uint uiDeviceSerialNumber = ((CAttrVarValueUInt3)CAttrVarValueOnline).GetValue();
				byLongAddress[i++] = (byte)((uiDeviceSerialNumber >> 16) & 0xFF);
				byLongAddress[i++] = (byte)((uiDeviceSerialNumber >> 8) & 0xFF);
				byLongAddress[i++] = (byte)((uiDeviceSerialNumber) & 0xFF);
				
				device.SetAttribute(_cstrATTR_LONGADDRESS, CAttrVarValue.ConvertByteArrayToString(byLongAddress));
				
				devices.AppendChild(device);
			}
			// The finished XML goes into the offline value of DeviceAddressData, even though the
			// variable holding it is named online.
			CAttrVarValueOnline = _db.GetAttrVarValue(Types.eOnOfflineIdx.offline, _db.GetTLOId(enumTLO.DeviceAddressData));
			CAttrVarValueOnline.SetValue(devicesDoc.InnerXml, null);

			_Progress.Stop();
			RunNewState(enumMethodState.enMsFinal);
		}

		/// <summary>
		/// Further ticks are stopped before disposing; finally disposes the timer even when Change
		/// throws, and clearing the field makes a second call do nothing.
		/// </summary>
		private void StopTimer()
		{
			if (_waitTimer != null)
			{
				try
				{
					_waitTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
				}
				finally
				{
					_waitTimer.Dispose();
				}
				_waitTimer = null;
			}
		}

		#endregion Method helpers

		# region ISDKAsyncStatus Members

		/// <summary>
		/// These interface members keep no state: reads return null or Idle and writes are
		/// discarded.
		/// </summary>
		public object WorkerData
		{
			get { return null; }
			set { }
		}

		public object Result
		{
			get { return null; }
			set { }
		}

		public object OwnerData
		{
			get { return null; }
			set { }
		}

		public string ErrorInformation
		{
			get { return null; }
			set { }
		}

		public enumSDKAsyncStatus Status
		{
			get { return enumSDKAsyncStatus.enumSDKAsyncStatusIdle; }
			set { }
		}
		#endregion
	}
	#endregion CMethod

	#region CTLO
	/// <summary>
	/// Base class for the different TLO Types
	/// </summary>
	public class CTLO : System.IComparable
	{
		private Types.eTLOKind _enKind = Types.eTLOKind.unknown;
		private string _sIdName = string.Empty;
		private short _shTloId = 0;
		/// <summary>
		/// Attribute slots are indexed by attribute type id, so valid ids are 0 to 12; GetAttr
		/// throws outside that range.
		/// </summary>
		public const int _ciMaxAttributes = 13;

		protected CAttr[] _CAttrs = new CAttr[_ciMaxAttributes];
		protected CTLO _CopiedRef = null;

		public CTLO(Types.eTLOKind eKind, string sIdName)
		{
			_enKind = eKind;
			_sIdName = sIdName;
		}

		public CTLO(CTLO src)
		{
			_enKind = src._enKind;
			_sIdName = src._sIdName;
			_shTloId = src._shTloId;

			// Attributes already copied in this pass are reused through their copied reference
			// instead of being copied again, so an attribute shared by several TLOs stays shared
			// among the copies.
			for (int i = 0; i < _ciMaxAttributes; i++)
			{
				CAttr attrSrc = src._CAttrs[i];
				if (attrSrc != null)
				{
					if (attrSrc.GetCopiedRef() != null)
					{
						_CAttrs[i] = attrSrc.GetCopiedRef();
					}
					else
					{
						_CAttrs[i] = attrSrc.Copy();
					}
				}
			}
			// Marks the source as copied so later copies that meet this TLO reuse this instance;
			// ClearCopiedRef has to run after the copy pass, or a later pass would hand out these
			// stale copies.
			src._CopiedRef = this;
		}
		public CTLO GetCopiedRef()
		{
			return _CopiedRef;
		}

		public void ClearCopiedRef()
		{
			_CopiedRef = null;
			for (int i = 0; i < _ciMaxAttributes; i++)
			{
				CAttr attrDst = _CAttrs[i];
				if (attrDst != null)
				{
					attrDst.ClearCopiedRef();
				}
			}
		}

		/// <summary>
		/// Set the Id of the Attribute and all contained attributes
		/// </summary>
		/// <param name="shTloId">Id</param>
		public void SetId(short shTloId)
		{
			// The id is pushed to every attribute present now; an attribute added later needs
			// another call, as SetDisplayFormat and SetEditFormat do.
			_shTloId = shTloId;

			for (int i = 0; i < _ciMaxAttributes; i++)
			{
				CAttr attrDst = _CAttrs[i];
				if (attrDst != null)
				{
					_CAttrs[i].SetTloId(_shTloId);
				}
			}
		}
		/// <summary>
		/// The base version returns null; each concrete TLO kind overrides it with a call to its
		/// copy constructor.
		/// </summary>
		public virtual CTLO Copy()
		{
			return null;
		}
		/// <summary>
		/// Get an attribute of the TLO
		/// </summary>
		/// <param name="iAttributeTypeId">Id of the attribute</param>
		/// <returns>Returns the attribute</returns>
		public CAttr GetAttr(short iAttributeTypeId)
		{
			// Returns null for a slot the constructor did not fill.
			return _CAttrs[(int)iAttributeTypeId];
		}
		/// <summary>
		/// Let all attributes of this TLO refer to offline or online
		/// </summary>
		/// <param name="enOnOffline">offline or online</param>

		public void SetOnOffline(Types.eOnOfflineIdx enOnOffline)
		{
			for (int i = 0; i < _ciMaxAttributes; i++)
			{
				CAttr attrDst = _CAttrs[i];
				if (attrDst != null)
				{
					_CAttrs[i].OnOffline = enOnOffline;
				}
			}
		}
		public void MarkDirty()
		{
			for (int i = 0; i < _ciMaxAttributes; i++)
			{
				CAttr attrDst = _CAttrs[i];
				if (attrDst != null)
				{
					attrDst.MarkDirty();
				}
			}
		}
		public void Recalc()
		{
			for (int i = 0; i < _ciMaxAttributes; i++)
			{
				CAttr attrDst = _CAttrs[i];
				if (attrDst != null)
				{
					attrDst.Recalc();
				}
			}
		}
		/// <summary>
		/// Name of the TLO
		/// </summary>
		public string Name
		{
			get { return _sIdName; }
		}
		/// <summary>
		/// Id of the TLO
		/// </summary>
		public short TloId
		{
			get { return _shTloId; }
		}
		public Types.eTLOKind Kind
		{
			get { return _enKind; }
		}
		#region IComparable Members

		/// <summary>
		/// Compares names with String.Compare, which is culture-sensitive; obj must be a CTLO or
		/// the cast throws.
		/// </summary>
		public virtual int CompareTo(object obj)
		{
			return String.Compare(_sIdName, ((CTLO)obj)._sIdName);
		}
		#endregion
	}
	#endregion CTLO

	#region CTLOmenu
	/// <summary>
	/// TLO menu class.
	/// Derives from <see cref="CTLO"/>
	/// </summary>
	public class CTLOmenu : CTLO
	{

		/// <summary>
		/// Constructor for menu TLO with Label, Help, Items, Validity and Style
		/// </summary>
		/// <param name="sIdName">TLO Name</param>
		/// <param name="attrMenuLabel">Label Attribute</param>
		/// <param name="attrMenuHelp">Help Attribute</param>
		/// <param name="attrMenuItems">Items Attribute</param>
		/// <param name="attrMenuValidity">Validity Attribute</param>
		/// <param name="attrMenuStyle">Style Attribute</param>
		public CTLOmenu(string sIdName, CAttrMenuLabel attrMenuLabel, CAttrMenuHelp attrMenuHelp, CAttrMenuItems attrMenuItems, CAttrMenuValidity attrMenuValidity, CAttrMenuStyle attrMenuStyle)
			: base(Types.eTLOKind.menu, sIdName)
		{
			// Menu slots: 0 label, 1 help, 2 items, 3 validity, 5 style; slot 4 is left empty.
			_CAttrs[0] = attrMenuLabel;
			_CAttrs[1] = attrMenuHelp;
			_CAttrs[2] = attrMenuItems;
			_CAttrs[3] = attrMenuValidity;
			_CAttrs[5] = attrMenuStyle;
		}
		/// <summary>
		/// Constructor for menu TLO with Label, Help, and Items attribute
		/// </summary>
		/// <param name="sIdName">TLO Name</param>
		/// <param name="attrMenuLabel">Labal Attribute</param>
		/// <param name="attrMenuItems">Items Attribute</param>
		/// <param name="attrMenuStyle">Style Attribute</param>
		public CTLOmenu(string sIdName, CAttrMenuLabel attrMenuLabel, CAttrMenuItems attrMenuItems, CAttrMenuStyle attrMenuStyle)
			: base(Types.eTLOKind.menu, sIdName)
		{
			_CAttrs[0] = attrMenuLabel;
			_CAttrs[2] = attrMenuItems;
			_CAttrs[5] = attrMenuStyle;
		}
		/// <summary>
		/// Constructor for menu TLO with Label, Help, and Items attribute
		/// </summary>
		/// <param name="sIdName">TLO Name</param>
		/// <param name="attrMenuLabel">Labal Attribute</param>
		/// <param name="attrMenuItems">Items Attribute</param>
		public CTLOmenu(string sIdName, CAttrMenuLabel attrMenuLabel, CAttrMenuItems attrMenuItems)
			: base(Types.eTLOKind.menu, sIdName)
		{
			_CAttrs[0] = attrMenuLabel;
			_CAttrs[2] = attrMenuItems;
		}
		/// <summary>
		/// Constructor for copy
		/// </summary>
		/// <param name="src">source</param>
		public CTLOmenu(CTLOmenu src) : base((CTLO)src) { }
		/// <summary>
		/// Copy
		/// </summary>
		/// <returns>Returns a copy of this object</returns>
		public override CTLO Copy()
		{
			return new CTLOmenu(this);
		}
	}
	#endregion CTLOmenu
	
	#region CTLOmethod
	/// <summary>
	/// TLO class for methods
	/// Derives from <see cref="CTLO"/>
	/// </summary>
	public class CTLOmethod : CTLO
	{
		/// <summary>
		/// Constructor for method TLO with Label, Help, Validity and Execute attributes
		/// </summary>
		/// <param name="sName">TLO Name</param>
		/// <param name="attrMetLabel">Label Attribute</param>
		/// <param name="attrMetHelp">Help Attribute</param>
		/// <param name="attrMetValid">Validity Attribute</param>
		/// <param name="attrMetExec">Execute Attribute</param>
		public CTLOmethod(string sName, CAttrMethodLabel attrMetLabel, CAttrMethodHelp attrMetHelp,
			CAttrMethodValidity attrMetValid, CAttrMethodExec attrMetExec)
			: base(Types.eTLOKind.method, sName)
		{
			// Method attributes are placed by their attribute type id rather than by literal
			// index.
			_CAttrs[(short)CAttr.AttributeTypeId.Label] = attrMetLabel;
			_CAttrs[(short)CAttr.AttributeTypeId.Help] = attrMetHelp;
			_CAttrs[(short)CAttr.AttributeTypeId.Validity] = attrMetValid;
			_CAttrs[(short)CAttr.AttributeTypeId.Execute] = attrMetExec;
		}
		/// <summary>
		/// Constructor for copy
		/// </summary>
		/// <param name="src">Source</param>
		public CTLOmethod(CTLOmethod src) : base((CTLO)src) { }
		/// <summary>
		/// Copy
		/// </summary>
		/// <returns>Returns a copy of this object</returns>
		public override CTLO Copy()
		{
			return new CTLOmethod(this);
		}
	}
	#endregion CTLOmethod

	#region CTLOvariable
	/// <summary>
	/// Variable class.
	/// Derives from <see cref="CTLO"/>
	/// </summary>
	public class CTLOvariable : CTLO
	{
		/// <summary>
		/// Constructor for variable TLO with Label, Help, Handling, Validity, Range, Unit, Type, and Value attribute 
		/// </summary>
		/// <param name="sName">TLO Name</param>
		/// <param name="attrVarLabel">Label Attribute</param>
		/// <param name="attrVarHelp">Help Attribute</param>
		/// <param name="attrVarHand">Handling Attribute</param>
		/// <param name="attrVarValid">Validity Attribute</param>
		/// <param name="attrVarRange">Range Attribute</param>
		/// <param name="attrVarUnit">Unit Attribute</param>
		/// <param name="attrVarType">Type Attribute</param>
		/// <param name="attrVarValue">Value Attribute</param>
		public CTLOvariable(string sName, CAttrVarLabel attrVarLabel, CAttrVarHelp attrVarHelp,
			CAttrVarHandling attrVarHand, CAttrVarValidity attrVarValid, CAttrVarRange attrVarRange,
			CAttrVarUnit attrVarUnit, CAttrVarType attrVarType, CAttrVarValue attrVarValue)
			: base(Types.eTLOKind.variable, sName)
		{
			// Slots 0 to 8 hold label, help, handling, validity, range, unit, type, value and
			// enums; every constructor here puts the value in slot 7 and the label in slot 0.
			_CAttrs[0] = attrVarLabel;
			_CAttrs[1] = attrVarHelp;
			_CAttrs[2] = attrVarHand;
			_CAttrs[3] = attrVarValid;
			_CAttrs[4] = attrVarRange;
			_CAttrs[5] = attrVarUnit;
			_CAttrs[6] = attrVarType;
			_CAttrs[7] = attrVarValue;
		}
		/// <summary>
		/// Constructor for variable TLO with Label, Help, Handling, Validity, Range, Unit, Type,Value and Enums attribute 
		/// </summary>
		/// <param name="sName">TLO Name</param>
		/// <param name="attrVarLabel">Label Attribute</param>
		/// <param name="attrVarHelp">Help Attribute</param>
		/// <param name="attrVarHand">Handling Attribute</param>
		/// <param name="attrVarValid">Validity Attribute</param>
		/// <param name="attrVarRange">Range Attribute</param>
		/// <param name="attrVarUnit">Unit Attribute</param>
		/// <param name="attrVarType">Type Attribute</param>
		/// <param name="attrVarValue">Value Attribute</param>
		/// <param name="attrVarEnums">Enums Attribute</param>
		public CTLOvariable(string sName, CAttrVarLabel attrVarLabel, CAttrVarHelp attrVarHelp,
			CAttrVarHandling attrVarHand, CAttrVarValidity attrVarValid, CAttrVarRange attrVarRange,
			CAttrVarUnit attrVarUnit, CAttrVarType attrVarType, CAttrVarValue attrVarValue,
			CAttrVarEnums attrVarEnums)
			: base(Types.eTLOKind.variable, sName)
		{
			_CAttrs[0] = attrVarLabel;
			_CAttrs[1] = attrVarHelp;
			_CAttrs[2] = attrVarHand;
			_CAttrs[3] = attrVarValid;
			_CAttrs[4] = attrVarRange;
			_CAttrs[5] = attrVarUnit;
			_CAttrs[6] = attrVarType;
			_CAttrs[7] = attrVarValue;
			_CAttrs[8] = attrVarEnums;
		}
		/// <summary>
		/// Constructor for variable TLO with Label, Help, and Value attribute 
		/// </summary>
		/// <param name="sName">TLO Name</param>
		/// <param name="attrVarLabel">Label Attribute</param>
		/// <param name="attrVarHelp">Help Attribute</param>
		/// <param name="attrVarValue">Value Attribute</param>
		public CTLOvariable(string sName, CAttrVarLabel attrVarLabel, CAttrVarHelp attrVarHelp,
			CAttrVarValue attrVarValue)
			: base(Types.eTLOKind.variable, sName)
		{
			_CAttrs[0] = attrVarLabel;
			_CAttrs[1] = attrVarHelp;
			_CAttrs[7] = attrVarValue;
		}
		/// <summary>
		/// Constructor for variable TLO with Label and Value attribute
		/// </summary>
		/// <param name="sName">TLO Name</param>
		/// <param name="attrVarLabel">Label Attribute</param>
		/// <param name="attrVarValue">Value Attribute</param>
		public CTLOvariable(string sName, CAttrVarLabel attrVarLabel,
			CAttrVarValue attrVarValue)
			: base(Types.eTLOKind.variable, sName)
		{
			_CAttrs[0] = attrVarLabel;
			_CAttrs[7] = attrVarValue;
		}
		/// <summary>
		/// Constructor for variable TLO with Value attribute
		/// </summary>
		/// <param name="sName">TLO Name</param>
		/// <param name="attrVarValue">Value Attribute</param>
		public CTLOvariable(string sName, CAttrVarValue attrVarValue)
			: base(Types.eTLOKind.variable, sName)
		{
			_CAttrs[7] = attrVarValue;
		}
		/// <summary>
		/// Constructor for Label TLO with Label attribute
		/// </summary>
		/// <param name="sName">TLO Name</param>
		/// <param name="attrVarLabel">Label Attribute</param>
		public CTLOvariable(string sName, CAttrVarLabel attrVarLabel)
			: base(Types.eTLOKind.variable, sName)
		{
			_CAttrs[0] = attrVarLabel;
		}
		public CTLOvariable(CTLOvariable src) : base((CTLO)src) { }
		/// <summary>
		/// Copy
		/// </summary>
		/// <returns>Returns a copy of this object</returns>
		public override CTLO Copy()
		{
			return new CTLOvariable(this);
		}
		/// <summary>
		/// Custom DisplayFormat
		/// </summary>
		/// <param name="displayFormatAttribute">Custom display format attribute</param>
		public void SetDisplayFormat(CAttr displayFormatAttribute)
		{
			// Only an attribute whose type id is DisplayFormat is accepted; anything else, or
			// null, is ignored. SetId runs again so the new attribute carries this TLO's id.
			if (displayFormatAttribute != null && displayFormatAttribute.AttributeTypeId ==(short)CAttr.AttributeTypeId.DisplayFormat )
			{
				_CAttrs[(int)CAttr.AttributeTypeId.DisplayFormat] = displayFormatAttribute;
				SetId((short)(TloId));
			}
		}

		/// <summary>
		/// Custom EditFormat
		/// </summary>
		/// <param name="editFormatAttribute">Custom edit format attribute</param>
		public void SetEditFormat(CAttr editFormatAttribute)
		{
			// Only an attribute whose type id is EditFormat is accepted; SetId then gives it this
			// TLO's id.
			if (editFormatAttribute != null && editFormatAttribute.AttributeTypeId == (short)CAttr.AttributeTypeId.EditFormat)
			{
				_CAttrs[(int)CAttr.AttributeTypeId.EditFormat] = editFormatAttribute;
				SetId((short)(TloId));
			}
		}

		/// <summary>
		/// Overridden to compare labels.
		/// </summary>
		/// <param name="obj">Object to compare with.</param>
		/// <returns></returns>
		public override int CompareTo(object obj)
		{
			string me = Name;
			string other = ((CTLO)obj).Name;

			// Variables sort by label text when they have one and by name otherwise.
			CAttrVarLabel meLabel = _CAttrs[(short)CAttr.AttributeTypeId.Label] as CAttrVarLabel;
			if (meLabel != null)
			{
				me = meLabel.GetValue();
			}

			// The other side's label is taken from slot 0; when that slot holds no variable label,
			// as with a menu or method, its name is used.
			meLabel = ((CTLO)obj).GetAttr(0) as CAttrVarLabel;
			if (meLabel != null)
			{
				other = meLabel.GetValue();
			}

			return String.Compare(me, other);
		}
	}
	#endregion CTLOvariable
}
