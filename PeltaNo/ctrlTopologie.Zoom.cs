using System;
using System.Drawing;
using System.Windows.Forms;
using Serializable = ZenbeFen.Wgw.Pf.Serializable;

namespace PeltaNo
{
    /// <summary>
    /// The view area and the zoom slider of the topology screen.
    /// </summary>
    public partial class ctrlTopologie
    {
        /// <summary>
        /// The device info box is made here; the designer code doesn't make it.
        /// </summary>
        public ctrlTopologie()
        {
            InitializeComponent();
            _pictureBoxDeviceinfo = new PictureBox();
            _pictureBoxDeviceinfo.Visible = false;
        }

        #region View area functions
        /// <summary>
        /// The view area is the background map widened to every wireless device's coordinate;
        /// the zoom origin is then kept inside it.
        /// </summary>
        private void SetDisplayArea()
        {
            _ViewAreaBottomLeft = new Coordinate(_ImageOrigin);
            _ViewAreaTopRight = TopRightImageCoordinate();

            if (_DeviceList != null && _DeviceList._DeviceList != null && _DeviceList._DeviceList.Device != null)
            {
                foreach (Serializable.Device item in _DeviceList._DeviceList.Device)
                {
                    if (IsValidWirelessDevice(item) && !float.IsNaN(item.Xcoordinate) && !float.IsNaN(item.Ycoordinate))
                    {
                        AddCoordinateToArea(item.Xcoordinate, item.Ycoordinate);
                    }
                }
            }

            ZoomRangeCheck();
        }
        #endregion

        #region "Zoom" controls
        /// <summary>
        /// While the slider is dragged it follows the mouse.
        /// </summary>
        private void ZoomSlider_MouseMove(object sender, MouseEventArgs e)
        {
            if (_bZoomSliderDragActive)
            {
                int offset = e.Y - _iZoomSliderDragStart;
                MoveZoomSlider(offset - _iLastZoomSliderOffset);
                _iLastZoomSliderOffset = offset;
            }
        }

        /// <summary>
        /// Releasing the slider applies its zoom factor around the middle of the view. A click on
        /// the scale calls it with no mouse event.
        /// </summary>
        private void ZoomSlider_MouseUp(object sender, MouseEventArgs e)
        {
            _bZoomSliderDragActive = false;

            Coordinate center = ImagePointToCoordinate(new Point(_pictureBoxView.Width / 2, _pictureBoxView.Height / 2));
            _ZoomFactor = SlidePosToZoomFactor();
            _ZoomOrigin = new Coordinate(
                center.X - (_ViewAreaTopRight.X - _ViewAreaBottomLeft.X) / _ZoomFactor / 2,
                center.Y - (_ViewAreaTopRight.Y - _ViewAreaBottomLeft.Y) / _ZoomFactor / 2);
            ZoomRangeCheck();
            RecalculateView();
        }
        #endregion
    }
}
