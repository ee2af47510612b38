// Stand-in for the user interface framework "ZenbeFen.GenericUI.Framework" (outside code, no
// package is served): parameter editors. A CDeviceParameter is the menu element of one device
// parameter: it hosts a value editor (IDeviceParameterValueEditor, e.g. the text box of the
// MenuElementParameter module), and writes the value the user entered to the device variable when
// the edit is confirmed (Enter or leaving the editor) and the editor reports it valid; an invalid
// value is refused and the editor shows the device value again. Also the editor style, the
// ranges of a variable and a text width helper.
using System;
using System.Drawing;
using System.Windows.Forms;
using SDKTYPELIBLib;
using ZenbeFen.GenericUI.Framework.Controls.Style;
using ZenbeFen.GenericUI.Framework.Interface;
using ZenbeFen.GenericUI.Framework.SdkLayer;

namespace ZenbeFen.GenericUI.Framework.Controls.Style
{
    /// <summary>How a value editor looks.</summary>
    public class CEditorControlStyle
    {
        public Color BackColor { get; set; } = SystemColors.Window;
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public Font Font { get; set; } = Control.DefaultFont;
        public HorizontalAlignment NumericValueAlign { get; set; } = HorizontalAlignment.Right;
        public HorizontalAlignment StringValueAlign { get; set; } = HorizontalAlignment.Left;
        public bool Visible { get; set; } = true;
        /// <summary>The least width of the editor; 0: none.</summary>
        public int EditorMinWidth { get; set; }
        /// <summary>The greatest width of the editor; 0: none.</summary>
        public int EditorMaxWidth { get; set; }
    }
}

namespace ZenbeFen.GenericUI.Framework.Controls
{
    /// <summary>
    /// The ranges of a variable as the ranges observer gives them: an array of bounds, pairs of
    /// minimum and maximum. A number is in range when it lies in one pair; a text when its length
    /// does.
    /// </summary>
    public class CVariableRanges
    {
        private readonly double[] _bounds;

        public CVariableRanges(Array ranges)
        {
            if (ranges == null || ranges.Length % 2 != 0)
            {
                throw new ArgumentException("The ranges are pairs of minimum and maximum.", "ranges");
            }
            _bounds = new double[ranges.Length];
            for (int i = 0; i < ranges.Length; i++)
            {
                _bounds[i] = Convert.ToDouble(ranges.GetValue(i));
            }
        }

        public bool CheckValue(object value)
        {
            double d;
            if (value is string)
            {
                d = ((string)value).Length;
            }
            else if (value is IConvertible && !(value is DateTime))
            {
                d = Convert.ToDouble(value);
            }
            else
            {
                return true;
            }
            if (_bounds.Length == 0)
            {
                return true;
            }
            for (int i = 0; i < _bounds.Length; i += 2)
            {
                if (d >= _bounds[i] && d <= _bounds[i + 1])
                {
                    return true;
                }
            }
            return false;
        }
    }

    public delegate void DeviceParameterBeginEditEventHandler(object sender, CDeviceParameterBeginEditEventArgs e);

    /// <summary>The start of a user's edit, with the value before it.</summary>
    public class CDeviceParameterBeginEditEventArgs : EventArgs
    {
        public CDeviceParameterBeginEditEventArgs(object valueBeforeEdit)
        {
            ValueBeforeEdit = valueBeforeEdit;
        }

        public object ValueBeforeEdit { get; private set; }
    }

    /// <summary>The editor of a parameter's value that a CDeviceParameter hosts.</summary>
    public interface IDeviceParameterValueEditor
    {
        void Initialize(IViewContainer viewContainer, string parameterName);
        void ApplyStyle(CEditorControlStyle style);
        int MinimumWidth { get; }
        event EventHandler MinimumWidthChanged;
        bool MultiLine { get; }
        int LineHeight { get; }
        event EventHandler LineHeightChanged;
        void Focus();
        bool ReadOnly { get; set; }
        bool Editable { get; set; }
        object Value { get; set; }
        event EventHandler ValueChanged;
        event EventHandler ValueObserverTriggered;
        enumSDKVariableType ValueSdkType { get; set; }
        bool IsSupportedValueSdkType(enumSDKVariableType type);
        bool IsValidValueEntered { get; }
        event DeviceParameterBeginEditEventHandler BeginEdit;
        bool EditModeEnabled { get; set; }
        void RefreshValue();
    }

    /// <summary>Measures controls' texts.</summary>
    public static class CDeviceParameterHelper
    {
        /// <summary>The width of the control's text in its font (a space for an empty text).</summary>
        public static int GetControlTextWidth(Control control)
        {
            string text = string.IsNullOrEmpty(control.Text) ? " " : control.Text;
            return TextRenderer.MeasureText(text, control.Font).Width;
        }
    }

    /// <summary>
    /// The menu element of one device parameter, hosting its value editor. The user's value is
    /// written to the variable when confirmed (ApplyValue: Enter, or leaving the editor).
    /// </summary>
    public class CDeviceParameter : UserControl, IMenuElement, IReleasable
    {
        private readonly IDeviceParameterValueEditor _editor;
        private IViewContainer _viewContainer;
        private string _parameterName;
        private string _menuName;

        public CDeviceParameter(IDeviceParameterValueEditor editor)
        {
            _editor = editor;
            Control control = (Control)editor;
            control.Dock = DockStyle.Fill;
            Controls.Add(control);
            Height = control.Height;
        }

        /// <summary>The hosted value editor.</summary>
        public IDeviceParameterValueEditor Editor
        {
            get { return _editor; }
        }

        public string EditDisplayName { get; set; }

        public int HandlingByEditDisplay { get; set; }

        public void Initialize(IViewContainer viewContainer, string parameterName)
        {
            Initialize(viewContainer, parameterName, null, null);
        }

        public void Initialize(IViewContainer viewContainer, string parameterName, string parentMenuName)
        {
            Initialize(viewContainer, parameterName, parentMenuName, null);
        }

        public void Initialize(IViewContainer viewContainer, string parameterName, string parentMenuName, string initString)
        {
            _viewContainer = viewContainer;
            _parameterName = parameterName;
            _menuName = parentMenuName;
            _editor.Editable = true;
            _editor.ReadOnly = viewContainer != null && viewContainer.GuiLocked;
            _editor.Initialize(viewContainer, parameterName);
            Control control = (Control)_editor;
            control.KeyDown += OnEditorKeyDown;
            control.Leave += OnEditorLeave;
            foreach (Control inner in control.Controls)
            {
                inner.KeyDown += OnEditorKeyDown;
            }
            Height = control.Height;
        }

        /// <summary>
        /// Confirms the user's edit: a valid value is written to the variable (true); an invalid
        /// one is refused and the editor shows the device value again (false). Without an edit
        /// nothing happens (true).
        /// </summary>
        public bool ApplyValue()
        {
            if (!_editor.EditModeEnabled)
            {
                return true;
            }
            bool valid = _editor.IsValidValueEntered;
            if (valid && _viewContainer != null)
            {
                CSdkAsyncStatusHelper.ExecuteMenuObject(_viewContainer.SDKManager, _viewContainer.SdkAccessType, _parameterName, _menuName, _editor.Value, null, this);
            }
            _editor.EditModeEnabled = false;
            return valid;
        }

        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                ApplyValue();
            }
        }

        private void OnEditorLeave(object sender, EventArgs e)
        {
            ApplyValue();
        }

        public void Release()
        {
            IReleasable releasable = _editor as IReleasable;
            if (releasable != null)
            {
                releasable.Release();
            }
        }
    }
}
