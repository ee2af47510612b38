/*
 * Builds a variable-kind tree object whose attributes live in the base class's _CAttrs array, one
 * slot per attribute type id. The constructors fill different subsets of slots, and slots not
 * passed are left as the base set them. Display and edit formats can be added after construction,
 * and each is followed by SetId with the current TloId. Objects sort by label text when a label is
 * present, and by name otherwise.
 */
using System;

namespace DeviceDriver
{
    public class CTLOvariable : CTLO
    {
        /// <summary>
        /// The full form fills the label, help, handling, validity, range, unit, type and value
        /// slots and leaves the enums slot alone.
        /// </summary>
        public CTLOvariable(string sName, CAttrVarLabel attrVarLabel, CAttrVarHelp attrVarHelp, CAttrVarHandling attrVarHand, CAttrVarValidity attrVarValid,
                            CAttrVarRange attrVarRange, CAttrVarUnit attrVarUnit, CAttrVarType attrVarType, CAttrVarValue attrVarValue)
            : base(Types.eTLOKind.variable, sName)
        {
			_CAttrs[(int) Types.eAttributeTypeId.varLabel] = attrVarLabel;
			_CAttrs[(int) Types.eAttributeTypeId.varHelp] = attrVarHelp;
			_CAttrs[(int) Types.eAttributeTypeId.varHandling] = attrVarHand;
			_CAttrs[(int) Types.eAttributeTypeId.varValidity] = attrVarValid;
			_CAttrs[(int) Types.eAttributeTypeId.varRange] = attrVarRange;
			_CAttrs[(int) Types.eAttributeTypeId.varUnit] = attrVarUnit;
			_CAttrs[(int) Types.eAttributeTypeId.varType] = attrVarType;
			_CAttrs[(int) Types.eAttributeTypeId.varValue] = attrVarValue;
        }

        /// <summary>
        /// Same as the full form, plus the enums slot for enumerated values.
        /// </summary>
        public CTLOvariable(string sName, CAttrVarLabel attrVarLabel, CAttrVarHelp attrVarHelp, CAttrVarHandling attrVarHand, CAttrVarValidity attrVarValid,
                            CAttrVarRange attrVarRange, CAttrVarUnit attrVarUnit, CAttrVarType attrVarType, CAttrVarValue attrVarValue, CAttrVarEnums attrVarEnums)
            : base(Types.eTLOKind.variable, sName)
        {
			_CAttrs[(int) Types.eAttributeTypeId.varLabel] = attrVarLabel;
			_CAttrs[(int) Types.eAttributeTypeId.varHelp] = attrVarHelp;
			_CAttrs[(int) Types.eAttributeTypeId.varHandling] = attrVarHand;
			_CAttrs[(int) Types.eAttributeTypeId.varValidity] = attrVarValid;
			_CAttrs[(int) Types.eAttributeTypeId.varRange] = attrVarRange;
			_CAttrs[(int) Types.eAttributeTypeId.varUnit] = attrVarUnit;
			_CAttrs[(int) Types.eAttributeTypeId.varType] = attrVarType;
			_CAttrs[(int) Types.eAttributeTypeId.varValue] = attrVarValue;
			_CAttrs[(int) Types.eAttributeTypeId.varEnums] = attrVarEnums;
        }

        public CTLOvariable(string sName, CAttrVarLabel attrVarLabel, CAttrVarHelp attrVarHelp, CAttrVarValue attrVarValue)
            : base(Types.eTLOKind.variable, sName)
        {
			_CAttrs[(int) Types.eAttributeTypeId.varLabel] = attrVarLabel;
			_CAttrs[(int) Types.eAttributeTypeId.varHelp] = attrVarHelp;
			_CAttrs[(int) Types.eAttributeTypeId.varValue] = attrVarValue;
        }


        public CTLOvariable(string sName, CAttrVarLabel attrVarLabel, CAttrVarValue attrVarValue)
            : base(Types.eTLOKind.variable, sName)
        {
            _CAttrs[(int)Types.eAttributeTypeId.varLabel] = attrVarLabel;
            _CAttrs[(int)Types.eAttributeTypeId.varValue] = attrVarValue;
        }

        /// <summary>
        /// The minimal forms set a single slot, so CompareTo falls back to Name when no label was
        /// given.
        /// </summary>
        public CTLOvariable(string sName, CAttrVarValue attrVarValue)
            : base(Types.eTLOKind.variable, sName)
        {
            _CAttrs[(int)Types.eAttributeTypeId.varValue] = attrVarValue;
        }

        public CTLOvariable(string sName, CAttrVarLabel attrVarLabel)
            : base(Types.eTLOKind.variable, sName)
        {
			_CAttrs[(int) Types.eAttributeTypeId.varLabel] = attrVarLabel;
        }

        /// <summary>
        /// Everything this copy does is done by the base CTLO(src) constructor, since this class
        /// adds no fields.
        /// </summary>
        public CTLOvariable(CTLOvariable src)
            : base(src)
        {
        }

        /// <summary>
        /// Goes through the copy constructor, so the result holds whatever CTLO(src) carries over.
        /// </summary>
        public override CTLO Copy()
        {
            return new CTLOvariable(this);
        }


        public void SetDisplayFormat(CAttr displayFormatAttribute)
        {
            // Does nothing on null or on an attribute whose type id is not varDisplayFormat, so no
            // other attribute type can land in this slot.
            if (displayFormatAttribute != null && displayFormatAttribute.AttributeTypeId == (int)Types.eAttributeTypeId.varDisplayFormat)
            {
                _CAttrs[(int)Types.eAttributeTypeId.varDisplayFormat] = displayFormatAttribute;
                // Sets the id again to its current value once the slot has changed.
                this.SetId(this.TloId);
            }
        }

        public void SetEditFormat(CAttr editFormatAttribute)
        {
            // Same guard as SetDisplayFormat, applied to the varEditFormat slot.
            if (editFormatAttribute != null && editFormatAttribute.AttributeTypeId == (int)Types.eAttributeTypeId.varEditFormat)
            {
                _CAttrs[(int)Types.eAttributeTypeId.varEditFormat] = editFormatAttribute;
                this.SetId(this.TloId);
            }
        }
        
        /// <summary>
        /// Each side uses its label text when it holds a CAttrVarLabel, or its Name otherwise; for
        /// example, this object labelled "Flow" against an unlabelled one named "A" compares "Flow"
        /// with "A".
        /// </summary>
        public override int CompareTo(object obj)
        {
            string str1 = Name;
            // The cast throws InvalidCastException when obj is not a CTLO, and a null obj throws
            // NullReferenceException.
            string str2 = ((CTLO)obj).Name;

            CAttrVarLabel tempLabel = _CAttrs[(int)Types.eAttributeTypeId.varLabel] as CAttrVarLabel;
            if (tempLabel != null)
	        {
                str1 = tempLabel.GetValue();
	        }
            tempLabel = ((CTLO)obj).GetAttr((int)Types.eAttributeTypeId.varLabel) as CAttrVarLabel;
            if (tempLabel != null)
            {
                str2 = tempLabel.GetValue();
            }
            // The comparison is culture-sensitive, and a null string sorts before any other
            // string.
            return String.Compare(strA: str1, strB: str2);
        }
     }
}
