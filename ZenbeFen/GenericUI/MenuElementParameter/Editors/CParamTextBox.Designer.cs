using System.Drawing;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Forms;

using BrinoLin.Infrastructure.Logging;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Controls;
using ZenbeFen.GenericUI.Framework.Controls.Style;
using ZenbeFen.GenericUI.MenuElementParameter;
using ZenbeFen.GenericUI.Framework.Interface;
using ZenbeFen.GenericUI.Framework.Observation;

using SDKTYPELIBLib;

namespace ZenbeFen.GenericUI.MenuElementParameter.Editors
{
	public partial class CParamTextBox : ZenbeFen.GenericUI.Framework.Controls.CModuleControl, IDeviceParameterValueEditor
	{
		//Component designer variables.
		private System.ComponentModel.IContainer components = null;

		public CParamTextBox()
		{
			InitializeComponent();
		}

		/// %Summary Clean up any resources being used.
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// %Summary Required method for Designer support - do not modify
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Name = "CParamTextBox";
            this.Size = new System.Drawing.Size(150, 20);
		}
		#endregion
	}
}
