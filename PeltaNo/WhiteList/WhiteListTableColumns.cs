/*
 * Builds and fills a C1FlexGrid table that lists instruments with a manufacturer, a hexadecimal
 * extended identifier, a whitelisted flag and a delete icon. WhiteListTableColumns lays the
 * columns out once: it disables editing everywhere, adds the custom columns and appends a right
 * spacer. WhiteListDataController then fills one row per instrument item. It sends the whitelisted
 * flag through the shared DataController together with a WhiteListCellAppearance. That appearance
 * sets the NormalValue style on cells, so WhiteListTableStyles must register that style on the
 * grid before any row is filled.
 */
using System;
using System.Drawing;
using System.IO;

using DeviceDriver;

using SDKTYPELIBLib;
using C1.Win.C1FlexGrid;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.GenericUI.Framework.Configuration;


using ZenbeFen.Wgw.Pf.Serializable;

using PeltaNo.Common;

namespace PeltaNo.WhiteList {

  /// <summary>
  /// Abstract class to have all columns of the white list table in one place.
  /// This makes it easier to enable or disable complete function parts.
  /// </summary>
  abstract class WhiteListTableColumns {
    /// <summary>
    /// Width values passed to TableColumns when each column is created. They are static fields
    /// rather than constants, so they can be changed at run time before InitializeTableColumns
    /// runs.
    /// </summary>
    public struct ColumnSize
    {
      public static int MinimalManufacturerColumnSize = 100;
      public static int MinimalExtendedIdColumnSize  = 150;
      public static int MinimalWhitelistedColumnSize = 70;
      public static int MinimalDeleteColumnSize      = 70;
      public static int RightSpacerColumnSize        = 50;
    }

    /// <summary>
    /// These strings are the grid column keys used by Cols lookups, SetData and GetUserData. Any
    /// literal such as "Delete" or "Whitelisted" elsewhere must match them exactly, including the
    /// "ExtendendId" spelling.
    /// </summary>
    public struct ColumName
    {
      public const string Manufacturer      = "Manufacturer";
      public const string ExtendendId       = "ExtendendId";
      public const string Whitelisted       = "Whitelisted";
      public const string Delete            = "Delete";
      public const string RightSpacer       = "RightSpacer";
    }

    /// <summary>
    /// Lists the four data columns; RightSpacer is left out because it carries no data.
    /// </summary>
    public static readonly string[] AllColumns      = new string[] {ColumName.Manufacturer, 
                                                                    ColumName.ExtendendId, 
                                                                    ColumName.Whitelisted, 
                                                                    ColumName.Delete};

    public static readonly string[] EditableColumns = new string[] {ColumName.Whitelisted};

    /// <summary>
    /// The Delete column must already exist, which means InitializeTableColumns has to run before
    /// this is called.
    /// </summary>
    public static void SetDeleteColumnVisibility(C1.Win.C1FlexGrid.C1FlexGrid table, bool visible) {
      table.Cols["Delete"].Visible = visible;
    }

    /// <summary>
    /// Editing is disabled for every column before the custom columns are added. The spacer is
    /// appended last so it stays the rightmost column.
    /// </summary>
    public static void InitializeTableColumns(C1.Win.C1FlexGrid.C1FlexGrid table) {
      TableColumns.DisableEditingForAllColumns(table);
      AddCustomColumns(table);

      // Add right spacer column at the end
      TableColumns.AddTableColumn(table, ColumName.RightSpacer, "", ColumnSize.RightSpacerColumnSize, false);
    }

    /// <summary>
    /// Order matters: the manufacturer column goes to index 5 before the extended id goes to index
    /// 6, which keeps them adjacent. Whitelisted and Delete are appended after whatever columns
    /// already exist.
    /// </summary>
    private static void AddCustomColumns(C1.Win.C1FlexGrid.C1FlexGrid table) {
      AddManufacturerColumn(table);
      AddExtendedUniqueIdentifierColumn(table);
      AddTableWhiteListStatusColumn(table);
      AddTableDeleteColumn(table);
    }

    private static void AddManufacturerColumn(C1.Win.C1FlexGrid.C1FlexGrid table) {
      // Inserted at a fixed index rather than appended. This is the only custom column that allows
      // sorting.
      Column column = TableColumns.InsertTableColumn(table, 5, ColumName.Manufacturer, "#manufacturer#", ColumnSize.MinimalManufacturerColumnSize, false);
      column.DataType = typeof(string);
      column.AllowSorting = true;
    }

    private static void AddExtendedUniqueIdentifierColumn(C1.Win.C1FlexGrid.C1FlexGrid table) {
      Column column = TableColumns.InsertTableColumn(table, 6, ColumName.ExtendendId, "#extendendId#", ColumnSize.MinimalExtendedIdColumnSize, false);
      column.DataType = typeof(string);
      column.AllowSorting = false;
    }

    private static void AddTableWhiteListStatusColumn(C1.Win.C1FlexGrid.C1FlexGrid table) {
      Column column = TableColumns.AddTableColumn(table, ColumName.Whitelisted, "#whitelisted#", ColumnSize.MinimalWhitelistedColumnSize, false);
      // A bool data type makes C1FlexGrid show this column as a checkbox.
      column.DataType = typeof(bool);
      column.AllowSorting = false;
    } 
  
    private static void AddTableDeleteColumn(C1.Win.C1FlexGrid.C1FlexGrid table) {
      Column column = TableColumns.AddTableColumn(table, ColumName.Delete, "#delete#", ColumnSize.MinimalDeleteColumnSize, false);
      // No data type is set because the content of each cell is an image, set per row by
      // UpdateCellDataForDeleteColumn and centred here.
      column.ImageAlign = ImageAlignEnum.CenterCenter;
      column.AllowSorting = false;
    } 
  }

