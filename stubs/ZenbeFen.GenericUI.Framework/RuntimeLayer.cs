// Stand-in for the user interface framework "ZenbeFen.GenericUI.Framework" (outside code, no
// package is served): the layout information a custom control gives its view container, and the
// event with which it tells that its layout changed (the container then lays it out again).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenbeFen.GenericUI.Framework.RuntimeLayer
{
    /// <summary>Layout information of a menu element: the control and the size it wants.</summary>
    public class CDeviceParameterLayoutInfo
    {
        private readonly Control _control;

        public CDeviceParameterLayoutInfo(Control control)
        {
            _control = control;
        }

        public Control Control
        {
            get { return _control; }
        }

        /// <summary>The size the element wants (its current size).</summary>
        public Size PreferredSize
        {
            get { return _control.Size; }
        }

        /// <summary>Whether the element fills the container's free space (custom controls do).</summary>
        public bool Fill
        {
            get { return true; }
        }
    }

    public delegate void DeviceParameterLayoutChangedEventHandler(object sender, CDeviceParameterLayoutChangedEventArgs e);

    public class CDeviceParameterLayoutChangedEventArgs : EventArgs
    {
        public static new readonly CDeviceParameterLayoutChangedEventArgs Empty = new CDeviceParameterLayoutChangedEventArgs();
    }
}
