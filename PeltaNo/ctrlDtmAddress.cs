/*
 * Shows devices from an observed XML string in a two-column grid, lets the user edit each device's
 * long tag, and writes the edited list back as XML. OnInitialized registers observers. Three of
 * them feed captions for the button and the column headers through OnLabelChanged. The fourth
 * feeds the device XML to OnDTMAddressListChanged, which parses it into m_InstrumentList and
 * rebuilds the rows in RefreshList. Row 0 is the header, and each data row keeps its
 * CDeviceDescription in UserData. Edits set m_Changed, which together with the lock state enables
 * btDownload; btDownload_Click serializes the rows, writes them and clears the flag.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ZenbeFen.GenericUI.Framework;
using System.Xml;
using ZenbeFen.GenericUI.Framework.Observation;
using DeviceDriver;
using SDKTYPELIBLib;
using C1.Win.C1FlexGrid;

namespace PeltaNo
{
	/// <summary>
	/// Zusammenfassung für ctrlDtmAddress.
	/// </summary>
	public class ctrlDtmAddress : ctrlCustomBase
	{
		private const string CCOL_DTMNAME = "DTMNAME";
		private const string CCOL_LONGTAG = "LONGTAG";
		/// <summary>
		/// Only stored and returned by HeadlineVariable; it starts as enumTLO.empty.
		/// </summary>
		private DeviceDriver.enumTLO m_HeadlineVariable = DeviceDriver.enumTLO.empty;

		private const string _cstrELEMENT_DEVICES = "Devices";
		private const string _cstrELEMENT_DEVICE = "Device";
		private const string _cstrATTR_NEWTAG = "newTag";
		
		
		private System.Windows.Forms.TextBox txtEditor;
		private System.Windows.Forms.Panel panelLeftSep;
		private C1.Win.C1FlexGrid.C1FlexGrid gridData;
		private System.Windows.Forms.ImageList imgLstState;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Rebuilt from each accepted XML string in FillDTMAddressList; RefreshList adds one grid
		/// row per entry, in list order.
		/// </summary>
		private System.Collections.ArrayList			m_InstrumentList = null;
		private System.Windows.Forms.Panel panelButtons;
		private System.Windows.Forms.Button btDownload;
		/// <summary>
		/// Last XML string that was accepted. An identical incoming string is ignored, so the grid
		/// and any unsaved edits are not rebuilt.
		/// </summary>
		private string m_XmlData = "";
		/// <summary>
		/// True while RefreshList removes and adds rows, so the Click, EnterCell and ChangeEdit
		/// handlers neither start editing nor mark changes during that rebuild.
		/// </summary>
		private bool m_BlockUpdates = false;
		private System.Windows.Forms.Panel panelRightSep;
		
		/// <summary>
		/// True when some long tag was edited since the last load or download; with m_Locked it
		/// decides btDownload.Enabled.
		/// </summary>
		private bool m_Changed = false;
		private bool m_Locked = false;


		public ctrlDtmAddress ()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			SetMinSize(this.Width, this.Height);
			
			// Column 0 holds device names in the Locked style. Row 0 uses the Headline style and
			// takes the text box height, as data rows do in AddTreeEntry.
			this.gridData.Cols[0].Style = gridData.Styles["Locked"];
			this.gridData.Rows[0].Style = gridData.Styles["Headline"];
			this.gridData.Rows[0].Height = txtEditor.Height;

			gridData.SetCellStyle(0,0,"Headline");
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlDtmAddress));
			this.gridData = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.btDownload = new System.Windows.Forms.Button();
			this.panelLeftSep = new System.Windows.Forms.Panel();
			this.panelRightSep = new System.Windows.Forms.Panel();
			this.imgLstState = new System.Windows.Forms.ImageList(this.components);
			this.txtEditor = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.gridData)).BeginInit();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridData
			// 
			this.gridData.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.gridData.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridData.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.gridData.ColumnInfo = "2,1,0,0,0,85,Columns:0{Width:273;AllowSorting:False;Name:\"DTMNAME\";Caption:\"Device" +
				" Name\";AllowDragging:False;AllowEditing:False;DataType:System.String;TextAlign:L" +
				"eftCenter;}\t1{Width:103;AllowSorting:False;Name:\"LONGTAG\";Caption:\"Long Tag\";Allo" +
				"wDragging:False;DataType:System.String;TextAlign:LeftCenter;}\t";
			this.gridData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridData.EditOptions = C1.Win.C1FlexGrid.EditFlags.None;
			this.gridData.ExtendLastCol = true;
			this.gridData.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
			this.gridData.Location = new System.Drawing.Point(8, 32);
			this.gridData.Name = "gridData";
			this.gridData.Rows.Count = 1;
			this.gridData.Rows.DefaultSize = 17;
			this.gridData.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.gridData.ShowSort = false;
			this.gridData.Size = new System.Drawing.Size(432, 56);
			this.gridData.StyleInfo = "Normal{Display:Stack;Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;Border:Fl" +
				"at,1,ControlDark,Both;}\tAlternate{}\tFixed{BackColor:Control;ForeColor:WindowText" +
				";}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{}\tEditor{}\tSea" +
				"rch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tNewRo" +
				"w{}\tEmptyArea{BackColor:Transparent;}\tGrandTotal{BackColor:Black;ForeColor:White" +
				";}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:Co" +
				"ntrolDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:Wh" +
				"ite;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:" +
				"ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:" +
				"White;}\tHeadline{TextAlign:LeftBottom;WordWrap:True;}\tLocked{BackColor:Control;" +
				"}\tBold{Font:Microsoft Sans Serif, 8.25pt, style=Bold;TextAlign:LeftCenter;}\t";
			this.gridData.TabIndex = 2;
			this.gridData.TabStop = false;
			this.gridData.Tree.Column = 1;
			this.gridData.Tree.Indent = 16;
			this.gridData.Click += new System.EventHandler(this.gridData_Click);
			this.gridData.ChangeEdit += new System.EventHandler(this.gridData_ChangeEdit);
			this.gridData.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.gridData_BeforeEdit);
			this.gridData.EnterCell += new System.EventHandler(this.gridData_EnterCell);
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.btDownload);
			this.panelButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelButtons.Location = new System.Drawing.Point(8, 0);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new System.Drawing.Size(432, 32);
			this.panelButtons.TabIndex = 4;
			// 
			// btDownload
			// 
			this.btDownload.Enabled = false;
			this.btDownload.Location = new System.Drawing.Point(228, 4);
			this.btDownload.Name = "btDownload";
			this.btDownload.Size = new System.Drawing.Size(196, 24);
			this.btDownload.TabIndex = 2;
			this.btDownload.Text = "#Update DTMs#";
			this.btDownload.Click += new System.EventHandler(this.btDownload_Click);
			// 
			// panelLeftSep
			// 
			this.panelLeftSep.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeftSep.Location = new System.Drawing.Point(0, 0);
			this.panelLeftSep.Name = "panelLeftSep";
			this.panelLeftSep.Size = new System.Drawing.Size(8, 88);
			this.panelLeftSep.TabIndex = 3;
			// 
			// panelRightSep
			// 
			this.panelRightSep.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRightSep.Location = new System.Drawing.Point(440, 0);
			this.panelRightSep.Name = "panelRightSep";
			this.panelRightSep.Size = new System.Drawing.Size(8, 88);
			this.panelRightSep.TabIndex = 5;
			// 
			// imgLstState
			// 
			this.imgLstState.ImageSize = new System.Drawing.Size(16, 16);
			this.imgLstState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstState.ImageStream")));
			this.imgLstState.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// txtEditor
			// 
			this.txtEditor.Location = new System.Drawing.Point(0, 0);
			this.txtEditor.Name = "txtEditor";
			this.txtEditor.TabIndex = 0;
			this.txtEditor.Text = "";
			this.txtEditor.Visible = false;
			this.txtEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEditor_KeyPress);
			// 
			// ctrlDtmAddress
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.txtEditor);
			this.Controls.Add(this.gridData);
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.panelLeftSep);
			this.Controls.Add(this.panelRightSep);
			this.Name = "ctrlDtmAddress";
			this.Size = new System.Drawing.Size(448, 88);
			((System.ComponentModel.ISupportInitialize)(this.gridData)).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			
			if(panelButtons != null)
			{
				try
				{
					// Keeps the download button flush with the right edge of the button panel; the
					// null check covers resizes before the panel exists.
					btDownload.Left = panelButtons.Width-btDownload.Width;
				}
				catch
				{
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			try
			{
				// Opens the long tag cell of the first data row for editing when rows already
				// exist at load; failures are ignored.
				if(gridData.Rows.Count > 1)
				{
					gridData.StartEditing(1, 1);
				}
			}
			catch(Exception)
			{
			}
		
		}


		protected override void OnInitialized ()
		{
			base.AddObserver(DeviceDriver.enumTLO.button_dtmaddress_download.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.ObserveStringValue,
				new ObserverValueChangedEventHandler(this.OnLabelChanged));
			base.AddObserver(DeviceDriver.enumTLO.label_dtmaddress_dtmname.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.ObserveStringValue,
				new ObserverValueChangedEventHandler(this.OnLabelChanged));
			base.AddObserver(DeviceDriver.enumTLO.label_dtmaddress_longtag.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.ObserveStringValue,
				new ObserverValueChangedEventHandler(this.OnLabelChanged));
			// The device list is observed with write-only access and delivered to
			// OnDTMAddressListChanged.
			base.AddObserver(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_sub_dtm_read_address_data),
				SDKTYPELIBLib.enumSDKAccessType.accWriteOnly,
				SDKTYPELIBLib.enumSDKStdAttributeObserver.ObserveStringValue,
				new ObserverValueChangedEventHandler(this.OnDTMAddressListChanged));
		}

		protected override void OnLockGuiChanged(bool locked)
		{
			m_Locked = locked;

			this.gridData.Enabled = !locked;
			// While locked the button stays disabled even with pending edits; unlocking re-enables
			// it if m_Changed is still set.
			btDownload.Enabled = (!locked && m_Changed);
		}

		private void OnDTMAddressListChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			string strData = e.NewValue as string;
			// Null or empty values are ignored, so clearing the variable keeps the current rows.
			if (strData != null && strData != "")
			{
				if(m_XmlData != strData)
				{
					m_XmlData = strData;
					FillDTMAddressList(strData);
				}
			}
		}

		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			// Only string values that differ from the old value are applied; the identifier picks
			// the button text or the header cell of the matching column.
			if (!CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.NewValue is string)
			{
				if (e.DDIdentifier == 
					DeviceDriver.enumTLO.button_dtmaddress_download.ToString())
				{
					btDownload.Text = (string)e.NewValue;
				}
				else if(e.DDIdentifier ==
					DeviceDriver.enumTLO.label_dtmaddress_dtmname.ToString())
				{
					gridData[0,CCOL_DTMNAME] = (string)e.NewValue;
				}
				else if(e.DDIdentifier == 
					DeviceDriver.enumTLO.label_dtmaddress_longtag.ToString())
				{
					gridData[0,CCOL_LONGTAG] = (string)e.NewValue;
				}
			}
		}

		private void SetChanged(bool changed)
		{
			// The button state is touched only when the flag actually flips.
			if (m_Changed != changed)
			{
				m_Changed = changed;

				btDownload.Enabled = (!m_Locked && changed);
			}
		}

		private void FillDTMAddressList(string xmldata)
		{
			XmlDataDocument doc=null;
			XmlNodeList nodes=null;
            
			// The list is reset before parsing, so XML that LoadXml rejects leaves it empty while
			// the grid keeps its old rows.
			this.m_InstrumentList = new System.Collections.ArrayList();

			doc = new XmlDataDocument();
			// With no resolver, external references in the XML are not fetched.
			doc.XmlResolver = null;
			doc.LoadXml(xmldata);
    		
			// Matches Device elements at any depth, in document order.
			nodes = doc.SelectNodes(@"//Device");

			foreach (XmlElement node in nodes)
			{
                this.m_InstrumentList.Add(new CDeviceDescription(node));
			}

			RefreshList();
		}		
		
		private void RefreshList ()
		{
			int 	i = 0;
			CDeviceDescription cdesc = null;

			m_BlockUpdates = true;
			gridData.SuspendLayout();

			// Removes every row except the header row 0.
			while(gridData.Rows.Count>1)
			{
				gridData.Rows.Remove(1);
			}

			for (i=0;i<m_InstrumentList.Count; i++)
			{
				cdesc = (CDeviceDescription)m_InstrumentList[i];
				AddTreeEntry(cdesc);
			}
			gridData.ResumeLayout();
			m_BlockUpdates = false;
		}

		private void AddTreeEntry(CDeviceDescription cdesc)
		{
			int rowIndex = 0;

			gridData.Rows.Add();
			rowIndex = gridData.Rows.Count-1;
			gridData[rowIndex,CCOL_DTMNAME] = cdesc.DTMName;
			gridData[rowIndex,CCOL_LONGTAG] = cdesc.LongTag;
			// The stored description lets btDownload_Click and the Escape handling compare the
			// grid text with the device's own long tag.
			gridData.Rows[rowIndex].UserData = cdesc;
			gridData.Rows[rowIndex].Height = txtEditor.Height;

			gridData.Rows[rowIndex].Editor = txtEditor;
		}
	

		internal DeviceDriver.enumTLO HeadlineVariable
		{
            get { return m_HeadlineVariable; }
            set { m_HeadlineVariable = value; }
		}

		/// <summary>
		/// Builds a Devices root and appends one element per data row through AddToXmlDoc, adding a
		/// newTag attribute with the grid text. SetLongTag then stores that text, so later Escape
		/// comparisons treat it as unchanged. For example, a row whose tag cell reads T2 yields
		/// newTag="T2".
		/// </summary>
		private void btDownload_Click(object sender, System.EventArgs e)
		{
			XmlDocument doc=null;
			XmlElement elemRoot = null;
            XmlElement elemDev = null;
			CDeviceDescription dev = null;
		
			doc = new XmlDocument();
			doc.AppendChild(doc.CreateXmlDeclaration("1.0","","")); 
					
			elemRoot = doc.CreateElement(_cstrELEMENT_DEVICES);
			doc.AppendChild(elemRoot);

			for(int i=1;i<gridData.Rows.Count;i++)
			{
				dev = gridData.Rows[i].UserData as CDeviceDescription;
				if(dev != null)
				{
					elemDev = dev.AddToXmlDoc(doc,elemRoot);
					elemDev.SetAttribute(_cstrATTR_NEWTAG,gridData[i,CCOL_LONGTAG].ToString());
					dev.SetLongTag(gridData[i,CCOL_LONGTAG].ToString());
				}
			}


			// The whole document, declaration included, is written as one string.
			base.WriteValue(DeviceDriver.enumTLO.var_sub_dtm_write_address_data.ToString(), doc.InnerXml.ToString());

			// Gives every data cell from column 1 onward its column style again, which removes the
			// bold marks set in gridData_ChangeEdit.
			for(int i=1;i<gridData.Cols.Count;i++)
			{
				CellStyle style = gridData.Cols[i].Style;
				for(int j=1;j<gridData.Rows.Count;j++)
				{
					gridData.SetCellStyle(j,i,style);
				}
			}

			this.SetChanged(false);
		}

		private void gridData_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Clicking opens the editor only for data cells outside column 0, and not during a
				// rebuild; exceptions are swallowed.
				if(gridData.Row > 0 && gridData.Col > 0 && !m_BlockUpdates)
				{
					gridData.StartEditing();
				}
			}
			catch(System.Exception)
			{
			}
		}

		private void gridData_EnterCell(object sender, System.EventArgs e)
		{
			try
			{
				// Same rule as gridData_Click, so moving the cursor with the keyboard also opens
				// the editor.
				if(gridData.Row > 0 && gridData.Col > 0 && !m_BlockUpdates)
				{
					gridData.StartEditing();
				}
			}
			catch(System.Exception)
			{
			}
		}

		private void gridData_ChangeEdit(object sender, System.EventArgs e)
		{
			if(!m_BlockUpdates)
			{
				CellStyle style = null;
				bool makebold= true;
				// Any edit marks the control as changed. The cell is made bold once, when its
				// style is not already bold, and the text box font follows so the typed text shows
				// bold at once.
				this.SetChanged(true);
				style = gridData.GetCellStyle(gridData.Row,gridData.Col);
				
				if(style != null && style.Font.Bold)
				{
					makebold = false;
				}
			
				if(makebold)
				{	
					this.gridData.SetCellStyle(gridData.Row, gridData.Col,gridData.Styles["Bold"]);
					this.txtEditor.Font = new Font(this.txtEditor.Font,FontStyle.Bold);
				}
			}
		}

		private void gridData_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
		{
			if(this.txtEditor != null)
			{
				// The shared txtEditor keeps the font of the last edited cell, so its boldness is
				// set to match this cell before editing starts.
				CellStyle style = gridData.GetCellStyle(e.Row,e.Col);
				bool boldmode = false;
			
				if(style != null)
				{
					boldmode = style.Font.Bold;
				}
			
				if(boldmode)
				{
					this.txtEditor.Font = new Font(this.txtEditor.Font,FontStyle.Bold);
				}
				else
				{
					this.txtEditor.Font = new Font(this.txtEditor.Font,FontStyle.Regular);
				}
			}
		}

		private void txtEditor_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			switch(e.KeyChar)
			{
				// Enter moves one column right, or on the last column one row down; on the
				// bottom-right cell it stays put. With two columns and editing in column 1, Enter
				// moves to the next row.
				case (char)Keys.Enter:
					if(gridData.Col < gridData.Cols.Count-1)
					{
						gridData.Col ++;
					}
					else if(gridData.Row < gridData.Rows.Count-1)
					{
						gridData.Row ++;
					}
					
					e.Handled = true;
					break;
				// When the current row's text equals its stored long tag, each matching row gets
				// the column style back. The changed flag is cleared only if no row differs, so
				// one other edited row keeps the button enabled.
				case (char)Keys.Escape:
					CDeviceDescription ddesc = null;
					int row = gridData.Row;
					ddesc = gridData.Rows[row].UserData as CDeviceDescription;

					if(ddesc != null && ddesc.LongTag == gridData[row,CCOL_LONGTAG].ToString())
					{
						CellStyle cols = gridData.Cols[CCOL_LONGTAG].Style;
						bool stylechanged = false;
						for(int i=1;i<gridData.Rows.Count;i++)
						{
							ddesc = gridData.Rows[i].UserData as CDeviceDescription;
						
							if(ddesc.LongTag != gridData[i,CCOL_LONGTAG].ToString())
							{
								stylechanged = true;
							}
							else
							{
								gridData.SetCellStyle(i,gridData.Cols[CCOL_LONGTAG].Index,cols);
							}
						}
						if(!stylechanged)
						{
							this.SetChanged(false);
						}
					}
					break;
			}
		}

	}

}
