/*
 * Runs the network reform as a state machine driven by queued transactions and a one-second
 * System.Threading.Timer. After the user confirms, reset action 4 is written. A successful reply
 * starts the timer, whose ticks count down the pre-poll phase. A read of
 * var_device_specific_status_1 then begins the wait phase. There, each tick either keeps waiting,
 * re-reading the status while the reset-ongoing bit is set, or stops the timer and ends in
 * enMsFinal. Ticks arriving in any state other than the two counting ones are ignored.
 */
using System;
using System.Threading;
using SDKTYPELIBLib;

namespace DeviceDriver
{
	/// <summary>
	/// Runs a network reform: it asks the user, writes reset action 4, waits 10 seconds, then waits
	/// up to 150 ticks while the connection is down or the status reports the reset as ongoing.
	/// </summary>
	internal class CMethodReformNetwork : CMethodBase
	{
		private enum enumStateMachine
		{
			enMsIdle = 0,
			enMsReformNetworkStart,
			enMsReformNetworkWaitResponse,
			enMsReformNetworkWaitCmd48PollStart,
			enMsReformNetworkStartWaitDuration,
			enMsReformNetworkWaitDuration,
			enMsReformNetworkFin,
			enMsFinal
		}

		private const int _ciStartCheckDuration		= 10; // wait 10s after command 48 before polling NMRO_status
		private const int _ciReformNetworkDuration	= 150;// wait 150s after NMRO_status is ready
		private const int _ciOneSecond				= 1000;

		/// <summary>
		/// Countdown shared by both phases: set to 10 for the pre-poll phase, then to 150 for the
		/// wait phase; each handled tick decrements it once.
		/// </summary>
		private int _iTimeout = 0;

		private System.Threading.Timer _waitTimer = null;

		/// <summary>
		/// Created on a successful reply and used only to look up the bit mask of the reset-ongoing
		/// flag.
		/// </summary>
		private CLabel _Label = null;

		private enumStateMachine _enState = enumStateMachine.enMsIdle;

