using System;

namespace DeviceDriver 
{
	/// <summary>
	/// CTLO represents the base class for all 3 AMS-tlos
	/// Each Tlo shall contain all possible attributes and is implemented by one of the derived classes.
	/// The attribute pointers are stored in array _CAttrs (see the 3 derived classes) and for
	/// instance data files there is a record layout for all attributes (definition in the mapper file).
	/// </summary>
	public class CTLO : IComparable 
    {
        public const int _ciMaxAttributes = 13;
        private Types.eTLOKind _enKind;                                   // store tlo kind
        private string _sIdName = string.Empty;                           // store the name taken from mapper file for debugging purposes
        private short _shTloId = 0;                                       // identifier (number) referenced by device
        /// <summary>
        /// Indexed by the enumTLO value of each attribute; a null slot means the kind has no such
        /// attribute.
        /// </summary>
        protected CAttr[] _CAttrs = new CAttr[_ciMaxAttributes];           // pointer to all of the attribute responsibles

        protected CTLO _CopiedRef = null;
        
        /// <summary>
        /// called by derived constructor
        /// </summary>
        /// <param name="eKind"></param>
        /// <param name="sIdName"></param>
        public CTLO(Types.eTLOKind eKind, string sIdName) 
        {
            _enKind = eKind;
            _sIdName = sIdName;
        }
        /// <summary>
        /// Copy constructor. An attribute that was already copied elsewhere is reused through its
        /// copied reference, so attributes shared by several TLOs stay shared in the copy.
        /// Afterwards src points to this copy until ClearCopiedRef is called.
        /// </summary>
        public CTLO(CTLO src) 
        {
            _enKind = src._enKind;
            _sIdName = src._sIdName;
            _shTloId = src._shTloId;

            for (int i = 0; i < _ciMaxAttributes; i++) 
            {
                CAttr pAttr = src._CAttrs[i];
                if (pAttr != null) 
                {
                    if (pAttr.GetCopiedRef() != null) 
                    {
                        _CAttrs[i] = pAttr.GetCopiedRef();
                    }
                    else 
                    {
                        _CAttrs[i] = pAttr.Copy();
                    }
                }
            }
            src._CopiedRef = this;
        }
        
        public CTLO GetCopiedRef() 
        {
            return _CopiedRef;
        }
        /// <summary>
        /// Should be called after a copy pass so a later copy does not reuse attributes from the
        /// earlier one.
        /// </summary>
        public void ClearCopiedRef() 
        {
            _CopiedRef = null;
            for (int i = 0; i < _ciMaxAttributes; i++) 
            {
                CAttr pAttr = _CAttrs[i];
                if (pAttr != null) 
                {
                    pAttr.ClearCopiedRef();
                }
            }
        }

        /// <summary>
        /// The tloid number (internal number identifying the tlo) will be transfered to 
        /// each attribute. 
        /// </summary>
        public void SetId(short shTloId) 
        {
            _shTloId = shTloId;	// save identifier
            for (int i = 0; i < _ciMaxAttributes; i++) 
            {
                CAttr pAttr = _CAttrs[i];
                if (pAttr != null) 
                {
                    _CAttrs[i].SetTloId(_shTloId);
                }
            }
        }
        
        /// <summary>
        /// Base class returns null; each derived kind returns a new instance of itself.
        /// </summary>
        public virtual CTLO Copy() 
        {
            return null;
        }

        /// <summary>
        /// No bounds check: an id of _ciMaxAttributes or higher throws IndexOutOfRangeException.
        /// </summary>
        public CAttr GetAttr(short iAttributeTypeId) 
        {
            return _CAttrs[iAttributeTypeId];
        }
		
        /// <summary>
        /// A tlo has exactly one online and one offline instance.
        /// Sets the attribute types in arry _CAttrs[] to online or offline
        ///	so this object responses to either attribute IDs with offline word.
        /// </summary>
        public void SetOnOffline(Types.eOnOfflineIdx enOnOffline) 
        {
            for(int i=0; i < _ciMaxAttributes; i++) 
            {
                CAttr pAttr = _CAttrs[i];
                if(pAttr != null) 
                {
                    _CAttrs[i].OnOffline = enOnOffline;
                }
            }		
        }

        public void MarkDirty() 
        {
            for(int i=0; i < _ciMaxAttributes; i++) 
            {
                CAttr pAttr = _CAttrs[i];
                if(pAttr != null) 
                {
                    pAttr.MarkDirty();
                }
            }		
        }

        /// <summary>
        /// calls the Recalc function of each attribute.
        /// </summary>
        public void Recalc() 
        {
            for(int i=0; i < _ciMaxAttributes; i++) 
            {
                CAttr pAttr = _CAttrs[i];
                if(pAttr != null) 
                {
                    pAttr.Recalc();
                }
            }		
        }
		
        /// <summary>
        /// returns anything in historic terms the dd-id.
        /// </summary>
        public string Name 
        {
            get {return _sIdName;}
        }

        /// <summary>
        /// returns TLO id
        /// </summary> 
        public short TloId 
        {
            get {return _shTloId;}
        }

        /// <summary>
        /// Return kind of TLO (variable, menu or method)
        /// </summary> 
        public Types.eTLOKind Kind 
        {
            get {return _enKind;}
        }

        /// <summary>
        /// Orders by id name with the culture-sensitive string comparison. The argument must be a
        /// CTLO, or the cast throws.
        /// </summary>
        public virtual int CompareTo(object obj) 
        {
            return string.Compare(_sIdName, ((CTLO)obj)._sIdName);
        }
    }
}
