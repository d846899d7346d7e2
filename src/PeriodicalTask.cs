/*
 * Runs a subclass's Process method over and over on a System.Timers.Timer, and tracks whether the
 * task is running and when it last ran. Start creates the timer on first use and starts it. Stop
 * halts it, and each Elapsed tick stamps LastProcessTime before calling Process. NextProcessTime
 * is derived from that stamp plus Interval. The Error, Processing and Processed events fire only
 * when a caller or subclass invokes the matching On method, since timer_Elapsed calls Process
 * alone.
 */
using System;
using System.Timers;

namespace UFIDA.Retail.Utility
{
    /// <summary>
    /// 定期任务
    /// </summary>
    public abstract class PeriodicalTask
    {
        /// <summary>
        /// Created lazily by Start and reused after Stop, so a later Start resumes the same
        /// instance.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// Milliseconds. It is read only when Start first creates the timer, so changing it
        /// afterwards does not alter an existing timer's period.
        /// </summary>
        private long interval;//定义任务执行的周期
        private bool enabled = true;
        /// <summary>
        /// Set by Start and Stop only; Process running or finishing does not change it.
        /// </summary>
        private bool isRunning;//标记任务运行状态
        private DateTime lastProcessTime = DateTime.MinValue;//任务的最后执行时间

        private string errorMessage;
        /// <summary>
        /// Called on every Elapsed tick. No SynchronizingObject is set, so it runs on a thread-pool
        /// thread and can overlap a previous call if that call takes longer than Interval.
        /// </summary>
        protected abstract void Process();//任务处理逻辑

        public System.Timers.Timer Timer
        {
            get { return timer; }
            set { timer = value; }
        }
        /// <summary>
        /// 定义任务执行周期
        /// </summary>
        public long Interval
        {
            get
            {
                return interval;
            }
            set
            {
                interval = value;
            }
        }

        /// <summary>
        /// 控制任务是否使能
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }

            set
            {
                enabled = value;
            }
        }

        public bool IsRunning
        {
            get
            {
                return isRunning;
            }

            set
            {
                isRunning = value;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }

            set
            {
                errorMessage = value;
            }
        }

        /// <summary>
        /// 任务的最后处理时间
        /// </summary>
        public DateTime LastProcessTime
        {
            get
            {

                return lastProcessTime;
            }

            set
            {
                lastProcessTime = value;
            }
        }

        /// <summary>
        /// 下一个任务执行的时间
        /// </summary>
        public DateTime NextProcessTime
        {
            get
            {
                // Example: a last run at 10:00:00 with Interval 60000 gives 10:01:00. Before the
                // first Start the base is DateTime.MinValue, so the result is just Interval past
                // that.
                return lastProcessTime.AddMilliseconds(Interval);
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PeriodicalTask()
        {
        }

        /// <summary>
        /// 启动任务
        /// </summary>
        public virtual void Start()
        {
            // A disabled task never creates or starts its timer, and IsRunning stays false.
            if (!Enabled)
            {
                return;
            }

            if (timer == null)
            {
                // The Timer constructor takes a double and throws ArgumentException when Interval
                // is zero or negative. AutoReset defaults to true, so the timer keeps firing until
                // it is stopped.
                timer = new System.Timers.Timer(Interval);
                timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            }

            //开启定时器
            //定时操作由timer_Elapsed处理
            timer.Start();
            // Stamping the start time makes the first NextProcessTime equal to when the first tick
            // is due.
            LastProcessTime = DateTime.Now;

            IsRunning = true;
        }

        /// <summary>
        /// 暂停任务
        /// </summary>
        public virtual void Stop()
        {
            // A task that was never started has no timer to stop, so the call does nothing.
            if (timer == null)
            {
                return;
            }

            timer.Stop();

            IsRunning = false;
        }

        /// <summary>
        /// 任务处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            //记录下任务的最后执行时间
            LastProcessTime = DateTime.Now;

            //任务处理
            Process();
        }


        #region 事件处理
        /// <summary>
        /// None of these events is raised by the class's own timer path. They fire only through
        /// OnError, OnProcessing and OnProcessed, which subclasses or callers invoke.
        /// </summary>
        public event EventHandler Error;
        public event EventHandler Processing;
        public event EventHandler Processed;

        public virtual void OnError(EventArgs e)
        {
            if (Error != null)
            {
                Error(this, e);
            }
        }

        public virtual void OnProcessing(EventArgs e)
        {
            if (Processing != null)
            {
                Processing(this, e);
            }
        }

        public virtual void OnProcessed(EventArgs e)
        {
            if (Processed != null)
            {
                Processed(this, e);
            }
        }

        #endregion
    }

    /// <summary>
    /// Eight ushort fields ordered year, month, day-of-week, day, hour, minute, second and
    /// millisecond. A C# struct defaults to sequential layout, so this order is also the order in
    /// memory.
    /// </summary>
    public struct SystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMiliseconds;
    }
}
