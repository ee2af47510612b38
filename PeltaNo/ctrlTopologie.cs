using System;
using System.Text;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Configuration;
using ZenbeFen.GenericUI.Framework.Controls;
using ZenbeFen.GenericUI.Framework.Observation;
using Serializable = ZenbeFen.Wgw.Pf.Serializable;
using DeviceDriver;

namespace PeltaNo
{
    public partial class ctrlTopologie : ctrlCustomBase
    {
        #region Constants

        /// <summary>
        /// Size in pixels of the device info box; PictureBoxDD_Click uses both values to keep the
        /// box inside the view, and PaintDeviceInfo uses the height as the y of its bottom rule.
        /// </summary>
        const int _ciDeviceInfoWidth = 150;
        const int _ciDeviceInfoHeight = 40;

        /// <summary>
        /// Caps how many distinct start positions GetInitialDeviceCoordinate hands out. The same
        /// value also sets the edit panel height (_ciScaleOriginY minus it) and the x where the
        /// scale bar's white line starts, so changing it moves those too.
        /// </summary>
        const int _ciMaxNewDeviceCoordinates = 15;		// don't alter that value
        const int _ciNewDeviceCoordinateOffset = 20;

        const int _ciScaleMinLength = 50;
        /// <summary>
        /// With the offset 4, a 50-pixel span of 37 coordinate units gives floor(log10 37 + 4) = 5,
        /// so CalculateScale starts at table index 15 before stepping back inside the 1-2-5 group.
        /// </summary>
        const int _iLogScaleOffset = 4;			// log10 scale offset to 0 (and must be increased if _iaScaleValues scale below 1m
        const int _ciScaleHeight = 6;
        const int _ciScaleOriginX = 16;
        const int _ciScaleOriginY = 584;

        const int _ciMoveZoomSliderMinimum = 2;

        /// <summary>
        /// Allowed range of the zoom slider's Top in pixels; MoveZoomSlider keeps Top between 390
        /// and 534. SlidePosToZoomFactor and ZoomSliderPos write the span 145 and the maximum 535
        /// as literals, so these constants and those literals go together.
        /// </summary>
        const int _ciZoomSliderMin = 390;
        const int _ciZoomSliderMax = 535;

        /// <summary>
        /// ZoomImage crops and stretches the map only while the cropped source region is under this
        /// many pixels each way; larger regions take the shrink-and-place path instead.
        /// </summary>
        const int _ciMaxPictureExtent = 32000;

        const double _cdSecondZoomFactor = 1.2;

        const int _ciZoomFactorMax = 100;

        const double _cZoomFactorDefault = 1.0;

        const int _ciDefaultImageWidth = 800;
        const int _ciDefaultImageHeight = 800;

        const int _ciWirelessDeviceChannelNumber = 0;
        const int _ciWiredDeviceChannelNumber = 1;


        /// <summary>
        /// Largest accepted map file in bytes (2^20); buttonSelectMap_Click compares the file
        /// length against it before loading anything.
        /// </summary>
        const int _ciMaxTopologyImageSize = 1048576;
        const string _csTopologyFileFilter = "Topology (*.csv)|*.csv";
        const string _csTopologyFileExtension = "csv";

        const string _cstrInitConfig = "configuration";
        const string _cstrConfigurationRefresh = "refresh";

        /// <summary>
        /// Indexes into imgLstState, chosen in AllPaint from bits 1 and 2 of a device's
        /// CommunicationStatus.
        /// </summary>
        const int CIMG_OK = 0;
        const int CIMG_TRANSIENT = 1;
        const int CIMG_NOCOMMUNICATION = 2;

        /// <summary>
        /// Scale bar labels come in 1-2-5 triples, one triple per power of ten of the 50-pixel
        /// span. Entry i pairs with entry i of _saScaleUnits, so both arrays must keep the same
        /// length (47 each) and order.
        /// </summary>
        readonly int[] _iaScaleValues = new int[] { 
													   1, 2, 5,  1, 2, 5,  10, 20, 50,  1, 2, 5,  10, 20, 50,  100, 200, 500,
													   1, 2, 5,  10, 20, 50,  100, 200, 500,  1000, 2000, 5000,  10000, 20000, 50000,
													   100000, 200000, 500000,  1000000, 2000000, 5000000,  10000000, 20000000, 50000000,
													   100000000, 200000000, 500000000,  1000000000, 2000000000};
		readonly string[] _saScaleUnits = new string[] { "mm", "mm", "mm",  "cm", "cm", "cm",  "cm", "cm", "cm",  "m", "m", "m",  "m", "m", "m",  "m", "m", "m",
													   "km", "km", "km",  "km", "km", "km",  "km", "km", "km",  "km", "km", "km",  "km", "km", "km",
													   "km", "km", "km",  "km", "km", "km",  "km", "km", "km",
													   "km", "km", "km",  "km", "km"};
		readonly System.Drawing.Point _ZoomScalePos = new System.Drawing.Point (16, 0x218);

		const string _cWirelessGatewayFile = "WirelessGateway.png";
		const string _cWirelessFieldDeviceFile = "WirelessFieldDevice.png";

		const int _ciHoricontalHotSpotDevice = 10;
		const int _ciVerticalHotSpotDevice = 38;

		const int _ciHoricontalHotSpotGateway = 26;
		const int _ciVerticalHotSpotGateway = 33;

		// path line resolution tables
		readonly float[] _cPathLineStabilities = new float[] {99.999f, 95.0f, 90.0f, 75.0f, 0.0f};
		/// <summary>
		/// DrawPathLine picks the colour index from _cPathLineStabilities: the first entry the
		/// path's stability exceeds gives the index used here. The last entry (0.0) is never
		/// tested, so every lower value lands on index 4.
		/// </summary>
		readonly Color[] _cPathLineForeGroundColors = new Color[] {Color.Transparent, Color.Green, Color.Yellow, Color.Red, Color.Black};
		readonly Color[] _cPathLineBackGroundColors = new Color[] {Color.Black , Color.Black, Color.Black, Color.Black, Color.Black};
		/// <summary>
		/// Link tiers: DrawPathLine takes the first entry that the path's NumberOfLinks exceeds.
		/// When none is exceeded, the index equals the array length and the line is drawn dashed
		/// with the last thickness.
		/// </summary>
		readonly int[] _cPathLineLinkNumbers = new int[] {1, 2 , 99999}; //99,999

		/// <summary>
		/// Line widths indexed by link tier; the background width is the larger, so the coloured
		/// line appears with a black outline.
		/// </summary>
		readonly float[] _cPathLineForeGroundThicknesses = new float[] {1.0f, 1.0f, 1.0f};
		readonly float[] _cPathLineBackGroundThicknesses = new float[] {2.0f, 3.0f, 3.0f};

		const int _ciImageOriginParametersHeight = 102;
		#endregion
		#region Variables
		/// <summary>
		/// Set when a marker has been dragged or a CSV file was imported. DisEnableButtons enables
		/// the store button only while it is true, and the refresh and store buttons clear it.
		/// </summary>
		bool _bValueChanged = false;

        private string _LastInstrumentList = null;
        private string _LastTopology = null;

        /// <summary>
        /// Set by a marker drag so that the click following the mouse-up does not open the device
        /// info box; PictureBoxDD_Click resets it.
        /// </summary>
        bool _bDraggedDevice = false;
		Control _LastDeviceInfoControl = null;

        private string _sScaleUnitText;
        private int _iScaleLength;
        private int _iZoomSliderDragStart = 0;
        private bool _bZoomSliderDragActive = false;

        /// <summary>
        /// LongAddress of the last hovered marker; in MouseOver path mode AllPaint draws only the
        /// paths whose ends match it.
        /// </summary>
        private string _SelectedDevice = "";
		enPathTypeShown _PathTypeShown = enPathTypeShown.None;

        /// <summary>
        /// Zoom divides the view-area span: at 2.0 the picture box shows half the view area's width
        /// and height, starting at _ZoomOrigin, which is the bottom-left corner of the visible part
        /// in coordinates.
        /// </summary>
        double _ZoomFactor = 1.0;
        Coordinate _ZoomOrigin;

		private bool _isdiagnosis=false;

        /// <summary>
        /// Flag for picture box drag status.
        /// </summary>
        private bool _isDragging = false;

		private bool _isPanning = false;
		private int currentX;
		private int currentY;
		/// <summary>
		/// Copy of _ZoomOrigin taken when a pan starts (struct assignment copies), so MouseMove and
		/// MouseUp measure the shift from a fixed reference.
		/// </summary>
		private Coordinate _ViewPanStartZoomOrigin;
		private int _ViewPanStartX;
		private int _ViewPanStartY;
		private int _ViewPanLastX;
		private int _ViewPanLastY;

        Bitmap _BitmapBackGroundMap;
        byte[] _TopologyImageData;
        /// <summary>
        /// The devices and paths shown. OnTopologyChanged or OnInstrumentListChanged replace it as
        /// a whole, while drags and CSV import change device coordinates in place.
        /// </summary>
        Serializable.DeviceListExtend _DeviceList;
        Serializable.InstrumentItemList _InstrumentList;
        

		/// <summary>
		/// One int[2] per path, parallel to _DeviceList._DeviceList.Path, holding the device array
		/// indexes of both ends as found by Verifydevice.
		/// </summary>
		ArrayList _linepoint;
        string _sLabelLatency, _sLabelReliability, _sLabelNumberOfJoins, _sLabelUnitms, _sLabelUnitPercent;
		string _sLabelFileReadError;
        string _sCsvHeader;
		string _sTopologyImageTooLargeMessage;
        
		CDeviceParametersLayoutPanel _EditPanel;

		// ImageOrigin defines the position of the upper left edge of the background
		// image in coordinates
		Coordinate _ImageOrigin;
		/// <summary>
		/// Coordinate units per map pixel. TopRightImageCoordinate adds resolution times bitmap
		/// size to _ImageOrigin, so the origin is the corner with the smallest X and Y. For
		/// example, origin (100, 50), resolution 0.5 and an 800x600 map reach (500, 350).
		/// </summary>
		double _dImageResolution = 1.0;

		// View area (coordinates)
		Coordinate _ViewAreaBottomLeft;
		/// <summary>
		/// Bounding box used by the view conversions; AddCoordinateToArea grows it and
		/// ZoomRangeCheck keeps the visible box inside it.
		/// </summary>
		Coordinate _ViewAreaTopRight;

		Bitmap _BitmapDevice;
		Bitmap _BitmapGateway;

		#region private struct Coordinate
		/// <summary>
		/// Pair of world coordinates; because it is a struct, copies are independent, which the pan
		/// start copy relies on.
		/// </summary>
		struct Coordinate
		{
			public Coordinate(Coordinate source)
			{
				X = source.X;
				Y = source.Y;
			}

			public Coordinate(double x, double y)
			{
				X = x;
				Y = y;
			}

			public double X;
			public double Y;
		}
		#endregion

		private int _iLastZoomSliderOffset;

		#endregion
		#region Component Designer generated code

		private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel _pictureBoxPanel;
        private System.Windows.Forms.Button buttonStoreToDevice;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.Button buttonSelectMap;
        private System.Windows.Forms.Button buttonCSVImport;
        private System.Windows.Forms.Button buttonCSVExport;
        private System.Windows.Forms.PictureBox _pictureBoxView;
        private System.Windows.Forms.PictureBox _pictureBoxDeviceinfo;
        private System.Windows.Forms.ImageList imgLstState;
        private System.Windows.Forms.Button buttonRecalcView;
        private System.Windows.Forms.ImageList _imageSlider;
        private System.Windows.Forms.ImageList _imageScale;
        private System.Windows.Forms.PictureBox _PictureBoxZoomSlider;
        private System.Windows.Forms.PictureBox _PictureBoxZoomScale;

        private System.ComponentModel.IContainer components;

        #region new control layouting

		/// <summary>
		/// Keeps the parameter panel just below the button row (buttons sit at y 8 and are 23
		/// pixels high) whenever its size changes.
		/// </summary>
		private void LayoutControls(object sender, EventArgs e)
		{
			if(_EditPanel != null)
				_EditPanel.Location = new Point(0, 37);
		}

