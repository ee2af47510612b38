// Stand-in for the FDT frame application: its ActiveX container. A function's screen is the
// class registered for the ProgId the DTM names (IDtmActiveXInformation.GetActiveXProgId): one
// registered with the frame (Register, the frame's "COM registry"), else a class of a loaded
// assembly whose [ProgId] attribute has that ProgId. A screen that is a WinForms Control is
// shown in a real Form on the frame's UI thread (an STA thread with its own message loop); one
// that implements IDtmActiveXControl gets Init(dtm, invokeId, functionCall) after it is created
// and PrepareToRelease before it is closed, as an FDT frame does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Jigfdt.Fdt100;

namespace Frame
{
    public class ScreenHost : IDisposable
    {
        private readonly object _sync = new object();
        private readonly Dictionary<string, Type> _registry = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, Screen> _open = new Dictionary<int, Screen>();
        private Thread _uiThread;
        private Control _marshal;
        private volatile bool _uiEnding;

        /// <summary>Registers the class of a ProgId (it takes precedence over the [ProgId] attributes found).</summary>
        public void Register(string progId, Type type)
        {
            lock (_sync)
            {
                _registry[progId] = type;
            }
        }

        /// <summary>The class of a ProgId; null if there is none.</summary>
        public Type Find(string progId)
        {
            if (string.IsNullOrEmpty(progId))
            {
                return null;
            }
            lock (_sync)
            {
                Type registered;
                if (_registry.TryGetValue(progId, out registered))
                {
                    return registered;
                }
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic)
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types)
                {
                    ProgIdAttribute attribute = type.GetCustomAttributes(typeof(ProgIdAttribute), false).FirstOrDefault() as ProgIdAttribute;
                    if (attribute != null && string.Equals(attribute.Value, progId, StringComparison.OrdinalIgnoreCase))
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        /// <summary>The function ids of the open screens.</summary>
        public int[] OpenFunctions
        {
            get
            {
                lock (_sync)
                {
                    return _open.Keys.OrderBy(k => k).ToArray();
                }
            }
        }

        /// <summary>
        /// Creates the screen of the class and shows it in a window; null on success, else why not.
        /// </summary>
        public string Open(int functionId, string title, Type type, IDtm dtm, string invokeId, string functionCall)
        {
            if (!typeof(Control).IsAssignableFrom(type) || typeof(Form).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return "the class " + type.FullName + " is not a control the frame can show";
            }
            lock (_sync)
            {
                if (_open.ContainsKey(functionId))
                {
                    return "the screen of function " + functionId + " is already open";
                }
            }
            string error = null;
            OnUiThread(() =>
            {
                Control control = (Control)Activator.CreateInstance(type);
                Form form = new Form { Text = title, Width = 900, Height = 650, StartPosition = FormStartPosition.CenterScreen };
                control.Dock = DockStyle.Fill;
                form.Controls.Add(control);
                IDtmActiveXControl activeX = control as IDtmActiveXControl;
                if (activeX != null && !activeX.Init(dtm, invokeId, functionCall))
                {
                    form.Dispose();
                    error = "the screen refused Init";
                    return;
                }
                Screen screen = new Screen { Form = form, Control = control };
                lock (_sync)
                {
                    _open[functionId] = screen;
                }
                // Closed by the user: the screen is released as by close.
                form.FormClosing += (s, e) => Release(functionId, screen);
                form.Show();
            });
            return error;
        }

        /// <summary>Closes the screen of the function; false if none is open.</summary>
        public bool Close(int functionId)
        {
            Screen screen;
            lock (_sync)
            {
                if (!_open.TryGetValue(functionId, out screen))
                {
                    return false;
                }
            }
            OnUiThread(() =>
            {
                Release(functionId, screen);
                screen.Form.Close();
                screen.Form.Dispose();
            });
            return true;
        }

        public void CloseAll()
        {
            foreach (int functionId in OpenFunctions)
            {
                Close(functionId);
            }
        }

        public void Dispose()
        {
            CloseAll();
            Control marshal;
            lock (_sync)
            {
                marshal = _marshal;
                _marshal = null;
            }
            if (marshal != null)
            {
                try
                {
                    marshal.Invoke(new MethodInvoker(() => _uiEnding = true));
                }
                catch (Exception)
                {
                }
                _uiThread.Join(5000);
            }
        }

        private void Release(int functionId, Screen screen)
        {
            lock (_sync)
            {
                Screen current;
                if (!_open.TryGetValue(functionId, out current) || !ReferenceEquals(current, screen))
                {
                    return;
                }
                _open.Remove(functionId);
            }
            IDtmActiveXControl activeX = screen.Control as IDtmActiveXControl;
            if (activeX != null)
            {
                activeX.PrepareToRelease();
            }
        }

        /// <summary>Runs the action on the UI thread (started at the first screen) and waits for it.</summary>
        private void OnUiThread(Action action)
        {
            Control marshal;
            lock (_sync)
            {
                if (_marshal == null)
                {
                    using (ManualResetEvent ready = new ManualResetEvent(false))
                    {
                        Control created = null;
                        _uiThread = new Thread(() =>
                        {
                            created = new Control();
                            created.CreateControl();
                            IntPtr handle = created.Handle;
                            ready.Set();
                            // The thread's own message loop: Application.ExitThread under Mono
                            // ends only the first UI thread of a process.
                            while (!_uiEnding)
                            {
                                Application.DoEvents();
                                Thread.Sleep(10);
                            }
                            created.Dispose();
                        });
                        _uiThread.SetApartmentState(ApartmentState.STA);
                        _uiThread.IsBackground = true;
                        _uiThread.Name = "Frame UI";
                        _uiThread.Start();
                        ready.WaitOne();
                        _marshal = created;
                    }
                }
                marshal = _marshal;
            }
            Exception failure = null;
            marshal.Invoke(new MethodInvoker(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    failure = e;
                }
            }));
            if (failure != null)
            {
                throw new InvalidOperationException(failure.Message, failure);
            }
        }

        private class Screen
        {
            public Form Form;
            public Control Control;
        }
    }
}
