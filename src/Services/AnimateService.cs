using System;
using System.Collections.Generic;
using System.Linq;

namespace LANNOLOR.Services
{
    public enum AnimateState
    {
        Stopped,
        Playing,
        Paused
    }

    /// <summary>
    /// The time steps of one animated file.
    /// </summary>
    public class TsTimeAxis : List<DateTime>
    {
        /// <summary>
        /// Lets a whole list of steps be given in a collection initializer.
        /// </summary>
        public void Add(IEnumerable<DateTime> dateTimes)
        {
            AddRange(dateTimes);
        }
    }

    /// <summary>
    /// The animation state shared by the animation bar, the animation player and the map.
    /// </summary>
    public class AnimateService
    {
        private static AnimateService _instance;

        private AnimateService()
        {
            AnimatedFiles = new List<string>();
            TimeAxes = new Dictionary<string, TsTimeAxis>();
        }

        public static AnimateService Instance
        {
            get { return _instance ?? (_instance = new AnimateService()); }
        }

        public event EventHandler<EventArgs<AnimateState>> AnimationStateChanged;

        /// <summary>
        /// Raised with the 1-based step the map should show.
        /// </summary>
        public event EventHandler<EventArgs<int>> StepMoved;

        public event EventHandler AnimationAxesChanged;

        public AnimateState AnimationState { get; private set; }

        /// <summary>
        /// Paths of the files the map animates.
        /// </summary>
        public IList<string> AnimatedFiles { get; private set; }

        /// <summary>
        /// The time axis of each animated file, by path.
        /// </summary>
        public IDictionary<string, TsTimeAxis> TimeAxes { get; private set; }

        /// <summary>
        /// The number of steps of the longest axis.
        /// </summary>
        public int StepsCount { get; private set; }

        public void OnAnimationStateChanged(AnimateState state)
        {
            AnimationState = state;
            if (AnimationStateChanged != null)
                AnimationStateChanged(this, new EventArgs<AnimateState>(state));
        }

        public void OnStepMoved(int step)
        {
            if (StepMoved != null)
                StepMoved(this, new EventArgs<int>(step));
        }

        public void OnApplyAxesChange(Dictionary<string, TsTimeAxis> axes)
        {
            foreach (var axis in axes)
            {
                TimeAxes[axis.Key] = axis.Value;
            }
            StepsCount = TimeAxes.Values.Select(axis => axis.Count).DefaultIfEmpty(0).Max();
            if (AnimationAxesChanged != null)
                AnimationAxesChanged(this, EventArgs.Empty);
        }
    }
}
