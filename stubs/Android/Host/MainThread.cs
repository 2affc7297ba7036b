// Stand-in for the Android host: the app's main (UI) thread, its looper and the phone's clock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Host
{
    public static class MainThread
    {
        class Item { public long Due, Seq; public Action Action; }

        static readonly object gate = new object();
        static List<Item> queue = new List<Item>();
        static long clock, seq;
        static int inFlight;
        static bool running, stopping;
        static Thread thread;
        static readonly Looper context = new Looper();
        static readonly Counting scheduler = new Counting();

        /// <summary>Exceptions thrown by the app on the UI thread or in its tasks, for the screen.</summary>
        internal static readonly List<string> Errors = new List<string>();

        /// <summary>Queues the action on the UI thread, due when the phone clock reaches now + delay.</summary>
        public static void Post(Action action, long delayMillis = 0)
        {
            lock (gate) { queue.Add(new Item { Due = clock + Math.Max(0, delayMillis), Seq = seq++, Action = action }); Monitor.PulseAll(gate); }
        }

        /// <summary>Work in flight off the UI thread (a SOAP call, an image download): the host is not idle until it completes.</summary>
        public static void OperationStarted() { lock (gate) inFlight++; }
        public static void OperationCompleted() { lock (gate) { inFlight--; Monitor.PulseAll(gate); } }

        /// <summary>The phone's clock in milliseconds; it moves only on `wait`.</summary>
        public static long UptimeMillis { get { lock (gate) return clock; } }

        internal static bool IsCurrent => Thread.CurrentThread == thread;

        internal static void Start()
        {
            Stop();
            lock (gate) { queue = new List<Item>(); clock = 0; running = stopping = false; Errors.Clear(); }
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        internal static void Stop()
        {
            if (thread == null) return;
            lock (gate) { stopping = true; Monitor.PulseAll(gate); }
            thread.Join(5000);
            thread = null;
        }

        static Item Next() => queue.Where(i => i.Due <= clock).OrderBy(i => i.Due).ThenBy(i => i.Seq).FirstOrDefault();

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            while (true)
            {
                Item item = null;
                lock (gate)
                {
                    while (!stopping && (item = Next()) == null) Monitor.Wait(gate);
                    if (stopping) return;
                    queue.Remove(item);
                    running = true;
                }
                // Run as a task of the counting scheduler, so tasks the app starts from here are counted too.
                var task = new Task(item.Action);
                try { task.RunSynchronously(scheduler); } catch (Exception e) { Report(e); }
                if (task.IsFaulted) Report(task.Exception.InnerException);
                lock (gate) { running = false; Monitor.PulseAll(gate); }
            }
        }

        internal static void Report(Exception e)
        {
            lock (Errors) Errors.Add(e.GetType().Name + ": " + e.Message + string.Concat((e.StackTrace ?? "").Split('\n').Take(4).Select(l => "\n  " + l.Trim())));
        }

        static bool Idle => !running && inFlight == 0 && scheduler.Count == 0 && Next() == null;

        /// <summary>Waits (real time) until nothing is due, running or in flight; false on time-out.</summary>
        internal static bool WaitIdle(int timeoutMillis)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMillis);
            lock (gate)
                while (!Idle)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero) return false;
                    Monitor.Wait(gate, left);
                }
            return true;
        }

        /// <summary>Runs the action on the UI thread and waits for idle.</summary>
        internal static bool Run(Action action, int timeoutMillis)
        {
            Post(action);
            return WaitIdle(timeoutMillis);
        }

        /// <summary>Moves the clock forward, running what falls due on the way in order.</summary>
        internal static bool Advance(long millis, int timeoutMillis)
        {
            long target;
            lock (gate) target = clock + millis;
            while (true)
            {
                if (!WaitIdle(timeoutMillis)) return false;
                lock (gate)
                {
                    var due = queue.Where(i => i.Due <= target).Select(i => i.Due).DefaultIfEmpty(-1).Min();
                    if (due < 0) { clock = target; return true; }
                    clock = Math.Max(clock, due);
                    Monitor.PulseAll(gate);
                }
            }
        }

        class Looper : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => MainThread.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsCurrent) { d(state); return; }
                using (var done = new ManualResetEventSlim())
                {
                    MainThread.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }
            public override void OperationStarted() => MainThread.OperationStarted();
            public override void OperationCompleted() => MainThread.OperationCompleted();
            public override SynchronizationContext CreateCopy() => this;
        }

        /// <summary>Runs the app's tasks on the thread pool and counts those not yet finished.</summary>
        class Counting : TaskScheduler
        {
            int count;
            public int Count => count;
            protected override void QueueTask(Task task)
            {
                lock (gate) count++;
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    TryExecuteTask(task);
                    if (task.IsFaulted) Report(task.Exception.InnerException);
                    lock (gate) { count--; Monitor.PulseAll(gate); }
                });
            }
            protected override bool TryExecuteTaskInline(Task task, bool wasQueued) => !wasQueued && TryExecuteTask(task);
            protected override IEnumerable<Task> GetScheduledTasks() => Enumerable.Empty<Task>();
        }
    }
}
