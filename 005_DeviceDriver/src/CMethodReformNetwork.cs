/*
 * Asks the user to confirm a network reform, sends it by writing 4 to var_reset_action, and then
 * tracks it on a one-second timer. After the command's reply comes a fixed 10-tick wait, followed
 * by up to 150 ticks of polling the device status for the reset-ongoing flag. Handle_ExecuteState
 * is reached from Handle_Start, from RunNewState and from OnReformNetworkTimer, which acts only in
 * the two waiting states, and ChangeState guards every move. _iTimeout, _waitTimer and _Label are
 * shared between these calls, and the timer is disposed when polling ends.
 */
namespace DeviceDriver
{
    using System;
    using Types = ZenbeFen.Wgw.Pf.Types;
	using SDKTYPELIBLib;
    using System.Threading;

	using ZenbeFen.Wgw.Pf;


	internal class CMethodReformNetwork : CMethodBase
	{
		/// <summary>
		/// Normal order: Idle, ReformNetworkStart, WaitResponse, WaitCmd48PollStart,
		/// StartWaitDuration, WaitDuration, Final, Idle; a declined query or a failed reply jumps
		/// straight to Final.
		/// </summary>
		enum enumStateMachine
		{
			enMsIdle,
			enMsReformNetworkStart,
			enMsReformNetworkWaitResponse,
			enMsReformNetworkWaitCmd48PollStart,
			enMsReformNetworkStartWaitDuration,
			enMsReformNetworkWaitDuration,
			enMsReformNetworkFin,
			enMsFinal,
		}

		/// <summary>
		/// Ticks spent in WaitCmd48PollStart before status polling begins.
		/// </summary>
		const int _ciStartCheckDuration = 10;
		/// <summary>
		/// Maximum ticks of status polling in WaitDuration; added to the 10 above, this gives the
		/// 160 progress steps.
		/// </summary>
		const int _ciReformNetworkDuration = 150;
		/// <summary>
		/// Timer due time and period in milliseconds, so one tick is one second.
		/// </summary>
		const int _ciOneSecond = 1000;

		/// <summary>
		/// Ticks left in the current waiting state; it is set to 10 on entering WaitCmd48PollStart
		/// and to 150 on leaving it, and it drops by one on each run of those states.
		/// </summary>
		private int _iTimeout = 0;
		/// <summary>
		/// Created in WaitResponse and stopped and disposed in WaitDuration; its callback runs on a
		/// thread-pool thread.
		/// </summary>
		private Timer _waitTimer = null;
        /// <summary>
        /// Supplies the bit mask for the reset-ongoing flag in var_device_specific_status_1.
        /// </summary>
        private CLabel _Label = null;
        private enumStateMachine _enState = enumStateMachine.enMsIdle;
		
	
		public CMethodReformNetwork(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
			:base(attrid, db, progress, callBack)
		{
            
		}

		protected override void Handle_Start()
		{
			RunNewState(enumStateMachine.enMsReformNetworkStart);
		}

		protected override bool Handle_ExecuteState()
		{
			bool result = true;

			switch (_enState)
			{
				case enumStateMachine.enMsIdle:
				{
					result = false;
					break;
				}

				// Reform network start
				case enumStateMachine.enMsReformNetworkStart :
				{
					bool result2 = UserQuery("Reform network? Depending on the network size, this might take 60 minutes. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|ネットワークを再構築しますか。"
						+ "ネットワークのサイズによっては、６０分を要するかもしれません。 "
                        + "通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。");
					
					// A declined query sends nothing; Final still stops the progress bar and
					// reports completion.
					if(result2 == false)
					{
						RunNewState(enumStateMachine.enMsFinal);
					}
					else
					{
						// The state is switched before the request is queued, so its reply is
						// handled in WaitResponse.
						ChangeState(enumStateMachine.enMsReformNetworkWaitResponse);
						SetValue(Types.eOnOfflineIdx.eVirtual, enumTLO.var_reset_action, 4);

						AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), null, true);
					}
					break;
				}

				// Check response from above command
				case enumStateMachine.enMsReformNetworkWaitResponse :
				{
					if (ComSuccess == false)
					{
                        UserMessage(MergeLangs("Failed with error:|jp|エラーにより失敗しました：", ComErrorText()));
                        RunNewState(enumStateMachine.enMsFinal);
					}
					else
					{
                        _Label = new CLabel();

                        _iTimeout = _ciStartCheckDuration;

						Progress.Start("Reform network active. Please wait.|jp|ネットワークをアクティブに再構築してください。お待ちください…。");
						// 160 steps: one per tick for the 10-tick start wait plus up to 150 ticks
						// of polling.
						Progress.RangeStart(0, 100, 160);

						ChangeState(enumStateMachine.enMsReformNetworkWaitCmd48PollStart);
						
                        // The first tick comes after one second, then one comes every second.
                        _waitTimer = new Timer(new TimerCallback(OnReformNetworkTimer), null, _ciOneSecond, _ciOneSecond);

					}
					break;
				}


				// Wait for device to go into busy state for the check duration
				// (10 seconds) after reform network command. That indicates the reform network 
				// command has effected on device
				case enumStateMachine.enMsReformNetworkWaitCmd48PollStart :
				{
					Progress.RangeStep();
					
					// Pre-decrement: starting from 10, ticks one to nine stay here and the tenth
					// reaches 0 and moves on.
					if(--this._iTimeout > 0)
					{

						ChangeState(enumStateMachine.enMsReformNetworkWaitCmd48PollStart);
					}
					else
					{
						this._iTimeout = _ciReformNetworkDuration;
						// Timer ticks do nothing in StartWaitDuration; the next ExecuteState call
						// from elsewhere moves to WaitDuration and runs it at once through
						// RunNewState.
						ChangeState(enumStateMachine.enMsReformNetworkStartWaitDuration);

						//Submit background requests to read device status to track duration of reform network onotherwise
						AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_specific_status_1), null, false);
					}