		public CMethodReformNetwork(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
			: base(attrid, db, progress, callBack)
		{ }

		protected override void Handle_Start()
		{
			RunNewState(enumStateMachine.enMsReformNetworkStart);
		}

		protected override bool Handle_ExecuteState()
		{			
			bool bRes = true;
			switch (_enState)
			{
				case enumStateMachine.enMsIdle:
					bRes = false;
					break;

				case enumStateMachine.enMsReformNetworkStart:
					if(!UserQuery("Reform network? Depending on the network size, this might take 60 minutes. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|ネットワークを再構築しますか。ネットワークのサイズによっては、６０分を要するかもしれません。 通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。"))
					{
						RunNewState(enumStateMachine.enMsFinal);
					}
					else
					{
						ChangeState(enumStateMachine.enMsReformNetworkWaitResponse);
						// The state is set first so the reply to this write is handled as
						// WaitResponse.
						SetValue(Types.eOnOfflineIdx.OFFLINE, enumTLO.var_reset_action, 4);
						// Add to transaction list
						AddMethodTransaction(
							CConsts.GetEnumDescription(enumTLO.var_reset_action),
							null,
							true);	
					}
					break;			
				
				case enumStateMachine.enMsReformNetworkWaitResponse:
					if (!ComSuccess)
					{
						UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
						RunNewState(enumStateMachine.enMsFinal);
					}
					else
					{
						_Label = new CLabel();

						_iTimeout = _ciStartCheckDuration;
						Progress.Start("Reform network active. Please wait.|jp|ネットワークをアクティブに再構築してください。お待ちください…。");
						// 150 + 10 = 160 steps, one per handled tick across both phases.
						Progress.RangeStart(0, 100, _ciReformNetworkDuration + _ciStartCheckDuration);

						ChangeState(enumStateMachine.enMsReformNetworkWaitCmd48PollStart);
						// First fires after one second and then every second, on thread-pool
						// threads.
						_waitTimer = new System.Threading.Timer(new System.Threading.TimerCallback(this.OnReformNetworkTimer), null, _ciOneSecond, _ciOneSecond);
					}
					break;

				case enumStateMachine.enMsReformNetworkWaitCmd48PollStart:
					Progress.RangeStep();

					// Starting at 10, ticks 1 to 9 leave 9 down to 1 and stay here; the 10th tick
					// reaches 0, sets the countdown to 150 and queues the first status read.
					if (--_iTimeout > 0)
					{
						ChangeState(enumStateMachine.enMsReformNetworkWaitCmd48PollStart);
					}
					else
					{
						_iTimeout = _ciReformNetworkDuration;
						ChangeState(enumStateMachine.enMsReformNetworkStartWaitDuration);
						AddMethodTransaction(
							CConsts.GetEnumDescription(enumTLO.var_device_specific_status_1),
							null,
							false);
					}
					break;

				case enumStateMachine.enMsReformNetworkStartWaitDuration:
					// Reached once the status read completes; it enters WaitDuration at once and
					// evaluates the fresh status without waiting for a tick.
					RunNewState(enumStateMachine.enMsReformNetworkWaitDuration);
					break;

				case enumStateMachine.enMsReformNetworkWaitDuration:
					Progress.RangeStep();
					// Waiting continues while the countdown is still running and either the
					// connection is down or the reset-ongoing flag is set. Any other case ends the reform.
					if (--_iTimeout > 0)
					{
						if (Db.ConnectionStatus == enumSDKConnectionState.enSDKConnectionStateDisconnected)
						{
							ChangeState(enumStateMachine.enMsReformNetworkWaitDuration);
							break;
						}
						else
						{
							// Only the reset-ongoing bit of the status value is tested; other set
							// bits do not extend the wait.
							UInt64 ui64Flags = GetValueUInt(Types.eOnOfflineIdx.OFFLINE, enumTLO.var_device_specific_status_1, 255);
							Int64 lCheckDevSpecStatus = (Int64)ui64Flags & _Label.GetValue(enumTLO.en_device_specific_status_1_network_manager_reset_ongoing);

							if (lCheckDevSpecStatus != 0)
							{
								ChangeState(enumStateMachine.enMsReformNetworkWaitDuration);//must be called
								// Queues another status read so a later tick evaluates a refreshed
								// value.
								AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_specific_status_1), null, false, false);
								break;
							}
						}
					}
						
					// The timer is stopped before disposal so no new ticks are scheduled once the
					// wait phase is left.
					_waitTimer.Change(Timeout.Infinite, Timeout.Infinite);
					_waitTimer.Dispose();
					_waitTimer = null;
					UserMessage("Reform network finished. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|ネットワークの再構築が終わりました。通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。");
					RunNewState(enumStateMachine.enMsFinal);
					break;
					
				case enumStateMachine.enMsFinal:
					Progress.Stop();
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
		/// Any transition not listed for the current state moves the machine to enMsFinal and
		/// returns false.
		/// </summary>
		private bool ChangeState(enumStateMachine newState)
		{
			bool bRes = false;
			switch (_enState)
			{
				case enumStateMachine.enMsIdle:
					if (newState == enumStateMachine.enMsReformNetworkStart)
					{
						bRes = true;
					}
					break;

				case enumStateMachine.enMsReformNetworkStart:
					if ((newState == enumStateMachine.enMsReformNetworkWaitResponse) || (newState == enumStateMachine.enMsFinal))
					{
						bRes = true;
					}
					break;

				case enumStateMachine.enMsReformNetworkWaitResponse:
					if ((newState == enumStateMachine.enMsReformNetworkWaitCmd48PollStart) || (newState == enumStateMachine.enMsFinal))
					{
						bRes = true;
					}
					break;

				case enumStateMachine.enMsReformNetworkWaitCmd48PollStart:
					switch (newState)
					{
						case enumStateMachine.enMsReformNetworkWaitCmd48PollStart:
						case enumStateMachine.enMsReformNetworkStartWaitDuration:
							bRes = true;
							break;
					}
					break;

				case enumStateMachine.enMsReformNetworkStartWaitDuration:
					if (newState == enumStateMachine.enMsReformNetworkWaitDuration)
					{
						bRes = true;
					}
					break;

				case enumStateMachine.enMsReformNetworkWaitDuration:
					switch (newState)
					{
						case enumStateMachine.enMsReformNetworkWaitDuration:
						case enumStateMachine.enMsFinal:
							bRes = true;
							break;
					}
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
		/// A false result stops the progress bar and fails the method.
		/// </summary>
		private void OnReformNetworkTimer(object sender)
		{
			if ((_enState == enumStateMachine.enMsReformNetworkWaitCmd48PollStart) || (_enState == enumStateMachine.enMsReformNetworkWaitDuration))
			{
				if (!ExecuteState())
				{
					Progress.Stop();
					MethodExecStatus = Types.eMethodExecStatus.FAILED;
					MethodExecutionFinished();
				}	
			}
		}
	}
}
