namespace DeviceDriver
{
	/// <summary>
	/// The texts that the screens of every device type share and that the device's own label
	/// table (CLabel) doesn't hold: column captions, substitution value options, units of the
	/// measurement list, the menus and methods of the white list, substitution value, downstream
	/// communication and Modbus coils/holding register screens. AddLabels adds them to a label
	/// table; a key the table already holds keeps its text.
	/// </summary>
	internal static class CLabelCommon
	{
		internal static void AddLabels(CLabel label)
		{
			if (label == null)
			{
				return;
			}

			#region Substitution values

			// The options' codes are those of the screen's options (KeepLastValue 0 .. IndividualValue 5),
			// the values of var_substitution_values_global_substitution_value.
			Add(label, enumTLO.enum_substitutionValueType_KeepLastValue, "Keep Last Value|jp|最終値を保持", 0);
			Add(label, enumTLO.enum_substitutionValueType_NaN1, "NaN 1|jp|NaN 1", 1);
			Add(label, enumTLO.enum_substitutionValueType_NaN2, "NaN 2|jp|NaN 2", 2);
			Add(label, enumTLO.enum_substitutionValueType_Upscale, "Upscale|jp|アップスケール", 3);
			Add(label, enumTLO.enum_substitutionValueType_Downscale, "Downscale|jp|ダウンスケール", 4);
			Add(label, enumTLO.enum_substitutionValueType_IndividualSubstitutionValue, "Individual Value|jp|個別の値", 5);
			Add(label, enumTLO.label_age_warning_threshold, "Age Warning Threshold|jp|経過時間 警告しきい値");
			Add(label, enumTLO.label_age_error_threshold, "Age Error Threshold|jp|経過時間 エラーしきい値");

			#endregion

			#region Measurement list

			Add(label, enumTLO.label_pv_age, "PV Age|jp|PV 経過時間");
			Add(label, enumTLO.label_unit_temperature_short, "°C|jp|°C");
			Add(label, enumTLO.label_connection_unit_ah, "Ah|jp|Ah");
			Add(label, enumTLO.label_connection_unit_dbm, "dBm|jp|dBm");

			#endregion

			#region Instrument list, white list, downstream communication

			Add(label, enumTLO.label_communication_status_join_key_change_pending, "Join Key Change Pending|jp|ネットワークパスワード 変更保留中");
			Add(label, enumTLO.label_white_list_column_manufacturer, "Manufacturer|jp|製造者");
			Add(label, enumTLO.label_white_list_column_unique_id, "Unique ID|jp|固有ID");
			Add(label, enumTLO.label_white_list_column_whitelisted, "Whitelisted|jp|ホワイトリスト登録済み");
			Add(label, enumTLO.label_white_list_column_delete, "Delete|jp|削除");
			Add(label, enumTLO.label_downstream_communication_column_upload_period, "Upload Period|jp|アップロード周期");
			Add(label, enumTLO.label_downstream_communication_column_hart_index, "HART Index|jp|HART インデックス");
			Add(label, enumTLO.label_downstream_communication_column_number_of_variables, "Number of Variables|jp|変数の数");
			Add(label, enumTLO.label_downstream_communication_column_disable, "Disable|jp|無効化");

			#endregion

			#region White list, substitution values, downstream communication, Modbus coils and holding register

			Add(label, enumTLO.root_menu_white_list, "White List|jp|ホワイトリスト");
			Add(label, enumTLO.method_read_white_list, "Read White List|jp|ホワイトリストの読み込み");
			Add(label, enumTLO.method_delete_from_white_list, "Delete from White List|jp|ホワイトリストから削除");
			Add(label, enumTLO.root_menu_substitution_value, "Substitution Values|jp|代替値");
			Add(label, enumTLO.method_read_substitution_values, "Read Substitution Values|jp|代替値の読み込み");
			Add(label, enumTLO.method_write_substitution_values, "Write Substitution Values|jp|代替値の書き込み");
			Add(label, enumTLO.var_substitution_values_global_substitution_value, "Substitution Value (all devices)|jp|代替値（全デバイス）");
			Add(label, enumTLO.var_substitution_values_global_user_defined_value, "Individual Value (all devices)|jp|個別の値（全デバイス）");
			Add(label, enumTLO.var_substitution_values_global_warning_threshold, "Age Warning Threshold (all devices)|jp|経過時間 警告しきい値（全デバイス）");
			Add(label, enumTLO.var_substitution_values_global_error_threshold, "Age Error Threshold (all devices)|jp|経過時間 エラーしきい値（全デバイス）");
			Add(label, enumTLO.root_menu_downstream_communication, "Downstream Communication|jp|ダウンストリーム通信");
			Add(label, enumTLO.method_read_downstream_periods, "Read Downstream Periods|jp|ダウンストリーム周期の読み込み");
			Add(label, enumTLO.method_write_downstream_periods, "Write Downstream Periods|jp|ダウンストリーム周期の書き込み");
			Add(label, enumTLO.menu_parameter_coils, "Coils|jp|コイル");
			Add(label, enumTLO.menu_parameter_holding_register, "Holding Register|jp|ホールディング レジスタ");
			Add(label, enumTLO.method_write_modbus_list_coils, "Write Modbus List (Coils)|jp|Modbusリストの書き込み（コイル）");
			Add(label, enumTLO.method_write_modbus_list_holding_register, "Write Modbus List (Holding Register)|jp|Modbusリストの書き込み（ホールディング レジスタ）");

			#endregion
		}

		/// <summary>
		/// Adds the text unless the table already holds the key (GetLabel gives "#key#" for a key
		/// it doesn't hold).
		/// </summary>
		private static void Add(CLabel label, enumTLO eTlo, string sLabel)
		{
			if (label.GetLabel(eTlo) == "#" + eTlo.ToString() + "#")
			{
				label.Add(eTlo, sLabel);
			}
		}

		/// <summary>
		/// The same for an option of an enumeration: its text and its code.
		/// </summary>
		private static void Add(CLabel label, enumTLO eTlo, string sLabel, int iValue)
		{
			if (label.GetLabel(eTlo) == "#" + eTlo.ToString() + "#")
			{
				label.Add(eTlo, sLabel, iValue);
			}
		}
	}
}