        #endregion
        /// <summary>
        /// Builds the runtime parts in order: icons, parameter panel, button visibility and
        /// enablement, observers, then the paint hookup and button arrangement. In READ access mode
        /// it ends by calling the refresh handler, after all observers are registered.
        /// </summary>
        protected override void OnInitialized()
		{
			base.OnInitialized ();

			#region Load Wireless Field Device and Gateway images
			// If either icon file cannot be loaded, both fall back to blank 32x32 bitmaps, so
			// marker sizing and hot spot lookup still have an image.
			try 
			{
				_BitmapDevice = new Bitmap(Path.Combine(CConfiguration.UIConfigurationPath, _cWirelessFieldDeviceFile));
				_BitmapGateway = new Bitmap(Path.Combine(CConfiguration.UIConfigurationPath, _cWirelessGatewayFile));
			}
			catch(Exception)
			{
				_BitmapDevice = new Bitmap(32,32);
				_BitmapGateway = new Bitmap(32,32);
			}

		    #endregion

            #region EditPanel
            _EditPanel = new CDeviceParametersLayoutPanel();

            _EditPanel.AutoScroll = true;
            _EditPanel.Dock = DockStyle.None;
            _EditPanel.Location = new Point(0, 0);
            // Width 1 and height 569 (584 minus 15); the panel scrolls its own content.
            _EditPanel.Size = new Size(1, _ciScaleOriginY - _ciMaxNewDeviceCoordinates);
			#endregion

			_EditPanel.MaximumWidth = -1;
			this.panel2.Controls.Add(_EditPanel);

			#region DD sn
			// With the init parameter equal to "refresh" the control runs in diagnosis mode. The
			// editing buttons are hidden, markers later get no drag handlers, and the four
			// parameters are bound under the diagnosis menu instead of the normal topology menu.
			string initCfg = GetInitParameter(_cstrInitConfig);

			if(initCfg == _cstrConfigurationRefresh)	// shadow list control
			{
				this.buttonCSVExport.Visible = false;
				this.buttonCSVImport.Visible = false;
				this.buttonSelectMap.Visible = false;
				this.buttonStoreToDevice.Visible = false;

				_isdiagnosis=true;

				new CEditParameter(ViewContainer, _EditPanel, enumTLO.menu_topology_image_diagnosis.ToString() , enumTLO.var_topology_image_origin_horicontal.ToString());
				new CEditParameter(ViewContainer, _EditPanel, enumTLO.menu_topology_image_diagnosis.ToString() , enumTLO.var_topology_image_origin_vertical.ToString());
				new CEditParameter(ViewContainer, _EditPanel, enumTLO.menu_topology_image_diagnosis.ToString() , enumTLO.var_topology_image_resolution.ToString());
				new CEditParameter(ViewContainer, _EditPanel, enumTLO.menu_topology_image_diagnosis.ToString() , enumTLO.var_topology_path_types_shown.ToString());
			}
			else
			{
				new CEditParameter(ViewContainer, _EditPanel, enumTLO.menu_topology_image.ToString() , enumTLO.var_topology_image_origin_horicontal.ToString());
				new CEditParameter(ViewContainer, _EditPanel, enumTLO.menu_topology_image.ToString() , enumTLO.var_topology_image_origin_vertical.ToString());
				new CEditParameter(ViewContainer, _EditPanel, enumTLO.menu_topology_image.ToString() , enumTLO.var_topology_image_resolution.ToString());
				new CEditParameter(ViewContainer, _EditPanel, enumTLO.menu_topology_image.ToString() , enumTLO.var_topology_path_types_shown.ToString());
			}

            _EditPanel.SizeChanged += new EventHandler(this.LayoutControls);
            #endregion

			#region Usertype initialization
			// Any access type other than READ hides store and refresh. READ also gets the status
			// and topology observers below and the initial refresh at the end.
			if (ViewContainer.SdkAccessType != SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ)
			{
                this.buttonStoreToDevice.Visible = false;
                this.buttonRefresh.Visible = false;
            }

			DisEnableButtons();                           // Disable buttons in case of UserLevel
			#endregion

			#region Observer
			if(ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ)
			{
				AddObserver (CConsts.GetEnumDescription(enumTLO.var_Observer_Status_Topology),
					SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ, SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_VALUE, 
					new ObserverValueChangedEventHandler(this.OnRefreshLivelist));
            }

			AddObserver (CConsts.GetEnumDescription(enumTLO.var_topology_image),
				SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_MODIFY, SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_VALUE, 
				new ObserverValueChangedEventHandler(this.OnImageChanged));

			// button labels (and tool tips)
			AddObserver (enumTLO.label_button_topology_select_map.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.label_button_topology_recalc_view.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.label_button_topology_store_to_device.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.label_button_topology_load_from_device.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.label_button_topology_generate_from_backup_list.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			// some labels for tool tips
			AddObserver (enumTLO.Var_latency.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.Var_reliability.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.var_device_number_of_joins_ascii.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.label_unit_code_ms.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.en_unit_code_percent.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.label_file_read_error.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.label_csv_header_topology.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(enumTLO.label_button_topology_csv_export.ToString(),
                SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME,
                new ObserverValueChangedEventHandler(OnLabelChanged));
            AddObserver(enumTLO.label_button_topology_csv_import.ToString(),
                SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME,
                new ObserverValueChangedEventHandler(OnLabelChanged));

			AddObserver (enumTLO.label_topology_image_too_large.ToString(),
				SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_SHORTNAME, 
				new ObserverValueChangedEventHandler(OnLabelChanged));

			// image origin and resolution
			AddObserver (enumTLO.var_topology_image_origin_horicontal.ToString(),
				SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ, SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_VALUE, 
				new ObserverValueChangedEventHandler(OnHoricontalImageOrigin));

			AddObserver (enumTLO.var_topology_image_origin_vertical.ToString(),
				SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ, SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_VALUE, 
				new ObserverValueChangedEventHandler(OnVerticalalImageOrigin));

			AddObserver (enumTLO.var_topology_image_resolution.ToString(),
				SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ, SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_VALUE, 
				new ObserverValueChangedEventHandler(OnImageResolution));

			AddObserver (enumTLO.var_topology_path_types_shown.ToString(),
				SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ, SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_VALUE, 
				new ObserverValueChangedEventHandler(OnPathTypesShown));
			
			// Registered with the control's own access type; OnInstrumentListChanged builds a
			// device list only in MODIFY mode.
			AddObserver (CConsts.GetEnumDescription(enumTLO.var_instrument_item_list),
				ViewContainer.SdkAccessType, SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_VALUE, 
				new ObserverValueChangedEventHandler(this.OnInstrumentListChanged));

			if(ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ)
			{
				AddObserver (CConsts.GetEnumDescription(enumTLO.var_device_Topology), 
					SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ, SDKTYPELIBLib.enumSDKStdAttributeObserver.valStd_VALUE, 
					new ObserverValueChangedEventHandler(this.OnTopologyChanged));
			}
			#endregion

			this._pictureBoxView.Paint += new System.Windows.Forms.PaintEventHandler(this.AllPaint);
			
			// The order of this array is the order handed to ctrlShadowList.ArrangeButtons.
			Button[] saButton = new Button[] {
				this.buttonSelectMap, this.buttonRecalcView, this.buttonCSVImport, this.buttonCSVExport,
				this.buttonRefresh, this.buttonStoreToDevice,
			};
            ctrlShadowList.ArrangeButtons(saButton);
  		
			if (this.ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ)
			{
				buttonRefresh_Click(null, null);
			}
        }
		
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}

			base.Dispose(disposing);
		}
		#endregion
        
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();

			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctrlTopologie));
			this.buttonSelectMap=new System.Windows.Forms.Button();
			this.panel2=new System.Windows.Forms.Panel();
			this.buttonRecalcView = new System.Windows.Forms.Button();
			this.buttonCSVExport = new System.Windows.Forms.Button();
			this.buttonCSVImport = new System.Windows.Forms.Button();
			this.buttonStoreToDevice=new System.Windows.Forms.Button();
			this.buttonRefresh=new System.Windows.Forms.Button();
			this._pictureBoxPanel=new System.Windows.Forms.Panel();
			this._PictureBoxZoomSlider = new System.Windows.Forms.PictureBox();
			this._PictureBoxZoomScale = new System.Windows.Forms.PictureBox();
			this._pictureBoxView = new System.Windows.Forms.PictureBox();
			this.imgLstState = new System.Windows.Forms.ImageList(this.components);
			this._imageSlider = new System.Windows.Forms.ImageList(this.components);
			this._imageScale = new System.Windows.Forms.ImageList(this.components);
			this.panel2.SuspendLayout();
			this._pictureBoxPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonSelectMap
			// 
			this.buttonSelectMap.Location=new System.Drawing.Point(0, 8);
			this.buttonSelectMap.Name="buttonSelectMap";
			this.buttonSelectMap.Size=new System.Drawing.Size(104, 23);
			this.buttonSelectMap.TabIndex=1;
			this.buttonSelectMap.Text="Select Map";
			this.buttonSelectMap.Click+=new System.EventHandler(this.buttonSelectMap_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buttonRecalcView);
			this.panel2.Controls.Add(this.buttonCSVExport);
			this.panel2.Controls.Add(this.buttonCSVImport);

			this.panel2.Controls.Add(this.buttonStoreToDevice);
			this.panel2.Controls.Add(this.buttonRefresh);
			this.panel2.Controls.Add(this.buttonSelectMap);
			this.panel2.Controls.Add(this._pictureBoxPanel);
			this.panel2.Location=new System.Drawing.Point(_ciScaleOriginX, 8);
			this.panel2.Name="panel2";
			this.panel2.Size=new System.Drawing.Size(816, 804);
			this.panel2.TabIndex=1;
			// 
			// buttonRecalcView
			// 
			this.buttonRecalcView.Location = new System.Drawing.Point(112, 8);
			this.buttonRecalcView.Name="buttonRecalcView";
			this.buttonRecalcView.Size=new System.Drawing.Size(104, 23);
			this.buttonRecalcView.TabIndex=8;
			this.buttonRecalcView.Text="Recalc zoom";
			this.buttonRecalcView.Click+=new System.EventHandler(this.buttonRecalcView_Click);


			// 
			// buttonCSVExport
			// 
			this.buttonCSVExport.Location = new System.Drawing.Point(336, 8);
			this.buttonCSVExport.Name = "buttonCSVExport";
			this.buttonCSVExport.Size = new System.Drawing.Size(104, 23);
			this.buttonCSVExport.TabIndex = 0x6;
			this.buttonCSVExport.Text = "Export";
			this.buttonCSVExport.Click += new System.EventHandler(this.buttonCSVExport_Click);

			// 
			// buttonCSVImport
			// 
			this.buttonCSVImport.Location = new System.Drawing.Point(224, 8);
			this.buttonCSVImport.Name = "buttonCSVImport";
			this.buttonCSVImport.Size = new System.Drawing.Size(104, 23);
			this.buttonCSVImport.TabIndex = 0x5;
			this.buttonCSVImport.Text = "Import";
			this.buttonCSVImport.Click += new System.EventHandler(this.buttonCSVImport_Click);

			// 
			// buttonStoreToDevice
			// 
			this.buttonStoreToDevice.Location=new System.Drawing.Point(560, 8);
			this.buttonStoreToDevice.Name="buttonStoreToDevice";
			this.buttonStoreToDevice.Size=new System.Drawing.Size(104, 23);
			this.buttonStoreToDevice.TabIndex=3;
			this.buttonStoreToDevice.Text="Store to Device";
			this.buttonStoreToDevice.Click+=new System.EventHandler(this.buttonStoreToDevice_Click);
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Location=new System.Drawing.Point(448, 8);
			this.buttonRefresh.Name="buttonRefresh";
			this.buttonRefresh.Size=new System.Drawing.Size(104, 23);
			this.buttonRefresh.TabIndex=2;
			this.buttonRefresh.Text="Load from Device ";
			this.buttonRefresh.Click+=new System.EventHandler(this.buttonRefresh_Click);
			// 
			// _pictureBoxPanel
			// 
			this._pictureBoxPanel.BackColor=System.Drawing.Color.White;
			this._pictureBoxPanel.Controls.Add(this._PictureBoxZoomSlider);
			this._pictureBoxPanel.Controls.Add(this._PictureBoxZoomScale);
			this._pictureBoxPanel.Controls.Add(this._pictureBoxView);
			this._pictureBoxPanel.Location=new System.Drawing.Point(0, 180);
			this._pictureBoxPanel.Name="_pictureBoxPanel";
			this._pictureBoxPanel.Size=new System.Drawing.Size(800, 600);
			this._pictureBoxPanel.TabIndex=2;
			// 
			// _PictureBoxZoomSlider
			// 
			this._PictureBoxZoomSlider.Location = new System.Drawing.Point(0, 0);
			this._PictureBoxZoomSlider.Name = "_PictureBoxZoomSlider";
			this._PictureBoxZoomSlider.Size = new System.Drawing.Size(16, 6);
			this._PictureBoxZoomSlider.TabIndex = 4;
			this._PictureBoxZoomSlider.TabStop = false;
			this._PictureBoxZoomSlider.MouseUp += new MouseEventHandler(ZoomSlider_MouseUp);
			this._PictureBoxZoomSlider.MouseMove += new MouseEventHandler(ZoomSlider_MouseMove);
			this._PictureBoxZoomSlider.MouseDown += new MouseEventHandler(ZoomSlider_MouseDown);
			// 
			// _PictureBoxZoomScale
			// 
			this._PictureBoxZoomScale.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this._PictureBoxZoomScale.Location = new System.Drawing.Point(0, 0);
			this._PictureBoxZoomScale.Name = "_PictureBoxZoomScale";
			this._PictureBoxZoomScale.Size = new System.Drawing.Size(16, 186);
			this._PictureBoxZoomScale.TabIndex = 5;
			this._PictureBoxZoomScale.TabStop = false;
			this._PictureBoxZoomScale.Click += new EventHandler(Zoom_Click);
			// 
			// _pictureBoxView
			//
			this._pictureBoxView.BackColor = System.Drawing.Color.White;
			this._pictureBoxView.Cursor = System.Windows.Forms.Cursors.Hand;
			this._pictureBoxView.Location = new System.Drawing.Point(0, 0);
			this._pictureBoxView.Name = "_pictureBoxView";
			this._pictureBoxView.Size = new System.Drawing.Size(800, 600);
			this._pictureBoxView.TabIndex = 2;
			this._pictureBoxView.TabStop = false;
			// 
			// imgLstState
			// 
			this.imgLstState.ImageSize = new System.Drawing.Size(16, 16);
			this.imgLstState.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLstState.ImageStream")));
			this.imgLstState.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _imageSlider
			// 
			this._imageSlider.ImageSize = new System.Drawing.Size(16, 6);
			this._imageSlider.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageSlider.ImageStream")));
			this._imageSlider.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _imageScale
			// 
			this._imageScale.ImageSize = new System.Drawing.Size(16, 186);
			this._imageScale.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imageScale.ImageStream")));
			this._imageScale.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ctrlTopologie
			// 
			this.AutoScroll=true;
			this.Controls.Add(this.panel2);
			this.Name="ctrlTopologie";
			this.Size=new System.Drawing.Size(840, 812);
			this.Load+=new System.EventHandler(this.Form1_Load);
			this.panel2.ResumeLayout(false);
			this._pictureBoxPanel.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion
		#endregion // Component Designer generated code

        #region InstrumentList, Topology
		private void OnRefreshLivelist(IObserver sender, CObserverValueChangedEventArgs e)
		{
		}


		/// <summary>
		/// Parses the instrument list only when it is non-empty and differs from the last string
		/// seen, so repeated notifications with the same text do nothing. The parsed list is kept
		/// for FillUpInstrumentItem. In MODIFY mode each item becomes a device with an empty KPI
		/// list, and the view is rebuilt.
		/// </summary>
		private void OnInstrumentListChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			string pStr = e.NewValue as String;  

			if(pStr != null && pStr != string.Empty && pStr != _LastInstrumentList)
			{
				_LastInstrumentList = pStr;

				XmlSerializer xmls = new XmlSerializer(typeof(Serializable.InstrumentItemList));
				StringReader sr = new StringReader(pStr);
				XmlTextReader xmltr = new XmlTextReader(sr);
				xmltr.XmlResolver = null;
				_InstrumentList = (Serializable.InstrumentItemList)xmls.Deserialize(xmltr);

				if(ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_MODIFY)	// shadow list control
				{
                    _DeviceList = new Serializable.DeviceListExtend();
					
					if(_InstrumentList != null && _InstrumentList.InstrumentItems != null)
					{	
                        for (int i = 0; i < _InstrumentList.InstrumentItems.Length; i++ )
                        {
                            Serializable.Device dev = new Serializable.Device();

                            dev.LongTag = (string)_InstrumentList.InstrumentItems[i].LongTag;
                            dev.IOCard = (int)_InstrumentList.InstrumentItems[i].IOCard;
                            dev.Channel = (int)_InstrumentList.InstrumentItems[i].Channel;
                            // LongAddress is 4 hex digits of the expanded device type code
                            // followed by 6 of the device id; for example 0x1A2B and 0xC3D4 give
                            // "1A2B00C3D4". StoreDeviceLocation and CSV export split it back at
                            // position 4.
                            dev.LongAddress = _InstrumentList.InstrumentItems[i].ExpandedDeviceTypeCode.ToString("X4") + _InstrumentList.InstrumentItems[i].DeviceId.ToString("X6");
                            dev.Xcoordinate = (float)_InstrumentList.InstrumentItems[i].Xcoordinate;
                            dev.Ycoordinate = (float)_InstrumentList.InstrumentItems[i].Ycoordinate;
                            dev.Item = new Serializable.KPIListType();

                            _DeviceList.AddDevice(dev);
                        }
                    }

                    _DeviceList.UpdateDeviceList();
                    
					RecalculateView();
				}
			}
		}

        /// <summary>
        /// Parses a new topology string (skipped when empty or equal to the last one) into
        /// _DeviceList and rebuilds the markers. It then resolves each path's ends to device
        /// indexes in _linepoint before invalidating, so the next paint draws lines with the new
        /// indexes.
        /// </summary>
        private void OnTopologyChanged(IObserver sender, CObserverValueChangedEventArgs e)
        {
			string pStr = e.NewValue as System.String;  
			
			if(pStr != null && pStr != string.Empty && pStr != _LastTopology)
			 {
                _LastTopology = pStr;

                XmlSerializer xmls = new XmlSerializer(typeof(Serializable.DeviceList));
                StringReader sr = new StringReader(pStr);
                XmlTextReader xmltr = new XmlTextReader(sr);
                xmltr.XmlResolver = null;
                Serializable.DeviceList pClone = (Serializable.DeviceList)xmls.Deserialize(xmltr);
                _DeviceList = new Serializable.DeviceListExtend(pClone);
                
				
				RecalculateView();
				_linepoint=new System.Collections.ArrayList();
				
				if (_DeviceList._DeviceList != null && _DeviceList._DeviceList.Path != null)
				{
					for (int i = 0;i < _DeviceList._DeviceList.Path.Length; i++)
					{
						int[] n=new int[2];
						n=Verifydevice(_DeviceList._DeviceList.Path[i]);
						_linepoint.Insert(i, n);
						
					}
				}
				xmltr.Close();
				sr.Close();
				_pictureBoxView.Invalidate();
			}
        }
        #endregion
        
        #region UserLevel
        protected override void OnUserLevelUpdate()
		{
			DisEnableButtons();
		}

		/// <summary>
		/// Enables buttons by write level. With write rights, store follows _bValueChanged and the
		/// file buttons follow the SDK's private-dialog setting; without them, all four are off.
		/// Refresh and recalc are not touched here.
		/// </summary>
		private void DisEnableButtons()
		{
			SDKTYPELIBLib.ISDKUserInteraction SDKUserInteract = this.ViewContainer.SDKManager as SDKTYPELIBLib.ISDKUserInteraction;
			bool bStorePrivateEnable = SDKUserInteract.PrivateDialogEnabled();

			switch(UserLevelWrite)
			{
				#region case CLevelManagement.valLEVEL_M_AUTHORIZED_CLIENT,CLevelManagement.valLEVEL_H_SERVICE:
				case true:
				#endregion
				{
					this.buttonStoreToDevice.Enabled = _bValueChanged;
					this.buttonCSVExport.Enabled = bStorePrivateEnable;
					this.buttonCSVImport.Enabled = bStorePrivateEnable;
					this.buttonSelectMap.Enabled = bStorePrivateEnable;
					break;
				}

				#region default:
				default:
					this.buttonStoreToDevice.Enabled = false;
					this.buttonCSVExport.Enabled = false;
					this.buttonCSVImport.Enabled = false;
					this.buttonSelectMap.Enabled = false;
					break;
				#endregion
			}
			
		}
        #endregion

        /// <summary>
        /// Returns the indexes of the devices whose LongAddress equals the path's A and B ids. A
        /// later match overwrites an earlier one, and an id with no match leaves its slot at 0, so
        /// that end is drawn at the first device.
        /// </summary>
        public int[] Verifydevice(Serializable.PathType pathtype)
		{
			int[] num = new int[2];
			for (int i=0; i< _DeviceList._DeviceList.Device.Length; i++)
			{
				if (pathtype.DeviceAID == _DeviceList._DeviceList.Device[i].LongAddress)
					num[0]=i;
				if (pathtype.DeviceBID == _DeviceList._DeviceList.Device[i].LongAddress)
					num[1]=i;
			}
			return num;
		}
		
		#region Background Map
		/// <summary>
		/// Reacts only to a real change. The hex string is decoded into _TopologyImageData, which
		/// stays null if decoding throws. The map is then rebuilt on the UI thread, through
		/// BeginInvoke when the notification comes from another thread.
		/// </summary>
		private void OnImageChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if(!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				_TopologyImageData = null;

				if(e.NewValue != null && e.NewValue is string)
				{
					try
					{
						_TopologyImageData = ConvertStringToByteArray((string)e.NewValue);
					}
					catch{}
				}

				if (this.InvokeRequired)
					this.BeginInvoke(new UpdateBackgroundMapDelegate(UpdateBackgroundMap));
				else
					this.UpdateBackgroundMap();
      		}
		}

		private void Form1_Load(object sender, System.EventArgs e)
      	{
			UpdateBackgroundMap();
		}

      	private delegate void UpdateBackgroundMapDelegate();
      	
		/// <summary>
		/// Turns _TopologyImageData into _BitmapBackGroundMap. Null, empty or undecodable data
		/// gives a blank 800x800 map, so the view has something to scale and place markers against.
		/// </summary>
		private void UpdateBackgroundMap()
		{
			bool bBackgroundMapIsSet = true;

			if( _TopologyImageData == null 
				|| _TopologyImageData.Length == 0)
			{
				bBackgroundMapIsSet = false;		// no image definition
			}

			_BitmapBackGroundMap = null;

			if(bBackgroundMapIsSet)
			{
				try
				{
					_BitmapBackGroundMap = new Bitmap(new MemoryStream(_TopologyImageData));
				}
				catch
				{
					bBackgroundMapIsSet = false;	// wrong image stream format
				}
			}

			if(!bBackgroundMapIsSet)				// dummy image;
			{
				try
				{
					_BitmapBackGroundMap = new Bitmap(_ciDefaultImageWidth, _ciDefaultImageHeight);
				}
				catch{}
			}

			if(_BitmapBackGroundMap != null)
			{
				RecalculateView();
			}
		}
		#endregion

		#region "Zoom" controls
		/// <summary>
		/// Moves the slider by offset pixels, clamped so Top stays between 390 and 534; for
		/// example, Top 392 moved by -5 stops at 390.
		/// </summary>
		private void MoveZoomSlider(int offset)
		{
			int iNewTop = _PictureBoxZoomSlider.Top + offset;
			iNewTop = Math.Min(_ciZoomSliderMax - 1, iNewTop);
			iNewTop = Math.Max(_ciZoomSliderMin, iNewTop);
	
			_PictureBoxZoomSlider.Top = iNewTop;

		}

		/// <summary>
		/// Maps the slider position to zoom on a quarter circle: x runs 0..100 from bottom to top
		/// and zoom = 101 - sqrt(10001 - x²). Top 535 gives 0.995, which is raised to 1; Top 462.5
		/// (x 50) gives about 14.4; Top 390 (x 100) gives 100. Zoom changes slowly near the bottom
		/// and fast near the top.
		/// </summary>
		private double SlidePosToZoomFactor()
		{
			double x = (_ciZoomSliderMax - _PictureBoxZoomSlider.Top) / 145.0 * 100.0;
			double dMinF = 101.0 - Math.Sqrt(10001 - x * x);

			if(dMinF < 1.0)
				dMinF = 1.0;
			
			return dMinF;
		}

		/// <summary>
		/// Inverse of SlidePosToZoomFactor: zoom 1 gives y 533.55, which rounds to 534, and zoom
		/// 100 gives 390. The +0.5 rounds to the nearest pixel.
		/// </summary>
		private Point ZoomSliderPos()
		{
            double sqrt = Math.Sqrt(10001 - (101-_ZoomFactor)*(101-_ZoomFactor));
            double y = 535 - sqrt / 100 * 145;
            Point point = new Point(_ZoomScalePos.X,Convert.ToInt32(y + 0.5) );
            return point;
		}
		#endregion

		#region Scale functions
		/// <summary>
		/// Finds a round scale length. value is how many coordinate units 50 pixels span; its power
		/// of ten picks a 1-2-5 triple, and the branches pick the 1, 5 or 2 just above value.
		/// Example: value 37 gives index 15, the middle branch gives base 50 and index 14 ("50 m"),
		/// and the bar is 50/37*50 = 67 pixels. The bar's value always exceeds value, so the bar is
		/// longer than 50 pixels.
		/// </summary>
		private void CalculateScale()
		{
			_iScaleLength = 0;
			Point point = new Point(0, 0);
			Coordinate Org = ImagePointToCoordinate(point);
			point.X = _ciScaleMinLength;
			Coordinate org = ImagePointToCoordinate(point);
			double value = org.X - Org.X;
			double x = Math.Log10(value) + _iLogScaleOffset;

			int iScaleIdx = ((int)Math.Floor(x)) * 3;

			// Outside the table, or when stepping back goes below index 0, _iScaleLength stays 0
			// and PaintScale draws nothing.
			if(0 <= iScaleIdx && iScaleIdx < _iaScaleValues.Length)
			{
				double basevalue;
				if(Math.Floor(Math.Log10(value)) != Math.Floor(Math.Log10(value*2)))
				{
					basevalue = Math.Pow(10, Math.Floor(Math.Log10(value * 10)));
				}
				else if(Math.Floor(Math.Log10(value*2)) != Math.Floor(Math.Log10(value*5)))
				{
					basevalue= Math.Pow(10, Math.Floor(Math.Log10(value * 5))) / 2;
					iScaleIdx -= 1 ;
				}
				else
				{
					basevalue = Math.Pow(10, Math.Floor(Math.Log10(value * 2))) * 2;
					iScaleIdx -= 2 ;

				}

				if(iScaleIdx >=0)
				{
					_sScaleUnitText = _iaScaleValues[iScaleIdx].ToString() + " " + _saScaleUnits[iScaleIdx];
					_iScaleLength = (int)(50.0 / value * basevalue);
				}
			}
		}
		#endregion

		#region View area functions
		/// <summary>
		/// Spreads unplaced devices along a diagonal centred in the view, 20 pixels apart. With 3
		/// devices in an 800x600 view, halfLength is 20 and indexes 0, 1, 2 land at pixels
		/// (380,320), (400,300), (420,280). Past 15 devices the positions repeat, since both count
		/// and index are capped at 15.
		/// </summary>
		private Coordinate GetInitialDeviceCoordinate(int index, int nbrNewDevices)
		{
			nbrNewDevices = Math.Min(_ciMaxNewDeviceCoordinates, nbrNewDevices);
			index %= (_ciMaxNewDeviceCoordinates);

			int halfLength = (nbrNewDevices - 1) * _ciNewDeviceCoordinateOffset / 2;

			int dx = _pictureBoxView.Width / 2 - halfLength;
			int dy = _pictureBoxView.Height / 2 + halfLength;

			Point point = new System.Drawing.Point(dx + index * _ciNewDeviceCoordinateOffset, dy - index * _ciNewDeviceCoordinateOffset);

			return ImagePointToCoordinate(point);
		}

		/// <summary>
		/// Full rebuild of the view. It disposes the old markers and map image, builds the zoomed
		/// map, creates one marker per valid wireless device (gateways included), places devices
		/// that have no coordinates, rewires the pan handlers and recomputes the scale. It returns
		/// early until map, picture box and device list all exist.
		/// </summary>
		private void RecalculateView()
		{
			if (_BitmapBackGroundMap == null || _pictureBoxView == null || this._DeviceList == null) 
			{
				return;
			}

			SetDisplayArea();						// display area must be set first

			// The old markers and the old zoomed map are disposed, so a rebuild frees their handles.
			Control[] oldMarkers = new Control[_pictureBoxView.Controls.Count];
			_pictureBoxView.Controls.CopyTo(oldMarkers, 0);
			_pictureBoxView.Controls.Clear();
			foreach (Control oldMarker in oldMarkers)
			{
				if (oldMarker != _pictureBoxDeviceinfo)
				{
					oldMarker.Dispose();
				}
			}
			_pictureBoxView.Controls.Add(_pictureBoxDeviceinfo);
			Image oldImage = _pictureBoxView.Image;
			_pictureBoxView.Image = ZoomImage (_BitmapBackGroundMap, _pictureBoxView.Size);
			if (oldImage != null)
			{
				oldImage.Dispose();
			}
			// The first pass counts devices with a NaN coordinate so that
			// GetInitialDeviceCoordinate can centre exactly that many.
			int count = 0;					// calculae all new devices
            
            if (_DeviceList != null && _DeviceList._DeviceList != null && _DeviceList._DeviceList.Device != null)
            {
                foreach (Serializable.Device item in _DeviceList._DeviceList.Device)
                {
                    if (IsValidWirelessDevice(item))
                        if (float.IsNaN(item.Xcoordinate) || float.IsNaN(item.Ycoordinate))
                            ++count;
                }
            }

			int location = 0;

			PictureBox pic;
			Coordinate coord;

			if (_DeviceList != null && _DeviceList._DeviceList.Device != null)
			{
				int index = -1;

				foreach (Serializable.Device item in _DeviceList._DeviceList.Device)
				{
					++index;

					if (IsValidWirelessDevice(item))
					{
						pic = new PictureBox();
						_pictureBoxView.Controls.Add(pic);
						pic.Image =  IsWirelessDevice(item) ? _BitmapDevice : _BitmapGateway;
						pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
						pic.BackColor = System.Drawing.Color.Transparent;
						// TabIndex holds the device's position in the device array, counting
						// skipped devices too. Click, drag, hover and info painting use it to find
						// the device, so this numbering must match the array.
						pic.TabIndex = index;

						// New positions are written back into the device, so the next rebuild
						// keeps them instead of spreading them again.
						if (float.IsNaN(item.Xcoordinate) || float.IsNaN(item.Ycoordinate))
						{
							coord = GetInitialDeviceCoordinate(location++, count);
							item.Xcoordinate = (float)coord.X;
							item.Ycoordinate = (float)coord.Y;
						}

						pic.Location = CoordinateToImagePoint(new Coordinate(item.Xcoordinate, item.Ycoordinate));
						// Shifts the marker up and left by its hot spot offset, so the icon's hot
						// spot pixel, not its corner, sits on the device coordinate.
						MoveOriginToHotSpot(pic);
						pic.BringToFront();
						pic.Cursor = Cursors.Arrow;
						pic.Click += new System.EventHandler(this.PictureBoxDD_Click);

						// In diagnosis mode markers get no drag handlers; they can be clicked and
						// hovered but not moved.
						if(!_isdiagnosis)

						{
						pic.MouseDown +=new System.Windows.Forms.MouseEventHandler(this.PictureBoxDD_MouseDown);
						pic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBoxDD_MouseMove);
						pic.MouseUp +=new System.Windows.Forms.MouseEventHandler(this.PictureBoxDD_MouseUp);
						}

						pic.MouseHover += new System.EventHandler(this.PictureBoxDD_MouseHover);
					}
				}
			}

			// Taken off first, so each rebuild leaves the view with one handler of each.
			_pictureBoxView.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.PictureBoxView_MouseDown);
			_pictureBoxView.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.PictureBoxView_MouseMove);
			_pictureBoxView.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.PictureBoxView_MouseUp);
			_pictureBoxView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBoxView_MouseDown);
			_pictureBoxView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBoxView_MouseMove);
			_pictureBoxView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBoxView_MouseUp);

			_pictureBoxView.Invalidate();

			// Runs after the map and markers are built because it converts pixels to coordinates
			// with the current zoom.
			CalculateScale();				// Calculate a new Scale

		}
		#endregion

		#region coordinate  functions
		Point GetHotSpotOffset(enDeviceType device)
		{
			if(device == enDeviceType.WirelessGateway)
				return new Point(_ciHoricontalHotSpotGateway, _ciVerticalHotSpotGateway);

			return new Point(_ciHoricontalHotSpotDevice, _ciVerticalHotSpotDevice);
		}

		/// <summary>
		/// Tells a device from a gateway by marker size: a marker the size of _BitmapDevice counts
		/// as a device, any other as a gateway. With the 32x32 fallback icons both are the same
		/// size, so every marker counts as a device.
		/// </summary>
		private Point GetHotSpotOffset(PictureBox pic)
		{
			int device = 
				pic.Width == _BitmapDevice.Width && pic.Height == _BitmapDevice.Height ?  
				(int)enDeviceType.WirelessDevice	:(int)enDeviceType.WirelessGateway;

			return GetHotSpotOffset((enDeviceType)device);

		}
		/// <summary>
		/// MoveHotSpotToOrigin and MoveOriginToHotSpot are inverses: the first makes Location the
		/// hot spot, the second makes it the icon's corner again. The mouse-up handler clamps and
		/// converts between the two.
		/// </summary>
		private void MoveHotSpotToOrigin(PictureBox pic)
		{
			Point offset = GetHotSpotOffset(pic);

			pic.Left += offset.X;
			pic.Top += offset.Y;
		}

		private void MoveOriginToHotSpot(PictureBox pic)
		{
			Point offset = GetHotSpotOffset(pic);

			pic.Left -= offset.X;
			pic.Top -= offset.Y;
		}

		/// <summary>
		/// Converts a coordinate to a pixel of the unscaled map: the offset from _ImageOrigin is
		/// divided by the resolution, then Y is flipped because pixel rows grow downward. Example:
		/// origin (0,0), resolution 2 and a 600-pixel-high map turn coordinate (100, 50) into (50,
		/// 575). If the conversion overflows Int32, only the flip is applied to (0,0).
		/// </summary>
		private Point CoordinateToSourceImagePoint(Coordinate coord)
		{
			Point point = new System.Drawing.Point(0, 0);

			double dNewX = _dImageResolution * _BitmapBackGroundMap.Width;
			double dNewY = _dImageResolution * _BitmapBackGroundMap.Height;

			if( dNewX > 0 && dNewY > 0)
			{
				try
				{
					point = new Point(	Convert.ToInt32((coord.X - _ImageOrigin.X) * _BitmapBackGroundMap.Width  / dNewX),
										Convert.ToInt32((coord.Y - _ImageOrigin.Y) * _BitmapBackGroundMap.Height / dNewY) );
				}
				catch
				{}
			}

			point.Y = _BitmapBackGroundMap.Height - point.Y;		// correct vertical pixel axis

			return point;
		}

		/// <summary>
		/// Converts a coordinate to a view pixel. The visible span is the view-area span divided by
		/// zoom, mapped onto the picture box from _ZoomOrigin, with Y flipped. Example: view area
		/// width 400, zoom 2, box width 800 and origin X 50 put coordinate X 150 at
		/// (150-50)*800/200 = 400.
		/// </summary>
		private Point CoordinateToImagePoint(Coordinate coord)
		{
			Point point = new System.Drawing.Point(0, 0);

			double dNewX = (_ViewAreaTopRight.X - _ViewAreaBottomLeft.X) / _ZoomFactor;
			double dNewY = (_ViewAreaTopRight.Y - _ViewAreaBottomLeft.Y) / _ZoomFactor;

			if( dNewX > 0 && dNewY > 0)
			{
				try
				{
					point = new System.Drawing.Point(
										Convert.ToInt32((coord.X - _ZoomOrigin.X) * _pictureBoxView.Width  / dNewX),
										Convert.ToInt32((coord.Y - _ZoomOrigin.Y) * _pictureBoxView.Height / dNewY) );
				}
				catch
				{}
			}

			point.Y = _pictureBoxView.Height - point.Y;

			return point;
		}

		/// <summary>
		/// Inverse of CoordinateToImagePoint, without rounding. If the view area is empty or
		/// inverted, it returns (0,0).
		/// </summary>
		private Coordinate ImagePointToCoordinate(Point point)
		{
			Coordinate coord = new Coordinate();

			double dNewX = (_ViewAreaTopRight.X - _ViewAreaBottomLeft.X) / _ZoomFactor;
			double dNewY = (_ViewAreaTopRight.Y - _ViewAreaBottomLeft.Y) / _ZoomFactor;

			if( dNewX > 0 && dNewY > 0)
			{
				coord = new Coordinate(
								point.X * dNewX / _pictureBoxView.Width + _ZoomOrigin.X,
								(_pictureBoxView.Height - point.Y) * dNewY / _pictureBoxView.Height + _ZoomOrigin.Y);
			}

			return coord;
		}

		/// <summary>
		/// An index outside the device array maps coordinate (0,0) instead of a device.
		/// </summary>
		Point DeviceIndexToHotSpotPoint(int index)
		{
			Coordinate coord = new ctrlTopologie.Coordinate(0.0, 0.0);

			if( index >= 0 
				&& _DeviceList != null
				&& _DeviceList._DeviceList.Device != null
				&& _DeviceList._DeviceList.Device.Length > index)
			{
				coord = new Coordinate(_DeviceList._DeviceList.Device[index].Xcoordinate, _DeviceList._DeviceList.Device[index].Ycoordinate);
			}

			return CoordinateToImagePoint(coord);
		}

		/// <summary>
		/// Point just below a marker's icon: the hot spot minus its offset gives the icon's
		/// top-left, then the icon height is added. The status icon is drawn there, with the tag to
		/// its right.
		/// </summary>
		Point DeviceIndexToStatusPoint(int index)
		{
			Point position = DeviceIndexToHotSpotPoint(index);

			if( index >= 0 
				&& _DeviceList != null
				&& _DeviceList._DeviceList.Device != null
				&& _DeviceList._DeviceList.Device.Length > index)
			{
				enDeviceType type = GetDeviceType(_DeviceList._DeviceList.Device[index]);
				Point offset = GetHotSpotOffset(type);
				position.X -= offset.X;
				position.Y -= offset.Y;

				if(type == enDeviceType.WirelessGateway)
					position.Y += _BitmapGateway.Height;
				else
					position.Y += _BitmapDevice.Height;
			}

			return position;
		}

		Point DeviceIndexToTagPoint(int index)
		{
			Point position = DeviceIndexToStatusPoint(index);
			position.X = position.X + imgLstState.ImageSize.Width;
			return position;
		}
		#endregion

		#region Zoom functions
		/// <summary>
		/// Method to fit the visible part of the image into the given PictureBox area.
		/// </summary>
		/// <param name="imgToResize">Instance of a Image class.</param>
		/// <param name="destinationImagePixelSize">Size structure holding width and height.</param>
		/// <returns>Instance of resized Image class.</returns>
		private Image ZoomImage(Image imgToResize, Size destinationImagePixelSize)
		{
			// Ins is the view's bottom-left corner and Outs its top-right, in coordinates. After
			// the vertical flip in CoordinateToSourceImagePoint, PointUpperLeft holds the larger
			// pixel row. So height is its Y minus the other's, and the source rectangle starts at
			// its X and at PointLowerRight's Y.
			Coordinate Ins = ImagePointToCoordinate(new Point(0, destinationImagePixelSize.Height));
			Coordinate Outs = ImagePointToCoordinate(new Point(destinationImagePixelSize.Width, 0));

            Point PointUpperLeft = CoordinateToSourceImagePoint(Ins);
            Point PointLowerRight = CoordinateToSourceImagePoint(Outs);

			int width = PointLowerRight.X - PointUpperLeft.X;
			int height = PointUpperLeft.Y - PointLowerRight.Y;

			Image zoomedImage = null;

			// Crop path: used while the visible region is under 32000 pixels each way and covers
			// no more pixels than the whole map. It copies that region and stretches it to the
			// view. Otherwise the whole map is shrunk to its on-screen size and drawn at its
			// position on a blank view-sized bitmap.
			if(width < _ciMaxPictureExtent && height < _ciMaxPictureExtent && width*height <= imgToResize.Width * imgToResize.Height)
			{
				System.Drawing.Bitmap newbmp = new System.Drawing.Bitmap(width, height); 
            
				System.Drawing.Graphics g = System.Drawing.Graphics.FromImage((Image) newbmp);

				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				Rectangle destRect = new System.Drawing.Rectangle(0, 0, width, height);
				Rectangle SrcRect = new System.Drawing.Rectangle(new Point(PointUpperLeft.X, PointLowerRight.Y), new Size(width, height));
				g.DrawImage(imgToResize, destRect, SrcRect, System.Drawing.GraphicsUnit.Pixel); 

				g.Dispose();

				Bitmap bitmap =  new System.Drawing.Bitmap(destinationImagePixelSize.Width, destinationImagePixelSize.Height); 

				g = System.Drawing.Graphics.FromImage((Image) bitmap);
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

				g.DrawImage((Image)newbmp, 0, 0, destinationImagePixelSize.Width, destinationImagePixelSize.Height);
				g.Dispose ();      

                newbmp.Dispose();

				zoomedImage = bitmap;						// the view is enough (not too big) only zoom
			}
			else
			{
				// bottomleft and topright are the map's own corners in view pixels. Their
				// difference plus 1 is the size the whole map should have on screen, and
				// (bottomleft.X, topright.Y) is its top-left corner.
				Point bottomleft = CoordinateToImagePoint(_ImageOrigin);
				Point topright = CoordinateToImagePoint(TopRightImageCoordinate());
				PictureBox pbx = new PictureBox();

				pbx.Width = topright.X - bottomleft.X+1;				// display place zoom image
				pbx.Height = bottomleft.Y - topright.Y+1;				// display place zoom image
				pbx.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
				pbx.Image = ResizeImage(_BitmapBackGroundMap,pbx.Size);
				zoomedImage = PlaceImage(pbx.Image, _pictureBoxView.Size, new Point(bottomleft.X, topright.Y));
				pbx.Image.Dispose();
				pbx.Dispose();
			}

			return zoomedImage;
		}

		#region used for map
		private static Image PlaceImage (Image imgToResize, Size size, Point origin)
		{

			Bitmap b = new Bitmap(size.Width, size.Height);
			Graphics g = Graphics.FromImage((Image) b);
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.DrawImage(imgToResize, origin.X, origin.Y, imgToResize.Width, imgToResize.Height); 
			g.Dispose (); 
			return (Image)b;
		}

		/// <summary>
		/// Scales with the smaller of the two factors to keep the aspect ratio, at least 1 pixel
		/// each way; a 1000x500 map into 400x400 uses 0.4 and gives 400x200.
		/// </summary>
		private static Image ResizeImage (Image imgToResize, Size size)
		{
			
			int sourceWidth = imgToResize.Width;
			int sourceHeight = imgToResize.Height;

			float nPercent = 0; 
			float nPercentW = 0; 
			float nPercentH = 0; 
    
			nPercentW = ((float)size.Width / (float)sourceWidth);
			nPercentH = ((float)size.Height / (float)sourceHeight); 
			
			if(nPercentH < nPercentW)
				nPercent = nPercentH;
			else
				nPercent = nPercentW;

			int destWidth = Math.Max((int)(sourceWidth * nPercent), 1);
			int destHeight = Math.Max((int)(sourceHeight * nPercent), 1);

			Bitmap b = new Bitmap(destWidth, destHeight); 
			Graphics g = System.Drawing.Graphics.FromImage(b); 

			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;      
			g.DrawImage(imgToResize, 0, 0, destWidth, destHeight); 
			g.Dispose(); 
			return b;
		}
		#endregion
		#endregion

		#region Storage and display functions
		/// <summary>
		/// Rebuilds the instrument list from the current devices and writes it as XML to
		/// var_instrument_item_list. LongAddress is split back into type code and device id, and
		/// each item is merged with its matching received item. Called on each marker drop.
		/// </summary>
		private void StoreDeviceLocation()
		{

            Serializable.InstrumentItemListExtend InstrumentItemList = new Serializable.InstrumentItemListExtend();
			if (_DeviceList != null && _DeviceList._DeviceList.Device != null)
			{
				for(int i = 0; i<_DeviceList._DeviceList.Device.Length; i++)
				{
					Serializable.InstrumentItemType item = new Serializable.InstrumentItemType();

					item.LongTag = _DeviceList._DeviceList.Device[i].LongTag;
					item.IOCard = _DeviceList._DeviceList.Device[i].IOCard;
                    item.ExpandedDeviceTypeCode = Convert.ToInt32(_DeviceList._DeviceList.Device[i].LongAddress.Substring(0, 4), 16);
                    item.DeviceId = Convert.ToInt32(_DeviceList._DeviceList.Device[i].LongAddress.Substring(4, 6), 16);
					item.Channel = _DeviceList._DeviceList.Device[i].Channel;
					item.Xcoordinate = _DeviceList._DeviceList.Device[i].Xcoordinate;
					item.Ycoordinate = _DeviceList._DeviceList.Device[i].Ycoordinate;

					item = FillUpInstrumentItem(item);

                    InstrumentItemList.AddDevice(item);
				}
			}

            InstrumentItemList.UpdateDeviceList();

            XmlSerializer xmls = new XmlSerializer(typeof(Serializable.InstrumentItemList));

			StringWriter sw = new StringWriter();
			XmlWriter xmlw = new XmlTextWriter(sw);
            xmls.Serialize(xmlw, InstrumentItemList._List);
			string pStr = (string)sw.ToString();

			WriteValue(enumTLO.var_instrument_item_list.ToString(), pStr);
		}

		/// <summary>
		/// Looks for the received item with the same IO card, channel, type code, device id and
		/// tag. On a match, the new coordinates go into that item, changing it inside
		/// _InstrumentList, and it is returned with its other fields intact. Without a match, the
		/// newly built item is returned unchanged.
		/// </summary>
		private Serializable.InstrumentItemType FillUpInstrumentItem(Serializable.InstrumentItemType newItem)
		{
			if(_InstrumentList != null && _InstrumentList.InstrumentItems != null)
			{
				foreach(Serializable.InstrumentItemType item in _InstrumentList.InstrumentItems)
				{
					if(	newItem.IOCard == item.IOCard
						&& newItem.Channel == item.Channel
						&& newItem.ExpandedDeviceTypeCode == item.ExpandedDeviceTypeCode
						&& newItem.DeviceId == item.DeviceId
						&& newItem.LongTag == item.LongTag)
					{
						item.Xcoordinate = newItem.Xcoordinate;
						item.Ycoordinate = newItem.Ycoordinate;
						newItem = item;
						break;
					}
				}
			}

			return newItem;
		}

		enum enDeviceType{WirelessGateway, WirelessDevice, WiredSubDevice};

		/// <summary>
		/// Channel 251 means gateway, channel 0 wireless device, and anything else wired
		/// sub-device; a null device is also reported as wired.
		/// </summary>
		enDeviceType GetDeviceType(Serializable.Device dev)
		{
			enDeviceType deviceType = enDeviceType.WiredSubDevice;

			if(dev != null)
			{
				if(dev.Channel == 251)                                      // Wireless Gateway
					deviceType = enDeviceType.WirelessGateway;
				else if(dev.Channel == _ciWirelessDeviceChannelNumber)      // Wireless Device
					deviceType = enDeviceType.WirelessDevice;
				else
					deviceType = enDeviceType.WiredSubDevice;
			}

			return deviceType;
		}

		/// <summary>
		/// True for gateways and wireless devices with a non-zero IO card; only these get markers,
		/// tags and CSV export rows.
		/// </summary>
		private bool IsValidWirelessDevice(Serializable.Device dev)
		{
			return dev != null 
				&& GetDeviceType(dev) != enDeviceType.WiredSubDevice
                && dev.IOCard != 0;
		}

		private bool IsWirelessDevice(Serializable.Device dev)
		{
			return dev != null && GetDeviceType(dev) == enDeviceType.WirelessDevice;
		}

		/// <summary>
		/// Draws one path: stability picks the colour, link count picks the thickness or dashing.
		/// Stability 92 with 4 links gives colour index 2 and link tier 0, a 2-pixel black line
		/// under a 1-pixel yellow one. Stability 60 with 1 link gives index 4 and no link tier, a
		/// dashed 3-pixel black line. Above 99.999 the foreground is transparent, leaving the black
		/// line.
		/// </summary>
		private void DrawPathLine(System.Drawing.Graphics graphics, int pathIndex, Serializable.PathType pathType)
		{
			int stb = 0;

			for(; stb < _cPathLineStabilities.Length - 1; ++stb)
			{
				if(pathType.Stability > _cPathLineStabilities[stb])
				{
					break;
				}
			}

			int lnk = 0;

			for(; lnk < _cPathLineLinkNumbers.Length; ++lnk)
			{
				if(pathType.NumberOfLinks > _cPathLineLinkNumbers[lnk])
				{
					break;
				}
			}

			if(lnk == _cPathLineLinkNumbers.Length)
			{
				Pen pen = new Pen(_cPathLineBackGroundColors[stb], _cPathLineBackGroundThicknesses[lnk - 1]);
				pen.DashPattern = new float[]{2, 2};
				graphics.DrawLine(pen,
					DeviceIndexToHotSpotPoint(((int[])_linepoint[pathIndex])[0]),
					DeviceIndexToHotSpotPoint(((int[])_linepoint[pathIndex])[1]));
				
				return;
			}

			graphics.DrawLine(new Pen(_cPathLineBackGroundColors[stb], _cPathLineBackGroundThicknesses[lnk]),
				DeviceIndexToHotSpotPoint(((int[])_linepoint[pathIndex])[0]),
				DeviceIndexToHotSpotPoint(((int[])_linepoint[pathIndex])[1]));
			
			graphics.DrawLine(new Pen(_cPathLineForeGroundColors[stb], _cPathLineForeGroundThicknesses[lnk]),
				DeviceIndexToHotSpotPoint(((int[])_linepoint[pathIndex])[0]),
				DeviceIndexToHotSpotPoint(((int[])_linepoint[pathIndex])[1]));
		}

		private void AllPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics graphics = e.Graphics;
			System.Drawing.Font drawFont = new System.Drawing.Font("Arial", 8);
			System.Drawing.SolidBrush drawBrushW = new System.Drawing.SolidBrush(System.Drawing.Color.White);
			System.Drawing.SolidBrush drawBrushB = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
			if(_DeviceList != null && _DeviceList._DeviceList != null)
			{
				if(_DeviceList._DeviceList.Path != null && _PathTypeShown != enPathTypeShown.None)
				{
					for (int i = 0 ; i < _DeviceList._DeviceList.Path.Length ; i++)
					{
						Serializable.PathType pt = _DeviceList._DeviceList.Path[i];

						// Path filter: None draws none, Used skips paths with zero links,
						// MouseOver keeps only paths touching _SelectedDevice, and All draws every
						// path.
						if(_PathTypeShown != enPathTypeShown.Used || pt.NumberOfLinks != 0)
						{
							if(	_PathTypeShown != enPathTypeShown.MouseOver
								|| pt.DeviceAID == _SelectedDevice
								|| pt.DeviceBID == _SelectedDevice)
							{
								DrawPathLine(graphics, i, pt);
							}
						}
					}
				}

				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

				for (int i = 0 ; i < _DeviceList._DeviceList.Device.Length ; i++)  
				{
					Serializable.Device item = _DeviceList._DeviceList.Device[i];

					// Status icons appear only for wireless devices (channel 0) in READ access
					// mode. Bits 1 and 2 of CommunicationStatus pick OK (neither set), transient
					// (one set) or no communication (both set).
					if (item.Channel == _ciWirelessDeviceChannelNumber && ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ)
					{
						System.Drawing.Image img;

						switch (item.CommunicationStatus & 0x06)
						{
							case 0 :
								img = imgLstState.Images[CIMG_OK];
								break;
							case 2 :	//WARNING_BUFFER_EMPTY
							case 4 : //WARNING_BUFFER_NEAR_EMPTY
								img = imgLstState.Images[CIMG_TRANSIENT];
								break;
							default ://WARNING_BUFFER_OVERFLOW WARNING_NO_SEQUENCE_FOUND 
								img = imgLstState.Images[CIMG_NOCOMMUNICATION];
								break;
						}
						graphics.DrawImage (img,DeviceIndexToStatusPoint(i));
					}
					
					// Tags are drawn on a white rectangle sized by MeasureString; trailing NUL
					// characters are trimmed first.
					if(IsValidWirelessDevice(item))
					{
						System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(DeviceIndexToTagPoint(i),
							new System.Drawing.Size((int)graphics.MeasureString(item.LongTag.TrimEnd('\0'), drawFont).Width, (int)graphics.MeasureString(item.LongTag.TrimEnd('\0'), drawFont).Height));
						graphics.FillRectangle (drawBrushW,rectangle);
						graphics.DrawString(item.LongTag.TrimEnd('\0'), drawFont, drawBrushB, DeviceIndexToTagPoint(i));
					}
				}
			}

			PaintScale(e.Graphics);

			if(_pictureBoxDeviceinfo.Visible && _LastDeviceInfoControl != null)
			{
				_pictureBoxDeviceinfo.BringToFront();
				PaintDeviceInfo(_LastDeviceInfoControl);
			}

			base.OnPaint(e);
		}
        
        /// <summary>
        /// Draws the bar at the fixed bottom-left position given by _ciScaleOriginX and
        /// _ciScaleOriginY: a grey label box, a white 3-pixel bar with end ticks, and a thin black
        /// bar over it. Nothing is drawn until CalculateScale has found a length.
        /// </summary>
        private void PaintScale(System.Drawing.Graphics graphics)
		{
			if(_iScaleLength > 0)
			{
				graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Gray), _ciScaleOriginX + 3, _ciScaleOriginY - 16, 43, 13);
				graphics.DrawString(_sScaleUnitText, new System.Drawing.Font("Arial",8), new System.Drawing.SolidBrush(System.Drawing.Color.White), new System.Drawing.Point(_ciScaleOriginX + 5, _ciScaleOriginY - 16));

				System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.White,3F);
				
				graphics.DrawLine(pen,_ciMaxNewDeviceCoordinates , _ciScaleOriginY,  _ciScaleOriginX + _iScaleLength+1, _ciScaleOriginY);
				graphics.DrawLine(pen,_ciScaleOriginX,_ciScaleOriginY,_ciScaleOriginX,_ciScaleOriginY-6);
				graphics.DrawLine(pen,_ciScaleOriginX + _iScaleLength,_ciScaleOriginY,_ciScaleOriginX + _iScaleLength,_ciScaleOriginY-6);
			
				pen = new Pen(System.Drawing.Color.Black,1F);
				
				graphics.DrawLine(pen, _ciScaleOriginX, _ciScaleOriginY,  _ciScaleOriginX +  _iScaleLength, _ciScaleOriginY);
				graphics.DrawLine(pen, _ciScaleOriginX, _ciScaleOriginY, _ciScaleOriginX, _ciScaleOriginY-5);
				graphics.DrawLine(pen, _ciScaleOriginX + _iScaleLength, _ciScaleOriginY, _ciScaleOriginX + _iScaleLength, _ciScaleOriginY-5);
			}
		}

		/// <summary>
		/// Draws the info content directly on _pictureBoxDeviceinfo after Refresh clears it, which
		/// is why AllPaint calls this again on each view paint. The device is found through the
		/// sender's TabIndex. Rules sit at y 10, 20, 30 and 40, with labels at x 0 and values at x
		/// 100; some positions reuse _ciNewDeviceCoordinateOffset (20) and _ciScaleMinLength (50).
		/// </summary>
		private void PaintDeviceInfo(object sender)
		{
			Control pConrol = (Control)sender;
			System.Drawing.Graphics graphics = _pictureBoxDeviceinfo.CreateGraphics();
			_pictureBoxDeviceinfo.Refresh();
			
			System.Drawing.Font drawFont = new System.Drawing.Font("Arial", 7);
			System.Drawing.SolidBrush drawBrushB = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

			graphics.DrawLine(new Pen(Color.Green,1F),0,10,_ciDeviceInfoWidth,10);
			graphics.DrawLine(new Pen(Color.Black,1F),80,10,80,_ciScaleMinLength);
			graphics.DrawLine(new Pen(Color.Black,1F),0,_ciNewDeviceCoordinateOffset,_ciDeviceInfoWidth,_ciNewDeviceCoordinateOffset);
			graphics.DrawLine(new Pen(Color.Black,1F),0,30,_ciDeviceInfoWidth,30);
			graphics.DrawLine(new Pen(Color.Black,1F),0,_ciDeviceInfoHeight,_ciDeviceInfoWidth,_ciDeviceInfoHeight);
			graphics.DrawString(_DeviceList._DeviceList.Device[pConrol.TabIndex].LongTag.TrimEnd('\0'), drawFont, drawBrushB, 50, 0);
			graphics.DrawString(_sLabelReliability, drawFont, drawBrushB, 0, _ciNewDeviceCoordinateOffset/2);
			graphics.DrawString(_sLabelLatency, drawFont, drawBrushB, 0, _ciNewDeviceCoordinateOffset);
			graphics.DrawString(_sLabelNumberOfJoins, drawFont, drawBrushB, 0, 30);

			// KPI values are written only when both reliability and latency are present, and the
			// join count shares that condition.
			if (_DeviceList._DeviceList.Device[pConrol.TabIndex].Item is Serializable.KPIListType && (Serializable.KPIListType)_DeviceList._DeviceList.Device[pConrol.TabIndex].Item != null)
			{
				Serializable.KPIListType kpiListTypeItem = (Serializable.KPIListType)_DeviceList._DeviceList.Device[pConrol.TabIndex].Item;

				if (kpiListTypeItem.Reliability != null && kpiListTypeItem.AverageComLatency != null) 
				{
					graphics.DrawString(kpiListTypeItem.Reliability.ToString()+ " " + _sLabelUnitPercent + " ", drawFont, drawBrushB, 100, _ciNewDeviceCoordinateOffset/2);
					graphics.DrawString(kpiListTypeItem.AverageComLatency.ToString()+ " " +_sLabelUnitms+ " ", drawFont, drawBrushB, 100, _ciNewDeviceCoordinateOffset);
					graphics.DrawString(_DeviceList._DeviceList.Device[pConrol.TabIndex].NumberOfJoins.ToString(), drawFont, drawBrushB, 100, 30);
				}
			}			
		}

		/// <summary>
		/// Starts a pan on a left press over the map. It remembers the zoom origin and mouse
		/// position, and hides the info box, which also rebuilds the view.
		/// </summary>
		private void PictureBoxView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left
				&& !_isPanning)     // disable dragging
			{
				_isPanning = true;
				_ViewPanStartZoomOrigin = _ZoomOrigin;
				_ViewPanStartX = _ViewPanLastX = e.X;
				_ViewPanStartY = _ViewPanLastY = e.Y;
				HideDeviceInfo();
			}
		}

		/// <summary>
		/// Pans by moving the picture box itself instead of redrawing. Because e is relative to the
		/// moved box, Left + e.X turns the mouse position back into panel coordinates. The shift is
		/// clamped so the view-area edges, in pixels, are not pulled inside the panel, and the
		/// box's Left and Top become the clamped shift.
		/// </summary>
		private void PictureBoxView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_isPanning)
			{
				if(_ViewPanLastX != e.X || _ViewPanLastY != e.Y)
				{
					_ViewPanLastX = e.X;
					_ViewPanLastY = e.Y;
					Point point = CoordinateToImagePoint(_ViewPanStartZoomOrigin);
					Point startPoint = point;

					point.X -= _pictureBoxView.Left + e.X - _ViewPanStartX;
					point.Y -= _pictureBoxView.Top + e.Y - _ViewPanStartY;

					Point topRightPoint = CoordinateToImagePoint(_ViewAreaTopRight);
					Point bottomLeftPoint = CoordinateToImagePoint(_ViewAreaBottomLeft);

					if (point.X < bottomLeftPoint.X)
					{
						point.X = bottomLeftPoint.X;
					}
					else if (point.X > topRightPoint.X - _pictureBoxView.Width)
					{
						point.X = topRightPoint.X - _pictureBoxView.Width;
					}

					if (point.Y > bottomLeftPoint.Y)
					{
						point.Y = bottomLeftPoint.Y;
					}
					else if (point.Y < topRightPoint.Y + _pictureBoxView.Height)
					{
						point.Y = topRightPoint.Y + _pictureBoxView.Height;
					}

					_pictureBoxView.Left = startPoint.X - point.X;
					_pictureBoxView.Top = startPoint.Y - point.Y;
				}
			}
		}

		/// <summary>
		/// Ends a pan by turning the net drag into a new _ZoomOrigin. The start origin's pixel
		/// moves opposite to the mouse travel, the box returns to (0,0), and the view is rebuilt
		/// from the new origin. Dragging the map 100 pixels right moves the origin 100 pixels'
		/// worth of coordinates left.
		/// </summary>
		private void PictureBoxView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_isPanning)
			{
				_isPanning = false;
				Point point = CoordinateToImagePoint(_ViewPanStartZoomOrigin);

				point.X += _ViewPanStartX - e.X - _pictureBoxView.Left;	
				point.Y += _ViewPanStartY - e.Y - _pictureBoxView.Top;
				
				_pictureBoxView.Left = 0;
				_pictureBoxView.Top = 0;

				_ZoomOrigin = ImagePointToCoordinate(point);
				RecalculateView();
			}
		}

		private void Deviceinfo_Click(object sender, EventArgs e)
		{
			Control control = sender as Control;
			control.Visible = false;
		}

		/// <summary>
		/// Shows the info box only in READ mode, for a marker with TabIndex above 0, not right
		/// after a drag, not already shown for the same marker, and only when the device's status
		/// bits 1 and 2 are clear. Every other click hides it. The box opens right of the marker,
		/// flips left when it would leave the view, and is clamped vertically.
		/// </summary>
		private void PictureBoxDD_Click(object sender, EventArgs e)
		{
			Control pConrol;
			pConrol = sender as Control;

            bool bDeviceInfoRemoved = ViewContainer.SdkAccessType == SDKTYPELIBLib.enumSDKAccessType.VAL_ACCESS_TYPE_READ;
			bDeviceInfoRemoved = bDeviceInfoRemoved && pConrol != null && pConrol.TabIndex > 0 && !this._bDraggedDevice;  // device index 0 is gateway
			_bDraggedDevice = false;

			if(bDeviceInfoRemoved)
			{
				bDeviceInfoRemoved = !_pictureBoxDeviceinfo.Visible || pConrol != _LastDeviceInfoControl;
			}

			if(bDeviceInfoRemoved)
			{
				bDeviceInfoRemoved = (_DeviceList._DeviceList.Device[pConrol.TabIndex].CommunicationStatus & 0x06) == 0;
			}

			if(bDeviceInfoRemoved)				// show device info panel for the received object
			{
				_LastDeviceInfoControl = (Control)pConrol;
				_pictureBoxDeviceinfo.Visible = true;
				_pictureBoxDeviceinfo.Name = "deviceInfo";
				_pictureBoxDeviceinfo.BackColor = System.Drawing.Color.White;
				_pictureBoxDeviceinfo.TabIndex = pConrol.TabIndex;
				_pictureBoxDeviceinfo.Size = new System.Drawing.Size(_ciDeviceInfoWidth, _ciDeviceInfoHeight);
				int Left = pConrol.Left + pConrol.Width;
				int Top = pConrol.Top;

				if(Left + _ciDeviceInfoWidth > _pictureBoxView.Width)
				{
					Left = pConrol.Left - _ciDeviceInfoWidth;
				}

				if(Top < 0)													// limit device display
				{
					Top = 0;
				}
				else if(Top + _ciDeviceInfoHeight > _pictureBoxView.Height)
				{
					Top = _pictureBoxView.Height - _ciDeviceInfoHeight;
				}

				_pictureBoxDeviceinfo.Location = new System.Drawing.Point(Left, Top);
				_pictureBoxDeviceinfo.BringToFront();
				_pictureBoxDeviceinfo.Click += new System.EventHandler(Deviceinfo_Click);
				PaintDeviceInfo(sender);
			}
			else
			{
				HideDeviceInfo();
			}

		}

		/// <summary>
		/// Hiding also rebuilds the whole view, so every caller that hides the box triggers a full
		/// RecalculateView.
		/// </summary>
		private void HideDeviceInfo()
		{
			_pictureBoxDeviceinfo.Visible = false;
			RecalculateView();
		}
		#region Moving Picture box
		/// <summary>
		/// Dragging needs write level and the left button; currentX and currentY keep the grab
		/// point inside the marker.
		/// </summary>
		private void PictureBoxDD_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(UserLevelWrite &&  e.Button == MouseButtons.Left)
			{
				_isDragging = true;
				currentX = e.X;
				currentY = e.Y;
			}
		}

		/// <summary>
		/// Moves the marker by the mouse's travel relative to the grab point; e is relative to the
		/// marker, which moves with it. The hot spot's coordinate is written into the device at
		/// once, so repaints during the drag draw paths and tags at the new place.
		/// </summary>
		private void PictureBoxDD_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_isDragging)
			{
				_bValueChanged = true;
				DisEnableButtons();

				_bDraggedDevice = true;
				PictureBox pic = (PictureBox)sender;
				pic.Left += e.X - currentX;
				pic.Top += e.Y - currentY;

				if(_pictureBoxDeviceinfo!=null)
                    _pictureBoxDeviceinfo.Visible = false;

				Point position = pic.Location;		// adjust device position
				Point hsoffset = GetHotSpotOffset(pic);
				
				position.X += hsoffset.X;
				position.Y += hsoffset.Y;
				Coordinate coord = ImagePointToCoordinate(position);
				_DeviceList._DeviceList.Device[pic.TabIndex].Xcoordinate = Convert.ToSingle(coord.X);
				_DeviceList._DeviceList.Device[pic.TabIndex].Ycoordinate = Convert.ToSingle(coord.Y);

     			_pictureBoxView.Invalidate(); //Refresh
			}
		}

		/// <summary>
		/// On release, the marker's hot spot is clamped into the view: x -5 becomes 0, and an x
		/// beyond the width becomes width-1. It is then converted to a coordinate and stored in the
		/// device, and the instrument list is written back through StoreDeviceLocation.
		/// </summary>
		private void PictureBoxDD_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_isDragging)
			{
				_isDragging = false;
				PictureBox pic = (PictureBox)sender;
				MoveHotSpotToOrigin(pic);

				if(pic.Left > _pictureBoxView.Size.Width)
				{
					pic.Left = _pictureBoxView.Size.Width - 1;
				}

				if(pic.Top > _pictureBoxView.Size.Height)
				{
					pic.Top = _pictureBoxView.Size.Height - 1;
				}

				if(pic.Left < 0)
				{
					pic.Left = 0;
				}

				if(pic.Top < 0)
				{
					pic.Top = 0;
				}

				Coordinate coord = ImagePointToCoordinate(pic.Location);
				MoveOriginToHotSpot(pic);

				_DeviceList._DeviceList.Device[pic.TabIndex].Xcoordinate = Convert.ToSingle(coord.X);
				_DeviceList._DeviceList.Device[pic.TabIndex].Ycoordinate = Convert.ToSingle(coord.Y);
				
				StoreDeviceLocation();
				_pictureBoxView.Invalidate(); //Refresh
			}
		}
		#endregion

		/// <summary>
		/// Hovering stores the marker's LongAddress as the selected device. Only when it changes
		/// and the path mode is MouseOver is the drag state cleared and the view rebuilt, so
		/// AllPaint filters paths by the new device.
		/// </summary>
		private void PictureBoxDD_MouseHover(object sender, System.EventArgs e)     // give hover effect
		{
			PictureBox pic = (PictureBox)sender;

			if(_SelectedDevice != _DeviceList._DeviceList.Device[pic.TabIndex].LongAddress)
			{
				_SelectedDevice = _DeviceList._DeviceList.Device[pic.TabIndex].LongAddress;

				if(_PathTypeShown == enPathTypeShown.MouseOver)
				{
					_isDragging = false;
					RecalculateView();
				}
			}
		}
		
		#region "Zoom" controls
		private void ZoomSlider_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)
			{
				_iLastZoomSliderOffset = 0;
				_iZoomSliderDragStart = e.Y;
				_bZoomSliderDragActive = true;
				HideDeviceInfo();
			}
		}
		
		/// <summary>
		/// A click within 16 pixels (the strip width) of the scale's top moves the slider up 2
		/// pixels, raising the zoom; a click near the bottom moves it down, and clicks in between
		/// do nothing. The slider's mouse-up handler is then called with null arguments.
		/// </summary>
		private void Zoom_Click(object sender, System.EventArgs e)
		{
			PictureBox pic = (PictureBox)sender;
			
			System.Drawing.Point mouseLocation =  System.Windows.Forms.Cursor.Position;
			System.Drawing.Rectangle zoomRectangle = pic.Parent.RectangleToScreen( new System.Drawing.Rectangle(pic.Location, pic.Size));
			int moveOffset = 0;

			if(mouseLocation.Y < zoomRectangle.Top + pic.Width)
				moveOffset = -_ciMoveZoomSliderMinimum;
			else if(mouseLocation.Y > zoomRectangle.Bottom - pic.Width)
				moveOffset = + _ciMoveZoomSliderMinimum;

			if(moveOffset != 0)
			{
				MoveZoomSlider(moveOffset);
				ZoomSlider_MouseUp(sender, null);
			}
		}
		#endregion

		/// <summary>
		/// Takes the horizontal image origin, with NaN turned into 0, and rebuilds the view on each
		/// change; the vertical handler below works the same way.
		/// </summary>
		private void OnHoricontalImageOrigin(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if(!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				_ImageOrigin.X = Convert.ToDouble(e.NewValue);

				if (Double.IsNaN(_ImageOrigin.X))
				{
					_ImageOrigin.X = 0.0;
				}

				RecalculateView();
			}
		}

		private void OnVerticalalImageOrigin(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if(!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				_ImageOrigin.Y = Convert.ToDouble(e.NewValue);

				if (Double.IsNaN(_ImageOrigin.Y))
				{
					_ImageOrigin.Y = 0.0;
				}

				RecalculateView();
			}
		}

		/// <summary>
		/// NaN resolution becomes 1, and anything below 0.0001 is raised to 0.0001, which keeps the
		/// divisions in CoordinateToSourceImagePoint positive. A null value converts to 0 and so
		/// also ends at 0.0001.
		/// </summary>
		private void OnImageResolution(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if(!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				_dImageResolution = Convert.ToDouble(e.NewValue);

				if (Double.IsNaN(_dImageResolution))
				{
					_dImageResolution = 1.0;
				}

				if (_dImageResolution < 0.0001)
				{
					_dImageResolution = 0.0001;
				}

				RecalculateView();
			}
		}

		/// <summary>
		/// A value that cannot convert to a byte stays 0, which selects All; a byte outside 0..3
		/// keeps the current mode. For example, 2 selects MouseOver.
		/// </summary>
		private void OnPathTypesShown(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if(!CCommonUsed.VarEquals(e.OldValue, e.NewValue))
			{
				byte pathTypesShown = 0;

				try
				{
					pathTypesShown = (byte)Convert.ToByte(e.NewValue);
				}
				catch
				{
				}

				if(Enum.IsDefined(typeof(enPathTypeShown), pathTypesShown))
				{
					_PathTypeShown = (enPathTypeShown)Enum.ToObject(typeof(enPathTypeShown), pathTypesShown);
				}

				RecalculateView();
			}
		}

		private Coordinate TopRightImageCoordinate()
		{
			Coordinate coord = new Coordinate(_ImageOrigin);

			if(_BitmapBackGroundMap != null)
			{
				coord.X += _dImageResolution * _BitmapBackGroundMap.Width;
				coord.Y += _dImageResolution * _BitmapBackGroundMap.Height;
			}

			return coord;
		}

		/// <summary>
		/// Grows the view-area box to include (x, y). The else-if is enough because, while left ≤
		/// right, a value below the left edge cannot also lie beyond the right edge.
		/// </summary>
		private void AddCoordinateToArea(float x, float y)
		{
			if (x < _ViewAreaBottomLeft.X) 
			{
				_ViewAreaBottomLeft.X = x;
			}
			else if (x > _ViewAreaTopRight.X)
			{
				_ViewAreaTopRight.X = x;
			}

			if (y < _ViewAreaBottomLeft.Y) 
			{
				_ViewAreaBottomLeft.Y = y;
			}
			else if (y > _ViewAreaTopRight.Y)
			{
				_ViewAreaTopRight.Y = y;
			}
		}

		/// <summary>
		/// Keeps the visible box, the view area divided by zoom, inside the view area. For example,
		/// with area 0..400 and zoom 2 the box is 200 wide, so _ZoomOrigin.X is clamped to 0..200.
		/// </summary>
		private void ZoomRangeCheck()
		{
			double dBoxWidth = (_ViewAreaTopRight.X - _ViewAreaBottomLeft.X) / _ZoomFactor;			// check if zoom origin is inside view
			double dBoxHeight = (_ViewAreaTopRight.Y - _ViewAreaBottomLeft.Y) / _ZoomFactor;		// check if zoom origin is inside view

			if (_ZoomOrigin.X < _ViewAreaBottomLeft.X) 
			{
				_ZoomOrigin.X = _ViewAreaBottomLeft.X;
			}
			else if (_ZoomOrigin.X > _ViewAreaTopRight.X - dBoxWidth)
			{
				_ZoomOrigin.X = _ViewAreaTopRight.X - dBoxWidth;
			}

			if (_ZoomOrigin.Y < _ViewAreaBottomLeft.Y) 
			{
				_ZoomOrigin.Y = _ViewAreaBottomLeft.Y;
			}
			else if (_ZoomOrigin.Y > _ViewAreaTopRight.Y - dBoxHeight)
			{
				_ZoomOrigin.Y = _ViewAreaTopRight.Y - dBoxHeight;
			}
		}

		/// <summary>
		/// Routes each translated text by identifier, either to a button caption or to a field used
		/// later for tool tips, the info box, error messages or the CSV header. Unchanged or
		/// non-string values are ignored.
		/// </summary>
		private void OnLabelChanged(IObserver sender, CObserverValueChangedEventArgs e)
		{
			if(	!CCommonUsed.VarEquals(e.OldValue, e.NewValue)
				&& e.NewValue is string)
			{
				if(e.DDIdentifier == enumTLO.label_button_topology_load_from_device.ToString())
				{
					this.buttonRefresh.Text = (string)e.NewValue;
				}
				else if(e.DDIdentifier == enumTLO.label_button_topology_store_to_device.ToString())
				{
					this.buttonStoreToDevice.Text = (string)e.NewValue;
				}
				else if(e.DDIdentifier == enumTLO.label_button_topology_select_map.ToString())
				{
					this.buttonSelectMap.Text = (string)e.NewValue;
				}
				else if(e.DDIdentifier == enumTLO.label_button_topology_recalc_view.ToString())
				{
					this.buttonRecalcView.Text = (string)e.NewValue;
				}
                else if (e.DDIdentifier == enumTLO.Var_latency.ToString())
                {
                    _sLabelLatency = (string)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.Var_reliability.ToString())
                {
                    _sLabelReliability = (string)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.var_device_number_of_joins_ascii.ToString())
                {
                    _sLabelNumberOfJoins = (string)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.label_unit_code_ms.ToString())
                {
                    _sLabelUnitms = (string)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.en_unit_code_percent.ToString())
                {
                    _sLabelUnitPercent = (string)e.NewValue;
                }
				else if (System.String.Equals(e.DDIdentifier, enumTLO.label_file_read_error.ToString(), System.StringComparison.CurrentCulture)) 
				{
					_sLabelFileReadError = (string)e.NewValue;
				}
				else if (System.String.Equals(e.DDIdentifier, enumTLO.label_csv_header_topology.ToString(), System.StringComparison.CurrentCulture)) 
				{
                    _sCsvHeader = (string)e.NewValue;                   
				}
                else if (e.DDIdentifier == enumTLO.label_button_topology_csv_export.ToString())
                {
                    this.buttonCSVExport.Text = (string)e.NewValue;
                }
                else if (e.DDIdentifier == enumTLO.label_button_topology_csv_import.ToString())
                {
                    this.buttonCSVImport.Text = (string)e.NewValue;
                }
				else if (System.String.Equals(e.DDIdentifier, enumTLO.label_topology_image_too_large.ToString(), System.StringComparison.CurrentCulture)) 
				{
					_sTopologyImageTooLargeMessage = (string)e.NewValue;
				}
			}

		}
		/// <summary>
		/// Tag path line visibility in case of user selection.
		/// </summary>
        private enum enPathTypeShown : byte 
		{
			All = 0,
			Used,
			MouseOver,
			None,
		}
		#endregion

        #region Eventhandler: properties read, write
        #region receiving

        /// <summary>
        /// Clears _LastTopology so the next topology string is parsed even if it equals the
        /// previous one, then requests fresh data by writing REFRESH.
        /// </summary>
        private void buttonRefresh_Click(object sender, System.EventArgs e)
		{
			_bValueChanged = false;
			_LastTopology = null;
			DisEnableButtons();
			HideDeviceInfo();
			WriteValue(enumTLO.var_Observer_Status_Topology.ToString(), "REFRESH");
		}
		#endregion

		#region storing
		/// <summary>
		/// Loads a chosen image of up to 1048576 bytes, re-encodes it as JPEG and writes it as hex
		/// to var_topology_image. Read or decode failures show the file read error with the
		/// exception text.
		/// </summary>
		private void buttonSelectMap_Click(object sender, System.EventArgs e)
		{
			HideDeviceInfo();

			OpenFileDialog openFileDialog = new OpenFileDialog();
			
			openFileDialog.Filter = "Bitmap (*.jpg)|*.jpg";
			openFileDialog.FilterIndex = 1;
			openFileDialog.DefaultExt = "jpg";

			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;
			openFileDialog.RestoreDirectory = true;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					FileInfo pImageFileInfo = new FileInfo(openFileDialog.FileName);

					if(pImageFileInfo.Length > _ciMaxTopologyImageSize)
					{
						CCommonUsed.ShowSdkErrorMessageBox(this.ViewContainer.SDKManager, this.ViewContainer.SdkModuleID, _sTopologyImageTooLargeMessage);
					}
					else
					{
						_BitmapBackGroundMap = new Bitmap(openFileDialog.FileName);
						// convert image to byte array
						MemoryStream ms = new MemoryStream();
						_BitmapBackGroundMap.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
						_TopologyImageData = ms.ToArray();
						WriteValue(enumTLO.var_topology_image.ToString(), ConvertByteArrayToString(_TopologyImageData));
						RecalculateView();				// new map requires refresh
					}
				}
				catch (Exception ex)
				{
					CCommonUsed.ShowSdkErrorMessageBox(this.ViewContainer.SDKManager, this.ViewContainer.SdkModuleID, _sLabelFileReadError + " " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Clears the changed flag, which disables store, and hides the info box. It then writes
		/// the serialized device list to var_coordinate before executing method_write_coordinate.
		/// </summary>
		private void buttonStoreToDevice_Click(object sender, System.EventArgs e)
		{
			_bValueChanged = false;
			DisEnableButtons();
			HideDeviceInfo();
			XmlSerializer xmls = new XmlSerializer(typeof(Serializable.DeviceList));

			StringWriter sw = new StringWriter();
			XmlWriter xmlw = new XmlTextWriter(sw);
			xmls.Serialize(xmlw, _DeviceList._DeviceList);
			string pStr = (string)sw.ToString();
			WriteValue(enumTLO.var_coordinate.ToString(), pStr);
			
			ExecuteObject(CConsts.GetEnumDescription(enumTLO.method_write_coordinate), null, null);
		}

		/// <summary>
		/// Resets zoom to 1, moves the slider to the matching position and shows all paths before
		/// rebuilding the view.
		/// </summary>
		private void buttonRecalcView_Click(object sender, System.EventArgs e)
		{
			HideDeviceInfo();
			_ZoomFactor = 1.0;
			_PictureBoxZoomSlider.Location = ZoomSliderPos();
			_PathTypeShown = enPathTypeShown.All;
			RecalculateView();
		}


        /// <summary>
        /// Loads device coordinates from the specified CSV stream.
        /// </summary>
        /// <param name="sr">reader of the CSV file</param>
        private void LoadTopology(StreamReader sr)
        {
            // Rows are keyed by tag, trimmed of NULs and upper-cased, and the first row for a tag
            // wins. Afterwards every device in _DeviceList takes the coordinates of the row with
            // its tag, or (0,0,0) when there is none, and the view is rebuilt. If the reader
            // cannot start, FileLoadException is thrown.
            System.Collections.Hashtable csvtable = new System.Collections.Hashtable();

            // Four parallel arrays hold one entry per column: names, format codes, default values
            // and a flag. The codes are char-plus-string concatenations, so 'x'+4.ToString() is
            // "x4" and 's'+32.ToString() is "s32"; the export uses the same names and codes.
            CsvImport ci = new CsvImport(new string[] {
                                                "ExpandedDeviceTypeCode", 
                                                "DeviceId", 
                                                "IO-Card",
                                                "Channel",
                                                "LongTag",
                                                "UnitsCode",
                                                "Range",
                                                "X-Coordinate",
                                                "Y-Coordinate",
                                                "Z-Coordinate"
                                            },
                                            new string[] {
                                                'x'+4.ToString(), 
                                                'x'+6.ToString(), 
                                                'i'.ToString(),
                                                'i'.ToString(),
                                                's'+32.ToString(),
                                                'i'.ToString(),
                                                'f'.ToString(),
                                                'f'.ToString(),
                                                'f'.ToString(),
                                                'f'.ToString()
                                            },
                                            new object[] {
                                                0,
                                                0,
                                                1,
                                                0,
                                                string.Empty,
                                                0,
                                                0.0F,
                                                0.0F,
                                                0.0F,
                                                0.0F
                                            },
                                            new bool[] {
                                                false,
                                                false,
                                                false,
                                                false,
                                                true,
                                                false,
                                                false,
                                                true,
                                                true,
                                                false
                                            }                                        
            ); 
			if (ci.Start(sr))
			{
				while (!ci.Finished)
				{
					object[] pRecord = null;

					if (ci.Next(out pRecord))
					{
						Serializable.Device pDevice = new Serializable.Device();

						int pField = 0;
						// Rebuilds LongAddress as OnInstrumentListChanged does. A type code above
						// 0xFFFF or an id above 0xFFFFFF makes it longer than 10 characters, and
						// it is then replaced by ten zeros; for example, 0x12345 and 1 give
						// "12345000001".
						pDevice.LongAddress = ((int)pRecord[pField]).ToString("X4") + ((int)pRecord[++pField]).ToString("X6");
						if (pDevice.LongAddress == null || pDevice.LongAddress.Length > 10)
						{
							pDevice.LongAddress = "0000000000";
						}

						// Out-of-range fields fall back to defaults: an IO card outside 1..251
						// becomes 1, a channel outside 0..251 becomes 0, a tag over 32 characters
						// becomes empty, and a units code outside 0..255 becomes 0.
						pDevice.IOCard = (int)pRecord[++pField];
						if (pDevice.IOCard < 1 || pDevice.IOCard > 251)
						{
							pDevice.IOCard = 1;
						}

						pDevice.Channel = (int)pRecord[++pField];
						if (pDevice.Channel < 0 || pDevice.Channel > 251)
						{
							pDevice.Channel = 0;
						}

						pDevice.LongTag = (string)pRecord[++pField];
						if (pDevice.LongTag == null || pDevice.LongTag.Length > 32)
						{
							pDevice.LongTag = string.Empty;
						}

						pDevice.Unitscode = (int)pRecord[++pField];
						if (pDevice.Unitscode < 0 || pDevice.Unitscode > 255)
						{
							pDevice.Unitscode = 0;
						}

						pDevice.Range = (float)pRecord[++pField];		// Must be 0, but does not matter

						pDevice.Xcoordinate = (float)pRecord[++pField];
						pDevice.Ycoordinate = (float)pRecord[++pField];
						pDevice.Zcoordinate = (float)pRecord[++pField];

						string sKey = pDevice.LongTag.Trim('\0').ToUpper();

						if (!csvtable.Contains(sKey))
						{
							csvtable.Add(sKey, pDevice);
						}
					}
				}

				foreach (Serializable.Device pDevice in _DeviceList._DeviceList.Device)
				{
                    string sKey = pDevice.LongTag.Trim('\0').ToUpper();
					
					if (csvtable.Contains(sKey))
					{
						Serializable.Device pDeviceTmp = csvtable[sKey] as Serializable.Device;
						pDevice.Xcoordinate = pDeviceTmp.Xcoordinate;
						pDevice.Ycoordinate = pDeviceTmp.Ycoordinate;
						pDevice.Zcoordinate = pDeviceTmp.Zcoordinate;
                    }
					else
					{
						// Unmatched devices get 0 rather than NaN, so RecalculateView places them
						// at coordinate (0,0) instead of spreading them as new devices.
						pDevice.Xcoordinate = 0;
						pDevice.Ycoordinate = 0;
						pDevice.Zcoordinate = 0;
                    }
				}

				RecalculateView();

				return;
			}

			throw new FileLoadException();
		}

        /// <summary>
        /// CSV Import function
        /// </summary>
        private void buttonCSVImport_Click(object sender, EventArgs e)
        {
            // The changed flag is set only after the load succeeds. Any exception, including
            // FileLoadException from LoadTopology, shows the file read error.
            HideDeviceInfo();

            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.Filter = _csTopologyFileFilter;
            openFileDialog.FilterIndex = 1;
            openFileDialog.DefaultExt = _csTopologyFileExtension;

            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.RestoreDirectory = true;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    StreamReader sr = new StreamReader(openFileDialog.FileName, System.Text.Encoding.UTF8);
                    LoadTopology(sr);
                    sr.Close();
                    _bValueChanged = true;
                    DisEnableButtons();
                }
                catch (Exception ex)
                {
                    CCommonUsed.ShowSdkErrorMessageBox(this.ViewContainer.SDKManager, this.ViewContainer.SdkModuleID, _sLabelFileReadError + " " + ex.Message);
                }
            }
        }

        /// <summary>
        /// CSV Export function
        /// </summary>
        private void buttonCSVExport_Click(object sender, EventArgs e)
        {
            HideDeviceInfo();

            CsvExport ce = new CsvExport(
                                        new string[] {
                                                "ExpandedDeviceTypeCode", 
                                                "DeviceId", 
                                                "IO-Card",
                                                "Channel",
                                                "LongTag",
                                                "UnitsCode",
                                                "Range",
                                                "X-Coordinate",
                                                "Y-Coordinate",
                                                "Z-Coordinate",
                                            },
                                        new string[] {
                                                'x'+4.ToString(), 
                                                'x'+6.ToString(), 
                                                'i'.ToString(),
                                                'i'.ToString(),
                                                's'+32.ToString(),
                                                'i'.ToString(),
                                                'f'.ToString(),
                                                'f'.ToString(),
                                                'f'.ToString(),
                                                'f'.ToString()                                
                                            });

            // Only gateways and wireless devices with a non-zero IO card are exported, with
            // LongAddress split into a 4-digit type code and a 6-digit id.
            if (_DeviceList != null && _DeviceList._DeviceList != null)
            {
                foreach (Serializable.Device pDevice in _DeviceList._DeviceList.Device)
                {
                    if (IsValidWirelessDevice(pDevice))
                    {
                        ce.Append(
                            Convert.ToInt32(pDevice.LongAddress.Substring(0, 4), 16),
                            Convert.ToInt32(pDevice.LongAddress.Substring(4, 6), 16),
                            pDevice.IOCard,
                            pDevice.Channel,
                            pDevice.LongTag,
                            pDevice.Unitscode,
                            pDevice.Range,
                            pDevice.Xcoordinate,
                            pDevice.Ycoordinate,
                            pDevice.Zcoordinate
                        );
                    }
                }
            }

            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.Filter = _csTopologyFileFilter;
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.DefaultExt = _csTopologyFileExtension;

            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.ValidateNames = true;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = CsvHelper.GetCsvExportFilename("Topology");

            // Any failure while writing reopens the save dialog; cancelling the dialog ends the
            // loop, because nothing then throws.
            bool bRetry = true;

            while (bRetry)
            {
                try
                {
                    bRetry = false;

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs);
                        sw.Write(ce.CsvData);
                        sw.Close();
                        fs.Close();
                    }
                }
                catch
                {
                    bRetry = true;
                }
            }
        }
        #endregion


		#endregion


        #region Helper
        /// <summary>
        /// Converts given byte array to hex string
        /// </summary>
        /// <param name="ByteArray">byte array</param>
        internal static string ConvertByteArrayToString(byte[] ByteArray)
        {
            // Each byte becomes two lowercase hex digits, so {0x0A, 0xFF} gives "0aff"; null gives
            // an empty string.
            StringBuilder sb = new StringBuilder(ByteArray != null ? ByteArray.Length * 2 : 0);// For each byte convert to string representation in the hex format
            if (ByteArray != null)
            {
                foreach (byte current in ByteArray)
                {
                    sb.Append(Convert.ToString((int)current, 16).PadLeft(2, '0'));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Converts hex string to byte array
        /// </summary>
        /// <param name="str">string in hex format</param>
        public static byte[] ConvertStringToByteArray(string str)
        {
            // Inverse of ConvertByteArrayToString: "0aff" gives {10, 255}. A null string gives an
            // empty array, an odd length gives null, and a non-hex pair makes Convert.ToByte
            // throw.
            byte[] b = null;
            if (str != null)
            {
                int strLength = str.Length;
                if (strLength >= 0 && (strLength % 2) == 0)
                {
                    strLength /= 2;
                    b = new byte[strLength];
                    for (int i = 0; i < strLength; i++)
                    {
                        b[i] = Convert.ToByte(str.Substring(i * 2, 2), 16);
                    }
                }
            }
            else
            {
                b = new byte[0];
            }

            return b;
        }
        #endregion
    }
}
