using System.Collections.Generic;
using System.Diagnostics;

namespace VCLib
{
	/// <summary>
	/// Stopwatch used to profile IFeature.Save: GetTime returns the milliseconds elapsed since
	/// construction or the last Reset; m_Times holds the totals.
	/// </summary>
	public class TimeCounter
	{
		public static List<double> m_Times;
		private Stopwatch watch = Stopwatch.StartNew();

		public void Reset()
		{
			watch.Reset();
			watch.Start();
		}

		public double GetTime()
		{
			return watch.Elapsed.TotalMilliseconds;
		}
	}
}
