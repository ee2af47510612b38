/*
 * Builds method TLOs from label, help, validity and execution attributes, storing the execution
 * attribute in the method_def slot, and copies them through the CTLO copy constructor.
 */
namespace DeviceDriver {
    public class CTLOmethod : CTLO {
        public CTLOmethod(  string sName,
                            CAttrMethodLabel attrMetLabel,
                            CAttrMethodHelp attrMetHelp, 
                            CAttrMethodValidity attrMetValid, 
                            CAttrMethodExec attrMetExec ) : base ( Types.eTLOKind.tkTLOmethod , sName ) {
            _CAttrs[ (int) enumTLO.method_label ]   = attrMetLabel;
            _CAttrs[ (int) enumTLO.method_help ]    = attrMetHelp;
            _CAttrs[ (int) enumTLO.method_valid ]   = attrMetValid;
            _CAttrs[ (int) enumTLO.method_def ]     = attrMetExec;
        }
        public CTLOmethod(CTLOmethod src) : base(src) {
        }
        
        /// <summary>
        /// Overrides the base Copy, which returns null.
        /// </summary>
        public override CTLO Copy() {
            return new CTLOmethod(this);
        }
    }
}
