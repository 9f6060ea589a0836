/*
 * Drives the animation bar through its buttons and checks two things: the steps the shared
 * AnimateService reports, and which buttons are enabled. A class fixture holds one shown form with
 * the bar and a TsFileControl for every test of AnimationBarTests. Each test instance clears the
 * service's axes and animated files and listens to StepMoved, then unsubscribes in Dispose, so
 * steps from one test do not reach another. Axes are filled through OnApplyAxesChange, and the bar
 * is driven through DoAnimationAction followed by a message pump. A separate class checks that a
 * disposed bar does not keep the animation from finishing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using LANNOLOR.MapSuite.DesktopEdition;
using LANNOLOR.Services;
using Xunit;

namespace LANNOLOR.ResultPresenter.ResultTocControl.Tests
{
    /// <summary>
    /// One animation bar for all the tests: the animation player is shared, as in the viewer.
    /// </summary>
    public class AnimationBarFixture : IDisposable
    {
        public readonly Form Form = new Form();
        public readonly AnimationBar Bar = new AnimationBar();
        public readonly TsFileControl Control = new TsFileControl { Dock = DockStyle.Bottom };

        public AnimationBarFixture()
        {
            Form.Controls.Add(Bar);
            Form.Controls.Add(Control);
            // Showing the form creates the window handles of the bar and the control before any
            // test pumps messages.
            Form.Show();
        }

        public void Dispose()
        {
            // Disposing the form also disposes the bar and control it holds.
            Form.Dispose();
        }
    }

    /// <summary>
    /// xUnit builds a new instance for every test but one fixture for the class, so the form and
    /// bar carry over between tests while _steps starts empty each time.
    /// </summary>
    public class AnimationBarTests : IClassFixture<AnimationBarFixture>, IDisposable
    {
        private readonly AnimationBar _bar;
        private readonly TsFileControl _control;
        private readonly List<int> _steps = new List<int>();

        public AnimationBarTests(AnimationBarFixture fixture)
        {
            _bar = fixture.Bar;
            _control = fixture.Control;
            // The service is one shared instance, so axes and animated files left by an earlier
            // test are cleared before each test.
            AnimateService.Instance.TimeAxes.Clear();
            AnimateService.Instance.AnimatedFiles.Clear();
            AnimateService.Instance.StepMoved += OnStepMoved;
        }

        public void Dispose()
        {
            // Without this, the handler of a finished test would keep adding steps to its old list
            // and keep that instance alive.
            AnimateService.Instance.StepMoved -= OnStepMoved;
        }

        private void OnStepMoved(object sender, EventArgs<int> e)
        {
            _steps.Add(e.Value);
        }

        private bool Enabled(AniBarButton button)
        {
            // AniButtonDic is keyed by the button control and valued by its enum, so the lookup
            // runs backwards; Single throws unless exactly one control maps to the given button.
            return _bar.AniButtonDic.Single(b => b.Value == button).Key.Enabled;
        }

        private static void ApplyAxis(int steps)
        {
            // Puts one axis under the key "animated" with one time per hour from a fixed start;
            // for steps = 3 the times are hours 0, 1 and 2. The collection initializer hands the
            // whole sequence to a single Add call.
            AnimateService.Instance.OnApplyAxesChange(new Dictionary<string, TsTimeAxis>
            {
                { "animated", new TsTimeAxis { Enumerable.Range(0, steps).Select(i => new DateTime(2024, 1, 1).AddHours(i)) } }
            });
        }

        private void Act(AniBarButton button)
        {
            _bar.DoAnimationAction(button);
            // Runs the window messages the action queued, so its effects are in place before the
            // next assertion.
            Application.DoEvents();
        }

        [Fact]
        public void RunPlaysEveryStepThenTheBarResets()
        {
            ApplyAxis(3);
            Assert.True(Enabled(AniBarButton.Run));
            Assert.False(Enabled(AniBarButton.Pause));
            var reported = new List<IDictionary<AniBarButton, bool>>();
            EventHandler<EventArgs<IDictionary<AniBarButton, bool>>> report = (sender, e) => reported.Add(e.Value);
            _bar.AnimationButtonStatusChanged += report;

            // With three steps, Run starts playing and Faster is pressed during play; the state
            // must then be Playing with Run disabled and Pause enabled.
            Act(AniBarButton.Run);
            Act(AniBarButton.Faster);
            Assert.Equal(AnimateState.Playing, AnimateService.Instance.AnimationState);
            Assert.False(Enabled(AniBarButton.Run));
            Assert.True(Enabled(AniBarButton.Pause));
            Ui.PumpUntil(() => AnimateService.Instance.AnimationState == AnimateState.Stopped);
            _bar.AnimationButtonStatusChanged -= report;

            // Playing three steps reports 1, 2 and 3 once each; after play stops, Run is enabled
            // again and AxisTimeNum is back at 0.
            Assert.Equal(new[] { 1, 2, 3 }, _steps);
            Assert.True(Enabled(AniBarButton.Run));
            Assert.Equal(0, _bar.AxisTimeNum);
            // The first status report, sent on Run, enables Pause; the last, sent when play stops,
            // disables it.
            Assert.True(reported.First()[AniBarButton.Pause]);
            Assert.False(reported.Last()[AniBarButton.Pause]);
        }

        [Fact]
        public void StepPauseGoOnAndStop()
        {
            ApplyAxis(5);
            // Three Next presses from the start report steps 1, 2 and 3, and Previous goes back to
            // 2.
            Act(AniBarButton.Next);
            Act(AniBarButton.Next);
            Act(AniBarButton.Next);
            Act(AniBarButton.Previous);
            Ui.PumpUntil(() => _steps.Count == 4);
            Assert.Equal(new[] { 1, 2, 3, 2 }, _steps);
            Assert.True(Enabled(AniBarButton.Back2Start));

            Act(AniBarButton.Back2Start);
            Ui.PumpUntil(() => _steps.Count == 5);
            Assert.Equal(1, _steps.Last());

            // Run plays from step 1 to step 2 (sixth report). After Pause, 700 ms with messages
            // pumped must bring no further step and leave the state Paused.
            Act(AniBarButton.Run);
            Ui.PumpUntil(() => _steps.Count == 6);
            Act(AniBarButton.Pause);
            Thread.Sleep(700);
            Application.DoEvents();
            Assert.Equal(new[] { 1, 2, 3, 2, 1, 2 }, _steps);
            Assert.Equal(AnimateState.Paused, AnimateService.Instance.AnimationState);

            // Run resumes from the paused step, so the seventh report is 3, not 1.
            Act(AniBarButton.Run);
            Ui.PumpUntil(() => _steps.Count == 7);
            Assert.Equal(3, _steps.Last());

            // After Stop, the eighth report, at index 7, must be step 1, and the bar must be
            // Stopped with Run enabled.
            Act(AniBarButton.Stop);
            Ui.PumpUntil(() => _steps.Count >= 9);
            Assert.Equal(1, _steps[7]);
            Assert.Equal(AnimateState.Stopped, AnimateService.Instance.AnimationState);
            Assert.True(Enabled(AniBarButton.Run));
        }

        [Fact]
        public void ReloadingAnAnimatedFileUpdatesItsAxis()
        {
            // The two-step file is loaded in the tree, marked animated and given an empty axis.
            // Rewriting it with six steps leaves that axis out of date until the tree is
            // refreshed.
            var file = TestFiles.Write(".res1d", 2);
            _control.TsTocTree.AddFile(file, null);
            AnimateService.Instance.AnimatedFiles.Add(file);
            AnimateService.Instance.OnApplyAxesChange(new Dictionary<string, TsTimeAxis> { { file, new TsTimeAxis() } });
            TestFiles.Rewrite(file, 6);

            // Refreshing the tree must carry the file's six times into both the service's axis and
            // the bar's step count.
            _control.TsTocTree.OnTsTreeRefreshed();

            Assert.Equal(6, AnimateService.Instance.TimeAxes[file].Count);
            Assert.Equal(6, _bar.TotalTimeSteps);

            // The axis is emptied again, and UpdateAnimateAxes gets a name outside AnimatedFiles
            // along with the file; only the file's axis is checked, and it must be refilled to six
            // times.
            AnimateService.Instance.OnApplyAxesChange(new Dictionary<string, TsTimeAxis> { { file, new TsTimeAxis() } });
            ResultDataAcessor.Instance.UpdateAnimateAxes(new[] { "not animated", file });
            Assert.Equal(6, AnimateService.Instance.TimeAxes[file].Count);
        }
    }

    public class DisposedAnimationBarTests
    {
        [Fact]
        public void ADisposedBarIsLeftOutOfTheAnimation()
        {
            var form = new Form();
            form.Controls.Add(new AnimationBar());
            form.Show();
            form.Dispose();
            var finished = false;
            EventHandler onFinished = (sender, e) => finished = true;
            AsyncAnimationManager.AnimationFinished += onFinished;
            AnimateService.Instance.TimeAxes.Clear();

            AnimateService.Instance.OnApplyAxesChange(new Dictionary<string, TsTimeAxis> { { "animated", new TsTimeAxis { new DateTime(2024, 1, 1) } } });
            // One time on the axis plus the Playing state starts an animation; the test passes
            // only if AnimationFinished is raised even though a disposed bar was created.
            AnimateService.Instance.OnAnimationStateChanged(AnimateState.Playing);
            Ui.PumpUntil(() => finished);
            AsyncAnimationManager.AnimationFinished -= onFinished;
            // The state is set back to Stopped because the service instance is shared with the
            // other test classes.
            AnimateService.Instance.OnAnimationStateChanged(AnimateState.Stopped);

            Assert.True(finished);
        }
    }
}
