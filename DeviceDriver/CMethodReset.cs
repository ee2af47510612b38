/*
 * Performs a device reset after user confirmation. Command 42 is queued with a two-byte zero value
 * and OnTransaction registered as its callback. On success, a one-second timer drives
 * enMsDeviceResetWaitDuration, which waits while the connection reports disconnected, for at most
 * ten ticks. Both outcomes of the reset reply pass through enMsDeviceResetFin to stop the progress
 * bar. enMsFinal then reports completion and returns to idle.
 */
using System;
using System.Threading;
using SDKTYPELIBLib;

namespace DeviceDriver
{
	internal class CMethodReset : CMethodBase
	{
		private enum enumStateMachine
		{
			enMsIdle = 0,
			enMsDeviceResetStart,
			enMsDeviceResetWaitResponse,
			enMsDeviceResetWaitDuration,
			enMsDeviceResetFin,
			enMsFinal
		}
		
		private enumStateMachine	_enState	= enumStateMachine.enMsIdle;
		/// <summary>
		/// Command number sent for the reset.
		/// </summary>
		private const ushort		_cuiCmdDeviceReset = 42;
		/// <summary>
		/// Maximum number of disconnected ticks to wait.
		/// </summary>
		private const int			_ciResetDuration = 10;
		private const int			_ciOneSecond = 1000;
		/// <summary>
		/// Remaining disconnected ticks; decremented only on ticks that find the connection down.
		/// </summary>
		private int					_iCounter = 0;

		private System.Threading.Timer _waitTimer = null;

