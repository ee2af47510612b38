/*
 * Shows one device parameter's value as text, in a read-only Label or, when Editable, a TextBox,
 * and turns what the user types back into a typed value. Initialize with a parameter name builds
 * the inner control and starts observers: the value observer feeds Value, and the format-string,
 * edit-format-string and ranges observers feed GetDispalyValue and validation. On typing,
 * OnTextBox_TextChanged raises BeginEdit once, switches EditModeEnabled on (which pauses the value
 * observer), picks a target type, parses, range-checks and stores Value. The counter
 * _iRefreshingDisplayValue marks text written by code so that handler ignores it. The nested
 * EddTimeValue converts between counts of 1/32 ms and "[-][d.]hh:mm:ss[.fffff]" text.
 */
using System;
using System.Drawing;
using System.Collections;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using BrinoLin.Infrastructure.Logging;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Controls;
using ZenbeFen.GenericUI.Framework.Controls.Style;
using ZenbeFen.GenericUI.MenuElementParameter;
using ZenbeFen.GenericUI.Framework.Interface;
using ZenbeFen.GenericUI.Framework.Observation;

using SDKTYPELIBLib;

namespace ZenbeFen.GenericUI.MenuElementParameter.Editors {
    public partial class CParamTextBox : CModuleControl, IDeviceParameterValueEditor {
        /// <summary>
        /// Display markers for negative infinity, positive infinity and NaN. GetDispalyValue writes
        /// the infinity markers, and PreParseFloatingPointSymbols maps all three back to the
        /// current culture's symbols before float or double parsing, so a displayed value can be
        /// typed back unchanged.
        /// </summary>
        private const string _cstrFdtNegativeInfinitySymbol = "<<<";
        private const string _cstrFdtPositiveInfinitySymbol = ">>>";
        private const string _cstrFdtNaNSymbol = "-/-";
        // we parse "nan" regardless of case
        private const string _cstrFdtNaNString = "NaN";
        /// <summary>
        /// Key for every observer lookup. While it is null or empty, StartInternalObservers and
        /// StartValueTypeRelatedObservers request nothing, so the control only shows values set
        /// from outside.
        /// </summary>
        private string _strParameterName = string.Empty;
        /// <summary>
        /// The inner control placed in this control: a TextBox when Editable is true, otherwise a
        /// Label. InitInternalEditor replaces and disposes it, so never keep a reference to it
        /// across an Editable change.
        /// </summary>
        private System.Windows.Forms.Control _ctrlValue = null;
        /// <summary>
        /// Copied from base.IsInitialized only after InitInternalEditor has run. Until then the
        /// ReadOnly and Editable setters only store their values and do not touch an inner control.
        /// </summary>
        private bool _bInitialized = false;
        /// <summary>
        /// Style from ApplyStyle. While it is null, colours are not applied, alignment is not set
        /// and SetMinimumWidth does not clamp.
        /// </summary>
        private CEditorControlStyle _pStyle = null;
        // validation
        private bool _bIsValidValueEntered = true;
        // display variables
        private bool _bValueChangedByUser = false;
        /// <summary>
        /// .NET type that typed text is parsed into. OnTextBox_TextChanged chooses it on the first
        /// edit and keeps it until the ReadOnly setter clears _bValueChangedByUser.
        /// </summary>
        private TypeCode _tValueUnderlyingTypeCode = TypeCode.String;
        /// <summary>
        /// SDK type of the value. It starts as ASCII, and the ValueSdkType setter ignores any type
        /// that IsSupportedValueSdkType rejects.
        /// </summary>
        private enumSDKVariableType _enValueSdkType = enumSDKVariableType.SDK_TYPE_ASCII;
        /// <summary>
        /// Current value. Depending on the path it can be an observer value, a parsed number, a
        /// packed date as uint, a time value as long, or the raw text when parsing failed.
        /// </summary>
        private object _oValue = null;
        // settings.
        private bool _bEditable = false;
        /// <summary>
        /// Starts true, so the read-only format string is used until ReadOnly is set to false.
        /// </summary>
        private bool _bReadOnly = true;
        /// <summary>
        /// Reported through LineHeight. It changes only through SetLineHeight, which raises
        /// LineHeightChanged.
        /// </summary>
        private int _iLineHeight = 20;
        /// <summary>
        /// Measured text width clamped by the style, reported through MinimumWidth. It changes only
        /// through SetMinimumWidth.
        /// </summary>
        private int _iMinimumWidth = 0;
        /// <summary>
        /// Height the control keeps. SetBoundsCore replaces every requested height with this value,
        /// so it must be updated before this.Height is assigned.
        /// </summary>
        private int _iInternalHeight = 20;
        /// <summary>
        /// Holds the value observer, looked up by parameter name and OBSERVE_VARIABLE_VALUE. It is
        /// set to null by ReleaseInternalObservers, and that is why readers check it for null.
        /// </summary>
        private CObserverCollection _pObserversCache = new CObserverCollection();
        /// <summary>
        /// Holds the format-string, edit-format-string and ranges observers. They are disposed and
        /// requested again each time ValueSdkType changes.
        /// </summary>
        private CObserverCollection _pVlueTypeRelatedObserversCache = new CObserverCollection();
        /// <summary>
        /// printf-style format used while read-only. The observer handler prefixes it with "%" when
        /// that is missing, and an empty string means no format string was received.
        /// </summary>
        private string _strFormatString = string.Empty;
        private string _strEditFormatString = string.Empty;
        /// <summary>
        /// Limits that typed values must meet. When null, every value that parses counts as valid.
        /// </summary>
        private CVariableRanges _vrParamRanges = null;
        /// <summary>
        /// True while the user is editing. The value observer is then disabled, and the Value
        /// setter leaves the shown text alone so typing is not overwritten.
        /// </summary>
        private bool _bEditModeEnabled = false;
        //If interlocked is not 0, DisplayValue is changing by software, so we have to ignore this changing on TextCheanged event.
        private int _iRefreshingDisplayValue = 0;

        /// <summary>
        /// Observer kinds requested, recorded even when the observer could not be obtained.
        /// GetObserversInfo reads these two lists to report each kind as present or absent.
        /// </summary>
        private System.Collections.ArrayList _alRequiredInternalObservers = new System.Collections.ArrayList();
        private System.Collections.ArrayList _alRequiredValueTypeRelatedObservers = new System.Collections.ArrayList();

        /// <summary>
        /// Setup without a parameter name: no observers are started, so Value must be set from
        /// outside. The inner control is built before the flag is set, so during the build
        /// IsInitialized is still false.
        /// </summary>
        public override void Initialize(IViewContainer pViewContainer) {
            // this initializes the logger etc
            base.Initialize(pViewContainer);
            // initialize the internal editor control
            InitInternalEditor();
            _bInitialized = base.IsInitialized;
        }

        /// <summary>
        /// Returns the local flag, not the base one, so callers see true only after the inner
        /// control exists.
        /// </summary>
        public override bool IsInitialized {
            get {
                return _bInitialized;
            }
        }

        /// <summary>
        /// Observers are released first, so no observer callback reaches this control while its
        /// components and base parts are being torn down.
        /// </summary>
        protected override void Release(bool disposing) {
            Log.Debug(this, "+OnRelease");
            ReleaseInternalObservers(disposing);
            ReleaseComponents(components);
            Log.Debug(this, "-OnRelease");
            base.Release(disposing);
        }

        /// <summary>
        /// Keeps the requested position and width but forces the height to _iInternalHeight. For
        /// example, with a 20-pixel internal height, a layout asking for 40 still gets 20.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) {
            base.SetBoundsCore(x, y, width, _iInternalHeight, specified);
        }
        #region Custom focus handling

