namespace DeviceDriver
{
	/// <summary>
	/// The texts that the screens of every device type share and that the device's own label
	/// table (CLabel) doesn't hold: column captions, substitution value options, units of the
	/// measurement list. AddLabels adds them to a label table; a key the table already holds
	/// keeps its text.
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

			Add(label, enumTLO.enum_substitutionValueType_KeepLastValue, "Keep Last Value|jp|最終値を保持");
			Add(label, enumTLO.enum_substitutionValueType_NaN1, "NaN 1|jp|NaN 1");
			Add(label, enumTLO.enum_substitutionValueType_NaN2, "NaN 2|jp|NaN 2");
			Add(label, enumTLO.enum_substitutionValueType_Upscale, "Upscale|jp|アップスケール");
			Add(label, enumTLO.enum_substitutionValueType_Downscale, "Downscale|jp|ダウンスケール");
			Add(label, enumTLO.enum_substitutionValueType_IndividualSubstitutionValue, "Individual Value|jp|個別の値");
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
	}
}
