/*
 * Keeps grid column captions in step with localized labels read from the device. Each
 * TableColumnLabel pairs an enumTLO label with a column name, and InitializeTableColumnLabel
 * registers one observer per pair. A change whose new value is a different string is written to
 * row 0 of the column whose label name matches the notification's identifier. GetLocalizedText
 * separately looks up a label's text by enum name and language through CLabel.
 */
using C1.Win.C1FlexGrid;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using DeviceDriver;
using SDKTYPELIBLib;

namespace PeltaNo.Common
{
    internal class TableColumnLabel
    {
        public enumTLO Label;
        public string ColumnName;

        public TableColumnLabel(enumTLO label, string columnName)
        {
            Label = label;
            ColumnName = columnName;
        }
    }

    internal class LabelAccessor
    {
        private CLabel _label;

        private C1FlexGrid _table;

        private AddObserverDelegate _addObserverFunction;

        private TableColumnLabel[] _tableLabels;

        public LabelAccessor(C1FlexGrid table, AddObserverDelegate addObserverFunction, TableColumnLabel[] tableLabels)
        {
            _label = new CLabel();
            CLabelCommon.AddLabels(_label);

            _table = table;
            _tableLabels = tableLabels;
            _addObserverFunction = addObserverFunction;
        }

        public string GetLocalizedText(string id, string language)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException when id is not an
            // enumTLO member name.
            return ctrlCustomBase.LangText(_label.GetLabel((enumTLO)System.Enum.Parse(typeof(enumTLO), id)), language);
        }

        public void InitializeTableColumnLabel(enumSDKAccessType sdkAccessType)
        {
            for(var i = 0; i < _tableLabels.Length; i++)
            {
                AddLabelObserver(sdkAccessType, _tableLabels[i]);
            }
        }

        private void AddLabelObserver(enumSDKAccessType sdkAccessType, TableColumnLabel label)
        {
            // Each observer watches value, text, locale, language and value-string changes, so a
            // language switch also reaches OnLabelChanged.
            AddObserver(sdkAccessType, label.Label.ToString(),
                        enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_Value | enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_Text |
                        enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_Locale |
                        enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_Language | enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_ValueString,
                        OnLabelChanged);
        }

        private bool AddObserver(enumSDKAccessType sdkAccessType, string varname, enumSDKStdAttributeObserver attrtype, ObserverValueChangedEventHandler handler)
        {
            return _addObserverFunction.Invoke(varname, sdkAccessType, attrtype, handler);
        }

        private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
        {
            // Unchanged values and non-string values, null included, are ignored.
            if(!CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.NewValue is string)
            {
                SetTableColumnLabel(e.DDIdentifier, e.NewValue as string);
            }
        }

        private void SetTableColumnLabel(string identifier, string text)
        {
            var label = GetColumnLabel(identifier);

            if(label != null)
            {
                _table[0, label.ColumnName] = text;
            }
        }

        /// <summary>
        /// Compares the identifier with enum names. The first match wins, and an unknown identifier
        /// returns null, which leaves the grid untouched.
        /// </summary>
        private TableColumnLabel GetColumnLabel(string identifier)
        {
            TableColumnLabel label = null;

            for(var i = 0; i < _tableLabels.Length; i++)
            {
                if(_tableLabels[i].Label.ToString() == identifier)
                {
                    label = _tableLabels[i];
                    break;
                }
            }

            return label;
        }
    }
}
