/*
 * Measures time in milliseconds with the Windows high-resolution performance counter. The
 * constructor turns the counter frequency into ticks per millisecond, and every conversion divides
 * or multiplies by that value. SetStart sets the reference point for both elapsed readings; until
 * it is called, they measure from tick zero.
 */
using System;
using System.Runtime.InteropServices;

namespace ZenbeFen.EMuxComm
{
	[ComVisible(false)]
	public class CPerformanceTime
	{
		double _frequency;
		long _startTick;
		long _startTickInc;

		[DllImport("kernel32")] static extern int QueryPerformanceCounter( ref long lpPerformanceCount );
		[DllImport("kernel32")] static extern int QueryPerformanceFrequency( ref long lpFrequency );

		public CPerformanceTime()
		{
			long aFrequency = 1;

			QueryPerformanceFrequency( ref aFrequency );

			// Dividing by 1000 gives ticks per millisecond; for example, 10,000,000 ticks per
			// second becomes 10,000.
			_frequency = aFrequency / 1000.0;
		}

		public static long CurrentTimeTick
		{
			get
			{
				long aCurTime = 0;
				QueryPerformanceCounter( ref aCurTime );

				return (aCurTime);
			}
		}


		public double CurrentTimeMS
		{
			get
			{
				long aCurTime = 0;
				QueryPerformanceCounter( ref aCurTime );

				return (aCurTime / _frequency);
			}
		}


		public double TimeElapstMS
		{
			get
			{
				long aCurTime = 0;
				QueryPerformanceCounter( ref aCurTime );

				return ((aCurTime - _startTick) / _frequency);
			}
		}


		/// <summary>
		/// Each read moves the reference point to now, so successive reads return lap times rather
		/// than a running total.
		/// </summary>
		public double TimeElapstIncMS
		{
			get
			{
				long aCurTime = 0;
				QueryPerformanceCounter( ref aCurTime );

				long aTotalElapst = aCurTime - _startTickInc;

				_startTickInc = aCurTime;

				return (aTotalElapst / _frequency);
			}
		}


		public void SetStart()
		{
			long aCurTime = 0;
			QueryPerformanceCounter( ref aCurTime );

			_startTick = aCurTime;
			_startTickInc = aCurTime;
		}


		public long MS2Ticks( double ms )
		{
			// At 10,000 ticks per millisecond, 1.5 ms becomes 15,000 ticks.
			return (Convert.ToInt64( ms * _frequency ));
		}


		public double Ticks2MS( long ticks )
		{
			return (ticks / _frequency);
		}
	}
}
