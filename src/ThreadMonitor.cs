using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Watchdog: each registered thread must call Heartbeat within its time limit. A watcher thread checks
/// every check interval (the shortest registered one) and raises ThradMonitorEventHandler, on the
/// watcher thread, once for each limit a thread misses; the count restarts from the report.
/// </summary>
[Serializable]
public class ThreadMonitor
{
	public enum MonitorFlag
	{
		/// <summary>The entry is watched.</summary>
		ENABLE_CURRENT_THREAD = 1,
	}

	[Serializable]
	public class MonitorParameter
	{
		public Thread mThread;
		public string mName;
		public int mTimeLimit;		// ms allowed between heartbeats
		public int mCheckInterval;	// ms between checks
		public MonitorFlag mFlag;
		public long mLastBeat;

		public MonitorParameter(Thread thread, string name, int timeLimit, int checkInterval, MonitorFlag flag)
		{
			mThread = thread;
			mName = name;
			mTimeLimit = timeLimit;
			mCheckInterval = checkInterval;
			mFlag = flag;
		}
	}

	/// <summary>
	/// StackTrace stays empty: .NET cannot read the stack of another running thread.
	/// </summary>
	public class ThreadMonitorEvent : EventArgs
	{
		public Thread Thread;
		public ThreadState Status;
		public string Name;
		public string StackTrace = string.Empty;
	}

	public event EventHandler<ThreadMonitorEvent> ThradMonitorEventHandler;

	List<MonitorParameter> mParams = new List<MonitorParameter>();
	ManualResetEvent mStopEvent;

	public virtual void Register(MonitorParameter param)
	{
		lock (mParams)
		{
			param.mLastBeat = Environment.TickCount64;
			mParams.Add(param);
		}
	}

	public virtual void Heartbeat(Thread thread)
	{
		lock (mParams)
		{
			foreach (MonitorParameter param in mParams)
			{
				if (param.mThread == thread)
					param.mLastBeat = Environment.TickCount64;
			}
		}
	}

	public virtual void Start()
	{
		if (mStopEvent != null)
			return;
		ManualResetEvent stopEvent = new ManualResetEvent(false);
		mStopEvent = stopEvent;
		Thread watcher = new Thread(() => Watch(stopEvent));
		watcher.IsBackground = true;
		watcher.Name = "ThreadMonitor";
		watcher.Start();
	}

	public virtual void Stop()
	{
		if (mStopEvent == null)
			return;
		mStopEvent.Set();
		mStopEvent = null;
	}

	void Watch(ManualResetEvent stopEvent)
	{
		while (!stopEvent.WaitOne(CheckInterval()))
		{
			List<ThreadMonitorEvent> missed = new List<ThreadMonitorEvent>();
			lock (mParams)
			{
				long now = Environment.TickCount64;
				foreach (MonitorParameter param in mParams)
				{
					if ((param.mFlag & MonitorFlag.ENABLE_CURRENT_THREAD) == 0 || now - param.mLastBeat <= param.mTimeLimit)
						continue;
					param.mLastBeat = now;
					ThreadMonitorEvent ev = new ThreadMonitorEvent();
					ev.Thread = param.mThread;
					ev.Status = param.mThread.ThreadState;
					ev.Name = param.mName;
					missed.Add(ev);
				}
			}
			EventHandler<ThreadMonitorEvent> handler = ThradMonitorEventHandler;
			if (handler != null)
			{
				foreach (ThreadMonitorEvent ev in missed)
					handler(this, ev);
			}
		}
	}

	int CheckInterval()
	{
		int interval = 1000;
		lock (mParams)
		{
			if (mParams.Count > 0)
				interval = int.MaxValue;
			foreach (MonitorParameter param in mParams)
				interval = Math.Min(interval, Math.Max(1, param.mCheckInterval));
		}
		return interval;
	}
}