        /// <summary>
        /// Hooks the inner control's focus and click events so the surrounding CDeviceParameter
        /// repaints whenever focus enters or leaves this editor. It runs once for each new inner
        /// control that InitInternalEditor creates.
        /// </summary>
        private void InitCustomFocusHandling(Control pControl) {
            pControl.Click += new EventHandler(OnInternalControl_Click);
            pControl.Enter += new EventHandler(OnInternalControl_Enter);
            pControl.Leave += new EventHandler(OnInternalControl_Leave);
            pControl.GotFocus += new EventHandler(OnInternalControl_GotFocus);
            pControl.LostFocus += new EventHandler(OnInternalControl_LostFocus);
        }

        private void InvalidateParentDeviceParameter() {
            // Invalidate CDeviceParameter wrapper in order to repaint it.

            if (Parent is CDeviceParameter) {
                (Parent as CDeviceParameter).Invalidate();
            }
        }
        /// <summary>
        /// Guard for the event handlers below, because focus and click events can still arrive
        /// while the control is being disposed.
        /// </summary>
        private bool CanHandleEvents {
            get {
                return ((IsDisposed == false) && (Disposing == false));
            }
        }

        /// <summary>
        /// A control that can be selected, such as the TextBox, keeps focus and only asks the
        /// parent to repaint. Otherwise focus is passed to the parent CDeviceParameter, so clicking
        /// a Label still selects the parameter row.
        /// </summary>
        private void OnInternalControl_Click(object sender, EventArgs e) {
            if (CanHandleEvents == false) return;

            if ((sender as Control).CanSelect == true) {
                InvalidateParentDeviceParameter();
            } else {
                if (Parent is CDeviceParameter) {
                    (Parent as CDeviceParameter).Focus();
                }
            }
        }
				
        /// <summary>
        /// Enter, Leave, GotFocus and LostFocus all do the same thing: repaint the parent so it can
        /// show the focus state.
        /// </summary>
        private void OnInternalControl_Enter(object sender, EventArgs e) {
            if (CanHandleEvents == false) return;
            InvalidateParentDeviceParameter();
        }

        private void OnInternalControl_Leave(object sender, EventArgs e) {
            if (CanHandleEvents == false) return;
            // Invalidate CDeviceParameter wrapper in order to repaint it.
            InvalidateParentDeviceParameter();
        }

        private void OnInternalControl_GotFocus(object sender, EventArgs e) {
            if (CanHandleEvents == false) return;
            // Invalidate CDeviceParameter wrapper in order to repaint it.
            InvalidateParentDeviceParameter();
        }

        private void OnInternalControl_LostFocus(object sender, EventArgs e) {
            if (CanHandleEvents == false) return;
            // Invalidate CDeviceParameter wrapper in order to repaint it.
            InvalidateParentDeviceParameter();
        }

        #endregion

        #region IDeviceParameterValueEditor Members

        /// <summary>
        /// Main setup path. The name must be stored before StartInternalObservers runs, since every
        /// observer is requested by that name, and the inner control is built before the observers
        /// so value callbacks find a control to write into.
        /// </summary>
        public void Initialize(IViewContainer pViewContainer,
                               string strParameterName) {
            // this initializes the logger etc
            base.Initialize(pViewContainer);
            _strParameterName = strParameterName;
            InitInternalEditor();
            StartInternalObservers();
            _bInitialized = base.IsInitialized;

        }

        /// <summary>
        /// Keeps the style for later use. ApplyStyle() acts only when an inner control already
        /// exists; otherwise the stored style is used by SetDisplayValueAlignment and
        /// SetMinimumWidth once InitInternalEditor runs.
        /// </summary>
        public void ApplyStyle(CEditorControlStyle pStyle) {
            _pStyle = pStyle;
            ApplyStyle();
        }

        /// <summary>
        /// Width a container should give this editor: the width of the current text, raised to
        /// EditorMinWidth and lowered to EditorMaxWidth when the style sets them.
        /// </summary>
        public int MinimumWidth {
            get {
                return _iMinimumWidth;
            }
        }

        public event EventHandler MinimumWidthChanged;

        /// <summary>
        /// The editor always shows one line.
        /// </summary>
        public bool MultiLine {
            get {
                return false;
            }
        }

        public int LineHeight {
            get {
                return _iLineHeight;
            }
        }

        public event EventHandler LineHeightChanged;

        /// <summary>
        /// Focuses the inner control when it can take focus; otherwise the wrapper itself is
        /// focused.
        /// </summary>
        void IDeviceParameterValueEditor.Focus() {
            if (_ctrlValue != null && _ctrlValue.CanFocus) {
                _ctrlValue.Focus();
            } else {
                this.Focus();
            }
        }

        /// <summary>
        /// After initialization, a change copies the flag to an inner TextBox, clears
        /// _bValueChangedByUser so the next edit picks its parse type again, and hooks or unhooks
        /// TextChanged. A Label is left as it is.
        /// </summary>
        public bool ReadOnly {
            get { return _bReadOnly; }
            set {
                if (_bReadOnly != value) {
                    _bReadOnly = value;
                    if (IsInitialized) {
                        if (_ctrlValue is TextBox) {
                            (_ctrlValue as TextBox).ReadOnly = _bReadOnly;
                            _bValueChangedByUser = false;
                            if (_bReadOnly == false) {
                                (_ctrlValue as TextBox).TextChanged += new EventHandler(OnTextBox_TextChanged);
                            } else {
                                (_ctrlValue as TextBox).TextChanged -= new EventHandler(OnTextBox_TextChanged);
                            }
                        }
                        // Re-renders the value, because GetDispalyValue chooses the read-only
                        // format or the edit format from this flag.
                        RefreshDisplayValue();
                    }
                }
            }
        }

        /// <summary>
        /// Editable selects the inner control type. Changing it after initialization rebuilds the
        /// inner control, swapping Label and TextBox. Before initialization only the flag and the
        /// Selectable style change.
        /// </summary>
        public bool Editable {
            get {
                return _bEditable;
            }
            set {
                // if mode changed
                if (_bEditable != value) {
                    _bEditable = value;
                    // change the style
                    this.SetStyle(ControlStyles.Selectable, _bEditable);
                    if (IsInitialized) {
                        InitInternalEditor();
                    }
                }
            }
        }

        /// <summary>
        /// Setting an equal value, as judged by CCommonUsed.VarEquals, does nothing and raises no
        /// event.
        /// </summary>
        public object Value {
            get { return _oValue; }
            set {
                if (CCommonUsed.VarEquals(_oValue, value) == false) {
                    _oValue = value;
                    // In edit mode the text already holds what the user typed, so it is not
                    // rewritten. ValueChanged is still raised.
                    if (_bEditModeEnabled == false) {
                        RefreshDisplayValue();
                    }
                    OnValueChanged();
                }
            }
        }

        public event EventHandler ValueChanged;

        public event EventHandler ValueObserverTriggered;

        /// <summary>
        /// An unsupported type is ignored silently, keeping the previous type. On a change, the
        /// format and range observers are requested again for the new type before alignment and
        /// text are updated.
        /// </summary>
        public enumSDKVariableType ValueSdkType {
            get { return _enValueSdkType; }
            set {
                if (_enValueSdkType != value) {
                    if (IsSupportedValueSdkType(value) == false) {
                        return;
                    }
                    _enValueSdkType = value;
                    StartValueTypeRelatedObservers();
                    SetDisplayValueAlignment();
                    RefreshDisplayValue();
                }
            }
        }

        /// <summary>
        /// Whitelist of SDK types this editor can show. Every other type returns false.
        /// </summary>
        public bool IsSupportedValueSdkType(enumSDKVariableType enSdkValueType) {
            bool bResult = false;

            switch (enSdkValueType) {
                case enumSDKVariableType.SDK_TYPE_FLOAT: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_INT8: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_INT16: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_INT32: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_INT64: bResult = true; break;

                case enumSDKVariableType.SDK_TYPE_UINT8: bResult = true; break;
                // ULONG has no body of its own and falls through to the UINT16 case, so it is also
                // supported.
                case enumSDKVariableType.SDK_TYPE_ULONG:
                case enumSDKVariableType.SDK_TYPE_UINT16: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_UINT32: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_UINT64: bResult = true; break;

                case enumSDKVariableType.SDK_TYPE_ASCII: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_PACKED_ASCII: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_PASSW_ASCII: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_BITSTR: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_UDF: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_BOOLEAN: bResult = true; break;

                case enumSDKVariableType.SDK_TYPE_DATE: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_ENUMERATION: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_OBJECT_REFERENCE: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_TIME_VALUE: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_HART_DURATION: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_FLOATG_PT: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_DOUBLE_FLOAT: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_TIME: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_VISIBLE_STR: bResult = true; break;
                case enumSDKVariableType.SDK_TYPE_PASSW_VISIBLE_STR: bResult = true; break;

                default: bResult = false; break;
            }

            return bResult;
        }

