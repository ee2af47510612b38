/*
 * Builds variable TLOs by placing the given attribute objects into the base _CAttrs array, at the
 * slots numbered by enumTLO's var_ values. Each constructor overload fills a different subset and
 * leaves the other slots null, so GetAttr returns null for any attribute that was not supplied.
 * Copies are made by the CTLO copy constructor, and CompareTo sorts variables by label text rather
 * than by name whenever a label is present.
 */
namespace DeviceDriver 
{
    public class CTLOvariable : CTLO 
    {
        /// <summary>
        /// Full set except enumerations; the var_enums slot stays null.
        /// </summary>
        public CTLOvariable(string sName,
                            CAttrVarLabel    attrVarLabel, 
                            CAttrVarHelp    attrVarHelp, 
                            CAttrVarHandling attrVarHand, 
                            CAttrVarValidity attrVarValid, 
                            CAttrVarRange    attrVarRange, 
                            CAttrVarUnit     attrVarUnit, 
                            CAttrVarType    attrVarType, 
                            CAttrVarValue    attrVarValue) : base ( Types.eTLOKind.tkTLOvariable , sName ) 
        {
            _CAttrs[ (int) enumTLO.var_label ]   = attrVarLabel;
            _CAttrs[ (int) enumTLO.var_help ]    = attrVarHelp;
            _CAttrs[ (int) enumTLO.var_handling ] = attrVarHand;
            _CAttrs[ (int) enumTLO.var_valid ]    = attrVarValid;
            _CAttrs[(int) enumTLO.var_range]     = attrVarRange;
            _CAttrs[(int) enumTLO.var_unit]      = attrVarUnit;
            _CAttrs[(int) enumTLO.var_type]      = attrVarType;
            _CAttrs[(int) enumTLO.var_value]     = attrVarValue;
        }

        /// <summary>
        /// Same as the constructor above, plus the enumeration attribute in the var_enums slot.
        /// </summary>
        public CTLOvariable(string sName, 
                            CAttrVarLabel    attrVarLabel, 
                            CAttrVarHelp    attrVarHelp, 
                            CAttrVarHandling attrVarHand, 
                            CAttrVarValidity attrVarValid, 
                            CAttrVarRange    attrVarRange, 
                            CAttrVarUnit     attrVarUnit, 
                            CAttrVarType    attrVarType, 
                            CAttrVarValue    attrVarValue, 
                            CAttrVarEnums    attrVarEnums) : base ( Types.eTLOKind.tkTLOvariable , sName ) 
        {
            _CAttrs[ (int) enumTLO.var_label ]    = attrVarLabel;
            _CAttrs[ (int) enumTLO.var_help ]     = attrVarHelp;
            _CAttrs[ (int) enumTLO.var_handling ] = attrVarHand;
            _CAttrs[ (int) enumTLO.var_valid ]    = attrVarValid;
            _CAttrs[(int) enumTLO.var_range]     = attrVarRange;
            _CAttrs[(int) enumTLO.var_unit]      = attrVarUnit;
            _CAttrs[(int) enumTLO.var_type]      = attrVarType;
            _CAttrs[(int) enumTLO.var_value]     = attrVarValue;
            _CAttrs[(int) enumTLO.var_enums]     = attrVarEnums;
        }

        /// <summary>
        /// Label, help and value only; the handling, validity, range, unit, type and enums slots
        /// stay null.
        /// </summary>
        public CTLOvariable(string sName, 
                            CAttrVarLabel attrVarLabel, 
                            CAttrVarHelp attrVarHelp, 
                            CAttrVarValue attrVarValue) : base ( Types.eTLOKind.tkTLOvariable , sName ) 
        {
            _CAttrs[ (int) enumTLO.var_label ]   = attrVarLabel;
            _CAttrs[ (int) enumTLO.var_help ]    = attrVarHelp;
            _CAttrs[(int) enumTLO.var_value]     = attrVarValue;
        }

        /// <summary>
        /// This and the next two overloads keep, in turn, label and value, value alone, or label
        /// alone.
        /// </summary>
        public CTLOvariable(string sName, 
                            CAttrVarLabel attrVarLabel, 
                            CAttrVarValue attrVarValue) : base ( Types.eTLOKind.tkTLOvariable , sName ) 
        {
            _CAttrs[ (int) enumTLO.var_label ]   = attrVarLabel;
            _CAttrs[(int) enumTLO.var_value]     = attrVarValue;
        }
        public CTLOvariable(string sName, 
                            CAttrVarValue attrVarValue) : base ( Types.eTLOKind.tkTLOvariable , sName ) 
        {
            _CAttrs[(int) enumTLO.var_value]     = attrVarValue;
        }
        public CTLOvariable(string sName, 
                            CAttrVarLabel attrVarLabel) : base ( Types.eTLOKind.tkTLOvariable , sName ) 
        {
            _CAttrs[ (int) enumTLO.var_label ]   = attrVarLabel;
        }
      
        /// <summary>
        /// All copying happens in the CTLO copy constructor. Each non-null attribute is reused from
        /// its existing copy when GetCopiedRef returns one and copied otherwise, and the source
        /// records this object as its copy.
        /// </summary>
        public CTLOvariable(CTLOvariable src) : base (src) 
        {
        }
        
        /// <summary>
        /// Overrides the base Copy, which returns null, so variables can be duplicated through a
        /// CTLO reference.
        /// </summary>
        public override CTLO Copy() 
        {
            return new CTLOvariable(this);
        }
        
        /// <summary>
        /// Each side falls back to its Name when it lacks a var_label attribute. For example, a
        /// variable labelled "Flow" compared with an unlabelled one named "PV" compares "Flow" with
        /// "PV". obj must be a CTLO, or the cast throws.
        /// </summary>
        public override int CompareTo(object obj) 
        {
            string mine = Name;
            string hiss = ((CTLO)obj).Name;

            CAttrVarLabel attr = _CAttrs[(short)enumTLO.var_label] as CAttrVarLabel;
            if (attr != null) 
            {
                mine = attr.GetValue();
            }

            attr = ((CTLO)obj).GetAttr((short)enumTLO.var_label) as CAttrVarLabel;
            if (attr != null) 
            {
                hiss = attr.GetValue();
            }
            return string.Compare(mine, hiss);
        }
    }
}
