using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SDKTYPELIBLib;

using C1.Win.C1FlexGrid;

using ZenbeFen.Wgw.Pf.Serializable;
using ZenbeFen.GenericUI.Framework;

using DeviceDriver;
using ZenbeFen.GenericUI.Framework.SdkLayer;

namespace PeltaNo
{
    public partial class ctrlModBusList
    {
        private System.Windows.Forms.Panel tablePanel;
        private System.Windows.Forms.Panel generatePanel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox _defaultButtonGroupBox;
        private System.Windows.Forms.GroupBox _generateGroupBox;
        private System.Windows.Forms.CheckBox GenerateDeleteAllMappingsFlag;
        private System.Windows.Forms.Button btnapply;
        private System.Windows.Forms.Button btnrefresh;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Panel ControlPanel;
        private System.Windows.Forms.Label labellockmessage;
        private System.Windows.Forms.Label offset;
        private System.Windows.Forms.Label order;
        private System.Windows.Forms.TextBox offsettextBox;
        private System.Windows.Forms.ComboBox comboBoxGenerationOrder;
        private System.Windows.Forms.Button btngeneratedefault;
        private System.Windows.Forms.Button btngenerate;
        private System.Windows.Forms.Label labelmessage;
        private System.Windows.Forms.RadioButton selectTable;
        private System.Windows.Forms.RadioButton selectGenerate;
        private C1FlexGrid _modBusTable;
        private C1FlexGrid _errorListTable;
        private C1FlexGrid _generateTable;

