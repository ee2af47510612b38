// Stand-in for the GUI container "CWGUICONTAINER.EHSWG70GUIContainer" (outside code, no package
// is served): the ActiveX screen that the DTM names for its functions. The frame creates it and
// calls Init(dtm, invokeId, functionCall) (IDtmActiveXControl); the container reads the
// function's init string (OnlineDataSet=True|RootMenu=…|InitialShowTreeview=Disabled|…) and
// shows the device driver's menu tree of the root menu: menus on the left, the selected menu on
// the right (with the tree hidden, the page of the menu that the root leads to). A menu shows
// its variables (label and value; a value may be edited when the menu
// allows it, the user level allows writing and the GUI is not locked) and its methods (buttons);
// the labels of menus, variables and methods follow the driver's (they change with the language).
// A menu whose style names a custom control in the DTM's control map (ControlMap.txt beside the
// DTM's assembly: "style class [init string]" per line) is shown as that control: the container
// creates it, calls IMenuElement.Initialize(container, menu, parent menu, init string) and shows
// it in its parent menu's page. The container is the screens' view container (IViewContainer):
// its access is the device for OnlineDataSet=True, else the offline data set; it links the SDK
// manager (the DTM's component "SDKManager") to the DTM's device driver for the SDK layer, tells
// the screens the DTM's connection changes and the lock of the GUI, writes the frame's user level
// (the DTM's user information, attribute userLevel) to __DDC__FDTUserLevel, runs the gateway's
// explorer list service for the list screens (ZenbeFen.WgwClientUtilities), and reports itself
// to the DTM (ActiveX.ControlOpened/ControlClosed).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using CWGenericBase;
using DeviceDriverAccess;
using Jigfdt.Fdt100;
using SDKTYPELIBLib;
using Types;
using ZenbeFen.GenericUI.Framework.Interface;
using ZenbeFen.GenericUI.Framework.Observation;
using ZenbeFen.GenericUI.Framework.SdkLayer;
using ZenbeFen.WgwClientUtilities.Templates.WgwEvents.Explorer;

namespace CWGUICONTAINER
{
    [ProgId("CWGUICONTAINER.EHSWG70GUIContainer")]
    public class EHSWG70GUIContainer : UserControl, IDtmActiveXControl, IViewContainer
    {
        /// <summary>The file of the control map beside the DTM's assembly.</summary>
        public const string ControlMapFileName = "ControlMap.txt";

        /// <summary>The device variable that holds the user level (3 and more may write).</summary>
        public const string UserLevelVariable = "__DDC__FDTUserLevel";

        private const short AttrLabel = 0;
        private const short AttrItems = 2;
        private const short AttrStyle = 5;
        private const short AttrValue = 7;

        private readonly TreeView _tree = new TreeView();
        private readonly Panel _page = new Panel();
        private readonly Label _title = new Label();
        private readonly Splitter _splitter = new Splitter();
        private readonly Dictionary<short, Control> _pages = new Dictionary<short, Control>();
        private readonly List<Control> _elements = new List<Control>();
        private readonly List<IDisposable> _observers = new List<IDisposable>();
        private readonly Dictionary<string, ControlMapEntry> _controlMap = new Dictionary<string, ControlMapEntry>(StringComparer.Ordinal);
        private readonly List<EditBinding> _edits = new List<EditBinding>();

        private CWBaseDTM _dtm;
        private IDeviceDriver _driver;
        private ISDKManager _sdkManager;
        private CSdkDeviceDriverLink _link;
        private CObserverManager _observerManager;
        private string _instanceId;
        private int _functionId = -1;
        private string _rootMenu;
        private enumSDKAccessType _access = enumSDKAccessType.Offline;
        private enumSDKConnectionState _connection = enumSDKConnectionState.OFFLINE;
        private bool _guiLocked;
        private bool _treeShown = true;
        private int _userLevel = DefaultUserLevel;
        private SdkModuleLockGuiChangedEventHandler _lockGuiChanged;
        private SdkModuleConnectionStatusChangedEventHandler _connectionChanged;

