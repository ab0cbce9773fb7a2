/*
 * Tests for FrmDim and DeltaTimer that move the real cursor and pump the WinForms message loop
 * through WaitFor. Each test polls state, opacity or timer progress until the expected change
 * appears or the deadline passes. The entry-point test runs the real Main and uses a timer to
 * close the primary overlay so that Main returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Forms tests share one message loop; run in parallel under Mono they crash the test host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DimTest.Tests
{
    public class FrmDimTests
    {
        /// <summary>
        /// Outside the 200x200 overlay at the origin that ShowOverlay builds.
        /// </summary>
        static readonly Point Away = new Point(400, 400);

        /// <summary>Pumps messages until the condition holds or a generous deadline passes.</summary>
        internal static bool WaitFor(Func<bool> condition, int seconds = 15)
        {
            // The condition is checked once more after the deadline, so a change made by the last
            // pump still counts. An assertion thrown inside the condition ends the wait at once.
            DateTime deadline = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < deadline)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(5);
            }
            return condition();
        }

        static FrmDim ShowOverlay(bool enabled, Point pointer)
        {
            // The cursor is moved before the form exists, so the overlay's first pointer check
            // sees this position.
            Cursor.Position = pointer;
            FrmDim frm = new FrmDim();
            frm.Bounds = new Rectangle(0, 0, 200, 200);
            frm.DimOpacity = 0.5;
            frm.DimTime = 1000;
            frm.IsEnabled = enabled;
            frm.Show();
            return frm;
        }

        [Fact]
        public void StartPutsAnOverlayOnEveryScreen()
        {
            List<FrmDim> overlays = null;
            // A Forms timer ticks on the loop that Main's Application.Run starts, and it stops
            // itself so the callback runs only once.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 500 };
            closer.Tick += (s, e) =>
            {
                closer.Stop();
                overlays = Application.OpenForms.OfType<FrmDim>().ToList();
                // Closing the primary overlay ends Application.Run, which lets Invoke return.
                overlays.Single(f => f.IsPrimary).Close();
            };
            closer.Start();

            // Main takes no parameters, so Invoke gets null arguments, and the call blocks until
            // the tick closes the primary overlay.
            typeof(FrmDim).Assembly.EntryPoint.Invoke(null, null);

            // Disposed before asserting, so a failed assertion does not leave the overlays open.
            overlays.ForEach(f => f.Dispose());
            Assert.Equal(Screen.AllScreens.Length, overlays.Count);
            foreach (Screen screen in Screen.AllScreens)
            {
                // Single throws if a screen has no matching overlay or more than one.
                FrmDim frm = overlays.Single(f => f.AttachedScreen.Bounds == screen.Bounds);
                Assert.Equal(screen.Bounds, frm.Bounds);
                Assert.Equal(screen.Primary, frm.IsPrimary);
            }
        }

        [Fact]
        public void DimsUndimsAndRedimsWithThePointer()
        {
            using (FrmDim frm = ShowOverlay(true, Away))
            {
                Assert.True(WaitFor(() => frm.state == FrmDim.States.stateShow && frm.Opacity == frm.DimOpacity));

                Cursor.Position = new Point(100, 100);
                Assert.True(WaitFor(() => frm.state == FrmDim.States.stateHide && frm.Opacity == 0));

                Cursor.Position = Away;
                // Leaving the overlay first starts tmrMouse while the state stays hidden, and the
                // overlay dims again later.
                Assert.True(WaitFor(() => frm.tmrMouse.Enabled));
                Assert.Equal(FrmDim.States.stateHide, frm.state);
                Assert.True(WaitFor(() => frm.state == FrmDim.States.stateShow));
            }
        }

        [Fact]
        public void ForceShowAndForceHideOverrideThePointerAndIsEnabled()
        {
            using (FrmDim frm = ShowOverlay(false, Away))
            {
                Assert.True(WaitFor(() => frm.state == FrmDim.States.stateHide));
                // ForceShow dims the overlay even though IsEnabled is false.
                frm.ForceShow();
                Assert.True(WaitFor(() => frm.state == FrmDim.States.stateShow && frm.Opacity == frm.DimOpacity));

                frm.ForceHide();
                Assert.True(WaitFor(() => frm.state == FrmDim.States.stateHide && frm.Opacity == 0));
            }
        }

        [Fact]
        public void DisabledOverlayNeverDimsAndStaysTransparent()
        {
            using (FrmDim frm = ShowOverlay(false, Away))
            {
                // A disabled overlay is already fully transparent right after Show.
                Assert.Equal(0, frm.Opacity);
                Assert.True(WaitFor(() => frm.state != FrmDim.States.stateInit));
                // The condition always returns false, so WaitFor pumps for the whole second and
                // checks both assertions on every pass. Its result is ignored.
                WaitFor(() =>
                {
                    Assert.Equal(FrmDim.States.stateHide, frm.state);
                    Assert.Equal(0, frm.Opacity);
                    return false;
                }, 1);
            }
        }

        [Fact]
        public void PointerOnTheBottomRowCountsAsOverTheOverlay()
        {
            // Row 199 is the last row of a 200-pixel-tall overlay at y 0, so the pointer starts
            // over it.
            using (FrmDim frm = ShowOverlay(true, new Point(100, 199)))
            {
                Assert.True(WaitFor(() => frm.state != FrmDim.States.stateInit));
                Assert.Equal(FrmDim.States.stateHide, frm.state);
                Assert.False(frm.tmrMouse.Enabled);
            }
        }
    }

    public class DeltaTimerTests
    {
        [Fact]
        public void ProgressRisesToOneHundredAndRestartsTheClock()
        {
            DeltaTimer timer = new DeltaTimer();
            // Before Init, Update reports no progress.
            Assert.Equal(0, timer.Update());

            timer.Init(1000);
            long last = timer.Update();
            Assert.True(last < 100);
            Assert.True(FrmDimTests.WaitFor(() =>
            {
                // HasFinished stays false until an Update has returned 100, and progress never
                // falls between calls.
                Assert.False(timer.HasFinished());
                long progress = timer.Update();
                Assert.True(progress >= last);
                last = progress;
                return progress == 100;
            }));
            Assert.True(timer.HasFinished());
            // Progress stays at 100 once the timer has finished.
            Assert.Equal(100, timer.Update());

            timer.Restart();
            Assert.False(timer.HasFinished());
            Assert.True(timer.Update() < 100);
        }
    }
}
