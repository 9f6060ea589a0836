// Stand-in for the map's animation player, part of the outside map library, which cannot be had
// here. It draws nothing: it walks the steps of AnimateService on a timer and reports each step it
// would show through AnimTimer.
using System;
using System.Threading;
using LANNOLOR.Services;

namespace LANNOLOR.MapSuite.DesktopEdition
{
    public static class AsyncAnimationManager
    {
        private const int MinInterval = 50;
        private const int MaxInterval = 4000;
        private static readonly object _lock = new object();
        private static readonly Timer _timer = new Timer(OnTick);
        private static int _interval = 500;
        private static int _current = -1;
        private static bool _playing;

        static AsyncAnimationManager()
        {
            AnimateService.Instance.AnimationStateChanged += (sender, e) =>
            {
                if (e.Value == AnimateState.Playing)
                    Play();
                else if (e.Value == AnimateState.Stopped)
                    AnimStop();
            };
        }

        /// <summary>
        /// Called with the zero-based index of each step shown.
        /// </summary>
        public static Action<object> AnimTimer { get; set; }

        /// <summary>
        /// Raised on the timer's thread after the last step has been shown.
        /// </summary>
        public static event EventHandler AnimationFinished;

        private static void Play()
        {
            lock (_lock)
            {
                _playing = true;
                _timer.Change(0, _interval);
            }
        }

        private static void OnTick(object state)
        {
            lock (_lock)
            {
                if (!_playing) return;
                if (_current + 1 < AnimateService.Instance.StepsCount)
                {
                    Show(_current + 1);
                    return;
                }
                AnimStop();
            }
            if (AnimationFinished != null)
                AnimationFinished(null, EventArgs.Empty);
        }

        private static void Show(int index)
        {
            _current = index;
            if (AnimTimer != null)
                AnimTimer(index);
        }

        /// <summary>
        /// Stops playing and keeps the step shown.
        /// </summary>
        public static void AnimPause()
        {
            lock (_lock)
            {
                _playing = false;
                _timer.Change(Timeout.Infinite, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Stops playing; the next play starts from the first step.
        /// </summary>
        public static void AnimStop()
        {
            lock (_lock)
            {
                AnimPause();
                _current = -1;
            }
        }

        public static void AnimToStep(int index)
        {
            lock (_lock)
            {
                Show(index);
            }
        }

        public static void AnimStepForward()
        {
            lock (_lock)
            {
                if (_current + 1 < AnimateService.Instance.StepsCount)
                    Show(_current + 1);
            }
        }

        public static void AnimStepBackward()
        {
            lock (_lock)
            {
                if (_current > 0)
                    Show(_current - 1);
            }
        }

        public static void AnimSpeedup()
        {
            ChangeInterval(_interval / 2);
        }

        public static void AnimSlowdown()
        {
            ChangeInterval(_interval * 2);
        }

        private static void ChangeInterval(int interval)
        {
            lock (_lock)
            {
                _interval = Math.Max(MinInterval, Math.Min(MaxInterval, interval));
                if (_playing)
                    _timer.Change(_interval, _interval);
            }
        }
    }
}