        public bool IsValidValueEntered {
            get {
                return _bIsValidValueEntered;
            }
        }

        public event DeviceParameterBeginEditEventHandler BeginEdit;


        /// <summary>
        /// Passes the value as it was before the first keystroke, so handlers can keep it, for
        /// example to restore it later.
        /// </summary>
        private void OnBeginEdit(object oValueBefireEdit) {
            if (BeginEdit != null) {
                BeginEdit(this, new CDeviceParameterBeginEditEventArgs(oValueBefireEdit));
            }
        }


        /// <summary>
        /// Set this to true to enable EditModeEnabled temporarly (eg. whilst a spinner is updateing the value);
        /// set to true to use DisplayValue as is (do not call this program to set Value, becaues if Value is equal
        /// to the DisplayValue the Value_Changed event will not be triggered).
        /// Set to false, and use value to enter data for a combo to insure the _bDataChanged flag is set.
        /// </summary>
        public bool EditModeEnabled {
            get {
                return _bEditModeEnabled;
            }
            // Entering edit mode disables the value observer and raises ValueChanged. Leaving it
            // loads the observer's latest value straight into _oValue, bypassing the Value setter
            // so no ValueChanged is raised, and rewrites the text. Without a value observer, the
            // edited value and its text are kept.
            set {
                _bEditModeEnabled = value;
                if ((_pObserversCache != null) && (_pObserversCache[_strParameterName, enumSDKStdAttributeObserver.OBSERVE_VARIABLE_VALUE] != null)) {
                    _pObserversCache[_strParameterName, enumSDKStdAttributeObserver.OBSERVE_VARIABLE_VALUE].Enabled = !_bEditModeEnabled;
                }
                if (_bEditModeEnabled) {
                    OnValueChanged();
                } else {
                    if ((_pObserversCache != null) && (_pObserversCache[_strParameterName, enumSDKStdAttributeObserver.OBSERVE_VARIABLE_VALUE] != null)) {
                        _oValue = _pObserversCache[_strParameterName, enumSDKStdAttributeObserver.OBSERVE_VARIABLE_VALUE].Value;
                        RefreshDisplayValue();
                    }
                }
            }
        }

        /// <summary>
        /// Calls Reset on the value observer. Nothing happens when there is no value observer or
        /// after release has set the cache to null.
        /// </summary>
        public void RefreshValue() {
            if (_pObserversCache != null) {
                IObserver pObserver = _pObserversCache[_strParameterName, enumSDKStdAttributeObserver.OBSERVE_VARIABLE_VALUE];
                if (pObserver != null) {
                    pObserver.Reset();
                }
            }
        }

        #endregion

        #region Event raising functions

        private void OnMinimumWidthChanged() {
            if (MinimumWidthChanged != null) {
                MinimumWidthChanged(this, EventArgs.Empty);
            }
        }

