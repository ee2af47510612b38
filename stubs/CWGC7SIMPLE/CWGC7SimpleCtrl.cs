// Stand-in for the simple ActiveX control "CWGC7SIMPLE.CWGC7SimpleCtrl.1" (outside code, no
// package is served) that the DTM names for its about box (function 20002; its inner module
// ZenbeFen.AboutBox.WGWEHAboutBox, init string EnableMenuBar=Disabled|LockGui=All). The frame
// creates it and calls Init(dtm, invokeId, functionCall) (IDtmActiveXControl); it shows the DTM's
// own about information, name, vendor, version and date of its DtmInfo
// (IDtmInformation.GetInformation), and reports itself to the DTM (ActiveX.ControlOpened/
// ControlClosed) as the GUI container does.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using CWGenericBase;
using Jigfdt.Fdt100;

namespace CWGC7SIMPLE
{
    [ProgId("CWGC7SIMPLE.CWGC7SimpleCtrl.1")]
    public class CWGC7SimpleCtrl : UserControl, IDtmActiveXControl
    {
        private readonly Label _name = new Label();
        private readonly Label _details = new Label();
        private CWBaseDTM _dtm;
        private string _instanceId;

        public CWGC7SimpleCtrl()
        {
            _name.Dock = DockStyle.Top;
            _name.Height = 32;
            _name.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
            _details.Dock = DockStyle.Fill;
            // Docking order: the last added docks first.
            Controls.Add(_details);
            Controls.Add(_name);
            Padding = new Padding(12);
        }

        /// <summary>Shows the about information of the DTM; false if the DTM gives none.</summary>
        public bool Init(IDtm dtm, string invokeId, string functionCall)
        {
            IDtmInformation information = dtm as IDtmInformation;
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(information == null ? string.Empty : information.GetInformation(string.Empty));
            }
            catch (XmlException)
            {
                return false;
            }
            XmlElement info = doc.SelectSingleNode("//*[local-name()='DtmInfo']") as XmlElement;
            if (info == null)
            {
                return false;
            }
            _name.Text = info.GetAttribute("name");
            _details.Text = "Vendor: " + info.GetAttribute("vendor") + Environment.NewLine
                + "Version: " + info.GetAttribute("version") + Environment.NewLine
                + "Date: " + info.GetAttribute("date");
            _dtm = dtm as CWBaseDTM;
            if (_dtm != null)
            {
                _instanceId = string.IsNullOrEmpty(invokeId) ? Guid.NewGuid().ToString() : invokeId;
                _dtm.ActiveX.ControlOpened(CWBaseDTM.GetFunctionId(functionCall), _instanceId);
            }
            return true;
        }

        public bool PrepareToRelease()
        {
            if (_dtm != null)
            {
                _dtm.ActiveX.ControlClosed(_instanceId);
                _dtm = null;
            }
            return true;
        }
    }
}
