/*
 * A user control that lists a device's burst commands in a two-column grid. Once initialized, it
 * observes several label variables and the burst list variable. A label change either replaces a
 * column caption in the header row or caches the text for one command number. A burst list change
 * rebuilds every data row from XML, combining each command number with its cached text. Selecting
 * a device writes its I/O card and long address and then runs the read-burst-list method object.
 * Cached texts are read only during a rebuild, so a label that arrives after the list stays out of
 * the grid until the next list change. Resizing stretches the command column to fill the grid but
 * never below its captured minimum.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using C1.Win.C1FlexGrid;

using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.GenericUI.Framework;

namespace PeltaNo
{
	public class ctrlBurstList : PeltaNo.ctrlExplorerBase
	{
		#region member variables
		/// <summary>
		/// These names address the grid columns by name, so they must match the Name entries in the
		/// ColumnInfo string set in InitializeComponent.
		/// </summary>
		private const string CCOL_CMD = "CMD";
		private const string CCOL_PACKETS = "PACKETS";
		
		/// <summary>
		/// OnValueChanged reads only the Cmd element name and the cmd and packets attribute names.
		/// </summary>
		private const string CELEMENT_CMDS		= "Cmds";
		private const string CELEMENT_CMD		= "Cmd";
		private const string CATTR_ID			= "id";
		private const string CATTR_CMD			= "cmd";
		private const string CATTR_PACKETS		= "packets";

		private C1.Win.C1FlexGrid.C1FlexGrid gridCmds;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Each field holds the description text for one command number. OnLabelChanged fills it,
		/// and it is read only when the burst list is rebuilt. Until its label arrives the field is
		/// empty, so a row for command 0 would read "CMD 0: ".
		/// </summary>
		private string m_Cmd0Text = "";
		private string m_Cmd1Text = "";
		private string m_Cmd2Text = "";
		private string m_Cmd3Text = "";
		private string m_Cmd7Text = "";
		private string m_Cmd8Text = "";
		private string m_Cmd9Text = "";
		private string m_Cmd33Text = "";
		private string m_Cmd48Text = "";

		/// <summary>
		/// A value of zero means the widths have not been captured yet. OnResize skips its column
		/// sizing while the command minimum is still zero.
		/// </summary>
		private int m_ColCmdMinWidth = 0;
		private int m_ColPacketsMinWidth = 0;
		#endregion

		#region constructor
		public ctrlBurstList() : base (false)
		{
			InitializeComponent();

			this.SetMinSize( this.Width, this.Height );
			this.HeadlineVariable = DeviceDriver.enumTLO.menu_parameter_wireless_communication_burstlist;

			// Device selection triggers the write-then-read sequence in
			// ctrlBurstList_DeviceSelected.
			this.DeviceSelected += new DeviceSelectedDelegate( ctrlBurstList_DeviceSelected );

			// remember the minimum width of both cols for resizing control
			m_ColCmdMinWidth = this.gridCmds.Cols[CCOL_CMD].WidthDisplay;
			m_ColPacketsMinWidth = this.gridCmds.Cols[CCOL_PACKETS].WidthDisplay;
		}
		#endregion

		#region destructor
		/// <summary>
		/// Disposes the designer container only on explicit disposal, then lets the base class
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region windows forms generated
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.gridCmds = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.panelDetail.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridCmds)).BeginInit();
			this.SuspendLayout();
			// 
			// panelDetail
			// 
			this.panelDetail.Controls.Add(this.gridCmds);
			this.panelDetail.Name = "panelDetail";
			this.panelDetail.Size = new System.Drawing.Size(253, 264);
			// 
			// gridCmds
			// 
			this.gridCmds.AllowEditing = false;
			this.gridCmds.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
			this.gridCmds.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.gridCmds.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridCmds.BorderStyle = C1.Win.C1FlexGrid.Util.BaseControls.BorderStyleEnum.FixedSingle;
			this.gridCmds.ColumnInfo = @"2,0,0,0,0,85,Columns:0{Width:150;Name:""CMD"";Caption:""#Burst Command#"";}	1{Name:""PACKETS"";Caption:""#Num. Packets#"";}	";
			this.gridCmds.ExtendLastCol = true;
			this.gridCmds.Location = new System.Drawing.Point(0, 0);
			this.gridCmds.Name = "gridCmds";
			this.gridCmds.Rows.Count = 1;
			this.gridCmds.Rows.DefaultSize = 17;
			this.gridCmds.Size = new System.Drawing.Size(248, 256);
			this.gridCmds.StyleInfo = @"Normal{Font:Microsoft Sans Serif, 8.25pt;BackColor:Window;}	Alternate{}	Fixed{BackColor:Control;ForeColor:ControlText;Border:Flat,1,ControlDark,Both;}	Highlight{BackColor:Highlight;ForeColor:HighlightText;}	Focus{}	Editor{}	Search{BackColor:Highlight;ForeColor:HighlightText;}	Frozen{BackColor:Beige;}	NewRow{}	EmptyArea{BackColor:Window;Border:Flat,1,ControlDarkDark,Both;}	GrandTotal{BackColor:Black;ForeColor:White;}	Subtotal0{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal1{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal2{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal3{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal4{BackColor:ControlDarkDark;ForeColor:White;}	Subtotal5{BackColor:ControlDarkDark;ForeColor:White;}	";
			this.gridCmds.TabIndex = 2;
			// 
			// ctrlBurstList
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "ctrlBurstList";
			this.Size = new System.Drawing.Size(600, 424);
			this.panelDetail.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridCmds)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region overridden functions
		protected override void OnInitialized()
		{
			base.OnInitialized ();

			// register observer event on the device variables
			this.AddObserver( DeviceDriver.enumTLO.label_burstcmd.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );
			this.AddObserver( DeviceDriver.enumTLO.label_burstpackets.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );

			// All nine command-label observers share OnLabelChanged, which tells them apart by
			// DDIdentifier. Labels are watched for attribute changes, while the burst list below
			// is watched for value changes.
			this.AddObserver( DeviceDriver.enumTLO.label_cmd_0.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );
			this.AddObserver( DeviceDriver.enumTLO.label_cmd_1.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );
			this.AddObserver( DeviceDriver.enumTLO.label_cmd_2.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );
			this.AddObserver( DeviceDriver.enumTLO.label_cmd_3.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );
			this.AddObserver( DeviceDriver.enumTLO.label_cmd_33.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );
			this.AddObserver( DeviceDriver.enumTLO.label_cmd_48.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );
			this.AddObserver( DeviceDriver.enumTLO.label_cmd_7.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );
			this.AddObserver( DeviceDriver.enumTLO.label_cmd_8.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );
			this.AddObserver( DeviceDriver.enumTLO.label_cmd_9.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.AttributeValueChanged , new ObserverValueChangedEventHandler( OnLabelChanged ) );

			this.AddObserver( DeviceDriver.enumTLO.var_device_burst_list.ToString(), ZenbeFen.GenericUI.Framework.enumObserverValueChanges.ValueChanged , new ObserverValueChangedEventHandler( OnValueChanged ) );
		}


		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			// Unchanged values are ignored, and so are non-string values. A null NewValue also
			// fails the string test.
			if ( !CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.NewValue is string )
			{
				if ( e.DDIdentifier == DeviceDriver.enumTLO.label_burstcmd.ToString() )
				{
					// Row 0 is the header row, so writing here replaces the caption of the command
					// column.
					this.gridCmds[0, CCOL_CMD] = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_burstpackets.ToString() )
				{
					this.gridCmds[0, CCOL_PACKETS] = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_cmd_0.ToString() )
				{
					// Only the cache changes here. Rows already in the grid keep their old text
					// until the next burst list rebuild.
					m_Cmd0Text = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_cmd_1.ToString() )
				{
					m_Cmd1Text = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_cmd_2.ToString() )
				{
					m_Cmd2Text = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_cmd_3.ToString() )
				{
					m_Cmd3Text = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_cmd_7.ToString() )
				{
					m_Cmd7Text = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_cmd_8.ToString() )
				{
					m_Cmd8Text = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_cmd_9.ToString() )
				{
					m_Cmd9Text = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_cmd_33.ToString() )
				{
					m_Cmd33Text = (string)e.NewValue;
				}
				else if ( e.DDIdentifier == DeviceDriver.enumTLO.label_cmd_48.ToString() )
				{
					m_Cmd48Text = (string)e.NewValue;
				}
			}
		}


		private void OnValueChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			// The handler acts only on a changed string value of the burst list variable. Other
			// identifiers that reach it are ignored.
			if ( !CCommonUsed.VarEquals(e.OldValue, e.NewValue) && e.NewValue is string && e.DDIdentifier == DeviceDriver.enumTLO.var_device_burst_list.ToString() )
			{
				string xml = (string)e.NewValue;

				// Removes rows from the end down to the header row, so row 0 and its captions
				// survive every rebuild.
				while ( gridCmds.Rows.Count > 1 )
				{
					gridCmds.Rows.Remove( gridCmds.Rows.Count - 1 );
				}

				// An empty list leaves the grid with only its header row.
				if ( xml != "" )
				{
					#region create a XmlDataDocument
					XmlDataDocument doc = null;
					int row = 1;
					string cmd = "";
					string packets = "";

					doc = new XmlDataDocument();
					// With no resolver, external references in the XML are not fetched during
					// loading.
					doc.XmlResolver = null;
					// Malformed XML makes LoadXml throw, and nothing in this method catches the
					// exception.
					doc.LoadXml( xml );
					// The "//Cmd" path matches Cmd elements at any depth, in document order,
					// regardless of any enclosing Cmds element.
					XmlNodeList nodes = doc.SelectNodes( "//" + CELEMENT_CMD );
					foreach (XmlElement el in nodes)
					{
						if ( el.HasAttribute( CATTR_CMD ) )
						{
							cmd = el.Attributes[CATTR_CMD].Value;
						}
						else
						{
							cmd = "";
						}

						// Elements with a missing or empty cmd attribute are skipped and do not
						// advance row, so the added rows stay contiguous.
						if ( cmd != "" )
						{
							// For example, cmd "3" with m_Cmd3Text "Read" gives "CMD 3: Read". An
							// unknown cmd such as "5" gives just "CMD 5".
							switch ( cmd )
							{
								case "0": cmd = "CMD " + cmd + ": " + m_Cmd0Text; break;
								case "1": cmd = "CMD " + cmd + ": " + m_Cmd1Text; break;
								case "2": cmd = "CMD " + cmd + ": " + m_Cmd2Text; break;
								case "3": cmd = "CMD " + cmd + ": " + m_Cmd3Text; break;
								case "7": cmd = "CMD " + cmd + ": " + m_Cmd7Text; break;
								case "8": cmd = "CMD " + cmd + ": " + m_Cmd8Text; break;
								case "9": cmd = "CMD " + cmd + ": " + m_Cmd9Text; break;
								case "33": cmd = "CMD " + cmd + ": " + m_Cmd33Text; break;
								case "48": cmd = "CMD " + cmd + ": " + m_Cmd48Text; break;
								default: cmd = "CMD " + cmd; break;
							}

							if ( el.HasAttribute( CATTR_PACKETS ) )
							{
								packets = el.Attributes[CATTR_PACKETS].Value;
							}
							else
							{
								packets = "";
							}

							// Before this call the row count equals row, so the new row lands
							// exactly at index row.
							gridCmds.Rows.Add();
							gridCmds[row, CCOL_CMD] = cmd;
							gridCmds[row, CCOL_PACKETS] = packets;
							row = row + 1;
						}
					}
					#endregion
				}
			}
		}
		#endregion

		#region event listener
		private void ctrlBurstList_DeviceSelected(object sender, CDeviceDescription desc)
		{
			// Both device values are written first, and the read method is executed only
			// afterwards, once both variables hold the selected device's data.
			this.WriteValue( DeviceDriver.enumTLO.var_device_iocard.ToString(), desc.IOCard );
			this.WriteValue( DeviceDriver.enumTLO.var_device_longaddress_hex.ToString(), desc.LongAddress );
			this.ExecuteObject(DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.method_read_burst_cmdlist), null, null);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Resize can fire before the constructor has captured the minimum widths. The zero
			// check keeps column sizing off until then.
			if ( this.gridCmds != null && m_ColCmdMinWidth > 0 )
			{
				// The command column gets the grid width minus the packets minimum and a fixed 30
				// pixels. For example, a 400-pixel grid with an 80-pixel packets minimum gives
				// 290, and a result below the command minimum falls back to that minimum.
				int width = this.gridCmds.Width - m_ColPacketsMinWidth - 30;

				if ( width > m_ColCmdMinWidth )
				{
					// space is avaible, take it
					this.gridCmds.Cols[CCOL_CMD].Width = width;
				}
				else
				{
					// space is not avaible: take the minimum 
					this.gridCmds.Cols[CCOL_CMD].Width = m_ColCmdMinWidth;
				}
			}
		}
		#endregion
	}
}
