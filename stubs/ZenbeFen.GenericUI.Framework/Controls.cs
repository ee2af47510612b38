// Stand-in for the user interface framework "ZenbeFen.GenericUI.Framework" (outside code, no
// package is served): the base of the framework's controls (CModuleControl: a UserControl that
// a view container initializes with itself and releases before it closes), the panel that lays
// out parameter editors, and the factory of the framework's parameter editor.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SDKTYPELIBLib;
using ZenbeFen.GenericUI.Framework.Interface;

namespace ZenbeFen.GenericUI.Framework.Controls
{
    /// <summary>
    /// A control of the framework. The view container calls Initialize with itself, then the
    /// control observes and acts through it; Release (also on Dispose) lets it go.
    /// </summary>
    public class CModuleControl : UserControl, IReleasable
    {
        private IViewContainer _viewContainer;
        private bool _released;

        /// <summary>The view container that shows the control; null before Initialize.</summary>
        public IViewContainer ViewContainer
        {
            get { return _viewContainer; }
        }

        /// <summary>The access of the view container (offline data set when there is none).</summary>
        public enumSDKAccessType SdkAccessType
        {
            get { return _viewContainer != null ? _viewContainer.SdkAccessType : enumSDKAccessType.Offline; }
        }

        /// <summary>Whether Release has run.</summary>
        public bool Released
        {
            get { return _released; }
        }

        /// <summary>Whether Initialize has given the control its view container.</summary>
        public virtual bool IsInitialized
        {
            get { return _viewContainer != null; }
        }

        /// <summary>The observer manager of the view container (null before Initialize).</summary>
        public ZenbeFen.GenericUI.Framework.Observation.CObserverManager ObserverManager
        {
            get { return _viewContainer != null ? _viewContainer.ObserverManager : null; }
        }

        /// <summary>A text listing the control's observers (for diagnosis).</summary>
        public virtual string GetObserversInfo()
        {
            return string.Empty;
        }

        public virtual void Initialize(IViewContainer viewContainer)
        {
            _viewContainer = viewContainer;
            _released = false;
        }

        /// <summary>Releases the control once (observers, handlers); Dispose does it too.</summary>
        public void Release()
        {
            if (!_released)
            {
                Release(true);
            }
        }

        /// <summary>Overrides release what they hold and call the base last.</summary>
        protected virtual void Release(bool disposing)
        {
            _released = true;
        }

        /// <summary>Releases the releasable components of a designer container.</summary>
        protected void ReleaseComponents(IContainer components)
        {
            if (components == null)
            {
                return;
            }
            foreach (IComponent component in components.Components)
            {
                IReleasable releasable = component as IReleasable;
                if (releasable != null)
                {
                    releasable.Release();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !_released)
            {
                Release(true);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>A panel that stacks parameter editors from the top, each as wide as the panel; an undocked panel keeps their widths and grows to the widest.</summary>
    public class CDeviceParametersLayoutPanel : Panel
    {
        public CDeviceParametersLayoutPanel()
        {
            AutoScroll = true;
        }

        /// <summary>The height the visible editors take, stacked as OnLayout lays them out.</summary>
        public int VisibleParametersHeight
        {
            get
            {
                int height = 0;
                foreach (Control c in Controls)
                {
                    if (c.Visible)
                    {
                        height += c.Height + 2;
                    }
                }
                return height;
            }
        }

        /// <summary>The widest an editor is laid out; -1: as wide as the panel.</summary>
        public int MaximumWidth { get; set; } = -1;

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            PerformLayout();
        }

        protected override void CreateHandle()
        {
            if (Dock == DockStyle.None)
            {
                // Not docked, the panel grows to its widest editor (at most MaximumWidth) when it
                // is shown, once the screen that fills it has set it up (its SizeChanged handlers).
                int widest = 0;
                foreach (Control c in Controls)
                {
                    widest = Math.Max(widest, c.Width);
                }
                Width = Math.Max(Width, MaximumWidth > 0 ? Math.Min(MaximumWidth, widest) : widest);
            }
            base.CreateHandle();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            int y = AutoScrollPosition.Y;
            foreach (Control c in Controls)
            {
                if (!c.Visible)
                {
                    continue;
                }
                c.SetBounds(0, y, Dock == DockStyle.None ? c.Width : MaximumWidth > 0 ? Math.Min(MaximumWidth, ClientSize.Width) : ClientSize.Width, c.Height);
                y += c.Height + 2;
            }
        }
    }

    /// <summary>Creates the framework's controls.</summary>
    public static class CControlFactory
    {
        /// <summary>The class of the framework's parameter editor (a module of its own).</summary>
        public const string MenuElementParameterClass = "ZenbeFen.GenericUI.MenuElementParameter.Editors.CParamTextBox";

        /// <summary>
        /// A new parameter editor (an IMenuElement control): the class MenuElementParameterClass
        /// from the loaded assemblies; null when none of them has it. A value editor of that class
        /// (IDeviceParameterValueEditor) is given hosted in a CDeviceParameter.
        /// </summary>
        public static object CreateMenuElementParameter()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }
                Type type = assembly.GetType(MenuElementParameterClass, false);
                if (type != null && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    object created = Activator.CreateInstance(type);
                    IDeviceParameterValueEditor editor = created as IDeviceParameterValueEditor;
                    return editor != null && !(created is IMenuElement) ? new CDeviceParameter(editor) : created;
                }
            }
            return null;
        }
    }
}