        /// <summary>The user level when the frame names none (planning engineer: may write).</summary>
        public const int DefaultUserLevel = 4;

        public EHSWG70GUIContainer()
        {
            _title.Dock = DockStyle.Top;
            _title.Height = 24;
            _title.Font = new Font(Font.FontFamily, 10f, FontStyle.Bold);
            _title.TextAlign = ContentAlignment.MiddleLeft;
            _tree.Dock = DockStyle.Left;
            _tree.Width = 240;
            _tree.HideSelection = false;
            _tree.AfterSelect += (s, e) => ShowPage(e.Node);
            _splitter.Dock = DockStyle.Left;
            _page.Dock = DockStyle.Fill;
            _page.AutoScroll = true;
            // Docking order: the last added docks first (title, tree, splitter, then the page).
            Controls.Add(_page);
            Controls.Add(_splitter);
            Controls.Add(_tree);
            Controls.Add(_title);
            Size = new Size(900, 600);
        }

        #region Frame-facing (IDtmActiveXControl)

        /// <summary>
        /// Connects the container to the DTM for the function of the call (a function call
        /// document or a plain function id): reads the function's init string and shows its root
        /// menu. False when the DTM, the function, its device driver or its root menu is missing.
        /// </summary>
        public bool Init(IDtm dtm, string invokeId, string functionCall)
        {
            return Init((object)dtm, CWBaseDTM.GetFunctionId(functionCall), invokeId);
        }

        /// <summary>The same for a function id (for a frame that holds the DTM as an object).</summary>
        public bool Init(object dtm, int functionId, string instanceId = null)
        {
            _dtm = dtm as CWBaseDTM;
            if (_dtm == null || functionId < 0)
            {
                return false;
            }
            FunctionEntry function = _dtm.FindFunction(functionId);
            if (function == null)
            {
                return false;
            }
            DDGatewayDTM gateway = dtm as DDGatewayDTM;
            DDDeviceDTM device = dtm as DDDeviceDTM;
            _driver = gateway != null ? gateway.DeviceDriver : device != null ? device.DeviceDriver : null;
            _sdkManager = _dtm.Components.GetComponent("SDKManager") as ISDKManager;
            if (_driver == null || _sdkManager == null)
            {
                return false;
            }
            Dictionary<string, string> init = ParseInitString(function.InitString);
            string value;
            _rootMenu = init.TryGetValue("ROOTMENU", out value) ? value : null;
            _access = init.TryGetValue("ONLINEDATASET", out value) && string.Equals(value, "True", StringComparison.OrdinalIgnoreCase)
                ? enumSDKAccessType.Online : enumSDKAccessType.Offline;
            _treeShown = !(init.TryGetValue("INITIALSHOWTREEVIEW", out value) && string.Equals(value, "Disabled", StringComparison.OrdinalIgnoreCase));
            _tree.Visible = _treeShown;
            _splitter.Visible = _treeShown;
            if (string.IsNullOrEmpty(_rootMenu) || _driver.GetTLOId(_rootMenu) == 0)
            {
                return false;
            }

            _functionId = functionId;
            _instanceId = string.IsNullOrEmpty(instanceId) ? Guid.NewGuid().ToString() : instanceId;
            _title.Text = function.Label;
            _link = CSdkDeviceDriverLink.Register(_sdkManager, _driver);
            CExplorerListService.Attach(_link);
            _observerManager = new CObserverManager(_link, this);
            LoadControlMap(Path.Combine(_dtm.DtmDataPath ?? ".", ControlMapFileName));
            _userLevel = UserLevelOf(_dtm.UserInfo);
            WriteDirect(UserLevelVariable, eOnOfflineIdx.Offline, _userLevel);
            _connection = _dtm.State == FDT_STATE.StateConnected ? enumSDKConnectionState.SDK_cos_Connected : enumSDKConnectionState.OFFLINE;
            _dtm.Delegates.DelegateStateChanged += OnDtmStateChanged;

            BuildTree();
            _dtm.ActiveX.ControlOpened(_functionId, _instanceId);
            return true;
        }

