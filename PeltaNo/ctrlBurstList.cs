/*
 * A grid control that lists devices with their burst commands and packet counts, one device per
 * row. A device with several burst commands first shows only a plus image, and clicking that cell
 * inserts one extra row per additional command directly below the device row. Those inserted rows
 * carry no UserData, and both collapsing and the tree-collapse handler rely on that to tell them
 * apart from device rows. The image in the expand cell is the only record of whether a row is
 * expanded. In header row 0, the expand cell expands or collapses every device at once.
 */
namespace PeltaNo
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using C1.Win.C1FlexGrid;

	using ZenbeFen.GenericUI.Framework;
	using ZenbeFen.GenericUI.Framework.Observation;
	using ZenbeFen.Wgw.Pf.Serializable;

	public class ctrlBurstList : ctrlExplorerBase
	{
		private System.ComponentModel.Container components = null;
		private C1.Win.C1FlexGrid.Column subtable;
		/// <summary>
		/// Cached index of the EXPAND column, used for every hit test and image read or write.
		/// </summary>
		private int _iExpandColumnId;
		/// <summary>
		/// The plus and minus bitmaps are compared by reference against cell images, so only these
		/// instances may be stored in the expand cells.
		/// </summary>
		private Bitmap _bmpPlus;
		private Bitmap _bmpMinus;

		private const string CCOL_CMD = "CMD";
		private const string CCOL_PACKETS = "PACKETS";
		
		public ctrlBurstList():base(false)
		{
			InitializeComponent();

			// Reuses the tree's own node images as the plus and minus markers, so
			// InitializeComponent must run first.
			_bmpMinus = (Bitmap)treeData.Tree.NodeImageExpanded;
			_bmpPlus = (Bitmap)treeData.Tree.NodeImageCollapsed;

			subtable = treeData.Cols.Add();
            subtable.Name = "EXPAND";
            subtable.Width = 20;
			subtable.AllowSorting = false;
			subtable.AllowDragging = false;
			subtable.Caption = "";
			// This second assignment overrides the earlier width of 20, so the column ends up 12
			// wide.
			subtable.Width = 12;
			// Row 0 is the header, so this plus image serves as the expand-all toggle.
			treeData.SetCellImage(0, treeData.Cols["EXPAND"].Index, _bmpPlus);

			Column col = treeData.Cols.Add();
			col.AllowSorting = false;
			col.AllowDragging = false;
			col.Caption = "Burst Command";
			col.Name = CCOL_CMD;

			col = treeData.Cols.Add();
			col.AllowSorting = false;
			col.AllowDragging = false;
			col.Caption = "num Packets";
			col.Name = CCOL_PACKETS;

			col = treeData.Cols.Add();
			col.AllowSorting = false;
			col.AllowDragging = false;
			col.Caption = string.Empty;
			col.Name = "RightBorderSpace";

			

			HeadlineVariable = DeviceDriver.enumTLO.menu_parameter_wireless_communication_burstlist;

            _iExpandColumnId = treeData.Cols["EXPAND"].Index;

			treeData.AfterCollapse +=new RowColEventHandler(treeData_AfterCollapse);
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlBurstList));
            this.panelLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLeft
            // 
            this.panelLeft.Name = "panelLeft";
            this.panelLeft.Size = new System.Drawing.Size(712, 392);
            // 
            // treeData
            // 
            this.treeData.Name = "treeData";
            this.treeData.Rows.Count = 1;
            this.treeData.Rows.DefaultSize = 17;
            this.treeData.Tree.Column = 1;
            this.treeData.Tree.Indent = 16;
            this.treeData.Tree.NodeImageCollapsed = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageCollapsed")));
            this.treeData.Tree.NodeImageExpanded = ((System.Drawing.Image)(resources.GetObject("treeData.Tree.NodeImageExpanded")));
            this.treeData.Click += new System.EventHandler(this.treeData_Click);
            // 
            // panelDetail
            // 
            this.panelDetail.Location = new System.Drawing.Point(592, 32);
            this.panelDetail.Name = "panelDetail";
            this.panelDetail.Size = new System.Drawing.Size(112, 392);
            this.panelDetail.Visible = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Name = "panelButtons";
            // 
            // ctrlBurstList
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "ctrlBurstList";
            this.Size = new System.Drawing.Size(720, 424);
            this.panelLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeData)).EndInit();
            this.ResumeLayout(false);

		}

        #region Overrides
		protected override void OnInitialized()
		{
			base.OnInitialized ();

			AddObserver( DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_device_burst_list) ,
				SDKTYPELIBLib.enumSDKAccessType.enumSDKRead ,
				SDKTYPELIBLib.enumSDKStdAttributeObserver.enumAttributeValueChanged,
				new ObserverValueChangedEventHandler( OnDeviceListChanged ) ) ;

			AddObserver( DeviceDriver.CConsts.GetEnumDescription(DeviceDriver.enumTLO.var_Observer_Status_BurstList),
					SDKTYPELIBLib.enumSDKAccessType.enumSDKWrite ,
					SDKTYPELIBLib.enumSDKStdAttributeObserver.enumAttributeValueChanged ,
					new ObserverValueChangedEventHandler( OnRefreshLivelist ) ) ;

			// The label observers fill the header captions of the command and packet columns
			// through OnLabelChanged.
			AddObserver(DeviceDriver.enumTLO.label_burstcmd.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.enumValue | SDKTYPELIBLib.enumSDKStdAttributeObserver.enumUpdateDefaultValue | SDKTYPELIBLib.enumSDKStdAttributeObserver.enumSetAccessTypeForReadOnly,
				new ObserverValueChangedEventHandler(OnLabelChanged));
			AddObserver(DeviceDriver.enumTLO.label_burstpackets.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.enumValue | SDKTYPELIBLib.enumSDKStdAttributeObserver.enumUpdateDefaultValue | SDKTYPELIBLib.enumSDKStdAttributeObserver.enumSetAccessTypeForReadOnly,
				new ObserverValueChangedEventHandler(OnLabelChanged));
		}

		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			// Ignores unchanged values and non-string values, so a caption is only overwritten by
			// new text.
			if (CCommonUsed.VarEquals(e.OldValue,e.NewValue)==false && e.NewValue is string)
			{
				if (e.DDIdentifier == DeviceDriver.enumTLO.label_burstcmd.ToString())
				{
					treeData[0, CCOL_CMD] = (string) e.NewValue;
				}
				else if (e.DDIdentifier == DeviceDriver.enumTLO.label_burstpackets.ToString())
				{
					treeData[0, CCOL_PACKETS] = (string) e.NewValue;
				}
			}
		}

		protected override void AddTreeFinished()
		{
			treeData.SetCellImage(0, _iExpandColumnId, _bmpPlus);

			// Starts at 1 to skip the header row. Rows whose lists have mismatched lengths get
			// neither an image nor values.
			for (int k = 1 ; k < treeData.Rows.Count ; k++)
			{
				Device desc = treeData.Rows[k].UserData as Device;
				if (desc!=null && desc.Item!=null && desc.Item is BurstListType)
				{
					BurstListType burstList = (BurstListType)desc.Item;
					if (burstList.NumBurstCmd>0 && burstList.NumBurstCmd == burstList.BurstCmd.Length && burstList.NumBurstCmd == burstList.BurstPackets.Length) 
					{
						// A single command needs no extra rows, so it is written straight into the
						// device row. Several commands only get the plus image until expanded.
						if (((BurstListType)desc.Item).NumBurstCmd>1)
						{
							treeData.SetCellImage(k, _iExpandColumnId, _bmpPlus);
						}
						else
						{
							treeData[k, CCOL_CMD] = burstList.BurstCmd[0];
							treeData[k, CCOL_PACKETS] = burstList.BurstPackets[0];
						}
					}
				}
			}
			
			// Re-expands the rows recorded through UpdateExpandedDeviceItems, so a rebuilt tree
			// keeps the earlier expansion.
			for(int k=1;k<treeData.Rows.Count;k++)
			{
				if (HasExpandedDeviceItems(k))
				{
					ExpandBursts(k);
				}
			}
		}
		protected override void AddTreeEntry(Device cdesc)
		{
			// Adds a grid row before the base call fills in the entry.
			treeData.Rows.Add();
			base.AddTreeEntry (cdesc);
		}

		protected override void btRefresh_Click(object sender, System.EventArgs e)
		{
			base.btRefresh_Click (sender, e);
			WriteValue(DeviceDriver.enumTLO.var_Observer_Status_BurstList.ToString(), "REFRESH");
		}
		
		private void OnRefreshLivelist(IObserver sender, CObserverValueChangedEventArgs e)
        {
		}
        #endregion

        #region Event Handlers

		private void treeData_Click(object sender, System.EventArgs e)
        {
            int iRow = treeData.MouseRow;
            // A minus image means the row is expanded, so any other image, including none, expands
            // the row.
            if (iRow >= 0 && treeData.MouseCol == _iExpandColumnId)
            {
				if (treeData.GetCellImage(iRow, _iExpandColumnId) != _bmpMinus)
				{
                    this.ExpandBursts(iRow);
				}
				else
				{
                    this.CollapseBursts(iRow);
				}
            }

        }

		private void treeData_AfterCollapse(object sender, RowColEventArgs e)
		{
			int row = treeData.MouseRow;
			// Only acts when the clicked row is collapsed in the tree but its bursts are shown. It
			// then makes the burst rows after it visible again, stopping at the next row with
			// UserData.
			if (row > 0 && treeData.Rows[row].Node.Expanded == false && treeData.GetCellImage(row, _iExpandColumnId) == _bmpMinus)
			{
				row++;
				while (row < treeData.Rows.Count && treeData.Rows[row].UserData == null)
				{
					treeData.Rows[row++].Visible = true;
				}
			}
		}

		#endregion //Event Handlers

		#region Private Members

		private void ExpandBursts(int row)
		{
			//set all entries
			if (row<1)
			{
				if (treeData.Rows.Count>1 && treeData.Rows[1].Node.Expanded==false)
				{
					ExpandBursts (1) ;
				}
				else
				{
					for(int k=1;k<treeData.Rows.Count;k++)
					{
						ExpandBursts(k);
					}
				}
				treeData.SetCellImage(row, _iExpandColumnId, _bmpMinus);
				return;
			}

			// Records the expansion before any checks, so HasExpandedDeviceItems also reports rows
			// that end up unchanged.
			UpdateExpandedDeviceItems(row, ExpandAction.Expand);

			Device desc = treeData.Rows[row].UserData as Device;
			if (desc!=null && desc.Item as BurstListType != null)
			{
                // A row that already shows minus has its extra rows in place, so inserting again
                // would duplicate them.
                if (treeData.GetCellImage(row, _iExpandColumnId) == _bmpMinus)
				{
					return;
				}

				BurstListType burstList = (BurstListType)desc.Item;
				if (burstList.NumBurstCmd>0 && burstList.NumBurstCmd == burstList.BurstCmd.Length)
				{
					if (burstList.NumBurstCmd != burstList.BurstPackets.Length) 
					{
						return;
					}

					// The first command stays in the device row. With NumBurstCmd 3, rows row+1
					// and row+2 are inserted for commands 1 and 2.
					treeData[row, CCOL_CMD] = burstList.BurstCmd[0];
					treeData[row, CCOL_PACKETS] = burstList.BurstPackets[0];

					for(int i=1;i<burstList.NumBurstCmd;i++)
					{
						treeData.Rows.Insert(row+i);
						treeData.Rows[row+i].Visible = true;
						treeData[row+i, CCOL_CMD] = burstList.BurstCmd[i];
						treeData[row+i, CCOL_PACKETS] = burstList.BurstPackets[i];
					}
					if (desc.Item != null && desc.Item is BurstListType && ((BurstListType)desc.Item).NumBurstCmd>1)
					{
						treeData.SetCellImage(row, _iExpandColumnId, _bmpMinus);
					}
				}

			}

		}

		private void CollapseBursts(int row)
		{
			// The header toggle collapses every row, then resets its own image to plus.
			if (row<1)
			{
				for(int k=1;k<treeData.Rows.Count;k++)
				{
					CollapseBursts(k);
				}
				treeData.SetCellImage(row, _iExpandColumnId, _bmpPlus);
				return;
			}

			UpdateExpandedDeviceItems(row, ExpandAction.Collapse);

			Device desc = treeData.Rows[row].UserData as Device;
			if (desc == null)
				return;

			// Without a minus image no rows were inserted, so there is nothing to remove.
			if (treeData.GetCellImage(row, _iExpandColumnId) != _bmpMinus)
				return;

			if (desc.Item!=null && desc.Item is BurstListType && ((BurstListType)desc.Item).NumBurstCmd >1)
			{
				// Clears the cells from the expand column through the packet column. The plus
				// image is then set again.
				C1.Win.C1FlexGrid.CellRange cr = treeData.GetCellRange(row, _iExpandColumnId, row, treeData.Cols[CCOL_PACKETS].Index);
				cr.Data = null;

				treeData.SetCellImage(row, _iExpandColumnId, _bmpPlus);


			}
			row++;
			// Removes the consecutive rows without UserData, which are the burst rows inserted by
			// ExpandBursts. The index is not advanced because each removal shifts the next row
			// into place.
			while (row < treeData.Rows.Count && treeData.Rows[row].UserData == null)
			{
				treeData.Rows.Remove(row); 
			}
		}
		#endregion //Private Members
	}
}
