/*
 * Creates a menu parameter control from the framework factory, initializes it for the given
 * parameter and menu IDs, names it after the parameter ID and adds it to the panel; any exception
 * during setup is swallowed, so the panel may simply lack the control.
 */
namespace PeltaNo
{
    using System;
    using System.Windows.Forms;
    using ZenbeFen.GenericUI.Framework.Controls;
    using ZenbeFen.GenericUI.Framework.Interface;

    public class CEditParameter : ZenbeFen.GenericUI.Framework.Interface.IReleasable
    {
        public CEditParameter(IViewContainer viewContainer, CDeviceParametersLayoutPanel panel, string sMenuId, string sParamId)
        {
            IMenuElement element = ZenbeFen.GenericUI.Framework.Configuration.CControlFactory.CreateMenuElementParameter() as IMenuElement;
            if (element != null)
            {
                try
                {
                    element.Initialize(viewContainer, sParamId, sMenuId);
                    ((Control) element).Name = sParamId;
                    panel.Controls.Add((Control) element);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The created control is never stored in a field, so there is nothing here to release.
        /// </summary>
        public virtual void Release()
        {
        }
    }
}