        /// <summary>Releases the screens and tells the DTM that the screen closes.</summary>
        public bool PrepareToRelease()
        {
            if (_dtm == null || _link == null)
            {
                return true;
            }
            foreach (Control element in _elements)
            {
                IReleasable releasable = element as IReleasable;
                if (releasable != null)
                {
                    releasable.Release();
                }
            }
            foreach (IDisposable observer in _observers)
            {
                observer.Dispose();
            }
            _observers.Clear();
            _dtm.Delegates.DelegateStateChanged -= OnDtmStateChanged;
            CExplorerListService.Detach(_link);
            CSdkDeviceDriverLink.Unregister(_sdkManager);
            if (_functionId >= 0)
            {
                _dtm.ActiveX.ControlClosed(_instanceId);
            }
            _dtm = null;
            return true;
        }

        #endregion

        #region Public view

        /// <summary>The function shown (-1 before Init).</summary>
        public int FunctionId
        {
            get { return _functionId; }
        }

        /// <summary>The root menu shown.</summary>
        public string RootMenu
        {
            get { return _rootMenu; }
        }

        /// <summary>The menu tree (one node per menu; Tag: the menu's TLO id).</summary>
        public TreeView MenuTree
        {
            get { return _tree; }
        }

        /// <summary>The custom controls created so far.</summary>
        public IList<Control> MenuElements
        {
            get { return _elements.AsReadOnly(); }
        }

        /// <summary>The user level the screens were given.</summary>
        public int UserLevel
        {
            get { return _userLevel; }
        }

        /// <summary>Shows the menu of the label (or the TLO name of the root); false if there is none.</summary>
        public bool ShowMenu(string labelOrName)
        {
            TreeNode node = FindNode(_tree.Nodes, labelOrName);
            if (node == null)
            {
                return false;
            }
            _tree.SelectedNode = node;
            ShowPage(node);
            return true;
        }

        /// <summary>
        /// Shows the menu that holds the custom control of the class (full or short name) and
        /// returns the control; null when no menu of the tree holds one.
        /// </summary>
        public Control ShowMenuElement(string className)
        {
            foreach (TreeNode node in AllNodes(_tree.Nodes))
            {
                foreach (MenuItem item in ((MenuInfo)node.Tag).Items)
                {
                    if (item.Kind == eTLOKind.menu && item.Control != null && ClassMatches(item.Control, className))
                    {
                        _tree.SelectedNode = node;
                        ShowPage(node);
                        return item.Created;
                    }
                }
            }
            return null;
        }

        /// <summary>Locks or unlocks the GUI of the screens (as the frame does while it works on the DTM).</summary>
        public void LockGui(bool locked)
        {
            _guiLocked = locked;
            foreach (EditBinding edit in _edits)
            {
                edit.UpdateReadOnly();
            }
            SdkModuleLockGuiChangedEventHandler handlers = _lockGuiChanged;
            if (handlers != null)
            {
                handlers(this, new CSdkModuleLockGuiChangedEventArgs(locked));
            }
        }

        #endregion

        #region IViewContainer

        public ISDKManager SDKManager
        {
            get { return _sdkManager; }
        }

        public string SdkModuleID
        {
            get { return _instanceId; }
        }

        public enumSDKAccessType SdkAccessType
        {
            get { return _access; }
        }

        public CObserverManager ObserverManager
        {
            get { return _observerManager; }
        }

        public bool GuiLocked
        {
            get { return _guiLocked; }
        }

        public enumSDKConnectionState ConnectionStatus
        {
            get { return _connection; }
        }

        public void AddLockGuiChangedEventHandler(SdkModuleLockGuiChangedEventHandler handler)
        {
            _lockGuiChanged += handler;
        }

        public void RemoveLockGuiChangedEventHandler(SdkModuleLockGuiChangedEventHandler handler)
        {
            _lockGuiChanged -= handler;
        }

        public void AddConnectionStatusChangedEventHandler(SdkModuleConnectionStatusChangedEventHandler handler)
        {
            _connectionChanged += handler;
        }