		public CMethodReset(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
			: base(attrid, db, progress, callBack)
		{ }

		protected override void Handle_Start()
		{
			RunNewState(enumStateMachine.enMsDeviceResetStart);
		}

		protected override bool Handle_ExecuteState()
		{			
			bool bRes = true;
			switch (_enState)
			{
				case enumStateMachine.enMsIdle:
					bRes = false;
					break;

				case enumStateMachine.enMsDeviceResetStart:
					if(!UserQuery("Perform device reset? During reset the connection to the device is lost for some seconds. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|デバイスのリセットを実行しますか？ リセットの間にデバイスへの接続は数秒間切られます。 通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。"))
					{
						// Declining goes straight to enMsFinal, skipping enMsDeviceResetFin, since
						// no progress bar was started.
						RunNewState(enumStateMachine.enMsFinal);
					}
					else
					{
						Progress.Start("Execute Device Reset. Please wait...|jp|デバイスのリセットを実行してください。 お待ちください・・・。");
						ChangeState(enumStateMachine.enMsDeviceResetWaitResponse);
						// Response code 0 is the only one listed and maps to success.
						CCmd cmd = new CCmd(_cuiCmdDeviceReset, 
							null,
							null,
							new CResponseCode[]{ new CResponseCode(0, CResponseCode.enResponseAction.Success, "No Command-Specicific Errors") });

						// Payload is 0 as an unsigned two-byte value; OnTransaction is registered
						// as the completion callback.
						Db.AddMethodTransaction(new CCmdQueueItem(Db, cmd, new CAttrVarValueUInt2((ushort)0), null, new Types.tSetValueCallBack(OnTransaction)));
					}
					break;

				case enumStateMachine.enMsDeviceResetWaitResponse:
					if (!ComSuccess)
					{
						UserMessage("An error occured during Device Reset. The process will be aborted.|jp|デバイスのリセットの間にエラーが発生しました。 プロセスは中断されるでしょう。");
						// Failure goes through enMsDeviceResetFin, because enMsFinal is not a
						// legal next state from WaitResponse, and Fin stops the progress bar.
						RunNewState(enumStateMachine.enMsDeviceResetFin);
					}
					else
					{
						Progress.Start("Reset succeeded. Please wait...|jp|リセットは成功しました。 お待ちください・・・。");

						_iCounter = _ciResetDuration;
						Progress.RangeStart(0, 100, _iCounter);

						ChangeState(enumStateMachine.enMsDeviceResetWaitDuration);
						_waitTimer = new System.Threading.Timer(new System.Threading.TimerCallback(this.OnResetWait), null, _ciOneSecond, _ciOneSecond);
					}
					break;

				case enumStateMachine.enMsDeviceResetWaitDuration:
					// Waiting continues only while disconnected, so a connected status on any tick
					// ends it at once; from 10, disconnected ticks leave 9 down to 1, and the 10th
					// reaches 0 and ends it.
					if (Db.ConnectionStatus == enumSDKConnectionState.enSDKConnectionStateDisconnected)
					{
						Progress.RangeStep();

						if (--_iCounter > 0)
						{
							ChangeState(enumStateMachine.enMsDeviceResetWaitDuration);
							break;
						}
					}
					
					// The timer is halted and disposed before the closing message so no new ticks
					// are scheduled.
					_waitTimer.Change(Timeout.Infinite, Timeout.Infinite);
					_waitTimer.Dispose();
					UserMessage("Device reset finished. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|デバイスのリセットは終了しました。 通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。");
					RunNewState(enumStateMachine.enMsDeviceResetFin);
					break;
					
				case enumStateMachine.enMsDeviceResetFin:
					Progress.Stop();
					RunNewState(enumStateMachine.enMsFinal);
					break;

				case enumStateMachine.enMsFinal:
					MethodExecutionFinished();
					ChangeState(enumStateMachine.enMsIdle);
					break;

				default:
					bRes = false;
					break;
			}
			return bRes;
		}

		private void RunNewState(enumStateMachine newState)
		{
			bool bRes = false;
			bRes = ChangeState(newState);
			if (bRes)
			{
				bRes = ExecuteState();
			}
			if (!bRes)
			{
				MethodExecStatus = Types.eMethodExecStatus.FAILED;
				MethodExecutionFinished();
			}
		}

		/// <summary>
		/// Transitions not listed for the current state move the machine to enMsFinal and return
		/// false.
		/// </summary>
		private bool ChangeState(enumStateMachine newState)
		{
			bool bRes = false;
			switch (_enState)
			{
				case enumStateMachine.enMsIdle:
					if ((newState == enumStateMachine.enMsDeviceResetStart) || (newState == enumStateMachine.enMsFinal))
					{
						bRes = true;
					}
					break;

				case enumStateMachine.enMsDeviceResetStart:
					if ((newState == enumStateMachine.enMsDeviceResetWaitResponse) || (newState == enumStateMachine.enMsFinal))
					{
						bRes = true;
					}
					break;

				case enumStateMachine.enMsDeviceResetWaitResponse:
					switch (newState)
					{
						case enumStateMachine.enMsDeviceResetWaitDuration:
						case enumStateMachine.enMsDeviceResetFin:
							bRes = true;
							break;
					}
					break;

				case enumStateMachine.enMsDeviceResetWaitDuration:
					switch (newState)
					{
						case enumStateMachine.enMsDeviceResetWaitDuration:
						case enumStateMachine.enMsDeviceResetFin:
							bRes = true;
							break;
					}
					break;

				case enumStateMachine.enMsDeviceResetFin:
					bRes = (newState == enumStateMachine.enMsFinal);
					break;

				case enumStateMachine.enMsFinal:
					bRes = (newState == enumStateMachine.enMsIdle);
					break;
			}

			if (bRes)
			{
				_enState = newState;
			}
			else
			{
				_enState = enumStateMachine.enMsFinal;
			}
			return bRes;
		}

		/// <summary>
		/// Timer callback: runs the current state on each tick and fails the method when that
		/// returns false.
		/// </summary>
		protected void OnResetWait(object sender)
		{
			if (!ExecuteState())
			{
				MethodExecStatus = Types.eMethodExecStatus.FAILED;
				MethodExecutionFinished();
			}	
		}
	}
}
