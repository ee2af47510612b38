/*
 * Asks the user to confirm a network reform and, if they confirm, stores a reset action value and
 * queues one transaction for it. Handle_Start enters enMsReformNetworkStart, and a declined query
 * goes straight to enMsFinal. Otherwise the method waits in enMsReformNetworkWaitResponse and
 * shows the communication error text if the transaction fails. ChangeState guards each move of
 * _enState, and RunNewState runs the new state immediately, reporting COMM_ERROR on a refused move
 * or a failed step.
 */
namespace DeviceDriver
{
    class CMethodReformNetwork : CMethodBase
    {
        /// <summary>
        /// enMsReformNetworkFin is never entered, because no transition in ChangeState leads to it.
        /// </summary>
        enum enumMethodState
        {
            enMsIdle = 0,
            enMsReformNetworkStart,
            enMsReformNetworkWaitResponse,
            enMsReformNetworkFin,
            enMsFinal
        };

        enumMethodState _enState = enumMethodState.enMsIdle;



        // constructor

        public CMethodReformNetwork(int attrid, CDataBase db, CProgress progress, Types.tMethodExecCallBack callBack)
            : base(attrid, db, progress, callBack)
        {

        }

        protected override void Handle_Start()
        {
            RunNewState(enumMethodState.enMsReformNetworkStart);
        }


        protected override bool Handle_ExecuteState()
        {
            bool iRet = true;

            switch (_enState)
            {
                case enumMethodState.enMsIdle:
                    iRet = false;
                    break;

                case enumMethodState.enMsReformNetworkStart:
                    // Declining is not an error: enMsFinal is reached without setting an error
                    // status.
                    if (!UserQuery("Reform network? Depending on the network size, this might take 60 minutes."))
                    {
                        RunNewState(enumMethodState.enMsFinal);
                        break;
                    }

                    // The wait state is set before the transaction is queued so that the reply is
                    // handled in it. The value is stored before AddMethodTransaction is called for
                    // the same variable.
                    ChangeState(enumMethodState.enMsReformNetworkWaitResponse);

                    SetValue(TOnOfflineIndex, enumTLO.var_reset_action, 4);
                    AddMethodTransaction(CConsts.GetEnumDescription(enumTLO.var_reset_action), null, true, true);

                    break;

                case enumMethodState.enMsReformNetworkWaitResponse:

                    // A failure is only shown to the user. The method still ends through enMsFinal
                    // without setting COMM_ERROR here.
                    if (ComSuccess == false)
                    {
                        UserMessage(MergeLangs("Failed with error:", ComErrorText()));
                    }

                    RunNewState(enumMethodState.enMsFinal);
                    break;


                case enumMethodState.enMsFinal:
                    
                    MethodExecutionFinished();
                    ChangeState(enumMethodState.enMsIdle);
                    break;

                default:
                    iRet = false;
                    break;
            }

            return iRet;
        }

        void RunNewState(enumMethodState newState)
        {
            bool iRet = false;

            iRet = ChangeState(newState);

            if (iRet)
            {
                iRet = ExecuteState();
            }

            if (!iRet)
            {
                MethodExecStatus = Types.eMethodExecStatus.COMM_ERROR;
                MethodExecutionFinished();
            }
        }

        /// <summary>
        /// Unlike the read methods, enMsIdle may only move to enMsReformNetworkStart. A direct jump
        /// from idle to enMsFinal is refused, which still forces enMsFinal but returns false.
        /// </summary>
        bool ChangeState(enumMethodState newState)
        {
            bool iRet = false;

            switch (_enState)
            {
                case enumMethodState.enMsIdle:
                    switch (newState)
                    {
                        case enumMethodState.enMsReformNetworkStart:
                            iRet = true;
                            break;
                    };
                    break;

                case enumMethodState.enMsReformNetworkStart:
                    switch (newState)
                    {
                        case enumMethodState.enMsReformNetworkWaitResponse:
                        case enumMethodState.enMsFinal:
                            iRet = true;
                            break;
                    };
                    break;

                case enumMethodState.enMsReformNetworkWaitResponse:
                    switch (newState)
                    {
                        case enumMethodState.enMsFinal:
                            iRet = true;
                            break;
                    };
                    break;

                case enumMethodState.enMsFinal:
                    iRet = (newState == enumMethodState.enMsIdle);
                    break;
            };

            if (iRet)
            {
                _enState = newState;
            }
            else
            {
                _enState = enumMethodState.enMsFinal;
            }

            return iRet;
        }
    }
}
