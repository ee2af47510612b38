/*
 * Holds a fixed table of response codes as readonly fields on each CDataSet instance, plus the
 * text used for the milliseconds unit. Each CResponseCode pairs a numeric code with an action
 * (Success, Warning or Error) and a description. The numeric code alone does not decide the
 * outcome: code 2 is an Error in _crc2InvalidSelection but a Success in _crc2Invsel843, and code
 * 12 is an Error for an invalid mode selection but a Success for a device without an IO card. The
 * class is partial and derives from CDataSetBase, so other declarations of CDataSet can use these
 * fields.
 */
using System;


namespace DeviceDriver
{
	/// <summary>
	/// Summary description for CDataSet.
	/// </summary>
	public partial class CDataSet : CDataSetBase
	{
        /// <summary>
        /// Holds the unit text "ms" and, unlike the response codes, is not readonly, so it can be
        /// reassigned after construction. The response codes below are instance fields rather than
        /// static ones, so each CDataSet creates its own set of CResponseCode objects. Several of
        /// them share a number: code 8 appears nine times, with six Warnings and three Successes,
        /// and code 24 appears twice, both as Warnings.
        /// </summary>
        private string _csUnitTextMilliseconds = "ms";
        //Response Codes
        readonly private CResponseCode
            _crc0Succ	 = new CResponseCode(0, CResponseCode.enResponseAction.Success,  "No Command-Specicific Errors"),
            _crc2InvSel = new CResponseCode(2, CResponseCode.enResponseAction.Error, "wrong index position / no allowed choice in index position"),
            _crc2InvalidSelection = new CResponseCode(2, CResponseCode.enResponseAction.Error, "Invalid Selection"),
            _crc2EndOfList = new CResponseCode(2, CResponseCode.enResponseAction.Success, "Invalid Selection"),
            _crc2Invsel843 = new CResponseCode(2, CResponseCode.enResponseAction.Success, "Invalid Selection"),
            _crc2InvalidPollAddressSelection = new CResponseCode(2, CResponseCode.enResponseAction.Error, "Invalid Poll Address Selection"),
            _crc3TooLarge = new CResponseCode(3, CResponseCode.enResponseAction.Error, "sent value is higher than allowed maximum."),
            _crc3PassedParameterTooLarge = new CResponseCode(3, CResponseCode.enResponseAction.Error, "Passed parameter too large"),
            _crc4TooSmall = new CResponseCode(4, CResponseCode.enResponseAction.Error, "sent value is lower than allowed minimum."),
            _crc4PassedParameterTooSmall = new CResponseCode(4, CResponseCode.enResponseAction.Error, "Passed parameter too small"),
            _crc5TooFewData = new CResponseCode(5, CResponseCode.enResponseAction.Error, "Too Few Data Bytes Received"),
            _crc6DevSpec = new CResponseCode(6, CResponseCode.enResponseAction.Error, "Device-Specific Command Error"),
            _crc7WriteProt = new CResponseCode(7, CResponseCode.enResponseAction.Error, "In Write Protect Mode"),
            _crc8Round = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "device has rounded the input data. Output data contains the rounded value."),
            _crc8SetNear = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Set to Nearest Possible Value"),
            _crc8NetworkIDChangePend = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Network ID change pending. New Network ID will be used next join"),
            _crc8UpdateFailure = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Update Failure"),
            _crc8UpdateInProgress = new CResponseCode(8, CResponseCode.enResponseAction.Success, "Update In Progress"),
            _crc8UnsupportedPropertyFlag = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Unsupported Property Flag, Device Property Flags adjusted"),
            _crc8FastPipe = new CResponseCode(8, CResponseCode.enResponseAction.Success, "The Fast Pipe is already set as in the request, non change was performed"),
            _crc8NoMappingToCancelWasFound = new CResponseCode(8, CResponseCode.enResponseAction.Success, "No mapping to cancel was found"),
			_crc8LastIndexRead = new CResponseCode(8, CResponseCode.enResponseAction.Warning, "Last index read"),
			_crc9InvalidBurstMessage = new CResponseCode(9, CResponseCode.enResponseAction.Warning, "Invalid Burst Message"),
			_crc9NoStatisticInfoAvailable = new CResponseCode(9, CResponseCode.enResponseAction.Success, "No statistic info available"),
			_crc9InvalidFastPipeMessage = new CResponseCode(9, CResponseCode.enResponseAction.Error, "The Fast Pipe is already assigned to another wireless device"),
			_crc9InvalidPropertyFlag = new CResponseCode(9, CResponseCode.enResponseAction.Error, "Invalid Property Flag"),
			_crc9NoMatchFoundWithinTheCmd145List = new CResponseCode(9, CResponseCode.enResponseAction.Error, "No match found within the CMD 145 list"),
			_crc9ConfigurationChangeCounterMismatch = new CResponseCode(9, CResponseCode.enResponseAction.Error, "Configuration change counter mismatch"),
			_crc10SecondDeviceVariableRegisterAlreadyMapped = new CResponseCode(10, CResponseCode.enResponseAction.Error, "Second device-variable register already mapped"),
            _crc12InvalidModeSelection = new CResponseCode(12, CResponseCode.enResponseAction.Error, "Invalid Mode Selection"),
            _crc12MissingIOCard = new CResponseCode(12, CResponseCode.enResponseAction.Success, "Device without IO-Card"),
            _crc14IndexTooLarge = new CResponseCode(14, CResponseCode.enResponseAction.Error, "Index too large"),
            _crc16AccRestr = new CResponseCode(16, CResponseCode.enResponseAction.Error, "Access Restricted"),
            _crc24ListEmpty = new CResponseCode(24, CResponseCode.enResponseAction.Warning, "List empty"),
            _crc24DuplicatedLongTag = new CResponseCode(24, CResponseCode.enResponseAction.Warning, "Duplicated Long Tag"),
            _crc32Busy = new CResponseCode(32, CResponseCode.enResponseAction.Error, "Busy"),
            _crc32DrBusy = new CResponseCode(32, CResponseCode.enResponseAction.Error, "Busy (A DR Could Not Be Started)"),
            _crc33DrInit = new CResponseCode(33, CResponseCode.enResponseAction.Error, "DR Initiated"),
            _crc34DrRun = new CResponseCode(34, CResponseCode.enResponseAction.Error, "DR Running"),
            _crc35DrDead = new CResponseCode(35, CResponseCode.enResponseAction.Error, "DR Dead"),
            _crc36DrConflict = new CResponseCode(36, CResponseCode.enResponseAction.Error, "DR Conflict"),
            _crc65DrKeyChange = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Key change failed"),
            _crc65InvalNetworkID = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Invalid Network ID"),
			_crc65UnknownUniqueID = new CResponseCode(65, CResponseCode.enResponseAction.Error, "Unknown or Illegal Unique ID");


        #region Constructor
        /// <summary>
        /// The body is empty, so all setup comes from the field initializers and the parameterless
        /// CDataSetBase constructor. In C#, instance field initializers run before the base
        /// constructor call. This means the milliseconds unit text and every response code field
        /// are already assigned by the time the CDataSetBase constructor runs.
        /// </summary>
        public CDataSet()
            : base()
        {
        }

        #endregion
    }
}
