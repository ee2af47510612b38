/*
 * Drives a periodic refresh from a Windows Forms timer whose interval and on/off state come from
 * two live device variables. The constructor stores three host callbacks, creates the timer inside
 * the given UI container and registers observers for the cycle-time and flags variables. The flags
 * observer starts or stops the timer and records the state in _activated, and the cycle-time
 * observer maps an index to a timer interval. On each tick, if auto refresh is on and the host
 * reports that a refresh can run, the timer is paused, the host's refresh callback runs, and then
 * the timer restarts.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenbeFen.GenericUI.Framework.Observation;

namespace PeltaNo.Common
{
    /// <summary>
    /// Handles the activation and deactivation of the auto refresh mechanism and notify the thre host application when a auto refresh should be done
    /// </summary>
    public class AutoRefreshController: IDisposable
    {
        public delegate void AutoRefreshNotificationDelegate();
        public delegate bool CanExecuteAutoRefreshDelegate();

        private const int MillisecondsInOneSecond = 1000;
        private AutoRefreshNotificationDelegate _autoRefreshNotificationFunction;
        private CanExecuteAutoRefreshDelegate _canExecuteAutoRefreshFunction;
        private AddObserverDelegate _addObserverFunction;
        /// <summary>
        /// Mirrors whether the flags variable last reported a nonzero value. Ticks do nothing while
        /// it is false, and Dispose reads it to decide whether a Stop is needed.
        /// </summary>
        private bool _activated;
        private Timer _timer;

        /// <summary>
        /// Is the timer activated?
        /// </summary>
        /// <returns>true if auto refresh is activated</returns>
        public bool Activated()
        {
            return _activated;
        }

        /// <summary>
        /// Make sure that the timer will be stopped before dispose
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

        public AutoRefreshController (IContainer userInterfaceContainer, 
                                      AddObserverDelegate addObserverFunction,                                     
                                      AutoRefreshNotificationDelegate autoRefreshNotificationFunction, 
                                      CanExecuteAutoRefreshDelegate canExecuteAutoRefreshFunction)
        {
            _addObserverFunction = addObserverFunction;
            _autoRefreshNotificationFunction = autoRefreshNotificationFunction;
            _canExecuteAutoRefreshFunction = canExecuteAutoRefreshFunction;

            Initialize(userInterfaceContainer);        
        }

        private void Initialize(IContainer userInterfaceContainer)
        {
            // The timer is created before the observers are registered because both observer
            // handlers use _timer.
            InitializeTimer(userInterfaceContainer);                
            AddObservers();
        }

        private void InitializeTimer(IContainer userInterfaceContainer)
        {
            _timer = new Timer(userInterfaceContainer);
            _timer.Tick += timerFunction;
        }

        /// <summary>
        /// Runs on the UI thread, because Windows Forms timers raise Tick there. Stopping before
        /// the callback and starting after it restarts the countdown, so the next tick comes one
        /// full interval after the refresh finishes.
        /// </summary>
        private void timerFunction(object sender, EventArgs e)
        {
            // The host is asked on every tick, even when auto refresh is off. A false answer only
            // skips this tick and leaves the timer running.
            bool tableIsWritable = _canExecuteAutoRefreshFunction();
            
            if (_activated)
            {
                if (tableIsWritable)
                {
                    _timer.Stop();
                    _autoRefreshNotificationFunction();
                    _timer.Start();
                }
            }
        }      

        private void AddObservers()
        {
            AddObserver(DeviceDriver.enumTLO.var_auto_refresh_cycle_time.ToString(), OnSetCycleTime);
            AddObserver(DeviceDriver.enumTLO.var_auto_refresh_flags.ToString(), OnSetTimeState);
        }

        private bool AddObserver(string varname, ObserverValueChangedEventHandler handler)
        {
            // Each variable is observed on the live access path for all attribute changes.
            return _addObserverFunction(varname, SDKTYPELIBLib.enumSDKAccessType.ACCESS_LIVE, SDKTYPELIBLib.enumSDKStdAttributeObserver.ALLCHANGES, handler);
        }

        private void OnSetTimeState(IObserver sender, CObserverValueChangedEventArgs e)
        {
            // The unboxing cast requires NewValue to be a boxed byte. Any nonzero flag value
            // counts as on.
            byte status = (byte)e.NewValue;

            if (status > 0)
            {
                _activated = true;
                //start immediately with autorefresh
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
            int intervall = int.MaxValue;
            byte interval_part = (byte)e.NewValue;


            // Maps the index to seconds and then to milliseconds. For example, 3 gives 300 s and
            // an interval of 300000 ms. NewValue must again be a boxed byte.
            switch (interval_part)
            {
                case 0: intervall = 30; break;
                case 1: intervall = 60; break;
                case 2: intervall = 120; break;
                case 3: intervall = 300; break;
                case 4: intervall = 600; break;
            }

            _timer.Interval = intervall * MillisecondsInOneSecond;
        }
    }
}