        private void OnLineHeightChanged() {
            if (LineHeightChanged != null) {
                LineHeightChanged(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Raised by the Value setter on every real change and again when edit mode is switched on.
        /// </summary>
        private void OnValueChanged() {
            if (ValueChanged != null) {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raised for every value-observer callback, even when the observed value did not change.
        /// </summary>
        private void OnValueObserverTriggered() {
            if (ValueObserverTriggered != null) {
                ValueObserverTriggered(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Internal helper functions
        /// <summary>
        /// Builds a new inner control for the current Editable and ReadOnly settings, sizes it to
        /// the font's text height, swaps it in and then reports the new line height and minimum
        /// width. It runs at initialization and whenever Editable changes after initialization.
        /// </summary>
        private void InitInternalEditor() {
            Control ctrlValue = null;
            if (Editable) {
                ctrlValue = new TextBox();
                (ctrlValue as TextBox).ReadOnly = ReadOnly;
            } else {
                ctrlValue = new Label();
            }

            ctrlValue.Dock = DockStyle.Fill;
            ctrlValue.Location = new Point(0, 0);
            ctrlValue.Name = "ValueEditor";
            ctrlValue.Width = base.Width;
            ctrlValue.TabIndex = 0;

            ctrlValue.Font = this.Font;
            ctrlValue.Text = DisplayValue;

            Size sizeText;
            using (Graphics gr = ctrlValue.CreateGraphics()) {
                // An empty text is measured as a single space, so the height is one text line and
                // not 0. For example, a value of null still gives a height of about one line of
                // the current font.
                sizeText = Size.Ceiling(gr.MeasureString(ctrlValue.Text == string.Empty ? " " : ctrlValue.Text, ctrlValue.Font));
            }

            // ctrlValue.Height computed treatment differs for Label and TextBox; Label always returns actual 
            // text height, TextBox returns its size including border and Margin.
            ctrlValue.Height = sizeText.Height;
            // _iInternalHeight must be set before this.Height, because SetBoundsCore replaces
            // every height with _iInternalHeight and would otherwise keep the old height.
            _iInternalHeight = ctrlValue.Height;
            this.Height = ctrlValue.Height;

            // Layout is suspended while the inner control is swapped, so the parent does not lay
            // out the half-built state.
            this.SuspendLayout();

            try {
                // The old control is held in a local variable so it can be disposed after
                // _ctrlValue already points at its replacement.
                Control ctrlExVale = _ctrlValue;
                _ctrlValue = ctrlValue; ctrlValue = null;
                if (ctrlExVale != null) {
                    ctrlExVale.Dispose(); ctrlExVale = null;
                    this.Controls.Clear();
                }

                this.Controls.Add(_ctrlValue);

                // Events are hooked on the new control only. The old one was disposed along with
                // its handlers.
                InitCustomFocusHandling(_ctrlValue);

                SetDisplayValueAlignment();
                // Only a TextBox accepts typing, so only a TextBox is wired to the text parser.
                if (_ctrlValue is TextBox) {
                    (_ctrlValue as TextBox).TextChanged += new EventHandler(OnTextBox_TextChanged);
                }

            } catch (Exception) {

                throw;
            } finally {
                this.ResumeLayout(false);
            }

            // Reported after layout resumes. Each setter raises its event only when the value
            // actually changes.
            SetLineHeight(_iInternalHeight);
            SetMinimumWidth(sizeText.Width);

        }

        /// <summary>
        /// Raises LineHeightChanged only on a real change, so repeated refreshes with the same font
        /// cause no layout churn.
        /// </summary>
        private void SetLineHeight(int iLineHeight) {
            if (_iLineHeight != iLineHeight) {
                _iLineHeight = iLineHeight;
                OnLineHeightChanged();
            }
        }

        /// <summary>
        /// Clamps the measured width to the style limits. With a measured width of 30 and
        /// EditorMinWidth of 50 the result is 50. When the minimum exceeds the maximum, the maximum
        /// wins because it is applied last: a measured 10 with min 80 and max 60 gives 60.
        /// </summary>
        private void SetMinimumWidth(int iMinimumWidth) {

            if (_pStyle != null) {
                if (_pStyle.EditorMinWidth > 0) {
                    iMinimumWidth = Math.Max(iMinimumWidth, _pStyle.EditorMinWidth);
                }
                if (_pStyle.EditorMaxWidth > 0) {
                    iMinimumWidth = Math.Min(iMinimumWidth, _pStyle.EditorMaxWidth);
                }
            }

            // The event is raised only when the clamped width differs from the stored one.
            if (_iMinimumWidth != iMinimumWidth) {
                _iMinimumWidth = iMinimumWidth;
                OnMinimumWidthChanged();
            }
        }

        /// <summary>
        /// Gets a string representation of the value. Use the Value property to set or get to a valid 
        /// system variable value.
        /// </summary>
        public string DisplayValue {
            // Always derived from _oValue using the current format, SDK type and ReadOnly state;
            // there is no cached text.
            get { return GetDispalyValue(_oValue); }
        }

        #region Time Value Implementation

        /// <summary>
        /// EddTimeValue holds a time value counted in 1/32 milliseconds and converts it
        /// from and to its string representation "[-][d.]hh:mm:ss[.fffff]".
        /// </summary>
        public class EddTimeValue {

            /// <summary>
            /// Signed count of 1/32 ms units, which is 32000 per second. Negative values render
            /// with a leading "-".
            /// </summary>
            private long _Value;

            public EddTimeValue(long value) {
                _Value = value;
            }

            /// <summary>
            /// A null or empty string gives 0. Any other text is parsed with spaces and tabs
            /// allowed around it, and a bad format or range raises FormatException or
            /// OverflowException to the caller.
            /// </summary>
            public EddTimeValue(string value) {
                if ((value == null) || (value.Length == 0)) {
                    _Value = 0L;
                    return;
                }
                StringParser parser = new StringParser();
                _Value = parser.Parse(value, true);
            }

            public long Value {
                get {
                    return _Value;
                }
                set {
                    _Value = value;
                }
            }

            /// <summary>
            /// Splits the count into days, hours, minutes, seconds and leftover units. For example,
            /// 119152000 leaves 16000 units, 3 s, 2 min and 1 h, giving "01:02:03.50000".
            /// </summary>
            public override string ToString() {

                long tmpValue = _Value;
                StringBuilder sbResult = new StringBuilder();

                if (tmpValue < 0) {
                    sbResult.Append("-");
                    tmpValue = -tmpValue;
                }

                // Despite its name, ms holds the units left over below one second, in the range 0
                // to 31999.
                long ms = tmpValue % 32000;
                tmpValue = tmpValue / 32000;
                long sec = tmpValue % 60;
                tmpValue = tmpValue / 60;
                long min = tmpValue % 60;
                tmpValue = tmpValue / 60;
                long hour = tmpValue % 24;
                tmpValue = tmpValue / 24;
                long day = tmpValue;

                // The day part and its dot are written only when there is at least one whole day.
                // Hours wrap at 24.
                if (day > 0) {
                    sbResult.AppendFormat("{0}.", day);
                }

                sbResult.AppendFormat("{0:00}:{1:00}:{2:00}", hour, min, sec);

                // The fraction is shown only when non-zero. Multiplying by 100 and dividing by 32
                // converts units into hundred-thousandths of a second: 16000 units becomes 50000,
                // shown as ".50000".
                if (ms != 0) {
                    ms *= 100;
                    ms /= 32;
                    sbResult.AppendFormat(".{0:00000}", ms);
                }

                return sbResult.ToString();
            }



            #region inner classes

            /// <summary>
            /// Single-use cursor over one input string. Each Parse call resets all four fields
            /// before reading.
            /// </summary>
            [Serializable()]
            private class StringParser {

                /// <summary>
                /// Current character, or '\0' once the cursor has passed the end.
                /// </summary>
                private char ch;
                private int len;
                private int pos;
                private string str;

                internal static void Error() {
                    throw new FormatException("Invalid string format. The correct format is: [-][d.]hh:mm:ss[.fffff] ");
                }

                /// <summary>
                /// Advances at most to len, so pos == len marks the end. Parse uses that to reject
                /// leftover characters.
                /// </summary>
                internal void NextChar() {
                    if (pos < len) {
                        pos++;
                    }
                    ch = pos < len ? str[pos] : '\0';
                }

                /// <summary>
                /// Looks ahead from the cursor without moving it and returns the first non-digit,
                /// or '\0'. Parse uses it to tell a leading hour ("12:") from a leading day count
                /// ("3.").
                /// </summary>
                internal char NextNonDigit() {
                    for (int i = pos; i < len; i++) {
                        char ch = str[i];
                        if (ch < '0' || ch > '9') return ch;
                    }
                    return '\0';
                }


                internal static void OverflowError() {
                    throw new OverflowException("Edd Time Value is too long.");
                }

                /// <summary>
                /// For "1.02:03:04.5": the look-ahead finds '.', so 1 is read as days, then 2 h, 3
                /// min, 4 s and a half second, giving 2764800000 + 230400000 + 5760000 + 128000 +
                /// 16000 = 3001104000 units.
                /// </summary>
                internal long Parse(String s, bool allowWhiteSpace) {
                    if (s == null) throw new ArgumentNullException("s");

                    str = s;
                    len = s.Length;
                    // Starting before the first character lets the first NextChar load str[0]. For
                    // an empty string it leaves ch as '\0'.
                    pos = -1;
                    NextChar();
                    if (allowWhiteSpace) SkipBlanks();

                    long ticks;
                    bool negative = false;

                    if (ch == '-') {
                        negative = true;
                        NextChar();
                    }

                    // A number followed by ':' is hours. Anything else is a day count, which may
                    // be followed by '.' and a time. A plain "5" is therefore 5 days.
                    if (NextNonDigit() == ':') {
                        ticks = ParseTime();
                    } else {
                        ticks = ParseInt(MaxTimeValueDays) * TicksInDay;

                        if (ch == '.') {
                            NextChar();
                            ticks += ParseTime();
                        }
                    }

                    // After the sign is applied, a result with the wrong sign means the long
                    // arithmetic wrapped, and an OverflowException is thrown.
                    if (negative) {
                        ticks = -ticks;
                        if (ticks > 0) OverflowError();

                    } else {
                        if (ticks < 0) OverflowError();
                    }

                    // Any character still left after optional trailing blanks, such as the "x" in
                    // "01:02x", raises FormatException.
                    if (allowWhiteSpace) SkipBlanks();
                    if (pos < len) Error();
                    return ticks;
                }

                /// <summary>
                /// Reads decimal digits from the cursor, checking after each one. For ParseInt(23)
                /// on "24", the second digit gives 24, which exceeds 23, so an OverflowException is
                /// thrown. The result &lt; 0 check catches long wrap-around.
                /// </summary>
                internal long ParseInt(long max) {
                    long result = 0;

                    int save = pos;
                    while (ch >= '0' && ch <= '9') {
                        result = result * 10 + ch - '0';
                        if (result < 0 || result > max) OverflowError();
                        NextChar();
                    }

                    // If the cursor did not move, no digit was present, for example "-:" or "1.",
                    // and a FormatException is thrown.
                    if (save == pos) {
                        Error();
                    }

                    if (result > max) {
                        OverflowError();
                    }

                    return result;
                }

                /// <summary>
                /// Hours (0 to 23) and minutes (0 to 59) are required and separated by ':'. Seconds
                /// are optional, and a fraction is accepted only after seconds, so "10:30" is valid
                /// and "10:30.5" leaves ".5" unread and fails in Parse.
                /// </summary>
                internal long ParseTime() {
                    long ticks = ParseInt(23) * TicksInHour;
                    if (ch != ':') Error();
                    NextChar();
                    ticks += ParseInt(59) * TicksInMin;

                    if (ch == ':') {
                        NextChar();
                        ticks += ParseInt(59) * TicksInSec;

                        if (ch == '.') {
                            NextChar();
                            int m = 10000000;
                            long tf = 0;

                            // Reads at most seven fraction digits as tenths of a microsecond. An
                            // eighth digit stays unread and later makes Parse throw
                            // FormatException.
                            while (m > 1 && ch >= '0' && ch <= '9') {
                                m /= 10;
                                tf += (ch - '0') * m;
                                NextChar();
                            }
                            // Scales to units and rounds: ".5" gives 5000000 / 10000000 * 32000 =
                            // 16000. The result is capped at 31999, so ".9999999", which rounds to
                            // 32000, cannot carry into the next second.
                            if (tf > 0) {
                                tf = Convert.ToInt64(Convert.ToDouble(tf) / 10000000.0 * 32000.0);
                                ticks += (tf < TicksInSec ? tf : TicksInSec - 1);
                            }
                        }
                    }

                    return ticks;
                }


                /// <summary>
                /// Skips only spaces and tabs. Other whitespace counts as an invalid character.
                /// </summary>
                internal void SkipBlanks() {
                    while (ch == ' ' || ch == '\t') {
                        NextChar();
                    }
                }


                #region Constants
                /// <summary>
                /// Unit counts at 32000 per second, each 60, 60 and 24 times the next smaller one.
                /// MaxTimeValueDays is the upper bound ParseInt enforces on the day count.
                /// </summary>
                internal const long MaxTimeValueDays = 3335999723L;
                internal const long TicksInDay = 2764800000L;
                internal const long TicksInHour = 115200000L;
                internal const long TicksInMin = 1920000L;
                internal const long TicksInSec = 0x7d00L;
                #endregion
            }

            #endregion // inner classes
        }

        #endregion

        /// <summary>
        /// Called only before float and double parsing. For example, "&gt;&gt;&gt;" becomes the
        /// culture's PositiveInfinitySymbol, and "nan" in any letter case becomes its NaNSymbol.
        /// </summary>
        private string PreParseFloatingPointSymbols(string strNumber, System.Globalization.NumberFormatInfo nfiNumberFormat) {
            // Parse strange floating point symbols.

            strNumber = strNumber.Replace(CParamTextBox._cstrFdtNegativeInfinitySymbol, nfiNumberFormat.NegativeInfinitySymbol);
            strNumber = strNumber.Replace(CParamTextBox._cstrFdtPositiveInfinitySymbol, nfiNumberFormat.PositiveInfinitySymbol);
            strNumber = strNumber.Replace(CParamTextBox._cstrFdtNaNSymbol, nfiNumberFormat.NaNSymbol);
            // replace "NaN" in any case by the current NaNSymbol when parsing float or double
            strNumber = Regex.Replace(strNumber, CParamTextBox._cstrFdtNaNString, nfiNumberFormat.NaNSymbol, RegexOptions.IgnoreCase);

            return strNumber;
        }

        /// <summary>
        /// Parses each text change into Value and sets IsValidValueEntered. The target type is
        /// fixed on the first change of an edit session, and a failed parse stores the raw text as
        /// Value with validity false.
        /// </summary>
        private void OnTextBox_TextChanged(object sender, EventArgs e) {
            // Text written by RefreshDisplayValue holds the counter above zero and must not be
            // treated as user input.
            if (_iRefreshingDisplayValue == 0) {   //if DisplayValue is not changing by software.
                // On the first keystroke, BeginEdit receives the pre-edit value. Switching on
                // EditModeEnabled then stops observer updates from overwriting the typed text.
                if (this.EditModeEnabled == false) {
                    OnBeginEdit(_oValue);
                    this.EditModeEnabled = true;
                }
                // The parse type is chosen only once until the ReadOnly setter clears the flag, so
                // later keystrokes keep the type even after Value has become a string.
                if (_bValueChangedByUser == false) {

                    if (_oValue != null) {

                        // The runtime type of the current value decides, except that date and time
                        // values stored as integers must still be parsed as text dates and times.
                        // For example, a float value gives Single.
                        _tValueUnderlyingTypeCode = Type.GetTypeCode(_oValue.GetType());

                        switch (_enValueSdkType) {
                            case enumSDKVariableType.SDK_TYPE_DATE: _tValueUnderlyingTypeCode = TypeCode.DateTime; break;
                            case enumSDKVariableType.SDK_TYPE_TIME_VALUE: _tValueUnderlyingTypeCode = TypeCode.DateTime; break;
                        }
                    } else {
                        // With no value to inspect, the SDK type decides. Booleans and
                        // enumerations parse as Single, and INT64 parses as Int32.
                        switch (_enValueSdkType) {
                            case enumSDKVariableType.SDK_TYPE_ASCII:
                            case enumSDKVariableType.SDK_TYPE_VISIBLE_STR:
                            case enumSDKVariableType.SDK_TYPE_PACKED_ASCII:
                            case enumSDKVariableType.SDK_TYPE_PASSW_VISIBLE_STR:
                            case enumSDKVariableType.SDK_TYPE_PASSW_ASCII: _tValueUnderlyingTypeCode = TypeCode.String; break;

                            case enumSDKVariableType.SDK_TYPE_FLOAT:
                            case enumSDKVariableType.SDK_TYPE_FLOATG_PT:
                            case enumSDKVariableType.SDK_TYPE_UDF:
                            case enumSDKVariableType.SDK_TYPE_BOOLEAN:
                            case enumSDKVariableType.SDK_TYPE_ENUMERATION: _tValueUnderlyingTypeCode = TypeCode.Single; break;

                            case enumSDKVariableType.SDK_TYPE_DOUBLE_FLOAT:
                            case enumSDKVariableType.SDK_TYPE_HART_DURATION:
                            case enumSDKVariableType.SDK_TYPE_TIME:
                            case enumSDKVariableType.SDK_TYPE_BITSTR:
                            case enumSDKVariableType.SDK_TYPE_OBJECT_REFERENCE: _tValueUnderlyingTypeCode = TypeCode.Double; break;

                            case enumSDKVariableType.SDK_TYPE_INT8: _tValueUnderlyingTypeCode = TypeCode.SByte; break;
                            case enumSDKVariableType.SDK_TYPE_INT16: _tValueUnderlyingTypeCode = TypeCode.Int16; break;
                            case enumSDKVariableType.SDK_TYPE_INT32:
                            case enumSDKVariableType.SDK_TYPE_INT64: _tValueUnderlyingTypeCode = TypeCode.Int32; break;
                            case enumSDKVariableType.SDK_TYPE_UINT8: _tValueUnderlyingTypeCode = TypeCode.Byte; break;
                            case enumSDKVariableType.SDK_TYPE_UINT16: _tValueUnderlyingTypeCode = TypeCode.UInt16; break;
                            case enumSDKVariableType.SDK_TYPE_UINT32:
                            case enumSDKVariableType.SDK_TYPE_ULONG: _tValueUnderlyingTypeCode = TypeCode.UInt32; break;
                            case enumSDKVariableType.SDK_TYPE_UINT64: _tValueUnderlyingTypeCode = TypeCode.UInt64; break;

                            case enumSDKVariableType.SDK_TYPE_DATE: _tValueUnderlyingTypeCode = TypeCode.DateTime; break;
                            case enumSDKVariableType.SDK_TYPE_TIME_VALUE: _tValueUnderlyingTypeCode = TypeCode.DateTime; break;

                            default: _tValueUnderlyingTypeCode = TypeCode.String; break;
                        }
                    }

                    // Marks the type as chosen for this edit session.
                    _bValueChangedByUser = true;
                }

                System.Globalization.NumberFormatInfo numFormat = System.Globalization.NumberFormatInfo.CurrentInfo;

                // No more automatic validation flag reset;
                // it must be cleared externally.
                _bIsValidValueEntered = false;

                // The sender is the inner TextBox, the only control wired to this handler.
                string strValue = (sender as TextBox).Text;

                // Blank or whitespace-only text is stored as it is. It counts as valid only for
                // string parameters that pass the range check, so clearing a numeric field always
                // reports invalid.
                if (strValue.Trim() == string.Empty) {
                    _bIsValidValueEntered = (_tValueUnderlyingTypeCode == TypeCode.String) && ((_vrParamRanges == null) || (_vrParamRanges.CheckValue(strValue)));
                    this.Value = strValue;
                    return;
                }

                // Each numeric branch parses with the current culture, range-checks, and assigns
                // Value. Because edit mode is on, the assignment raises ValueChanged without
                // rewriting the text. Any exception is traced and the raw text becomes Value.
                switch (_tValueUnderlyingTypeCode) {
                    case TypeCode.Byte: {
                            try {
                                byte value = byte.Parse(strValue);
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    case TypeCode.SByte: {
                            try {
                                sbyte value = sbyte.Parse(strValue);
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    // Runs the symbol mapping first, so "<<<", ">>>", "-/-" and "NaN" parse as
                    // float values.
                    case TypeCode.Single: {
                            try {
                                float value = float.Parse(PreParseFloatingPointSymbols(strValue, numFormat));
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    case TypeCode.Double: {
                            try {
                                double value = double.Parse(PreParseFloatingPointSymbols(strValue, numFormat));
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    case TypeCode.Int16: {
                            try {
                                Int16 value = Int16.Parse(strValue);
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    case TypeCode.Int32: {
                            try {
                                Int32 value = Int32.Parse(strValue);
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    case TypeCode.Int64: {
                            try {
                                Int64 value = Int64.Parse(strValue);
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    case TypeCode.UInt16: {
                            try {
                                UInt16 value = UInt16.Parse(strValue);
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    case TypeCode.UInt32: {
                            try {
                                UInt32 value = UInt32.Parse(strValue);
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    case TypeCode.UInt64: {
                            try {
                                UInt64 value = UInt64.Parse(strValue);
                                _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(value));
                                this.Value = value;
                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    case TypeCode.DateTime: {
                            try {

                                // Packs the date as day << 16 | month << 8 | (year - 1900). For 15
                                // March 2024: (15 << 16) | (3 << 8) | 124 = 983932, which
                                // GetDispalyValue unpacks again.
                                if (_enValueSdkType == enumSDKVariableType.SDK_TYPE_DATE) {
                                    DateTime dt = DateTime.Parse(strValue);

                                    var intValue = Convert.ToUInt32(dt.Day);
                                    intValue <<= 8;
                                    intValue |= Convert.ToUInt32(dt.Month);
                                    intValue <<= 8;

                                    int hiddenYear = dt.Year - 1900;
                                    intValue |= Convert.ToUInt32(hiddenYear);
                                    // A year after 2155 does not fit the low byte and is marked
                                    // invalid. A year before 1900 makes Convert.ToUInt32 throw, so
                                    // the catch stores the text instead.
                                    _bIsValidValueEntered = ((hiddenYear >= 0) && (hiddenYear <= 0xFF) && ((_vrParamRanges == null) || (_vrParamRanges.CheckValue(intValue))));

                                    this.Value = intValue;
                                } else if (_enValueSdkType == enumSDKVariableType.SDK_TYPE_TIME_VALUE) {
                                    // Time values are stored as the signed unit count. A bad
                                    // format throws, and the catch stores the text.
                                    var evt = new EddTimeValue(strValue);
                                    _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(evt.Value));
                                    this.Value = evt.Value;
                                } else {
                                    // Reached when the current value is a DateTime but the SDK
                                    // type is neither DATE nor TIME_VALUE. The exception ends in
                                    // the catch below, which stores the text.
                                    throw new System.InvalidOperationException("Unexpected SDK type is mapped to the DateTime type.");
                                }

                            } catch (Exception ex) {
                                Trace.WriteLine(string.Format(
                                    "Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                    strValue, _tValueUnderlyingTypeCode, _enValueSdkType));
                                Trace.WriteLine(ex);
                                this.Value = strValue;
                            }
                        }
                        break;

                    // Strings need no parsing. Only the range check decides validity.
                    case TypeCode.String: {
                            _bIsValidValueEntered = (_vrParamRanges == null) || (_vrParamRanges.CheckValue(strValue));
                            this.Value = strValue;
                        }
                        break;
                    // Runtime types with no branch here, such as Boolean or Decimal, are logged as
                    // errors. The text is stored, and validity stays false.
                    default: {
                            Log.Error(this, string.Format(
                                "ParamTextBox: Unable parse '{0}' string to '{1}' value type (SDK value type: {2}).",
                                strValue, _tValueUnderlyingTypeCode, _enValueSdkType), new Exception("Not implemented."));
                            this.Value = strValue;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the string representation of the value for the parameter, ie. <code> 
        /// if (oValue == null) return string.Empty; else return oValue.ToString();</code>.
        /// formatting, unit, enum text etc. can be implemented here.
        /// </summary>
        private string GetDispalyValue(object oValue) {
            // A null value shows as an empty string.
            string result = string.Empty;

            if (oValue != null) {

                // The read-only format is used for display, the edit format while the control is
                // editable.
                string strFormat = _bReadOnly ? _strFormatString : _strEditFormatString;

                // Floating and float-like types are first checked for NaN and infinities, because
                // those values are shown as the markers and not through the format string.
                switch (ValueSdkType) {
                    case enumSDKVariableType.SDK_TYPE_FLOAT:
                    case enumSDKVariableType.SDK_TYPE_DOUBLE_FLOAT:
                    case enumSDKVariableType.SDK_TYPE_FLOATG_PT:
                    case enumSDKVariableType.SDK_TYPE_UDF:
                    case enumSDKVariableType.SDK_TYPE_HART_DURATION:
                    case enumSDKVariableType.SDK_TYPE_TIME:
                    case enumSDKVariableType.SDK_TYPE_BOOLEAN:
                    case enumSDKVariableType.SDK_TYPE_ENUMERATION:
                    case enumSDKVariableType.SDK_TYPE_BITSTR:
                    case enumSDKVariableType.SDK_TYPE_OBJECT_REFERENCE: {
                            string cstrResult = string.Empty;
                            switch (Type.GetTypeCode(oValue.GetType())) {
                                case System.TypeCode.Single: {
                                        float fValue = (float)oValue;
                                        if (Single.IsNaN(fValue)) {
                                            cstrResult = CParamTextBox._cstrFdtNaNString;
                                        } else if (Single.IsPositiveInfinity(fValue)) {
                                            cstrResult = CParamTextBox._cstrFdtPositiveInfinitySymbol;
                                        } else if (Single.IsNegativeInfinity(fValue)) {
                                            cstrResult = CParamTextBox._cstrFdtNegativeInfinitySymbol;
                                        }
                                    }
                                    break;

                                case System.TypeCode.Double: {
                                        double fValue = (double)oValue;
                                        if (Double.IsNaN(fValue)) {
                                            cstrResult = CParamTextBox._cstrFdtNaNString;
                                        } else if (Double.IsPositiveInfinity(fValue)) {
                                            cstrResult = CParamTextBox._cstrFdtPositiveInfinitySymbol;
                                        } else if (Double.IsNegativeInfinity(fValue)) {
                                            cstrResult = CParamTextBox._cstrFdtNegativeInfinitySymbol;
                                        }
                                    }
                                    break;
                            }

                            // This break leaves the outer switch, so a special value skips the
                            // format string.
                            if (cstrResult != string.Empty) {
                                result = cstrResult;
                                break;
                            }

                            // Finite floating values, and values of other runtime types under
                            // these SDK types, go through the format string.
                            result = CCommonUsed.SinglePrintf(strFormat, oValue);
                            break;
                        }
                    case enumSDKVariableType.SDK_TYPE_INT8:
                    case enumSDKVariableType.SDK_TYPE_INT16:
                    case enumSDKVariableType.SDK_TYPE_INT32:
                    case enumSDKVariableType.SDK_TYPE_INT64:
                    case enumSDKVariableType.SDK_TYPE_UINT8:
                    case enumSDKVariableType.SDK_TYPE_UINT16:
                    case enumSDKVariableType.SDK_TYPE_UINT32:
                    case enumSDKVariableType.SDK_TYPE_ULONG:
                    case enumSDKVariableType.SDK_TYPE_UINT64:
                    case enumSDKVariableType.SDK_TYPE_ASCII: {
                            result = CCommonUsed.SinglePrintf(strFormat, oValue);
                            break;
                        }
                    // Reverses the packing done while parsing: 983932 gives year 124 + 1900 =
                    // 2024, month 3 and day 15, shown as a short date in the current culture.
                    case enumSDKVariableType.SDK_TYPE_DATE: {
                            try {
                                uint uiValue = Convert.ToUInt32(oValue);
                                int year = Convert.ToInt32(uiValue & 0xFF) + 1900;
                                int month = Convert.ToInt32((uiValue >> 8) & 0xFF);
                                int day = Convert.ToInt32((uiValue >> 16) & 0xFF);
                                // An impossible date, such as month 0, throws here. It is logged,
                                // and the raw number is shown instead.
                                DateTime dt = new DateTime(year, month, day);
                                result = dt.ToShortDateString();
                            } catch (Exception ex) {
                                Log.Error(this, string.Format("The Date variable value: '{0}' - is invalid or cann't be converted to UInt32 type.", oValue), ex);
                                result = oValue.ToString();
                            }
                            break;
                        }
                    // Renders the stored unit count through EddTimeValue. A value that cannot
                    // convert to long is logged and shown raw.
                    case enumSDKVariableType.SDK_TYPE_TIME_VALUE: {
                            try {
                                var evt = new EddTimeValue(Convert.ToInt64(oValue));
                                result = evt.ToString();
                            } catch (Exception ex) {
                                Log.Error(this, string.Format("The TimeValue variable value: '{0}' - is invalid or cann't be converted to Int64 type.", oValue), ex);
                                result = oValue.ToString();
                            }
                            break;
                        }
                    case enumSDKVariableType.SDK_TYPE_PASSW_VISIBLE_STR: {
                            if (oValue == null) {
                                //no usless assignment; see above (result = string.Empty;)
                                break;
                            }

                            // Masks every character except line breaks, since "." does not match a
                            // newline. For example, "abc" shows as "***".
                            result = System.Text.RegularExpressions.Regex.Replace(oValue.ToString(), ".", "*");
                            break;
                        }
                    // Remaining SDK types, such as visible and packed strings, show their plain
                    // ToString text.
                    default: {
                            result = oValue.ToString();
                            break;
                        }
                }
            }

            // Leading spaces are removed from every result, so padded output such as "   42" shows
            // as "42".
            return result.TrimStart(' ');
        }

        /// <summary>
        /// The counter is held above zero while the text is written, so OnTextBox_TextChanged
        /// ignores the change. The finally block releases it even if writing or measuring throws.
        /// </summary>
        private void RefreshDisplayValue() {
            if (_ctrlValue != null) {
                Interlocked.Increment(ref _iRefreshingDisplayValue);
                try {
                    _ctrlValue.Text = DisplayValue;
                    // The minimum width follows the new text, so a longer value can widen the
                    // editor.
                    SetMinimumWidth(CDeviceParameterHelper.GetControlTextWidth(_ctrlValue));
                } finally {
                    Interlocked.Decrement(ref _iRefreshingDisplayValue);
                }
            }
        }

        /// <summary>
        /// Used only to choose numeric or string alignment. Date, time-value and all string types
        /// count as non-numeric.
        /// </summary>
        private bool IsValueNumeric() {
            bool bResult = false;

            switch (ValueSdkType) {
                case enumSDKVariableType.SDK_TYPE_UDF: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_FLOAT: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_DOUBLE_FLOAT: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_FLOATG_PT: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_INT8: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_INT16: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_INT32: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_INT64: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_UINT8: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_UINT16: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_UINT32: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_ULONG: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_UINT64: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_BITSTR: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_BOOLEAN: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_ENUMERATION: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_OBJECT_REFERENCE: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_HART_DURATION: { bResult = true; break; }
                case enumSDKVariableType.SDK_TYPE_TIME: { bResult = true; break; }
                default: { bResult = false; break; }
            }

            return bResult;
        }

        #region Controls style object - related functions and fields

        /// <summary>
        /// Copies colours, font, alignment and visibility to the inner control, then recalculates
        /// height and minimum width for the new font. Errors are logged, not thrown.
        /// </summary>
        private void ApplyStyle() {
            if ((_pStyle != null) && (_ctrlValue != null)) {
                this.SuspendLayout();
                try {
                    // A transparent background is given only to a Label, because a WinForms
                    // TextBox rejects a transparent BackColor. The wrapper's own BackColor is then
                    // left unchanged.
                    if (_pStyle.BackColor == Color.Transparent) {
                        if (_ctrlValue is Label) {
                            _ctrlValue.BackColor = _pStyle.BackColor;
                        }
                    } else {
                        this.BackColor = _pStyle.BackColor;
                        _ctrlValue.BackColor = _pStyle.BackColor;
                    }

                    _ctrlValue.ForeColor = _pStyle.ForeColor;
                    _ctrlValue.Font = _pStyle.Font;
                    SetDisplayValueAlignment();
                    this.Visible = _pStyle.Visible;

                    // Here the height comes from the font height, while InitInternalEditor
                    // measures the text. Both then set _iInternalHeight before this.Height, for
                    // the same SetBoundsCore reason.
                    _ctrlValue.Height = _ctrlValue.Font.Height;

                    _iInternalHeight = _ctrlValue.Height;
                    this.Height = _ctrlValue.Height;
                    SetLineHeight(this._iInternalHeight);
                    SetMinimumWidth(CDeviceParameterHelper.GetControlTextWidth(_ctrlValue));

                } catch (Exception ex) {
                    Log.Error(this, "Mode style applying to CParamTextBox failed.", ex);
                } finally {
                    this.ResumeLayout(false);
                }
            }
        }

        /// <summary>
        /// The numeric or string alignment from the style is applied. A Label needs it converted to
        /// a ContentAlignment, while a TextBox takes a HorizontalAlignment directly.
        /// </summary>
        private void SetDisplayValueAlignment() {
            if (_pStyle != null) {
                HorizontalAlignment eValueAlignment = (IsValueNumeric() == true) ? _pStyle.NumericValueAlign : _pStyle.StringValueAlign;
                if (_ctrlValue is Label) {
                    (_ctrlValue as Label).TextAlign = CCommonUsed.ConvertAlignmentHorizontalToContent( eValueAlignment );
                } else {
                    (_ctrlValue as TextBox).TextAlign = eValueAlignment;
                }
            }
        }

        #endregion

        #region Observers managing related functions

        /// <summary>
        /// Starts the value observer and then the type-related observers. An empty name starts
        /// nothing.
        /// </summary>
        private void StartInternalObservers() {
            if ((_strParameterName != null) && (_strParameterName != string.Empty)) {
                IObserver pObserver = ObserverManager.GetObserver(SdkAccessType, _strParameterName, enumSDKStdAttributeObserver.OBSERVE_VARIABLE_VALUE);
                if (pObserver != null) {
                    pObserver.ValueCnanged += new ObserverValueChangedEventHandler(OnValueObserver_ValueCnanged);
                    _pObserversCache.Add(pObserver);
                }
                // The kind is recorded even when no observer was returned, so GetObserversInfo
                // reports it as missing.
                _alRequiredInternalObservers.Add(enumSDKStdAttributeObserver.OBSERVE_VARIABLE_VALUE);

                StartValueTypeRelatedObservers();
            }
        }

        /// <summary>
        /// Disposes the current format and range observers and requests them again, so they match
        /// the current parameter and SDK type. With no name, this only clears them.
        /// </summary>
        private void StartValueTypeRelatedObservers() {

            ClearValueTypeRelatedObservers();

            if ((_strParameterName != null) && (_strParameterName != string.Empty)) {
                IObserver pObserver = ObserverManager.GetObserver(SdkAccessType, _strParameterName, enumSDKStdAttributeObserver.OBSERVE_FORMAT_STRING);
                if (pObserver != null) {
                    pObserver.ValueCnanged += new ObserverValueChangedEventHandler(OnFormatStringObserver_ValueCnanged);
                    _pVlueTypeRelatedObserversCache.Add(pObserver);
                }
                _alRequiredValueTypeRelatedObservers.Add(enumSDKStdAttributeObserver.OBSERVE_FORMAT_STRING);

                pObserver = ObserverManager.GetObserver(SdkAccessType, _strParameterName, enumSDKStdAttributeObserver.OBSERVE_EDIT_FORMAT_STRING);
                if (pObserver != null) {
                    pObserver.ValueCnanged += new ObserverValueChangedEventHandler(OnEditFormatStringObserver_ValueCnanged);
                    _pVlueTypeRelatedObserversCache.Add(pObserver);
                }
                _alRequiredValueTypeRelatedObservers.Add(enumSDKStdAttributeObserver.OBSERVE_EDIT_FORMAT_STRING);

                pObserver = ObserverManager.GetObserver(SdkAccessType, _strParameterName, enumSDKStdAttributeObserver.OBSERVE_VARIABLE_RANGES);
                if (pObserver != null) {
                    pObserver.ValueCnanged += new ObserverValueChangedEventHandler(OnRangesObserver_ValueCnanged);
                    _pVlueTypeRelatedObserversCache.Add(pObserver);
                }
                _alRequiredValueTypeRelatedObservers.Add(enumSDKStdAttributeObserver.OBSERVE_VARIABLE_RANGES);
            }
        }

        /// <summary>
        /// Observers are disposed only when disposing. Both caches are set to null in either case,
        /// and later readers such as RefreshValue and EditModeEnabled check for that.
        /// </summary>
        private void ReleaseInternalObservers(bool bDisposing) {
            if (bDisposing) {
                if (_pObserversCache != null) {
                    foreach (IObserver pObserver in _pObserversCache) {
                        if (pObserver is IDisposable) {
                            (pObserver as IDisposable).Dispose();
                        }
                    }
                    _pObserversCache.Clear();
                }

                ClearValueTypeRelatedObservers();

                _alRequiredInternalObservers.Clear();
            }

            _pVlueTypeRelatedObserversCache = null;
            _pObserversCache = null;
        }

        /// <summary>
        /// Disposes every type-related observer and empties both the cache and the list of
        /// requested kinds.
        /// </summary>
        private void ClearValueTypeRelatedObservers() {

            if (_pVlueTypeRelatedObserversCache != null) {
                foreach (IObserver pObserver in _pVlueTypeRelatedObserversCache) {
                    if (pObserver is IDisposable) {
                        (pObserver as IDisposable).Dispose();
                    }
                }
                _pVlueTypeRelatedObserversCache.Clear();

                _alRequiredValueTypeRelatedObservers.Clear();
            }
        }

        /// <summary>
        /// Value takes the new value only when the observer reports a real change. Value itself
        /// ignores values equal to the current one. ValueObserverTriggered is raised for every
        /// callback.
        /// </summary>
        private void OnValueObserver_ValueCnanged(IObserver sender, CObserverValueChangedEventArgs e) {
            if (CCommonUsed.VarEquals(e.OldValue, e.NewValue) == false) {
                this.Value = e.NewValue;
            }
            OnValueObserverTriggered();
        }

        /// <summary>
        /// Stores the read-only format, adding "%" when it is missing, so ".2f" becomes "%.2f". A
        /// null value clears the format.
        /// </summary>
        private void OnFormatStringObserver_ValueCnanged(IObserver sender, CObserverValueChangedEventArgs e) {
            if (CCommonUsed.VarEquals(e.OldValue, e.NewValue) == false) {
                _strFormatString = (e.NewValue == null) ? string.Empty : e.NewValue.ToString();
                if ((_strFormatString.Length > 0) && (_strFormatString.StartsWith("%") == false)) {
                    _strFormatString = "%" + _strFormatString;
                }
                // if ParamTextBox value changed already by user and he set parameter value then he/she not
                // waiting feedback from device - so external value is not acceptable.
                if ((_bEditModeEnabled == false) && (ReadOnly)) {
                    // The text is redrawn only when this format is the one currently in use.
                    RefreshDisplayValue();
                }
            }
        }

        /// <summary>
        /// Same handling as the read-only format, but for the format used while editable. The text
        /// is redrawn only when the control is editable and not in edit mode.
        /// </summary>
        private void OnEditFormatStringObserver_ValueCnanged(IObserver sender, CObserverValueChangedEventArgs e) {
            if (CCommonUsed.VarEquals(e.OldValue, e.NewValue) == false) {
                _strEditFormatString = (e.NewValue == null) ? string.Empty : e.NewValue.ToString();
                if ((_strEditFormatString.Length > 0) && (_strEditFormatString.StartsWith("%") == false)) {
                    _strEditFormatString = "%" + _strEditFormatString;
                }
                // if ParamTextBox value changed already by user and he set parameter value then he/she not
                // waiting feedback from device - so external value is not acceptable.
                if ((_bEditModeEnabled == false) && (ReadOnly == false)) {
                    RefreshDisplayValue();
                }
            }
        }

        /// <summary>
        /// An array value replaces the ranges. If building CVariableRanges fails, the error is
        /// logged and the previous ranges are kept.
        /// </summary>
        private void OnRangesObserver_ValueCnanged(IObserver sender, CObserverValueChangedEventArgs e) {
            if (CCommonUsed.VarEquals(e.OldValue, e.NewValue) == false) {
                if ((e.NewValue != null) && (e.NewValue is Array)) {
                    try {
                        _vrParamRanges = new CVariableRanges(e.NewValue as Array);
                    } catch (Exception ex) {
                        Log.Error(this, "Unable parse value received by ranges observer.", ex);
                    }
                } else {
                    // A null or non-array value removes all limits, so any value that parses
                    // counts as valid, and the event is logged as an error.
                    _vrParamRanges = null;
                    Log.Error(this, string.Format("HandleObservedRanges: null value received for parameter={0}", _strParameterName));
                }
            }
        }

        #endregion

        #endregion

        #region implementation of IModuleControl
        /// <summary>
        /// Builds a diagnostic text: parameter name, value, value type and SDK type, then one line
        /// per requested observer kind.
        /// </summary>
        public override string GetObserversInfo() {
            StringBuilder info = new StringBuilder();
            info.Append("-ParamTextBox-\n");
            info.AppendFormat("Parameter Name: {0}\n", _strParameterName);
            info.AppendFormat("Value: {0}\n", _oValue);
            info.AppendFormat("Value Type: {0}\n", _oValue == null ? "" : _oValue.GetType().ToString());
            info.AppendFormat("Value SdkType: {0}\n", _enValueSdkType);
            info.Append("Observers:\n");

            foreach (enumSDKStdAttributeObserver observer in _alRequiredInternalObservers) {
                IObserver pObserver = _pObserversCache[_strParameterName, observer];
                // Each line shows "+" or "-" for present or missing, the observer's CallbackCont,
                // the kind and the value. For example: "\t+[3] OBSERVE_VARIABLE_VALUE observer:
                // 1.5". Arrays are summarised through ConvertArrayToString with 10.
                info.AppendFormat("\t{0}[{1}] {2} observer: {3}\n",
                    (pObserver != null) ? "+" : "-",
                    (pObserver != null) ? pObserver.CallbackCont : 0,
                    observer,
                        (pObserver == null || pObserver.Value == null) ? ""
                        : (pObserver.Value.GetType() == typeof(Array) || pObserver.Value.GetType().BaseType == typeof(Array))
                        ? CCommonUsed.ConvertArrayToString(pObserver.Value as Array,10)
                        : pObserver.Value
                    );
            }

            // Lists the format and range observers the same way, from their own cache.
            foreach (enumSDKStdAttributeObserver observer in _alRequiredValueTypeRelatedObservers) {
                IObserver pObserver = _pVlueTypeRelatedObserversCache[_strParameterName, observer];
                info.AppendFormat("\t{0}[{1}] {2} observer: {3}\n",
                    (pObserver != null) ? "+" : "-",
                    (pObserver != null) ? pObserver.CallbackCont : 0,
                    observer,
                        (pObserver == null || pObserver.Value == null) ? ""
                        : (pObserver.Value.GetType() == typeof(Array) || pObserver.Value.GetType().BaseType == typeof(Array))
                        ? CCommonUsed.ConvertArrayToString(pObserver.Value as Array,10)
                        : pObserver.Value
                    );
            }

            return info.ToString();
        }
        #endregion
    }
}