        public void RemoveConnectionStatusChangedEventHandler(SdkModuleConnectionStatusChangedEventHandler handler)
        {
            _connectionChanged -= handler;
        }

        #endregion

        #region Init string, control map, user level

        /// <summary>"NAME=value|NAME=value" into a table by the upper-cased name.</summary>
        internal static Dictionary<string, string> ParseInitString(string initString)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string part in (initString ?? string.Empty).Split('|'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                {
                    result[part.Substring(0, eq).Trim().ToUpperInvariant()] = part.Substring(eq + 1).Trim();
                }
            }
            return result;
        }

        private void LoadControlMap(string path)
        {
            _controlMap.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
                {
                    continue;
                }
                string[] parts = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length >= 2)
                {
                    _controlMap[parts[0]] = new ControlMapEntry { ClassName = parts[1], InitString = parts.Length > 2 ? parts[2].Trim() : string.Empty };
                }
            }
        }

        /// <summary>
        /// The user level of the frame's user information (its attribute userLevel, as FDT names
        /// the levels, or a number): Observer 1, Operator 2, Maintenance 3, PlanningEngineer 4,
        /// Administrator 5, OEMService 6; DefaultUserLevel when there is none.
        /// </summary>
        internal static int UserLevelOf(string userInfo)
        {
            if (string.IsNullOrEmpty(userInfo))
            {
                return DefaultUserLevel;
            }
            string level = null;
            try
            {
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.LoadXml(userInfo);
                XmlNode attribute = doc.SelectSingleNode("//@*[local-name()='userLevel']");
                level = attribute != null ? attribute.Value : null;
            }
            catch (XmlException)
            {
                level = userInfo;
            }
            if (level == null)
            {
                return DefaultUserLevel;
            }
            int number;
            if (int.TryParse(level, out number))
            {
                return number;
            }
            string[] names = { "Observer", "Operator", "Maintenance", "PlanningEngineer", "Administrator", "OEMService" };
            for (int i = 0; i < names.Length; i++)
            {
                if (string.Equals(level.Replace(" ", string.Empty), names[i], StringComparison.OrdinalIgnoreCase))
                {
                    return i + 1;
                }
            }
            return DefaultUserLevel;
        }

        /// <summary>Writes a variable and waits until the driver has it (5 s at most), so the screens start from it.</summary>
        private void WriteDirect(string name, eOnOfflineIdx dataSet, object value)
        {
            using (System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false))
            {
                CSdkAsyncStatus status = new CSdkAsyncStatus((s, e) =>
                {
                    if (((CSdkAsyncStatus)s).Finished)
                    {
                        done.Set();
                    }
                });
                _link.Execute(name, dataSet, value, status);
                if (!status.Finished)
                {
                    done.WaitOne(5000);
                }
            }
        }

        #endregion

        #region Menu tree

        private class ControlMapEntry
        {
            public string ClassName;
            public string InitString;
        }

        private class MenuInfo
        {
            public short Tlo;
            public string Name;
            public string Label;
            public List<MenuItem> Items = new List<MenuItem>();
        }

        private class MenuItem
        {
            public short Tlo;
            public eTLOKind Kind;
            public bool Editable;
            public ControlMapEntry Control;
            public Control Created;
        }

        private void BuildTree()
        {
            _tree.BeginUpdate();
            _tree.Nodes.Clear();
            short root = _driver.GetTLOId(_rootMenu);
            TreeNode rootNode = MenuNode(root, _rootMenu, new Stack<short>());
            _tree.Nodes.Add(rootNode);
            rootNode.ExpandAll();
            _tree.EndUpdate();
            // With the tree hidden, a menu that holds nothing but one sub-menu shows that sub-menu's page.
            TreeNode shown = rootNode;
            while (!_treeShown && shown.Nodes.Count == 1 && ((MenuInfo)shown.Tag).Items.Count == 1)
            {
                shown = shown.Nodes[0];
            }
            _tree.SelectedNode = shown;
            ShowPage(shown);
        }

        private TreeNode MenuNode(short tlo, string name, Stack<short> path)
        {
            MenuInfo info = new MenuInfo { Tlo = tlo, Name = name ?? NameOf(tlo), Label = Text(tlo, AttrLabel) ?? name };
            TreeNode node = new TreeNode(info.Label ?? info.Name) { Tag = info };
            FollowLabel(tlo, text => node.Text = text);
            path.Push(tlo);
            IAttrValueMenuItems items = Value(tlo, AttrItems) as IAttrValueMenuItems;
            foreach (short item in items != null ? items.Items : new short[0])
            {
                if (items.IsHidden(item) || path.Contains(item))
                {
                    continue;
                }
                MenuItem mi = new MenuItem { Tlo = item, Kind = _driver.GetTLOKind(item), Editable = items.IsEditable(item) };
                if (mi.Kind == eTLOKind.menu)
                {
                    string style = Text(item, AttrStyle);
                    ControlMapEntry entry;
                    if (!string.IsNullOrEmpty(style) && _controlMap.TryGetValue(style, out entry))
                    {
                        mi.Control = entry;
                    }
                    else if (HasItems(item))
                    {
                        node.Nodes.Add(MenuNode(item, null, path));
                    }
                }
                info.Items.Add(mi);
            }
            path.Pop();
            return node;
        }

        private bool HasItems(short tlo)
        {
            IAttrValueMenuItems items = Value(tlo, AttrItems) as IAttrValueMenuItems;
            return items != null && items.Items.Length > 0;
        }

        private string NameOf(short tlo)
        {
            return _driver.GetTLOName(tlo) ?? ("#" + tlo);
        }

        private IAttributeValueBase Value(short tlo, short attributeType)
        {
            int attr = _driver.GetTLOAttributeId(tlo, attributeType);
            if (attr == 0)
            {
                return null;
            }
            tAttributeFlags attrFlags;
            tParamFlags paramFlags;
            return _driver.TriggerObserve(attr, CSdkDeviceDriverLink.DataSetOf(_access), out attrFlags, out paramFlags);
        }

        private string Text(short tlo, short attributeType)
        {
            object value = CSdkDeviceDriverLink.ToObject(Value(tlo, attributeType));
            return value == null ? null : value.ToString();
        }

        /// <summary>Follows the label of the TLO (it changes with the host's language) into the setter.</summary>
        private void FollowLabel(short tlo, Action<string> show)
        {
            int attr = _driver.GetTLOAttributeId(tlo, AttrLabel);
            if (attr == 0)
            {
                return;
            }
            eOnOfflineIdx dataSet = CSdkDeviceDriverLink.DataSetOf(_access);
            tObserverCallBack callback = (value, a, p, id, set) =>
            {
                object text = CSdkDeviceDriverLink.ToObject(value);
                if (text != null)
                {
                    RunOnUi(() => show(text.ToString()));
                }
            };
            _link.StartObserve(attr, dataSet, callback);
            _observers.Add(new Stopper(() => _driver.StopObserve(attr, dataSet, callback)));
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, string labelOrName)
        {
            foreach (TreeNode node in AllNodes(nodes))
            {
                MenuInfo info = (MenuInfo)node.Tag;
                if (node.Text == labelOrName || info.Name == labelOrName)
                {
                    return node;
                }
            }
            return null;
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        private static bool ClassMatches(ControlMapEntry entry, string className)
        {
            return entry.ClassName == className || entry.ClassName.EndsWith("." + className, StringComparison.Ordinal);
        }

        #endregion

        #region Pages

        private void ShowPage(TreeNode node)
        {
            if (node == null)
            {
                return;
            }
            MenuInfo info = (MenuInfo)node.Tag;
            Control page;
            if (!_pages.TryGetValue(info.Tlo, out page))
            {
                page = BuildPage(info);
                _pages[info.Tlo] = page;
            }
            _page.SuspendLayout();
            _page.Controls.Clear();
            _page.Controls.Add(page);
            _page.ResumeLayout();
        }

        /// <summary>
        /// The page of a menu: its variables and methods at the top (a row each), its custom
        /// controls below them filling the rest.
        /// </summary>
        private Control BuildPage(MenuInfo info)
        {
            Panel page = new Panel { Dock = DockStyle.Fill };
            TableLayoutPanel parameters = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(4) };
            parameters.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 260));
            parameters.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            Control custom = null;
            foreach (MenuItem item in info.Items)
            {
                if (item.Kind == eTLOKind.variable)
                {
                    AddVariableRow(parameters, item);
                }
                else if (item.Kind == eTLOKind.method)
                {
                    AddMethodRow(parameters, item, info);
                }
                else if (item.Kind == eTLOKind.menu && item.Control != null && custom == null)
                {
                    custom = CreateElement(item, info);
                }
            }
            // A control that sets its own size back when it is resized (the channel blacklist) is
            // not docked: docked, it and the layout would resize it in turn without end.
            bool fixedSize = false;
            if (custom != null)
            {
                int width = custom.Width;
                custom.Width = width + 1;
                fixedSize = custom.Width == width;
            }
            if (custom != null && parameters.Controls.Count == 0 && !fixedSize)
            {
                // A custom control alone fills the page.
                custom.Dock = DockStyle.Fill;
                page.Controls.Add(custom);
                return page;
            }
            // Parameters first, a custom control below them in its own size; the page scrolls.
            page.AutoScroll = true;
            if (custom != null)
            {
                Control row = custom;
                if (fixedSize)
                {
                    row = new Panel { Height = custom.Height };
                    row.Controls.Add(custom);
                }
                row.Dock = DockStyle.Top;
                page.Controls.Add(row);
            }
            if (parameters.Controls.Count > 0)
            {
                page.Controls.Add(parameters);
            }
            return page;
        }

        private void AddVariableRow(TableLayoutPanel table, MenuItem item)
        {
            string label = Text(item.Tlo, AttrLabel) ?? NameOf(item.Tlo);
            Label caption = new Label { Text = label, AutoSize = false, Width = 250, TextAlign = ContentAlignment.MiddleLeft, Anchor = AnchorStyles.Left };
            FollowLabel(item.Tlo, text => caption.Text = text);
            int valueAttr = _driver.GetTLOAttributeId(item.Tlo, AttrValue);
            if (valueAttr == 0)
            {
                // A text without a value: a headline row.
                caption.Font = new Font(Font, FontStyle.Bold);
                table.Controls.Add(caption);
                table.SetColumnSpan(caption, 2);
                return;
            }
            TextBox box = new TextBox { Width = 260, Anchor = AnchorStyles.Left };
            table.Controls.Add(caption);
            table.Controls.Add(box);
            EditBinding binding = new EditBinding(this, item.Tlo, valueAttr, box, item.Editable);
            _edits.Add(binding);
            binding.UpdateReadOnly();
        }

        private void AddMethodRow(TableLayoutPanel table, MenuItem item, MenuInfo menu)
        {
            string label = Text(item.Tlo, AttrLabel) ?? NameOf(item.Tlo);
            Button button = new Button { Text = label, AutoSize = true, Anchor = AnchorStyles.Left };
            FollowLabel(item.Tlo, text => button.Text = text);
            short tlo = item.Tlo;
            Label result = new Label { AutoSize = true, Anchor = AnchorStyles.Left };
            button.Click += (s, e) =>
            {
                int attr = _driver.GetTLOAttributeId(tlo, 2);
                if (attr == 0 || _guiLocked || _userLevel < 3)
                {
                    return;
                }
                result.Text = "...";
                _driver.MethodMenuItemExecute(attr, CSdkDeviceDriverLink.DataSetOf(_access), status => RunOnUi(() => result.Text = status.ToString()));
            };
            table.Controls.Add(button);
            table.Controls.Add(result);
        }

        /// <summary>Creates, initializes and keeps the custom control of a menu; null if its class is not found.</summary>
        private Control CreateElement(MenuItem item, MenuInfo parent)
        {
            Type type = _dtm.GetType().Assembly.GetType(item.Control.ClassName, false) ?? FindType(item.Control.ClassName);
            if (type == null || !typeof(Control).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return new Label { Text = "(no control " + item.Control.ClassName + ")", AutoSize = true };
            }
            Control control = (Control)Activator.CreateInstance(type);
            _elements.Add(control);
            item.Created = control;
            IMenuElement element = control as IMenuElement;
            if (element != null)
            {
                if (!IsHandleCreated)
                {
                    CreateControl();
                }
                element.Initialize(this, NameOf(item.Tlo), parent.Name, item.Control.InitString ?? string.Empty);
                SdkModuleConnectionStatusChangedEventHandler handlers = _connectionChanged;
                if (handlers != null)
                {
                    handlers(this, new CSdkModuleConnectionStatusChangedEventArgs(_connection));
                }
            }
            return control;
        }

        private static Type FindType(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }
                Type type = assembly.GetType(className, false);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }

        private void RunOnUi(Action action)
        {
            if (IsHandleCreated && InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>A variable's value box: observes the value, writes an edited value on Enter or leaving.</summary>
        private class EditBinding
        {
            private readonly EHSWG70GUIContainer _owner;
            private readonly int _attr;
            private readonly TextBox _box;
            private readonly bool _editable;
            private readonly tObserverCallBack _callback;
            private string _shown;

            internal EditBinding(EHSWG70GUIContainer owner, short tlo, int attr, TextBox box, bool editable)
            {
                _owner = owner;
                _attr = attr;
                _box = box;
                _editable = editable;
                _callback = new tObserverCallBack(OnValue);
                eOnOfflineIdx dataSet = CSdkDeviceDriverLink.DataSetOf(owner._access);
                Show(CSdkDeviceDriverLink.ToObject(owner._link.StartObserve(attr, dataSet, _callback)));
                owner._observers.Add(new Stopper(() => owner._driver.StopObserve(attr, dataSet, _callback)));
                box.KeyDown += (s, e) =>
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        Commit();
                        e.Handled = true;
                    }
                };
                box.Leave += (s, e) => Commit();
            }

            internal void UpdateReadOnly()
            {
                _box.ReadOnly = !_editable || _owner._guiLocked || _owner._userLevel < 3;
            }

            private void OnValue(IAttributeValueBase value, tAttributeFlags a, tParamFlags p, int attr, eOnOfflineIdx set)
            {
                object shown = CSdkDeviceDriverLink.ToObject(value);
                _owner.RunOnUi(() => Show(shown));
            }

            private void Show(object value)
            {
                _shown = value == null ? string.Empty : value.ToString();
                if (!_box.Focused)
                {
                    _box.Text = _shown;
                }
            }

            private void Commit()
            {
                if (_box.ReadOnly || _box.Text == _shown)
                {
                    return;
                }
                _owner._driver.ValueMenuItemSetValue(_attr, CSdkDeviceDriverLink.DataSetOf(_owner._access), _box.Text, null);
            }
        }

        private class Stopper : IDisposable
        {
            private Action _stop;

            internal Stopper(Action stop)
            {
                _stop = stop;
            }

            public void Dispose()
            {
                Action stop = _stop;
                _stop = null;
                if (stop != null)
                {
                    stop();
                }
            }
        }

        #endregion

        #region DTM state

        private void OnDtmStateChanged(FDT_STATE oldState, FDT_STATE newState)
        {
            enumSDKConnectionState state;
            if (newState == FDT_STATE.StateConnected)
            {
                state = enumSDKConnectionState.SDK_cos_Connected;
            }
            else if (newState == FDT_STATE.StateDisconnected || newState == FDT_STATE.StateError || newState == FDT_STATE.StateDMModuleReady)
            {
                state = enumSDKConnectionState.OFFLINE;
            }
            else
            {
                return;
            }
            RunOnUi(() =>
            {
                if (state == _connection)
                {
                    return;
                }
                _connection = state;
                SdkModuleConnectionStatusChangedEventHandler handlers = _connectionChanged;
                if (handlers != null)
                {
                    handlers(this, new CSdkModuleConnectionStatusChangedEventArgs(state));
                }
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                PrepareToRelease();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
