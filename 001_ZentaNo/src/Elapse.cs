/*
 * Counts timer ticks: setting asks a Timer to run increment every millisecond starting at once,
 * and timeElapsed returns the ticks counted so far as text.
 */
using System;
using System.Threading;

namespace ZentaNo {
	class Elapse {
		private const int NON_SAMPLING_PERIOD = 1;
		private const int REPETITION          = Int32.MaxValue;
		private int             t;
		private Timer           timer;
		private TimerCallback   task;

		public Elapse() {
		}
		public string timeElapsed() {
			return t.ToString();
		}
		public void increment(Object sender) {
			t += 1;
		}
		public void setting() {
			task  = new TimerCallback(increment);
			timer = new Timer(task, REPETITION, 0, NON_SAMPLING_PERIOD);
		}
	}
}
