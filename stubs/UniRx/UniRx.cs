// Stand-in for the UniRx plugin (UniRx), handed on to the NuGet package System.Reactive: timers run
// on a scheduler that the engine stand-in's frame loop advances by the scaled frame time, so their
// callbacks come on the frame loop's thread, whichever thread scheduled them.
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using UnityEngine;
using Rx = System.Reactive.Linq.Observable;

namespace UniRx
{
    internal sealed class FrameScheduler : IScheduler
    {
        internal static readonly FrameScheduler Instance = new FrameScheduler();
        internal static Subject<long> updates = new Subject<long>();
        readonly object gate = new object();
        readonly List<Work> queue = new List<Work>();
        double seconds;

        class Work
        {
            internal double due;
            internal Action run;
            internal bool cancelled;
        }

        static FrameScheduler()
        {
            Engine.AddFrameHook(Instance.Step, Instance.Clear);
        }

        /// <summary>
        /// Counts the scaled frame time from a fixed start, unlike UniRx's schedulers, whose Now is
        /// the current wall-clock time.
        /// </summary>
        public DateTimeOffset Now { get { lock (gate) return new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero).AddSeconds(seconds); } }

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, TimeSpan.Zero, action);
        }

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, dueTime - Now, action);
        }

        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            Work work = new Work();
            work.run = () => action(this, state);
            lock (gate)
            {
                work.due = seconds + Math.Max(0.0, dueTime.TotalSeconds);
                queue.Add(work);
            }
            return Disposable.Create(() => work.cancelled = true);
        }

        void Step()
        {
            // EveryUpdate therefore gives Time.frameCount, unlike UniRx, whose EveryUpdate counts
            // 0, 1, 2 and on from each subscription.
            updates.OnNext(Time.frameCount);
            lock (gate) seconds += Time.deltaTime;
            while (true)
            {
                Work next = null;
                lock (gate)
                {
                    queue.RemoveAll(w => w.cancelled);
                    foreach (Work w in queue)
                    {
                        if (w.due <= seconds && (next == null || w.due < next.due)) next = w;
                    }
                    if (next == null) return;
                    queue.Remove(next);
                }
                try
                {
                    next.run();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }

        void Clear()
        {
            lock (gate) queue.Clear();
            updates = new Subject<long>();
        }
    }

    public static class Observable
    {
        public static IObservable<long> Interval(TimeSpan period) { return Rx.Interval(period, FrameScheduler.Instance); }

        public static IObservable<long> Timer(TimeSpan dueTime) { return Rx.Timer(dueTime, FrameScheduler.Instance); }

        /// <summary>The frame count, once each frame.</summary>
        public static IObservable<long> EveryUpdate() { return FrameScheduler.updates; }

        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, bool> predicate) { return Rx.TakeWhile(source, predicate); }

        public static IObservable<T> TakeWhile<T>(this IObservable<T> source, Func<T, int, bool> predicate) { return Rx.TakeWhile(source, predicate); }

        /// <summary>Ends at the first frame that finds the component destroyed.</summary>
        public static IObservable<T> TakeUntilDestroy<T>(this IObservable<T> source, Component target)
        {
            // Ends only when a later frame finds the component gone, unlike UniRx, which completes
            // from the component's OnDestroy.
            return Rx.TakeUntil(source, Rx.Where(EveryUpdate(), _ => !target));
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return System.ObservableExtensions.Subscribe(source, onNext);
        }
    }

    public static class ObserveExtensions
    {
        /// <summary>The value now, then each frame where it differs.</summary>
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector) where TSource : class
        {
            // Never completes, unlike UniRx, which ends the stream once a source that is a Unity
            // object is destroyed.
            return Rx.Defer(() => Rx.DistinctUntilChanged(Rx.StartWith(Rx.Select(Observable.EveryUpdate(), _ => propertySelector(source)), propertySelector(source))));
        }
    }
}
