/*
 * Asks the control factory for a parameter menu element and initializes it with the view
 * container, parameter id and menu id. It names the control after the parameter id and adds it to
 * the panel, swallowing any setup exception; Release does nothing.
 */
using System;
using System.Windows.Forms;

using ZenbeFen.Wgw.Pf.Serializable;

using ZenbeFen.GenericUI.Framework;
using ZenbeFen.GenericUI.Framework.Controls;
using ZenbeFen.GenericUI.Framework.Configuration;
using ZenbeFen.GenericUI.Framework.Interface;

namespace PeltaNo
{
	/// <summary>
	/// Parameter element implementation
	/// </summary>
	public class CEditParameter : IReleasable
	{
		#region Constructor

		public CEditParameter(IViewContainer viewContainer,ZenbeFen.GenericUI.Framework.Controls.CDeviceParametersLayoutPanel panel, string sMenuId, string sParamId)
		{
			IMenuElement iElement = CControlFactory.CreateMenuElementParameter() as IMenuElement;
            
			// If the factory result is not an IMenuElement, the panel is left unchanged.
			if (iElement != null)
			{
				try
				{
					iElement.Initialize(viewContainer, sParamId, sMenuId);
					((Control)iElement).Name = sParamId;
					panel.Controls.Add(iElement as Control);
				}
				catch (Exception){}
			}
		}
		#endregion

		#region IReleasable Members

		public virtual void Release()
		{
		}

		#endregion
	}
}
