using System.Windows.Forms;
using System.Threading;
using DDFDTFrameWork;
using DeviceDriverAccess;

namespace DDFDTFrameWork
{
	/// <summary>
	/// Job to "upload" the complete device memory map.
	/// </summary>
	public class JobOnlineDocumentation : ZenbeFen.JobManager.clsAsyncJob
	{
		#region private definitions
		/// <summary>
		/// Default for invokedID.
		/// The jobs is executed after a UploadFromDevice in DialogOnline. The invokedID is not important.
		/// </summary>
		private const string _cstrDefaultInvokedID								= "none";

		/// <summary>
		/// Constant to indicate an error within the job
		/// </summary>
		private const int _ciErrorExecutionStepIsNotSupported					= 1;

		/// <summary>
		/// Constant to indicate an error within the job
		/// </summary>
		private const int _ciErrorFaildUpDownload							= 2;

		/// <summary>
		/// Message to indicate an error within the job
		/// </summary>
		private const string _cstrErrorFaildUpDownload						= "Up/Download failed.";

		/// <summary>
		/// Message to indicate an error within the job
		/// </summary>
		private const string _cstrErrorExecutionStepIsNotSupported			= "ExecutionStep is not supported: ";

		/// <summary>
		/// internal states
		/// </summary>
		private enum enumStep
		{
			/// <summary>
			/// A new job starts at 0, so the first ExecuteStep queues the upload without any
			/// explicit initialisation.
			/// </summary>
			StepStartUpDownload				= 0,
			StepGenerateDocumentation		= 1,
			StepErrorState					= 2
		}

		/// <summary>
		/// internal steps
		/// </summary>
		private enumStep					_eStep;

		#endregion //private definitions

		#region private members
		/// <summary>
		/// Reference to the DTM
		/// </summary>
		private CWGenericBase.CWBaseDTM		_DTMModule;
		#endregion //private members

		#region public properties
		/// <summary>
		/// Get a reference to the DTM
		/// </summary>
		internal CWGenericBase.CWBaseDTM DTMModule
		{
			get
			{
				return _DTMModule;
			}
		}
		#endregion //public properties

		#region internal members
		/// <summary>
		/// Constructor to initialize the JobOnlineDocumentation
		/// </summary>
		/// <param name="delExecutor">The delegate function, to be executed by the JobManager.</param>
		/// <param name="DTMModule">The DTM whose device is uploaded.</param>
		internal JobOnlineDocumentation(ZenbeFen.JobManager.delAsyncJobExecute delExecutor, CWGenericBase.CWBaseDTM DTMModule):
			base(ZenbeFen.JobManager.clsAsyncJob.enumPriority.prioHigh, 100, 
			DDFDTFrameWorkMain.enumJob.JobOnlineDocumentation.ToString(),delExecutor)
		{
			_DTMModule = DTMModule;
		}

		/// <summary>
		/// Sets the next step depending on the upload result and restarts the job.
		/// </summary>
		/// <param name="bClientCreated">True if the upload from the device succeeded.</param>
		internal void SignalCreateClientJobIsDone(bool bClientCreated)
		{
			// Create message, that job is finished (call from DDFDTFrameWorkMain).
			lock(this)
			{
				// Runs on the thread pool thread; the lock keeps the step change from interleaving
				// with ExecuteStep reading it.
				if (bClientCreated)
				{
					_eStep = enumStep.StepGenerateDocumentation;
				}
				else
				{
					_eStep = enumStep.StepErrorState;
				}
			}
			// restart the job
			this.Awake();
		}

		/// <summary>
		/// Create Create the client (UploadData) from device
		/// </summary>
		/// <returns></returns>
		internal bool ExecuteStep()
		{
			bool bSuccess = false;
			CallUpDownloadContainer callContainer;

			lock(this) //to keep the state true
			{
				switch (_eStep)
				{
					case enumStep.StepStartUpDownload:
						callContainer = new CallUpDownloadContainer(this, _cstrDefaultInvokedID);
						// The upload runs on a thread pool thread so the job manager thread is not
						// blocked; completion comes back through SignalCreateClientJobIsDone,
						// which calls Awake.
						bSuccess = System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(execUpDownload), callContainer);
						// If queueing fails, bSuccess stays false and the job is not put into
						// waiting.
						if (bSuccess)
						{
							// The job waits here until the worker reports back; the next
							// ExecuteStep then sees the step set by the result.
							bSuccess = this.ChangeStatus(ZenbeFen.JobManager.clsAsyncJob.enumStatus.waiting);
						}
						break;

					case enumStep.StepGenerateDocumentation:
						// Reached only after a successful upload; the job ends here and
						// documentation is produced from the uploaded data.
						bSuccess = true;
						//everything is prepared, stop
						break;

					case enumStep.StepErrorState:
						// bSuccess stays false, so the caller sees the job as failed after the
						// error is set.
						this.SetError(_ciErrorFaildUpDownload, _cstrErrorFaildUpDownload);
						break;

					default:
						// Only reachable if _eStep holds a value outside the enum.
						this.SetError(_ciErrorExecutionStepIsNotSupported, _cstrErrorExecutionStepIsNotSupported + _eStep.ToString());
						bSuccess = false;
						break;
				}
			}
			return bSuccess;
		}
		#endregion //internal members

		#region private members
		/// <summary>
		/// This method is called inside the UploadData and creates the generic item system
		/// starting from DD and establishing an offline copy. This sub might need a while to finish, since all
		/// variables will be requested from DD.
		/// </summary>
		/// <param name="o">The CallUpDownloadContainer holding the job.</param>
		private static void execUpDownload(object o)
		{
			CallUpDownloadContainer callContainer; 
			bool bSuccess=false;

			// With a null or different object nothing happens and the job is never awakened.
			callContainer = o as CallUpDownloadContainer;

			// Call Up/Download from Device.
			if(callContainer != null)
			{
				//check if we have a Gateway or Device
				CWGenericBase.CWBaseDTM DTM = (callContainer.m_o as JobOnlineDocumentation).DTMModule;
				// Any DTM that is not a DDGatewayDTM is cast to DDDeviceDTM; the driver is reached
				// through the concrete type in each branch.
				if(DTM is CWGenericBase.DDGatewayDTM)
				{
					// Blocking call that reads all variables; false is passed in both branches.
					bSuccess = ((IDriverManagement)(DTM as CWGenericBase.DDGatewayDTM).DeviceDriver).PerformUploadFromDevice(false);
				}
				else
				{
					bSuccess = ((IDriverManagement)(DTM as CWGenericBase.DDDeviceDTM).DeviceDriver).PerformUploadFromDevice(false);
				}
				//inform that it is done, pass result
				(callContainer.m_o as JobOnlineDocumentation).SignalCreateClientJobIsDone(bSuccess);
			}
		}
		#endregion //private members
	}
}
