/*
 * A ValueContainer that holds the bool whitelist flag for one instrument item.
 */
using System;
using ZenbeFen.Wgw.Pf.Serializable;
using PeltaNo.Common;

namespace PeltaNo.WhiteList
{
    class WhiteListStatusContainer : ValueContainer
    {
        private bool _value;

        public WhiteListStatusContainer(InstrumentItemType instrumentItem, bool value) : base(instrumentItem)
        {
            _value = value;
        }

        public bool Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Every text passes, so the editor is never tinted for this cell.
        /// </summary>
        public override bool IsValueInRanges(string stringValue)
        {
            return true;
        }

        /// <summary>
        /// EditWorkflow.ApplyChangedValue calls this method, so edits of this container must not
        /// pass through it.
        /// </summary>
        public override void SetValueFromString(string stringValue)
        {
            throw new NotSupportedException();
        }

        public override object GetValueAsObject()
        {
            return _value;
        }
    }
}
