// Stand-in for the DTM library CWGenericBase (outside code, no package is served): the browse of
// a device driver's menu tree through the DeviceDriverAccess interfaces, and the FDT print
// document made from it (CWBaseDTM.CreateDocumentation).
using System;
using System.Collections.Generic;
using System.Text;
using DeviceDriverAccess;
using Types;

namespace CWGenericBase
{
    /// <summary>
    /// Walks the menu tree of a device driver and tells an IBrowseModuleEvents what it finds.
    /// Attribute numbers of the driver: labels 0, help texts 1, menu items 2, variable units 5,
    /// variable values 7. The menu items value exposes the item TLO ids as its Items property and
    /// hidden items through IsHidden(short); the Types library declares no interface for it, so
    /// the browser reads them by name.
    /// </summary>
    public class DDBrowser
    {
        private const short _ciAttrLabel = 0;
        private const short _ciAttrHelp = 1;
        private const short _ciAttrMenuItems = 2;
        private const short _ciAttrVarUnit = 5;
        private const short _ciAttrVarValue = 7;

        private readonly IDeviceDriver _driver;
        private readonly eOnOfflineIdx _dataSet;
        private readonly Stack<short> _path = new Stack<short>();

        public DDBrowser(IDeviceDriver driver, eOnOfflineIdx dataSet)
        {
            _driver = driver;
            _dataSet = dataSet;
        }

        /// <summary>Browses the root menus (TLO names); an unknown name is skipped.</summary>
        public void Browse(string[] rootMenus, IBrowseModuleEvents events)
        {
            events.BeginBrowsing();
            events.FoundRootMenus(rootMenus);
            foreach (string rootMenu in rootMenus)
            {
                short tlo = _driver.GetTLOId(rootMenu);
                if (tlo != 0 && _driver.GetTLOKind(tlo) == eTLOKind.menu)
                {
                    BrowseMenu(tlo, 0, events);
                }
            }
            events.EndBrowsing();
        }

        private void BrowseMenu(short tlo, int level, IBrowseModuleEvents events)
        {
            string id = _driver.GetTLOName(tlo);
            string label = Text(tlo, _ciAttrLabel) ?? id;
            events.EnterMenu(id, label, level);
            _path.Push(tlo);
            foreach (short item in MenuItems(tlo))
            {
                // A menu that holds itself (directly or further down) is not entered again.
                if (_path.Contains(item))
                {
                    continue;
                }
                string itemId = _driver.GetTLOName(item);
                switch (_driver.GetTLOKind(item))
                {
                    case eTLOKind.menu:
                        BrowseMenu(item, level + 1, events);
                        break;
                    case eTLOKind.variable:
                        events.FoundVariable(itemId, Text(item, _ciAttrLabel) ?? itemId, Text(item, _ciAttrHelp) ?? "", Text(item, _ciAttrVarValue) ?? "", Text(item, _ciAttrVarUnit) ?? "");
                        break;
                    case eTLOKind.method:
                        events.FoundMethod(itemId, Text(item, _ciAttrLabel) ?? itemId, Text(item, _ciAttrHelp) ?? "");
                        break;
                }
            }
            _path.Pop();
            events.ExitMenu(id, label, level);
        }

        /// <summary>The visible items of a menu, in order.</summary>
        private IEnumerable<short> MenuItems(short tlo)
        {
            IAttrValueMenuItems menu = Value(tlo, _ciAttrMenuItems) as IAttrValueMenuItems;
            if (menu == null || menu.Items == null)
            {
                yield break;
            }
            foreach (short item in menu.Items)
            {
                if (!menu.IsHidden(item))
                {
                    yield return item;
                }
            }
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
            return _driver.TriggerObserve(attr, _dataSet, out attrFlags, out paramFlags);
        }

        /// <summary>The attribute as text (label, help, unit, value); null if there is none.</summary>
        private string Text(short tlo, short attributeType)
        {
            IAttributeValueBase value = Value(tlo, attributeType);
            if (value is IAttrValueStringId)
            {
                return ((IAttrValueStringId)value).GetValueString();
            }
            if (value is IParamValueString)
            {
                return ((IParamValueString)value).GetValueString();
            }
            return null;
        }
    }

    /// <summary>
    /// Writes the FDT print document of a browse:
    /// &lt;FDT xmlns="x-schema:DTMDocumentationSchema.xml" xmlns:fdt="x-schema:FDTDataTypesSchema.xml"&gt;
    /// &lt;DocumentInformation …/&gt; then per menu &lt;DocumentVariables fdt:name="label"&gt;, per
    /// variable &lt;DocumentVariable fdt:name="label" fdt:display="value"/&gt; (with &lt;fdt:Unit&gt;
    /// when it has a unit), menus nested as in the driver; no white space between the elements.
    /// </summary>
    internal class DocumentationWriter : IBrowseModuleEvents
    {
        private readonly StringBuilder _sb = new StringBuilder();
        private readonly string _deviceName;
        private readonly string _systemTag;

        internal DocumentationWriter(string deviceName, string systemTag)
        {
            _deviceName = deviceName;
            _systemTag = systemTag;
        }

        internal string Document
        {
            get { return _sb.ToString(); }
        }

        public void BeginBrowsing()
        {
            _sb.Append("<?xml version=\"1.0\"?>");
            _sb.Append("<FDT xmlns=\"x-schema:DTMDocumentationSchema.xml\" xmlns:fdt=\"x-schema:FDTDataTypesSchema.xml\">");
            _sb.Append("<DocumentInformation fdt:deviceName=\"").Append(Xml.Esc(_deviceName)).Append("\" fdt:systemTag=\"").Append(Xml.Esc(_systemTag));
            _sb.Append("\" fdt:date=\"").Append(DateTime.Now.ToString("s")).Append("\"/>");
        }

        public void FoundRootMenus(string[] strRootMenus)
        {
        }

        public void FoundVariable(string strVarId, string strVarLabel, string strVarDescription, string strValue, string strUnit)
        {
            _sb.Append("<DocumentVariable fdt:name=\"").Append(Xml.Esc(strVarLabel)).Append("\" fdt:display=\"").Append(Xml.Esc(strValue)).Append("\"");
            if (!string.IsNullOrEmpty(strUnit))
            {
                _sb.Append("><fdt:Unit><fdt:EnumeratorVariable><fdt:Variable><fdt:EnumeratorEntry index=\"1\" name=\"").Append(Xml.Esc(strUnit));
                _sb.Append("\"/></fdt:Variable></fdt:EnumeratorVariable></fdt:Unit></DocumentVariable>");
            }
            else
            {
                _sb.Append("/>");
            }
        }

        public void EnterMenu(string strMenuId, string strMenuName, int iLevel)
        {
            _sb.Append("<DocumentVariables fdt:name=\"").Append(Xml.Esc(strMenuName)).Append("\">");
        }

        public void FoundMethod(string strMethodId, string strMethodLabel, string strMethodDescription)
        {
        }

        public void ExitMenu(string strMenuId, string strMenuName, int iLevel)
        {
            _sb.Append("</DocumentVariables>");
        }

        public void EndBrowsing()
        {
            _sb.Append("</FDT>");
        }
    }
}
