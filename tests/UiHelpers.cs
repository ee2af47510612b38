using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>
    /// What the tests share: running the window messages, calling a control's handlers and reading its fields, the
    /// gateway's Modbus registers.
    /// </summary>
    internal static class UiHelpers
    {
        /// <summary>Runs the window messages until the condition holds (20 s at most).</summary>
        internal static bool Pump(Func<bool> condition, int timeoutMs = 20000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            do
            {
                Application.DoEvents();
                if (condition())
                {
                    Application.DoEvents();
                    return true;
                }
                Thread.Sleep(10);
            }
            while (DateTime.UtcNow < end);
            return condition();
        }

        /// <summary>Calls a method of the control (or a base class) by name, as its event would.</summary>
        internal static object Call(object target, string method, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    return m.Invoke(target, args);
                }
            }
            throw new ArgumentException(method);
        }

        /// <summary>The first data row (row 0 is the header) whose cell in the column shows the text; -1 if none.</summary>
        internal static int RowOf(C1.Win.C1FlexGrid.C1FlexGrid grid, string column, string text)
        {
            for (int r = 1; r < grid.Rows.Count; r++)
            {
                if (Convert.ToString(grid[r, column]) == text)
                {
                    return r;
                }
            }
            return -1;
        }

        /// <summary>The gateway's registers of the type; read again while the gateway's thread changes its map.</summary>
        internal static string[] Registers(Frame.Gateway.SubDevice device, int registerType)
        {
            while (true)
            {
                try
                {
                    return device.ModbusMap.Where(m => m != null && m["register_type"] == registerType.ToString()).Select(m => m["register_number"]).ToArray();
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        internal static T Field<T>(object control, string name)
        {
            for (Type t = control.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                {
                    return (T)f.GetValue(control);
                }
            }
            throw new ArgumentException(name);
        }
    }
}