        private void InitializeComponent()
        {
            this.tablePanel = new System.Windows.Forms.Panel();
            this.labelmessage = new System.Windows.Forms.Label();
            this._modBusTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this._errorListTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.generatePanel = new System.Windows.Forms.Panel();
            this._defaultButtonGroupBox = new System.Windows.Forms.GroupBox();
            this.btngeneratedefault = new System.Windows.Forms.Button();
            this.labellockmessage = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this._generateTable = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.comboBoxGenerationOrder = new System.Windows.Forms.ComboBox();
            this.offsettextBox = new System.Windows.Forms.TextBox();
            this.order = new System.Windows.Forms.Label();
            this.offset = new System.Windows.Forms.Label();
            this._generateGroupBox = new System.Windows.Forms.GroupBox();
            this.GenerateDeleteAllMappingsFlag = new System.Windows.Forms.CheckBox();
            this.btngenerate = new System.Windows.Forms.Button();
            this.ControlPanel = new System.Windows.Forms.Panel();
            this.btnapply = new System.Windows.Forms.Button();
            this.btnrefresh = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.selectTable = new System.Windows.Forms.RadioButton();
            this.selectGenerate = new System.Windows.Forms.RadioButton();
            this.tablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._modBusTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorListTable)).BeginInit();
            this.generatePanel.SuspendLayout();
            this._defaultButtonGroupBox.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._generateTable)).BeginInit();
            this._generateGroupBox.SuspendLayout();
            this.ControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tablePanel
            // 
            this.tablePanel.Controls.Add(this.labelmessage);
            this.tablePanel.Controls.Add(this._modBusTable);
            this.tablePanel.Controls.Add(this._errorListTable);
            this.tablePanel.Location = new System.Drawing.Point(8, 80);
            this.tablePanel.Name = "tablePanel";
            this.tablePanel.Size = new System.Drawing.Size(632, 598);
            this.tablePanel.TabIndex = 0;
            this.tablePanel.Text = "Table";
            // 
            // labelmessage
            // 
            this.labelmessage.Location = new System.Drawing.Point(16, 40);
            this.labelmessage.Name = "labelmessage";
            this.labelmessage.Size = new System.Drawing.Size(512, 96);
            this.labelmessage.TabIndex = 8;
            this.labelmessage.Text = "message";
            this.labelmessage.Visible = false;
            // 
            // _modBusTable
            // 
            this._modBusTable.AllowDragging = AllowDraggingEnum.Rows;
            this._modBusTable.AllowSorting = AllowSortingEnum.None;
            this._modBusTable.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.XpThemes;
            this._modBusTable.ColumnInfo = "9,1,0,0,0,85,Columns:0{Width:0;Name:\"index\";Caption:\"INDEX\";}\t1{Width:53;Name:\"" +
                "REGISTER\";Caption:\"Register\";AllowDragging:False;}\t2{Width:71;Name:\"ENDREGISTER" +
                "\";Caption:\"EndRegister\";AllowDragging:False;}\t3{Width:200;Name:\"LONGTAG\";Captio" +
                "n:\"Long Tag\";AllowDragging:False;}\t4{Width:47;Name:\"IOCARD\";Caption:\"card\";Allo" +
                "wDragging:False;}\t5{Width:52;Name:\"CHANNEL\";Caption:\"channel\";AllowDragging:False" +
                ";}\t6{Width:129;Name:\"INFOCODE\";AllowDragging:False;AllowMerging:True;}\t7{Width:28" +
                ";Name:\"MAPPINGCODE\";AllowDragging:False;AllowMerging:True;}\t8{Width:18;Name:\"DELE" +
                "TE\";AllowDragging:False;ImageAlign:CenterCenter;ImageAlignFixed:CenterCenter;}\t";
            this._modBusTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._modBusTable.ExtendLastCol = true;
            this._modBusTable.FocusRect = FocusRectEnum.None;
            this._modBusTable.Location = new System.Drawing.Point(0, 0);
            this._modBusTable.Name = "_modBusTable";
            this._modBusTable.Rows.Count = 1;
            this._modBusTable.Rows.DefaultSize = 17;
            this._modBusTable.SelectionMode = SelectionModeEnum.Row;
            this._modBusTable.ShowSort = false;
            this._modBusTable.Size = new System.Drawing.Size(632, 498);
            this._modBusTable.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;Border:Flat,1,ControlDark,Both;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{TextAlign:LeftBottom;WordWrap:True;}\t";
            this._modBusTable.TabIndex = 6;
            this._modBusTable.TabStop = false;
            this._modBusTable.Tree.Column = 1;
            this._modBusTable.Tree.Indent = 16;
            this._modBusTable.Click += new System.EventHandler(this._ModBusFlexGrid_Click);
            this._modBusTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ModBusFlexGrid_MouseDown);
            this._modBusTable.AfterEdit += new RowColEventHandler(this.ModBusFlexGrid_AfterEdit);
            this._modBusTable.ChangeEdit += new System.EventHandler(this.ModBusFlexGrid_ChangeEdit);
            this._modBusTable.BeforeEdit += new RowColEventHandler(this.ModBusFlexGrid_BeforeEdit);
            // 
            // _errorListTable
            // 
            this._errorListTable.AllowDragging = AllowDraggingEnum.Rows;
            this._errorListTable.AllowSorting = AllowSortingEnum.None;
            this._errorListTable.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.XpThemes;
            this._errorListTable.ColumnInfo = "2,0,0,0,0,85,Columns:0{Width:53;Name:\"REGISTER\";Caption:\"Register\";AllowDragging:F" +
                "alse;AllowEditing:False;}\t1{Name:\"INFO\";Caption:\"Info\";AllowDragging:False;Allow" +
                "Editing:False;}\t";
            this._errorListTable.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._errorListTable.ExtendLastCol = true;
            this._errorListTable.FocusRect = FocusRectEnum.None;
            this._errorListTable.Location = new System.Drawing.Point(0, 498);
            this._errorListTable.Name = "_errorListTable";
            this._errorListTable.Rows.Count = 1;
            this._errorListTable.Rows.DefaultSize = 17;
            this._errorListTable.SelectionMode = SelectionModeEnum.Row;
            this._errorListTable.ShowSort = false;
            this._errorListTable.Size = new System.Drawing.Size(632, 100);
            this._errorListTable.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{TextAlign:LeftBottom;WordWrap:True;Border:Flat,1,ControlDark,Both;}\t";
            this._errorListTable.TabIndex = 7;
            this._errorListTable.TabStop = false;
            this._errorListTable.Tree.Column = 1;
            this._errorListTable.Tree.Indent = 16;
            // 
            // generatePanel
            // 
            this.generatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.generatePanel.Controls.Add(this._defaultButtonGroupBox);
            this.generatePanel.Controls.Add(this.labellockmessage);
            this.generatePanel.Controls.Add(this.panel2);
            this.generatePanel.Controls.Add(this.comboBoxGenerationOrder);
            this.generatePanel.Controls.Add(this.offsettextBox);
            this.generatePanel.Controls.Add(this.order);
            this.generatePanel.Controls.Add(this.offset);
            this.generatePanel.Controls.Add(this._generateGroupBox);
            this.generatePanel.Location = new System.Drawing.Point(8, 80);
            this.generatePanel.Name = "generatePanel";
            this.generatePanel.Size = new System.Drawing.Size(632, 598);
            this.generatePanel.TabIndex = 0;
            this.generatePanel.Text = "Generate";
            this.generatePanel.Visible = false;
            // 
            // _defaultButtonGroupBox
            // 
            this._defaultButtonGroupBox.Controls.Add(this.btngeneratedefault);
            this._defaultButtonGroupBox.Location = new System.Drawing.Point(352, 88);
            this._defaultButtonGroupBox.Name = "_defaultButtonGroupBox";
            this._defaultButtonGroupBox.Size = new System.Drawing.Size(216, 48);
            this._defaultButtonGroupBox.TabIndex = 16;
            this._defaultButtonGroupBox.TabStop = false;
            // 
            // btngeneratedefault
            // 
            this.btngeneratedefault.Location = new System.Drawing.Point(24, 16);
            this.btngeneratedefault.Name = "btngeneratedefault";
            this.btngeneratedefault.Size = new System.Drawing.Size(176, 23);
            this.btngeneratedefault.TabIndex = 13;
            this.btngeneratedefault.Text = "GENERATEDEFAULT";
            this.btngeneratedefault.Click += new System.EventHandler(this.btngeneratedefault_Click);
            // 
            // labellockmessage
            // 
            this.labellockmessage.Location = new System.Drawing.Point(48, 360);
            this.labellockmessage.Name = "labellockmessage";
            this.labellockmessage.Size = new System.Drawing.Size(512, 96);
            this.labellockmessage.TabIndex = 15;
            this.labellockmessage.Text = "message";
            this.labellockmessage.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this._generateTable);
            this.panel2.Location = new System.Drawing.Point(8, 56);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(320, 208);
            this.panel2.TabIndex = 8;
            // 
            // _generateTable
            // 
            this._generateTable.AllowDragging = AllowDraggingEnum.Rows;
            this._generateTable.AllowSorting = AllowSortingEnum.None;
            this._generateTable.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.XpThemes;
            this._generateTable.ColumnInfo = "5,1,0,0,0,85,Columns:0{Width:0;}\t1{Width:0;}\t2{Width:200;Name:\"INFOCODE\";}\t3{Wid" +
                "th:40;Name:\"MAPPINGCODE\";}\t4{Width:18;Name:\"DELETE\";AllowEditing:False;}\t";
            this._generateTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this._generateTable.FocusRect = FocusRectEnum.None;
            this._generateTable.Location = new System.Drawing.Point(0, 0);
            this._generateTable.Name = "_generateTable";
            this._generateTable.Rows.Count = 1;
            this._generateTable.Rows.DefaultSize = 17;
            this._generateTable.SelectionMode = SelectionModeEnum.Row;
            this._generateTable.ShowSort = false;
            this._generateTable.Size = new System.Drawing.Size(316, 204);
            this._generateTable.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;Border:Flat,1,InactiveCaption,Both;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{TextAlign:LeftBottom;WordWrap:True;Border:Flat,1,ControlDark,Both;}\t";
            this._generateTable.TabIndex = 7;
            this._generateTable.TabStop = false;
            this._generateTable.Tree.Column = 1;
            this._generateTable.Tree.Indent = 16;
            this._generateTable.Click += new System.EventHandler(this._GenerateTable_Click);
            this._generateTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenerateFlexGrid_MouseDown);
            this._generateTable.AfterEdit += new RowColEventHandler(this.GenerateTableAfterEdit);
            this._generateTable.ChangeEdit += new System.EventHandler(this.GenerateFlexGrid_ChangeEdit);
            this._generateTable.BeforeEdit += new RowColEventHandler(this.GenerateFlexGrid_BeforeEdit);
            // 
            // comboBoxGenerationOrder
            // 
            this.comboBoxGenerationOrder.Location = new System.Drawing.Point(432, 16);
            this.comboBoxGenerationOrder.Name = "comboBoxGenerationOrder";
            this.comboBoxGenerationOrder.Size = new System.Drawing.Size(168, 21);
            this.comboBoxGenerationOrder.TabIndex = 7;
            // 
            // offsettextBox
            // 
            this.offsettextBox.Location = new System.Drawing.Point(120, 16);
            this.offsettextBox.Name = "offsettextBox";
            this.offsettextBox.Size = new System.Drawing.Size(168, 20);
            this.offsettextBox.TabIndex = 5;
            this.offsettextBox.Text = "1";
            this.offsettextBox.TextChanged += new System.EventHandler(this.offsettextBox_TextChanged);
            this.offsettextBox.Leave += new System.EventHandler(this.offsettextBox_Leave);
            // 
            // order
            // 
            this.order.Location = new System.Drawing.Point(320, 24);
            this.order.Name = "order";
            this.order.Size = new System.Drawing.Size(104, 16);
            this.order.TabIndex = 1;
            this.order.Text = "ORDER";
            // 
            // offset
            // 
            this.offset.Location = new System.Drawing.Point(8, 24);
            this.offset.Name = "offset";
            this.offset.Size = new System.Drawing.Size(104, 16);
            this.offset.TabIndex = 0;
            this.offset.Text = "OFFSET";
            // 
            // _generateGroupBox
            // 
            this._generateGroupBox.Controls.Add(this.GenerateDeleteAllMappingsFlag);
            this._generateGroupBox.Controls.Add(this.btngenerate);
            this._generateGroupBox.Location = new System.Drawing.Point(352, 136);
            this._generateGroupBox.Name = "_generateGroupBox";
            this._generateGroupBox.Size = new System.Drawing.Size(216, 80);
            this._generateGroupBox.TabIndex = 17;
            this._generateGroupBox.TabStop = false;
            // 
            // GenerateDeleteAllMappingsFlag
            // 
            this.GenerateDeleteAllMappingsFlag.Location = new System.Drawing.Point(32, 48);
            this.GenerateDeleteAllMappingsFlag.Name = "GenerateDeleteAllMappingsFlag";
            this.GenerateDeleteAllMappingsFlag.Size = new System.Drawing.Size(160, 24);
            this.GenerateDeleteAllMappingsFlag.TabIndex = 15;
            this.GenerateDeleteAllMappingsFlag.Text = "checkBox1";
            // 
            // btngenerate
            // 
            this.btngenerate.Location = new System.Drawing.Point(24, 16);
            this.btngenerate.Name = "btngenerate";
            this.btngenerate.Size = new System.Drawing.Size(176, 23);
            this.btngenerate.TabIndex = 14;
            this.btngenerate.Text = "GENERATE";
            this.btngenerate.Click += new System.EventHandler(this.btngenerate_Click);
            // 
            // ControlPanel
            // 
            this.ControlPanel.Controls.Add(this.btnapply);
            this.ControlPanel.Controls.Add(this.btnrefresh);
            this.ControlPanel.Controls.Add(this.btnImport);
            this.ControlPanel.Controls.Add(this.btnExport);
            this.ControlPanel.Location = new System.Drawing.Point(8, 8);
            this.ControlPanel.Name = "ControlPanel";
            this.ControlPanel.Size = new System.Drawing.Size(632, 40);
            this.ControlPanel.TabIndex = 11;
            // 
            // btnapply
            // 
            this.btnapply.Location = new System.Drawing.Point(288, 9);
            this.btnapply.Name = "btnapply";
            this.btnapply.Size = new System.Drawing.Size(88, 23);
            this.btnapply.TabIndex = 14;
            this.btnapply.Text = "Apply";
            // 
            // btnrefresh
            // 
            this.btnrefresh.Location = new System.Drawing.Point(192, 9);
            this.btnrefresh.Name = "btnrefresh";
            this.btnrefresh.Size = new System.Drawing.Size(88, 23);
            this.btnrefresh.TabIndex = 13;
            this.btnrefresh.Text = "Refresh";
            this.btnrefresh.Click += new System.EventHandler(this.btnrefresh_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(0, 9);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(88, 23);
            this.btnImport.TabIndex = 12;
            this.btnImport.Text = "Import csv-file";
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(96, 9);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(88, 23);
            this.btnExport.TabIndex = 11;
            this.btnExport.Text = "Export csv-file";
            // 
            // selectTable
            // 
            this.selectTable.Appearance = System.Windows.Forms.Appearance.Button;
            this.selectTable.Checked = true;
            this.selectTable.Location = new System.Drawing.Point(8, 56);
            this.selectTable.Name = "selectTable";
            this.selectTable.Size = new System.Drawing.Size(56, 24);
            this.selectTable.TabIndex = 12;
            this.selectTable.TabStop = true;
            this.selectTable.Text = "Table";
            this.selectTable.Click += new System.EventHandler(this.selectTable_Click);
            // 
            // selectGenerate
            // 
            this.selectGenerate.Appearance = System.Windows.Forms.Appearance.Button;
            this.selectGenerate.Location = new System.Drawing.Point(64, 56);
            this.selectGenerate.Name = "selectGenerate";
            this.selectGenerate.Size = new System.Drawing.Size(72, 24);
            this.selectGenerate.TabIndex = 13;
            this.selectGenerate.Text = "Generate";
            this.selectGenerate.Click += new System.EventHandler(this.selectGenerate_Click);
            // 
            // ctrlModBusList
            // 
            this.Controls.Add(this.selectGenerate);
            this.Controls.Add(this.selectTable);
            this.Controls.Add(this.generatePanel);
            this.Controls.Add(this.ControlPanel);
            this.Controls.Add(this.tablePanel);
            this.Name = "ctrlModBusList";
            this.Size = new System.Drawing.Size(648, 688);
            this.tablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._modBusTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._errorListTable)).EndInit();
            this.generatePanel.ResumeLayout(false);
            this._defaultButtonGroupBox.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._generateTable)).EndInit();
            this._generateGroupBox.ResumeLayout(false);
            this.ControlPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
