// Part of the phone stand-in that hosts the app (what Android's MainActivity and renderers do):
// the UI thread. Android runs all UI work on its main looper; here one thread runs posted work in
// order, with a SynchronizationContext so the app's awaits come back to it. It also tells when the
// app has settled: no work queued or running, no loading indicator open, no HTTP request in flight,
// and nothing of that kind for a short quiet period.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Phone
{
    /// <summary>
    /// The phone's UI thread and its queue of work.
    /// </summary>
    internal sealed class UiThread : IDisposable
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        private readonly Thread _thread;
        private int _busy;

        /// <summary>
        /// Runs on the UI thread after every piece of work (the phone checks which page is on
        /// screen).
        /// </summary>
        public Action AfterWork { get; set; }

        /// <summary>
        /// Called with whatever a piece of work throws; Android would close the app.
        /// </summary>
        public Action<Exception> Crashed { get; set; }

        public UiThread()
        {
            _thread = new Thread(Loop) { IsBackground = true, Name = "phone UI thread" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        /// <summary>
        /// Queues work; after Dispose it is dropped, as on a phone whose app has closed.
        /// </summary>
        public void Post(Action work)
        {
            try
            {
                _queue.Add(work);
                AppActivity.Touch();
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Runs work on the UI thread and waits for its result; its exception is rethrown.
        /// </summary>
        public T Invoke<T>(Func<T> work)
        {
            if (IsCurrent)
                return work();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() =>
            {
                try
                {
                    done.SetResult(work());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            if (!((IAsyncResult)done.Task).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("The phone's UI thread did not answer within 60 s.");
            return done.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action work) => Invoke(() => { work(); return true; });

        /// <summary>
        /// Whether nothing is queued or running on the UI thread.
        /// </summary>
        public bool IsIdle => _queue.Count == 0 && Volatile.Read(ref _busy) == 0;

        private void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new Context(this));
            foreach (var work in _queue.GetConsumingEnumerable())
            {
                Volatile.Write(ref _busy, 1);
                try
                {
                    work();
                    AfterWork?.Invoke();
                }
                catch (Exception e)
                {
                    Crashed?.Invoke(e);
                }
                finally
                {
                    AppActivity.Touch();
                    Volatile.Write(ref _busy, 0);
                }
            }
        }

        public void Dispose()
        {
            _queue.CompleteAdding();
            if (!IsCurrent)
                _thread.Join(TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Sends the app's continuations (await, Post) to the UI thread.
        /// </summary>
        private sealed class Context : SynchronizationContext
        {
            private readonly UiThread _ui;

            public Context(UiThread ui)
            {
                _ui = ui;
            }

            public override void Post(SendOrPostCallback d, object state) => _ui.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => _ui.Invoke(() => d(state));

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    /// <summary>
    /// When the phone last did something, and how many HTTP requests are in flight (seen through
    /// the HttpClient's diagnostic events, so the app needs no change).
    /// </summary>
    internal static class AppActivity
    {
        private static long _last = Stopwatch.GetTimestamp();
        private static int _httpInFlight;
        private static int _listening;

        public static void Touch() => Interlocked.Exchange(ref _last, Stopwatch.GetTimestamp());

        public static int HttpInFlight => Volatile.Read(ref _httpInFlight);

        public static TimeSpan SinceLast => TimeSpan.FromSeconds((Stopwatch.GetTimestamp() - Interlocked.Read(ref _last)) / (double)Stopwatch.Frequency);

        /// <summary>
        /// Starts counting HTTP requests (once per process).
        /// </summary>
        public static void ListenToHttp()
        {
            if (Interlocked.Exchange(ref _listening, 1) != 0)
                return;
            DiagnosticListener.AllListeners.Subscribe(new ListenerObserver());
            // HttpClient creates its listener on the first request, too late to see that one:
            // create it now.
            var handler = typeof(System.Net.Http.HttpClient).Assembly.GetType("System.Net.Http.DiagnosticsHandler");
            if (handler != null)
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(handler.TypeHandle);
        }

        private sealed class ListenerObserver : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                    Interlocked.Increment(ref _httpInFlight);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                    Interlocked.Decrement(ref _httpInFlight);
                Touch();
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }
    }
}
