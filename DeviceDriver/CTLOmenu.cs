/*
 * Builds menu TLOs by storing the given menu attributes in the base _CAttrs slots numbered by
 * enumTLO's menu_ values; overloads that take fewer attributes leave the remaining slots null.
 * Copy returns a new menu built by the CTLO copy constructor, which reuses any attribute copies
 * already made.
 */
namespace DeviceDriver 
{
    public class CTLOmenu : CTLO 
    {
        public CTLOmenu(string sIdName, 
                        CAttrMenuLabel attrMenuLabel, 
                        CAttrMenuHelp attrMenuHelp, 
                        CAttrMenuItems attrMenuItems, 
                        CAttrMenuValidity attrMenuValidity, 
                        CAttrMenuStyle attrMenuStyle) : base(Types.eTLOKind.tkTLOmenu, sIdName) 
        {
            _CAttrs[(int)enumTLO.menu_label]        = attrMenuLabel;
            _CAttrs[(int)enumTLO.menu_help]         = attrMenuHelp;
            _CAttrs[(int)enumTLO.menu_items]        = attrMenuItems;
            _CAttrs[(int)enumTLO.menu_valid]        = attrMenuValidity;
            _CAttrs[(int)enumTLO.menu_style]        = attrMenuStyle;
        }
        /// <summary>
        /// Without help and validity; those slots stay null.
        /// </summary>
        public CTLOmenu(string sIdName, 
                        CAttrMenuLabel attrMenuLabel, 
                        CAttrMenuItems attrMenuItems,
                        CAttrMenuStyle attrMenuStyle) : base(Types.eTLOKind.tkTLOmenu, sIdName) 
        {
            _CAttrs[(int)enumTLO.menu_label]        = attrMenuLabel;
            _CAttrs[(int)enumTLO.menu_items]        = attrMenuItems;
            _CAttrs[(int)enumTLO.menu_style]        = attrMenuStyle;
        }
        /// <summary>
        /// Label and items only; the help, validity and style slots stay null.
        /// </summary>
        public CTLOmenu(string sIdName, 
                        CAttrMenuLabel attrMenuLabel, 
                        CAttrMenuItems attrMenuItems) : base(Types.eTLOKind.tkTLOmenu, sIdName) 
        {
            _CAttrs[(int)enumTLO.menu_label]        = attrMenuLabel;
            _CAttrs[(int)enumTLO.menu_items]        = attrMenuItems;
        }
        public CTLOmenu(CTLOmenu src) : base(src) 
        {
        }
        
        /// <summary>
        /// Overrides the base Copy, which returns null.
        /// </summary>
        public override CTLO Copy() 
        {
            return new CTLOmenu(this); 
        }
    }

}
