/*
 * Keeps the header texts of a table's columns in step with the label attributes of device
 * variables. The constructor takes the grid, an observer-registration callback and the pairs of
 * variable and column name. InitializeTableColumnLabel must then be called to register a label
 * observer for each pair. When a label changes to a new string, the pair whose variable name
 * matches the changed identifier is looked up, and the header cell of its column in row 0 is
 * overwritten.
 */
using System;
using C1.Win.C1FlexGrid;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using DeviceDriver;
using SDKTYPELIBLib;

namespace PeltaNo.Common
{
    /// <summary>
    /// Pairs a device variable, whose label attribute supplies the header text, with the name of
    /// the grid column that shows it.
    /// </summary>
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

        /// <summary>
        /// The lookup goes through ctrlCustomBase.LangText with the given text id and language.
        /// </summary>
        public string GetLocalizedText(string id, string language)
        {
            return ctrlCustomBase.LangText(id, language);
        }

        /// <summary>
        /// The caller's access type is used for every registration, so labels can follow either
        /// live or offline data.
        /// </summary>
        public void InitializeTableColumnLabel(enumSDKAccessType sdkAccessType)
        {
            for (int i = 0; i < _tableLabels.Length; i++)
            {
                AddLabelObserver(sdkAccessType, _tableLabels[i]);
            }
        }


        private void AddLabelObserver(enumSDKAccessType sdkAccessType, TableColumnLabel label)
        {
            AddObserver(sdkAccessType, label.Label.ToString(), enumSDKStdAttributeObserver.CHANGED_STD_ATTRIB_LABEL, OnLabelChanged);
        }

        private bool AddObserver(enumSDKAccessType sdkAccessType, string varname, enumSDKStdAttributeObserver attrtype, ObserverValueChangedEventHandler handler)
        {
            return _addObserverFunction(varname, sdkAccessType, attrtype, handler);
        }

        private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
        {
            // Notifications whose value did not change, or whose new value is not a string, leave
            // the header alone.
            if (!(CCommonUsed.VarEquals(e.OldValue, e.NewValue)))
            {
                if (e.NewValue is string)
                {
                    SetTableColumnLabel(e.DDIdentifier, (string)e.NewValue);
                }
            }
        }

        private void SetTableColumnLabel(string identifier, string text)
        {
            TableColumnLabel label = GetColumnLabel(identifier);

            if (label != null)
            {
                _table[0, label.ColumnName] = text;  // the table header is located in the first row
            }            
        }

        /// <summary>
        /// Linear search by enum name. If two pairs share a variable, the first match wins, and an
        /// unknown identifier gives null, so no header is written.
        /// </summary>
        private TableColumnLabel GetColumnLabel(string identifier)
        {
            TableColumnLabel foundItem = null;

            for (int i = 0; i < _tableLabels.Length; i++)
            {
                if (_tableLabels[i].Label.ToString() == identifier)
                {
                    foundItem = _tableLabels[i];
                    break;
                }
            }
            return  foundItem;
        }
    }
}
