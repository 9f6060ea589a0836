/*
 * A Windows Forms toolbar that drives a stepped animation through the shared AnimateService
 * singleton and the static AsyncAnimationManager. A click on a mapped button is looked up in
 * AniButtonDic and handed to DoAnimationAction, which calls the manager and reports state to the
 * service. The manager calls back UpdateTimeStep with its step index, which stores that index plus
 * one in AxisTimeNum and uses BeginInvoke to announce the step on the UI thread; AnimationFinished
 * is handled the same way with AnimationReset. UpdateButtonState derives each mapped button's
 * Enabled flag from the running flag, the current step and the service's step count, then raises
 * AnimationButtonStatusChanged with a snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LANNOLOR.MapSuite.DesktopEdition;
using LANNOLOR.ResultPresenter.ResultTocControl.Interface;
using LANNOLOR.Services;

namespace LANNOLOR.ResultPresenter.ResultTocControl
{
    public partial class AnimationBar : UserControl
    {
        #region private fields

        /// <summary>
        /// Backing delegate for AnimationButtonStatusChanged; the accessors only change it through
        /// Interlocked.CompareExchange.
        /// </summary>
        private EventHandler<EventArgs<IDictionary<AniBarButton, bool>>> AnimationButtonStatusChangeHandler;

        private delegate void ToUiThreadDelegate();

        /// <summary>
        /// Shared singleton; the constructor subscribes to AnimationAxesChanged and Dispose
        /// unsubscribes, so the service does not keep a disposed bar alive.
        /// </summary>
        private AnimateService _animateService;

        /// <summary>
        /// Increment applied by MoveStepOn; AnimationReset sets it back to 1.
        /// </summary>
        private int _animStep;

        /// <summary>
        /// Set by AnimationRun and cleared by Pause and AnimationReset; it gates MoveStepOn and
        /// decides which buttons are enabled.
        /// </summary>
        private bool _isTimerRunning;

        /// <summary>
        /// Created without a due time, so it does not fire until AnimationRun starts it;
        /// AnimationReset halts it with Change(-1, -1).
        /// </summary>
        private readonly System.Threading.Timer _animTimer;

        #endregion

        #region public proppties

        /// <summary>
        /// Only these eight buttons are routed and toggled here; tButtonAnimTool is not a key, so
        /// its Enabled state is left alone.
        /// </summary>
        public readonly IDictionary<ToolStripButton, AniBarButton> AniButtonDic;

        /// <summary>
        /// Step shown on the axis; UpdateTimeStep keeps it one above the manager's index, and
        /// AnimationReset sets it to 0.
        /// </summary>
        public int AxisTimeNum { get; set; }

        public int TotalTimeSteps 
        {
            get { return _animateService.StepsCount; }
        }

        #endregion

        #region event
        public event EventHandler<EventArgs<IDictionary<AniBarButton, bool>>> AnimationButtonStatusChanged
        {
            add
            {
                // If another thread changes the field between the read and the exchange,
                // CompareExchange returns that newer delegate, the loop sees it differs from
                // compareBase and retries, so no concurrent add is lost.
                var currentHandler = AnimationButtonStatusChangeHandler;
                EventHandler<EventArgs<IDictionary<AniBarButton, bool>>> compareBase;
                do
                {
                    compareBase = currentHandler;
                    EventHandler<EventArgs<IDictionary<AniBarButton, bool>>> newEventHandle =
                        (EventHandler<EventArgs<IDictionary<AniBarButton, bool>>>) Delegate.Combine(compareBase, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref AnimationButtonStatusChangeHandler, newEventHandle, compareBase);
                } while (currentHandler != compareBase);
            }

            remove
            {
                var currentHandler = AnimationButtonStatusChangeHandler;
                EventHandler<EventArgs<IDictionary<AniBarButton, bool>>> compareBase;
                do
                {
                    compareBase = currentHandler;
                    EventHandler<EventArgs<IDictionary<AniBarButton, bool>>> newEventHandle =
                        (EventHandler<EventArgs<IDictionary<AniBarButton, bool>>>)Delegate.Remove(compareBase, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref AnimationButtonStatusChangeHandler, newEventHandle, compareBase);
                } while (currentHandler != compareBase);
            }
        }
        #endregion


        /// <summary>
        /// InitializeComponent must run first because the dictionary below is keyed on the button
        /// instances it creates.
        /// </summary>
        public AnimationBar()
        {
            InitializeComponent();
            AxisTimeNum = 0;
            _animStep = 1;
            _animateService = AnimateService.Instance;
            _animateService.AnimationAxesChanged += AnimateService_AnimationAxesChanged;
            _animTimer = new System.Threading.Timer(MoveTimeStep);
            AniButtonDic = new Dictionary<ToolStripButton, AniBarButton>()
            {
                {tButtonRun,AniBarButton.Run},
                {tButtonStop,AniBarButton.Stop},
                {tButtonPause,AniBarButton.Pause},
                {tButtonFaster,AniBarButton.Faster},
                {tButtonSlower,AniBarButton.Slower},
                {tButtonPrev,AniBarButton.Previous},
                {tButtonNext,AniBarButton.Next},
                {tButtonRewind,AniBarButton.Back2Start},
            };

            InitializeAsyncAnimation();
        }

        #region Event handlers
        /// <summary>
        /// Every mapped button starts disabled and stays so until UpdateButtonState runs, for
        /// example after the axes change.
        /// </summary>
        private void AnimationBar_Load(object sender, EventArgs e)
        {
           foreach (var item in AniButtonDic)
           {
               item.Key.Enabled = false;
               item.Key.Click += AniButton_Click;
           } 
        }

        private void AnimateService_AnimationAxesChanged(object sender, EventArgs e)
        {
            AnimationReset();
        }

        /// <summary>
        /// The handler is only attached to dictionary keys, so the lookup guard just ignores any
        /// other sender.
        /// </summary>
        private void AniButton_Click(object sender, EventArgs e)
        {
            var actionButton = (ToolStripButton)sender;
            if (!AniButtonDic.ContainsKey(actionButton))
            {
                return;
            }
            DoAnimationAction(AniButtonDic[actionButton]);
        }


        #endregion


        #region public methods

        /// <summary>
        /// Returns to step 0 at step size 1, halts the timer, tells the service Stopped and
        /// refreshes the buttons; it runs on axes change, on finish, on Stop and when MoveStepOn
        /// passes the last step.
        /// </summary>
        public void AnimationReset()
        {
            AxisTimeNum = 0;
            _animStep = 1;
            _isTimerRunning = false;
            _animTimer.Change(-1,-1);
            AnimateService.Instance.OnAnimationStateChanged(AnimateState.Stopped);
            UpdateButtonState();
        }

        /// <summary>
        /// The timer starts at once with a 500 ms period; button state is refreshed before the
        /// service hears Playing.
        /// </summary>
        public void AnimationRun()
        {
            _isTimerRunning = true;
            _animTimer.Change(0, 500);
            UpdateButtonState();
            AnimateService.Instance.OnAnimationStateChanged(AnimateState.Playing);
        }

        /// <summary>
        /// A negative index means use AxisTimeNum. With 10 steps, stopped at step 1: Run and Next
        /// are on, Prev and Rewind off (1 &gt; 1 fails); at step 10 Next turns off. While running,
        /// Pause, Stop, Slower and Faster are on and the rest off.
        /// </summary>
        public void UpdateButtonState(int cStepIndex = -1)
        {
            if (cStepIndex < 0)
            {
                cStepIndex = AxisTimeNum;
            }
            tButtonRun.Enabled = !_isTimerRunning && TotalTimeSteps > 0;
            tButtonPause.Enabled = _isTimerRunning;
            tButtonRewind.Enabled = tButtonRun.Enabled && cStepIndex > 1;
            tButtonStop.Enabled = _isTimerRunning || AnimateService.Instance.AnimationState == AnimateState.Paused;
            tButtonNext.Enabled = tButtonRun.Enabled && cStepIndex < TotalTimeSteps;
            tButtonPrev.Enabled = tButtonRun.Enabled && cStepIndex > 1;
            tButtonSlower.Enabled = _isTimerRunning;
            tButtonFaster.Enabled = _isTimerRunning;
            if (AnimationButtonStatusChangeHandler != null)
            {
                // Listeners get a copy keyed by AniBarButton rather than the ToolStripButtons
                // themselves.
                IDictionary<AniBarButton,bool> aniBtnStatsDic = AniButtonDic.ToDictionary(aButton => aButton.Value, aButton => aButton.Key.Enabled);
                AnimationButtonStatusChangeHandler(this, new EventArgs<IDictionary<AniBarButton, bool>>(aniBtnStatsDic));
            }
        }

        #endregion


        #region private methods

        private void MoveTimeStep(object obj)
        {
        }

        /// <summary>
        /// Move time-step forward, reset the animation at the end
        /// </summary>
        protected void MoveStepOn()
        {
            // Steps stop at index TotalTimeSteps - 1. With 5 steps and step size 2, AxisTimeNum 3
            // becomes 5, is clamped to 4 and announced; the next call fails the test and resets.
            if (!_isTimerRunning) return;
            if (AxisTimeNum < TotalTimeSteps - 1)
            {
                AxisTimeNum += _animStep;
                if (AxisTimeNum >= TotalTimeSteps)
                {
                     AxisTimeNum = TotalTimeSteps - 1;
                }
                AnimateService.Instance.OnStepMoved(AxisTimeNum);
                return;
            }
            AnimationReset();
        }
        #endregion

        #region Asynchronize Animation
        private void InitializeAsyncAnimation()
        {
            // Plain assignment, so this bar replaces any callback set earlier on the static
            // manager.
            AsyncAnimationManager.AnimTimer = UpdateTimeStep;
            AsyncAnimationManager.AnimationFinished += AsyncAnimationManager_AnimationFinished;
        }

        void AsyncAnimationManager_AnimationFinished(object sender, EventArgs e)
        {
            // BeginInvoke queues the reset on the control's UI thread and returns without waiting.
            this.BeginInvoke(new ToUiThreadDelegate(AnimationReset));
        }

        private void UpdateTimeStep(Object obj)
        {
            // The manager's index is parsed from its string form and shifted by one, so index 0
            // becomes step 1; a non-numeric value throws FormatException.
            AxisTimeNum = int.Parse(obj.ToString()) + 1;
            this.BeginInvoke(new ToUiThreadDelegate(UpdateStepOn));
        }

        protected void UpdateStepOn()
        {
            AnimateService.Instance.OnStepMoved(AxisTimeNum);
        }
        #endregion

        #region animation action

        public void DoAnimationAction(AniBarButton aniAction)
        {
            switch (aniAction)
            {
                case AniBarButton.Run:
                    AnimationRun(); //continue to play
                    break;
                case AniBarButton.Pause:
                    // Clearing the flag before the refresh turns Pause off; Stop stays enabled
                    // because the service state is now Paused.
                    _isTimerRunning = false;
                    AsyncAnimationManager.AnimPause();
                    AnimateService.Instance.OnAnimationStateChanged(AnimateState.Paused);
                    UpdateButtonState();
                    break;
                case AniBarButton.Stop:
                    //stop the animation
                    AsyncAnimationManager.AnimStop();
                    // Past step 1, the manager goes to index 0 and step 1 is announced; at step 0
                    // nothing is announced. AnimationReset then sets AxisTimeNum to 0.
                    if (AxisTimeNum > 1)
                    {
                        AsyncAnimationManager.AnimToStep(0);
                        AxisTimeNum = 1;
                    }
                    if (AxisTimeNum == 1)
                    {
                        AnimateService.Instance.OnStepMoved(1);
                    }
                    //reset animation
                    AnimationReset();
                    break;
                case AniBarButton.Slower:
                    AsyncAnimationManager.AnimSlowdown();
                    break;
                case AniBarButton.Faster:
                    AsyncAnimationManager.AnimSpeedup();
                    break;
                case AniBarButton.Previous:
                    AsyncAnimationManager.AnimStepBackward();
                    // Buttons are only refreshed when AxisTimeNum is 1 or TotalTimeSteps - 1; at
                    // other steps the Enabled states are left unchanged.
                    if (AxisTimeNum == 1 || AxisTimeNum == (TotalTimeSteps - 1))
                    {
                        UpdateButtonState();
                    }
                    break;
                case AniBarButton.Next:
                    // From any state other than Paused or Playing, such as Stopped, the service is
                    // first switched to Paused, so stepping counts as paused and Stop becomes
                    // available.
                    if (
                        AnimateService.Instance.AnimationState != AnimateState.Paused &&
                        AnimateService.Instance.AnimationState != AnimateState.Playing)
                    {
                        AnimateService.Instance.OnAnimationStateChanged(AnimateState.Paused);
                    }
                    AsyncAnimationManager.AnimStepForward();
                    if (AxisTimeNum == 2 || AxisTimeNum == TotalTimeSteps)
                    {
                        UpdateButtonState();
                    }
                    break;
                case AniBarButton.Back2Start:
                    // Index 0 matches step 1 under the plus-one mapping; at step 1 the refresh
                    // disables Prev and Rewind.
                    AsyncAnimationManager.AnimToStep(0);
                    AxisTimeNum = 1;
                    UpdateButtonState();
                    break;
                default:
                    break;
            }
        }
        #endregion

    }
}
