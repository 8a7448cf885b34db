using System;
using System.Drawing;
using System.Windows.Forms;

namespace LaUnch
{
	/// <summary>
	/// Reports the pointer's moves anywhere on the screen, in screen coordinates. The position is
	/// polled by a Forms timer, so MouseMove is raised on the thread that subscribed first.
	/// </summary>
	public static class MouseCapture
	{
		public class MouseCaptureEventArgs : EventArgs
		{
			public MouseCaptureEventArgs(int x, int y)
			{
				X = x;
				Y = y;
			}

			public int X { get; private set; }
			public int Y { get; private set; }
		}

		private static EventHandler<MouseCaptureEventArgs> mouseMove;
		private static Timer timer;
		private static Point last;

		public static event EventHandler<MouseCaptureEventArgs> MouseMove
		{
			add
			{
				mouseMove += value;
				if (timer == null)
				{
					last = Control.MousePosition;
					timer = new Timer();
					timer.Interval = 50;
					timer.Tick += new EventHandler(timer_Tick);
					timer.Start();
				}
			}
			remove
			{
				mouseMove -= value;
			}
		}

		private static void timer_Tick(object sender, EventArgs e)
		{
			Point p = Control.MousePosition;
			if (p != last)
			{
				last = p;
				EventHandler<MouseCaptureEventArgs> handler = mouseMove;
				if (handler != null)
					handler(null, new MouseCaptureEventArgs(p.X, p.Y));
			}
		}
	}
}