					break;
				}

				case enumStateMachine.enMsReformNetworkStartWaitDuration :
				{
					RunNewState(enumStateMachine.enMsReformNetworkWaitDuration);
					break;
				}

				case enumStateMachine.enMsReformNetworkWaitDuration :
				{
					Progress.RangeStep();
					
					// Polling continues only while the connection is up, ticks remain and the
					// reset-ongoing bit is set; if any of the three fails, control falls through
					// to the end of the reform.
					bool b2 = Db.ConnectionStatus != enumSDKConnectionState.eSDKStateConnected;
					if(!b2)
					{
						if(--this._iTimeout > 0)
						{
							uint status1 = GetValueUInt(Types.eOnOfflineIdx.eVirtual, enumTLO.var_device_specific_status_1, 0xFFU);
					                   
							// A non-zero masked status means the reset is still running, so the
							// state is kept and another status read is queued.
							bool b3 = ((((long) status1) & this._Label.GetValue(enumTLO.en_device_specific_status_1_network_manager_reset_ongoing)) != 0);
							if(b3)						
							{
								ChangeState(enumStateMachine.enMsReformNetworkWaitDuration);

								//Submit background requests to read device status to track duration of reform network onotherwise
								AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_device_specific_status_1), null, false, false);

								break;
							}
						}
					}

					//Device has been busy for a long duration(greater than 150 sec). No need to track further. 
					//Show the user a message about the same and exit.

                    _waitTimer.Change(-1, -1);
                    // The timer was stopped just above with a due time and period of -1; disposing
                    // it and clearing the field ends all ticks for this run.
                    _waitTimer.Dispose();
                    _waitTimer = null;

					UserMessage("Reform network finished. Eventually communication errors occur and the connection to the gateway must be reestablished.|jp|ネットワークの再構築が終わりました。通信エラーが発生するかもしれません、そしてゲートウェイへの接続が再構築されなければならないかもしれません。");

					RunNewState(enumStateMachine.enMsFinal);
					
					break;
				}

				// Reached from a declined query, a failed reply or the end of polling.
				case enumStateMachine.enMsFinal :
				{
					Progress.Stop();
					MethodExecutionFinished();
					
					ChangeState(enumStateMachine.enMsIdle);
					break;
				}


                default :
				{
					result = false;
					break;
				}

			}

			return result;
		}

		/// <summary>
		/// A rejected move leaves the state at enMsFinal without running it; either a rejected move
		/// or a false result from ExecuteState marks the method failed and reports it finished.
		/// </summary>
		private void RunNewState(enumStateMachine newState)
		{
			bool bResult = false;

			// Change to new state and run it
			bResult = ChangeState(newState);

			if(bResult)
				bResult = ExecuteState();

			if( bResult == false)
			{
				MethodExecStatus = Types.eMethodExecStatus.eFailed;
				MethodExecutionFinished();
			}
		}

		/// <summary>
		/// Allowed moves follow the normal order, plus self-loops in the two waiting states; any
		/// other move, such as WaitDuration back to WaitResponse, forces enMsFinal and returns
		/// false.
		/// </summary>
		private bool ChangeState(enumStateMachine newState)
		{
			bool bResult = false;
			switch (_enState)
			{
				case enumStateMachine.enMsIdle:
				{
					switch (newState)
					{
						case enumStateMachine.enMsReformNetworkStart:	
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumStateMachine.enMsReformNetworkStart:
				{
					switch (newState)
					{
						case enumStateMachine.enMsReformNetworkWaitResponse:
						case enumStateMachine.enMsFinal:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumStateMachine.enMsReformNetworkWaitResponse:
				{
					switch (newState)
					{
						case enumStateMachine.enMsReformNetworkWaitCmd48PollStart:
						case enumStateMachine.enMsFinal:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumStateMachine.enMsReformNetworkWaitCmd48PollStart:
				{
					switch (newState)
					{
						case enumStateMachine.enMsReformNetworkWaitCmd48PollStart:
						case enumStateMachine.enMsReformNetworkStartWaitDuration:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumStateMachine.enMsReformNetworkStartWaitDuration:
				{
					switch (newState)
					{
						case enumStateMachine.enMsReformNetworkWaitDuration:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumStateMachine.enMsReformNetworkWaitDuration:
				{
					switch (newState)
					{
						case enumStateMachine.enMsReformNetworkWaitDuration:
						case enumStateMachine.enMsFinal:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				case enumStateMachine.enMsFinal:
				{
					switch (newState)
					{
						case enumStateMachine.enMsIdle:
						{
							bResult = true;
							break;
						}
					}
					break;
				}

				default :
					break;
			}

			if (bResult == true)
			{
				this._enState = newState;
			}
			else
			{
				this._enState = enumStateMachine.enMsFinal;
			}
			
			return bResult;
		}

        /// <summary>
		/// Timer callback which is called every second. 
		/// If the timer goes out of time for the one of the state, the method execution finishes
		/// </summary>
		/// <param name="sender"></param>
        private void OnReformNetworkTimer(object sender)
	   {
			// Ticks in any other state, including StartWaitDuration, are ignored; a false result
			// also stops the progress bar before the method is marked failed.
			if (this._enState == enumStateMachine.enMsReformNetworkWaitCmd48PollStart ||
				this._enState == enumStateMachine.enMsReformNetworkWaitDuration)
			{
				if (ExecuteState() == false)
				{
					Progress.Stop();
					MethodExecStatus = Types.eMethodExecStatus.eFailed;
					MethodExecutionFinished();
				}
			}


	   }
	}
}
