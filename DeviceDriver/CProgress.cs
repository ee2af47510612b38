/*
 * Keeps a progress text and a percent window, turns a step counter into a percent inside that
 * window, and passes the result to the SDK ProgressBar call through the database's SDKManager.
 * Each public method adjusts the stored state and then calls ProgressCall. ProgressCall calls the
 * SDK only when the text or percent differs from the last one sent, or when ProgressRecall forces
 * it. A percent outside 0 to 100 is sent as 0 with the valid flag false, which is what Stop
 * produces.
 */
using SDKTYPELIBLib;

namespace DeviceDriver 
{
    public class CProgress 
    {
        internal const int _ciPercent = 100;
        private CDataBase _db = null;
        private string _sProgressText = string.Empty;
        private int _iProgressPercentBottom = 0;
        private int _iProgressPercentTop = 0;
        private int _iProgressCounter = 0;
        private int _iProgressCounterMax = 0;
        /// <summary>
        /// Starts as null, so the first ProgressCall differs from the initial empty text and is
        /// sent whenever an SDK manager is available.
        /// </summary>
        private string _sProgressLastText = null;
        private short _shProgressLastValue = _ciPercent;
        
        public CProgress(CDataBase dataBase) 
        {
            _db = dataBase;
        }

        public void Start(string sText) 
        {
            // Only the bottom and the text are reset; top and counter keep whatever an earlier
            // range left.
            _iProgressPercentBottom = 1;
            _sProgressText = sText;
            ProgressCall(false);
        }
        
        public void Set(int iPercent) 
        {
            _iProgressPercentBottom = iPercent;
            _iProgressPercentTop = iPercent;
            _iProgressCounterMax = 0;
            _iProgressCounter = 0;
            ProgressCall(false);
        }

        public void RangeStart(int iBottom, int iTop, int iMax) 
        {
            _iProgressPercentBottom = iBottom;
            _iProgressPercentTop = iTop;
            _iProgressCounterMax = iMax;
            _iProgressCounter = 0;
            ProgressCall(false);
        }
        public void RangePosition(int iCounter) 
        {
            _iProgressCounter = iCounter;
            // The counter is clamped only from above; negative values pass through and add no
            // progress in ProgressCall.
            if (_iProgressCounter > _iProgressCounterMax) 
            {
                _iProgressCounter = _iProgressCounterMax;
            }
            ProgressCall(false);
        }

        public void RangeStep() 
        {
            if (++_iProgressCounter > _iProgressCounterMax) 
            {
                _iProgressCounter = _iProgressCounterMax;
            }
            ProgressCall(false);
        }

        public void Stop() 
        {
            // Bottom ends at 101 and top at 0, so the computed percent is 101, which is outside 0
            // to 100 and is sent as 0 with the valid flag false.
            _iProgressPercentBottom = _ciPercent;
            _iProgressPercentTop = 0;
            _iProgressPercentBottom++;
            ProgressCall(false);
        }
        public void ProgressRecall() 
        {
            ProgressCall(true);
        }
        
        /// <summary>
        /// Calculates the progress bar percent value
        /// </summary>
        /// <param name="bForce">if true, the progress bar is forced to update</param>
        private void ProgressCall(bool bForce) 
        {
            // Example: a window of 0 to 100 gives a range of 99. A counter of 5 out of 10 yields
            // 100*5/10 = 50, then 50*99/100 = 49, and a full counter yields 99.
            int iPercentRange = _iProgressPercentTop - _iProgressPercentBottom - 1;
            int iPercentProgress = 0;

            // Every setter keeps the counter at or below the maximum, so a positive counter
            // implies a positive divisor.
            if (iPercentRange > 0 && _iProgressCounter > 0) 
            {
                iPercentProgress = (_ciPercent * _iProgressCounter) / _iProgressCounterMax;
                iPercentProgress = (iPercentProgress * iPercentRange) / _ciPercent;
            }
            
            int iPercent = _iProgressPercentBottom + iPercentProgress;
            short shPercent = _ciPercent + 1;
            if (iPercent >= 0 && iPercent <= _ciPercent) 
            {
                shPercent = (short)iPercent;
            }
            
            ISDKManager SDK;
            if (_db != null) 
            {
                if ((SDK = _db.SDKManager) != null) 
                {
                    if (_sProgressLastText != _sProgressText || _shProgressLastValue != shPercent || bForce) 
                    {
                        // call update progress bar method
                        _sProgressLastText = _sProgressText;
                        _shProgressLastValue = shPercent;
                        
                        bool bValidValue = shPercent >= 0 && shPercent <= _ciPercent;
                        if (!bValidValue)
                        {
                            shPercent  = 0;     // to days eidt parameter will be treated wrong; zero will be removed so only carriage return is displayed
                        }

                        ((ISDKUserInteraction)SDK).ProgressBar(_db.ModuleID, CAttrVarLabel.LangText(_sProgressText, _db.LanguageId), shPercent, bValidValue);
                    }
                }
            }
        }
    }
}
