using C1.Win.C1FlexGrid;
namespace PeltaNo
{
	public partial class ctrlModBusList
	{
		private System.Windows.Forms.Panel tablePanel;
		private System.Windows.Forms.Panel generatePanel;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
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
		private C1.Win.C1FlexGrid.C1FlexGrid _ModBusFlexGrid;
		private C1.Win.C1FlexGrid.C1FlexGrid _ErrorListFlexGrid;
		private C1.Win.C1FlexGrid.C1FlexGrid _GenerateFlexGrid;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tablePanel = new System.Windows.Forms.Panel();
			this.labelmessage = new System.Windows.Forms.Label();
			this._ModBusFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this._ErrorListFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.generatePanel = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btngeneratedefault = new System.Windows.Forms.Button();
			this.labellockmessage = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this._GenerateFlexGrid = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.comboBoxGenerationOrder = new System.Windows.Forms.ComboBox();
			this.offsettextBox = new System.Windows.Forms.TextBox();
			this.order = new System.Windows.Forms.Label();
			this.offset = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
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
			((System.ComponentModel.ISupportInitialize)(this._ModBusFlexGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorListFlexGrid)).BeginInit();
			this.generatePanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._GenerateFlexGrid)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.ControlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// tablePanel
			// 
			this.tablePanel.Controls.Add(this.labelmessage);
			this.tablePanel.Controls.Add(this._ModBusFlexGrid);
			this.tablePanel.Controls.Add(this._ErrorListFlexGrid);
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
			// _ModBusFlexGrid
			// 
			this._ModBusFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.Rows;
			this._ModBusFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this._ModBusFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.XpThemes;
			this._ModBusFlexGrid.ColumnInfo = "9,1,0,0,0,85,Columns:0{Width:0;Name:\"index\";Caption:\"INDEX\";}\t1{Width:53;Name:\"RE" +
				"GISTER\";Caption:\"Register\";AllowDragging:False;}\t2{Width:71;Name:\"ENDREGISTER" +
				"\";Caption:\"EndRegister\";AllowDragging:False;}\t3{Width:200;Name:\"LONGTAG\";Captio" +
				"n:\"Long Tag\";AllowDragging:False;}\t4{Width:47;Name:\"IOCARD\";Caption:\"card\";Allow" +
				"Dragging:False;}\t5{Width:52;Name:\"CHANNEL\";Caption:\"channel\";AllowDragging:False" +
				";}\t6{Width:129;Name:\"INFOCODE\";AllowDragging:False;AllowMerging:True;}\t7{Width:28;N" +
				"ame:\"MAPPINGCODE\";AllowDragging:False;AllowMerging:True;}\t8{Width:18;Name:\"DELETE\"" +
				";AllowDragging:False;ImageAlign:CenterCenter;ImageAlignFixed:CenterCenter;}\t";
			this._ModBusFlexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ModBusFlexGrid.ExtendLastCol = true;
			this._ModBusFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this._ModBusFlexGrid.Location = new System.Drawing.Point(0, 0);
			this._ModBusFlexGrid.Name = "_ModBusFlexGrid";
			this._ModBusFlexGrid.Rows.Count = 1;
			this._ModBusFlexGrid.Rows.DefaultSize = 17;
			this._ModBusFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this._ModBusFlexGrid.ShowSort = false;
			this._ModBusFlexGrid.Size = new System.Drawing.Size(632, 498);
			this._ModBusFlexGrid.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;Border:Fla" +
				"t,1,ControlDark,Both;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText" +
				";}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSea" +
				"rch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRo" +
				"w{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White" +
				";}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:Con" +
				"trolDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:Whit" +
				"e;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:Co" +
				"ntrolDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:Whi" +
				"te;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{TextAlign:LeftBottom;Wor" +
				"dWrap:True;}\t";
			this._ModBusFlexGrid.TabIndex = 6;
			this._ModBusFlexGrid.TabStop = false;
			this._ModBusFlexGrid.Tree.Column = 1;
			this._ModBusFlexGrid.Tree.Indent = 16;
			this._ModBusFlexGrid.Click += new System.EventHandler(this._ModBusFlexGrid_Click);
			this._ModBusFlexGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ModBusFlexGrid_MouseDown);
			this._ModBusFlexGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.ModBusFlexGrid_AfterEdit);
			this._ModBusFlexGrid.ChangeEdit += new System.EventHandler(this.ModBusFlexGrid_ChangeEdit);
			this._ModBusFlexGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.ModBusFlexGrid_BeforeEdit);
			// 
			// _ErrorListFlexGrid
			// 
			this._ErrorListFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.Rows;
			this._ErrorListFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this._ErrorListFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.XpThemes;
			this._ErrorListFlexGrid.ColumnInfo = "2,0,0,0,0,85,Columns:0{Width:53;Name:\"REGISTER\";Caption:\"Register\";AllowDragging:Fa" +
				"lse;AllowEditing:False;}\t1{Name:\"INFO\";Caption:\"Info\";AllowDragging:False;AllowE" +
				"diting:False;}\t";
			this._ErrorListFlexGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._ErrorListFlexGrid.ExtendLastCol = true;
			this._ErrorListFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this._ErrorListFlexGrid.Location = new System.Drawing.Point(0, 498);
			this._ErrorListFlexGrid.Name = "_ErrorListFlexGrid";
			this._ErrorListFlexGrid.Rows.Count = 1;
			this._ErrorListFlexGrid.Rows.DefaultSize = 17;
			this._ErrorListFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this._ErrorListFlexGrid.ShowSort = false;
			this._ErrorListFlexGrid.Size = new System.Drawing.Size(632, 100);
			this._ErrorListFlexGrid.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;}\tAlterna" +
				"te{}\tFixed{BackColor:Control;ForeColor:WindowText;}\tHighlight{BackColor:Highligh" +
				"t;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSearch{BackColor:Highlight;ForeColo" +
				"r:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRow{}\tEmptyArea{BackColor:Transpar" +
				"ent;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDa" +
				"rkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSu" +
				"btotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDa" +
				"rkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSu" +
				"btotal5{BackColor:ControlDarkDark;ForeColor:White;}\tSelectedColumnHeader{}\tSelect" +
				"edRowHeader{}\tHeadline{TextAlign:LeftBottom;WordWrap:True;Border:Flat,1,ControlDar" +
				"k,Both;}\t";
			this._ErrorListFlexGrid.TabIndex = 7;
			this._ErrorListFlexGrid.TabStop = false;
			this._ErrorListFlexGrid.Tree.Column = 1;
			this._ErrorListFlexGrid.Tree.Indent = 16;
			// 
			// generatePanel
			// 
			this.generatePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.generatePanel.Controls.Add(this.groupBox1);
			this.generatePanel.Controls.Add(this.labellockmessage);
			this.generatePanel.Controls.Add(this.panel2);
			this.generatePanel.Controls.Add(this.comboBoxGenerationOrder);
			this.generatePanel.Controls.Add(this.offsettextBox);
			this.generatePanel.Controls.Add(this.order);
			this.generatePanel.Controls.Add(this.offset);
			this.generatePanel.Controls.Add(this.groupBox2);
			this.generatePanel.Location = new System.Drawing.Point(8, 80);
			this.generatePanel.Name = "generatePanel";
			this.generatePanel.Size = new System.Drawing.Size(632, 598);
			this.generatePanel.TabIndex = 0;
			this.generatePanel.Text = "Generate";
			this.generatePanel.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btngeneratedefault);
			this.groupBox1.Location = new System.Drawing.Point(352, 88);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(216, 48);
			this.groupBox1.TabIndex = 16;
			this.groupBox1.TabStop = false;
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
			this.panel2.Controls.Add(this._GenerateFlexGrid);
			this.panel2.Location = new System.Drawing.Point(8, 56);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(320, 208);
			this.panel2.TabIndex = 8;
			// 
			// _GenerateFlexGrid
			// 
			this._GenerateFlexGrid.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.Rows;
			this._GenerateFlexGrid.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this._GenerateFlexGrid.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.XpThemes;
			this._GenerateFlexGrid.ColumnInfo = "5,1,0,0,0,85,Columns:0{Width:0;}\t1{Width:0;}\t2{Width:200;Name:\"INFOCODE\";}\t3{Width:" +
				"40;Name:\"MAPPINGCODE\";}\t4{Width:18;Name:\"DELETE\";AllowEditing:False;}\t";
			this._GenerateFlexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._GenerateFlexGrid.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
			this._GenerateFlexGrid.Location = new System.Drawing.Point(0, 0);
			this._GenerateFlexGrid.Name = "_GenerateFlexGrid";
			this._GenerateFlexGrid.Rows.Count = 1;
			this._GenerateFlexGrid.Rows.DefaultSize = 17;
			this._GenerateFlexGrid.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this._GenerateFlexGrid.ShowSort = false;
			this._GenerateFlexGrid.Size = new System.Drawing.Size(316, 204);
			this._GenerateFlexGrid.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;Border:Fla" +
				"t,1,InactiveCaption,Both;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowTe" +
				"xt;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSe" +
				"arch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewR" +
				"ow{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White" +
				";}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:Con" +
				"trolDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:Whit" +
				"e;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:Co" +
				"ntrolDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:Whi" +
				"te;}\tSelectedColumnHeader{}\tSelectedRowHeader{}\tHeadline{TextAlign:LeftBottom;Wor" +
				"dWrap:True;Border:Flat,1,ControlDark,Both;}\t";
			this._GenerateFlexGrid.TabIndex = 7;
			this._GenerateFlexGrid.TabStop = false;
			this._GenerateFlexGrid.Tree.Column = 1;
			this._GenerateFlexGrid.Tree.Indent = 16;
			this._GenerateFlexGrid.Click += new System.EventHandler(this._GenerateFlexGrid_Click);
			this._GenerateFlexGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.GenerateFlexGrid_MouseDown);
			this._GenerateFlexGrid.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.GenerateFlexGrid_AfterEdit);
			this._GenerateFlexGrid.ChangeEdit += new System.EventHandler(this.GenerateFlexGrid_ChangeEdit);
			this._GenerateFlexGrid.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.GenerateFlexGrid_BeforeEdit);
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
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.GenerateDeleteAllMappingsFlag);
			this.groupBox2.Controls.Add(this.btngenerate);
			this.groupBox2.Location = new System.Drawing.Point(352, 136);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(216, 80);
			this.groupBox2.TabIndex = 17;
			this.groupBox2.TabStop = false;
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
			((System.ComponentModel.ISupportInitialize)(this._ModBusFlexGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorListFlexGrid)).EndInit();
			this.generatePanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._GenerateFlexGrid)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.ControlPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