  /// <summary>
  /// Data controller for the white list table control
  /// </summary>
  abstract class WhiteListDataController {
    /// <summary>
    /// Adds device configuration to grid
    /// </summary>
    public static void AddInstrumentItem(C1.Win.C1FlexGrid.C1FlexGrid table, Row row, InstrumentItemType cdesc, SetDatasetModifiedDelegate setDatasetModifiedState) {
      // The status may be null; FillRowData replaces a null status with a default instance.
      WhiteListStatusType whiteListStatus  = null;
      whiteListStatus = cdesc.WhiteListStatus;

      FillRowData(table, row.Index, cdesc, whiteListStatus, setDatasetModifiedState);
      // Rows are made editable here, but AddTreeFinished later switches editing off again for row
      // 1.
      row.AllowEditing = true;
    }

    /// <summary>
    /// The device informations are written into a row.
    /// </summary>
    private static void FillRowData(C1.Win.C1FlexGrid.C1FlexGrid table, int row, InstrumentItemType item, WhiteListStatusType whiteListStatus, SetDatasetModifiedDelegate setDatasetModifiedState) {
      // A default WhiteListStatusType stands in for a missing status, so reading Active below
      // cannot fail on null.
      if (whiteListStatus == null){
        whiteListStatus = new WhiteListStatusType();
      }

      UpdateCellDataForManufacturerColumn(table, row, item); 
      UpdateCellDataForExtendedUniqueIdentifierColumn(table, row, item);
      // Unlike the other cells, the whitelisted value goes through UpdateCellData as a container
      // holding the item and its Active flag. This applies the cell appearance and the
      // dataset-modified callback.
      UpdateCellData(table, row, WhiteListTableColumns.ColumName.Whitelisted, new WhiteListStatusContainer(item, whiteListStatus.Active), setDatasetModifiedState);
      UpdateCellDataForDeleteColumn(table, row);
    }

    private static void UpdateCellDataForManufacturerColumn(C1.Win.C1FlexGrid.C1FlexGrid table, int row, InstrumentItemType item) {
      table.SetData(row, WhiteListTableColumns.ColumName.Manufacturer, item.ManufacturerName);
    }

    private static void UpdateCellDataForExtendedUniqueIdentifierColumn(C1.Win.C1FlexGrid.C1FlexGrid table, int row, InstrumentItemType item) {
      // Each part is upper-case hex, zero-padded to a minimum width. For example, type code 0x1A2
      // and device id 0x3F give "01A2" + "00003F" = "01A200003F". Larger values produce a longer
      // string.
      string extendedId = item.ExpandedDeviceTypeCode.ToString("X4") + item.DeviceId.ToString("X6");
      table.SetData(row, WhiteListTableColumns.ColumName.ExtendendId, extendedId);
    }

    public static void UpdateCellData(C1.Win.C1FlexGrid.C1FlexGrid table, int row, string columnName, ValueContainer value, SetDatasetModifiedDelegate setDatasetModifiedState) {
      // A new appearance object is created on every call; it holds no state.
      WhiteListCellAppearance cellAppearance = new WhiteListCellAppearance();
      DataController.UpdateCellData(table, row, columnName, value, setDatasetModifiedState, cellAppearance);
    }

    private static void UpdateCellDataForDeleteColumn(C1.Win.C1FlexGrid.C1FlexGrid table, int row) {
      // The image is loaded from disk again for every row. Image.FromFile throws if
      // DeletePicture.gif is missing from the configuration path.
      Image deletePicture = Image.FromFile(Path.Combine(CConfiguration.UIConfigurationPath, "DeletePicture.gif"));
      table.SetCellImage(row, table.Cols["Delete"].Index, deletePicture);
    }
  }

  /// <summary>
  /// Labels used in white list table
  /// </summary>
  abstract class WhiteListLabels {
    /// <summary>
    /// Pairs label identifiers with the column keys; the RightSpacer column has no label.
    /// </summary>
    public static readonly TableColumnLabel[] TableColumnLabels = new TableColumnLabel[] {new TableColumnLabel (enumTLO.label_white_list_column_manufacturer, WhiteListTableColumns.ColumName.Manufacturer),
                                                                                           new TableColumnLabel (enumTLO.label_white_list_column_unique_id,  WhiteListTableColumns.ColumName.ExtendendId),
                                                                                           new TableColumnLabel (enumTLO.label_white_list_column_whitelisted,WhiteListTableColumns.ColumName.Whitelisted),
                                                                                           new TableColumnLabel (enumTLO.label_white_list_column_delete,     WhiteListTableColumns.ColumName.Delete)
  }; 
  }

  abstract class WhiteListTableStyles
  {
    /// <summary>
    /// This style is added empty, and the code here never sets any of its attributes.
    /// </summary>
    public const string NormalValue = "NormalValue";

    public static void InitializeTableStyles(C1.Win.C1FlexGrid.C1FlexGrid table) {
      table.Styles.Add(NormalValue);
    }
  }

  /// <summary>
  /// ITableCellAppearance Summary.
  /// </summary>
  class WhiteListCellAppearance : ITableCellAppearance {
    #region ITableCellAppearance implementation
    /// <summary>
    /// Only cells whose user data is a ValueContainer are styled, and they always get NormalValue.
    /// Other cells are left unchanged.
    /// </summary>
    public void Update(C1.Win.C1FlexGrid.C1FlexGrid table, int row, string colName) {
      Column column = table.Cols[colName];
      ValueContainer valueContainer = table.GetUserData(row, column.Index) as ValueContainer;

      if (valueContainer!=null) {
        string style = WhiteListTableStyles.NormalValue;
       
        table.SetCellStyle(row, column.Index, style);
      } 
    }
    #endregion
  }
}
