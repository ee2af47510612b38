/*
 * Drives a periodic refresh from two observed device variables: one sets the cycle length and the
 * other switches the cycle on or off. The constructor stores the three caller delegates, creates a
 * Windows Forms timer in the given container and registers both observers through the add-observer
 * delegate. The observer handlers start, stop and re-time the timer. Each tick calls the
 * notification delegate only when the controller is active and the can-execute delegate returns
 * true. The _activated flag is the state shared by the observer handlers, the tick handler and
 * Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenbeFen.GenericUI.Framework.Observation;
using DeviceDriver;
using SDKTYPELIBLib;

namespace PeltaNo.Common
{
    public class AutoRefreshController : IDisposable
    {
        private const int MillisecondsInOneSecond = 1000;

        private AddObserverDelegate _addObserverFunction;
        private AutoRefreshNotificationDelegate _autoRefreshNotificationFunction;
        private CanExecuteAutoRefreshDelegate _canExecuteAutoRefreshFunction;
        /// <summary>
        /// True from a nonzero flags value until the next zero one; while it is false, ticks do
        /// nothing.
        /// </summary>
        private bool _activated;

        private Timer _timer;

        public delegate void AutoRefreshNotificationDelegate();
        public delegate bool CanExecuteAutoRefreshDelegate();

        public bool Activated()
        {
            return _activated;
        }

        /// <summary>
        /// The timer is stopped only when _activated says it is running, but it is always disposed;
        /// the container passed to the constructor also holds it.
        /// </summary>
        public void Dispose()
        {
            if (_activated)
            {
                _activated = false;
                _timer.Stop();
            }

            _timer.Dispose();
        }

        public AutoRefreshController(IContainer userInterfaceContainer, AddObserverDelegate addObserverFunction,
                                     AutoRefreshNotificationDelegate autoRefreshNotificationFunction, CanExecuteAutoRefreshDelegate canExecuteAutoRefreshFunction)
        {
            _addObserverFunction = addObserverFunction;
            _autoRefreshNotificationFunction = autoRefreshNotificationFunction;
            _canExecuteAutoRefreshFunction = canExecuteAutoRefreshFunction;

            Initialize(userInterfaceContainer);
        }

        /// <summary>
        /// The timer is created before the observers are registered because both observer handlers
        /// use _timer.
        /// </summary>
        private void Initialize(IContainer userInterfaceContainer)
        {
            InitializeTimer(userInterfaceContainer);
            AddObservers();
        }

        private void InitializeTimer(IContainer userInterfaceContainer)
        {
            _timer = new Timer(userInterfaceContainer);
            _timer.Tick += timerFunction;
        }

        /// <summary>
        /// Runs on the UI thread, and the can-execute delegate is called on every tick, active or
        /// not. Stopping the timer around the notification keeps ticks from piling up while it
        /// runs. Restarting it makes the next tick come a full interval after the notification
        /// returns.
        /// </summary>
        private void timerFunction(object sender, EventArgs e)
        {
            var userLevelCanExecute = _canExecuteAutoRefreshFunction.Invoke();

            if (_activated)
            {
                if(userLevelCanExecute)
                {
                    _timer.Stop();
                    _autoRefreshNotificationFunction.Invoke();
                    _timer.Start();
                }
            }
        }

        private void AddObservers()
        {
            AddObserver(enumTLO.var_auto_refresh_cycle_time.ToString(), OnSetCycleTime);
            AddObserver(enumTLO.var_auto_refresh_flags.ToString(), OnSetTimeState);
        }

        private bool AddObserver(string varname, ObserverValueChangedEventHandler handler)
        {
            return _addObserverFunction.Invoke(varname, enumSDKAccessType.enumSDKAccessType_Read,
                                               enumSDKStdAttributeObserver.enumSDKStdAttributeObserver_Value, handler);
        }

        private void OnSetTimeState(IObserver sender, CObserverValueChangedEventArgs e)
        {
            // The unboxing cast needs NewValue to be a boxed byte; any other boxed type throws
            // InvalidCastException.
            var state = (byte)e.NewValue;
            if(state > 0)
            {
                _activated = true;
                _timer.Start();
            }
            else
            {
                _activated = false;
                _timer.Stop();
            }
        }

        private void OnSetCycleTime(IObserver sender, CObserverValueChangedEventArgs e)
        {
            // Left unchanged for codes above 4: the longest interval the timer takes.
            var time = int.MaxValue / MillisecondsInOneSecond;
            
            // Example: code 3 gives 300 s, so Interval becomes 300000 ms. Code 7 keeps 2147483 s,
            // which times 1000 is 2147483000 ms and still fits in an int.
            var cycleTimeRange = (byte) e.NewValue;
            switch (cycleTimeRange)
                {
                    case 0:
                        time = 30;
                        break;
                    case 1:
                        time = 60;
                        break;
                    case 2:
                        time = 120;
                        break;
                    case 3:
                        time = 300;
                        break;
                    case 4:
                        time = 600;
                        break;
                }

            _timer.Interval = time * MillisecondsInOneSecond;
        }
    }
}
