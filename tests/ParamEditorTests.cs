/*
 * Builds the parameter editor inside a real Windows Forms form. A started DTM's GUI container is
 * initialized with function 2, and CEditParameter places one CDeviceParameter, whose editor holds
 * a text box, into a layout panel. Stored values are read through CSdkDeviceDriverLink on the
 * container's data set. After each UI change the test pumps the message loop with Pump until the
 * condition holds, because values move between the editor and the driver asynchronously. Dispose
 * releases each container first, then the form, then the frame.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CWGUICONTAINER;
using Frame;
using PeltaNo;
using Xunit;
using static Tests.UiHelpers;
using ZenbeFen.GenericUI.Framework.Controls;
using ZenbeFen.GenericUI.Framework.SdkLayer;

namespace Tests
{
    /// <summary>
    /// The parameter editor (shared/plan/jobs.md 20) as CEditParameter gets it from the control
    /// factory, bound to the HART polling address (0..63) of a started DTM: a value in the range is
    /// written to the variable, one outside it is refused.
    /// </summary>
    public class ParamEditorTests : IDisposable
    {
        private readonly FrameSession _frame = new FrameSession { TimeoutMs = 20000 };
        private readonly Form _form = new Form { Width = 600, Height = 400 };

        public void Dispose()
        {
            foreach (EHSWG70GUIContainer c in _form.Controls.OfType<EHSWG70GUIContainer>())
            {
                // Containers are released while the form that holds them still exists.
                c.PrepareToRelease();
            }
            _form.Dispose();
            _frame.Dispose();
        }

        [Fact]
        public void EditorWritesValueInRangeAndRefusesOneOutside()
        {
            Assert.True(_frame.Start());
            EHSWG70GUIContainer container = new EHSWG70GUIContainer { Dock = DockStyle.Fill };
            _form.Controls.Add(container);
            _form.Show();
            Assert.True(container.Init(_frame.Dtm, "param-test", FrameSession.FunctionCall(2)));
            Pump(() => true, 200);

            const string name = "var_hart_polling_address";
            CDeviceParametersLayoutPanel panel = new CDeviceParametersLayoutPanel { Dock = DockStyle.Fill };
            _form.Controls.Add(panel);
            new CEditParameter(container, panel, "menu_test", name);
            CDeviceParameter element = Assert.IsType<CDeviceParameter>(Assert.Single(panel.Controls.Cast<Control>()));
            Assert.Equal("ZenbeFen.GenericUI.MenuElementParameter.Editors.CParamTextBox", element.Editor.GetType().FullName);
            TextBox box = ((Control)element.Editor).Controls.OfType<TextBox>().Single();

            CSdkDeviceDriverLink link = CSdkDeviceDriverLink.Of(container.SDKManager);
            Func<object> read = () => link.Read(name, CSdkDeviceDriverLink.DataSetOf(container.SdkAccessType));
            // The editor is ready once it holds a value and the box shows the same text as the
            // driver's stored value.
            Assert.True(Pump(() => element.Editor.Value != null && box.Text == Convert.ToString(read())));

            // 42 is inside 0..63, so the editor accepts it, ApplyValue writes it, and the box
            // still shows it after the round trip through the driver.
            box.Text = "42";
            Assert.True(element.Editor.IsValidValueEntered);
            Assert.True(element.ApplyValue());
            Assert.True(Pump(() => Convert.ToInt32(read()) == 42));
            Assert.True(Pump(() => box.Text == "42"));

            // Both the editor and ApplyValue refuse 64; after 300 ms of pumping, the stored value
            // and the box still hold 42.
            box.Text = "64";
            Assert.False(element.Editor.IsValidValueEntered);
            Assert.False(element.ApplyValue());
            Pump(() => false, 300);
            Assert.Equal(42, Convert.ToInt32(read()));
            Assert.Equal("42", box.Text);
        }
    }
}
