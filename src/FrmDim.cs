/*
 * A borderless black overlay is faded in and out by a state machine that runs on a 16 ms timer.
 * Each tick reads DeltaTimer progress and whether the cursor is over the form. It then moves
 * between fading in over 350 ms to DimOpacity, holding, fading out when the cursor enters, and
 * hiding. While hidden, tmrMouse is armed with DimTime so that it later starts a fade-in again.
 * ForceShow and ForceHide jump states from outside, and all paths use tmrDelta, which Load
 * creates.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DimTest
{
    public partial class FrmDim : Form
    {
        public  DeltaTimer tmrDelta;
        public enum States
        {
            stateInit, stateFadeIn, stateShow, stateHide, stateFadeOut, stateConfig
        }
        public States state { get; set; }
        public double DimOpacity { get; set; }
        public double DimTime { get; set; }
        public bool IsMouseOver { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsPrimary { get; set; }
        public Screen AttachedScreen { get; set; }
        public FrmDim()
        {
            InitializeComponent();
        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x80; // WS_EX_TOOLWINDOW  
                return cp;            
            }
        }
        private void FrmDim_Load(object sender, EventArgs e)
        {
            tmrDelta = new DeltaTimer();
            this.state = States.stateInit;
        }
        private void tmrDim_Tick(object sender, EventArgs e)
        {
            // Progress is read before the switch, so any Init call below only affects later ticks.
            long progress = tmrDelta.Update();
            // Client coordinates are taken as screen offsets from Location; the overlay has no
            // border or title bar, so its client area is the whole window.
            IsMouseOver = this.ClientRectangle.Contains(
                Control.MousePosition.X - this.Location.X,
                Control.MousePosition.Y - this.Location.Y);

            switch (state)
            {
                // The first tick decides: fade in if the overlay is enabled and the cursor is
                // outside. Otherwise it goes to hide, where tmrMouse takes over.
                case States.stateInit:
                    if (!IsMouseOver && IsEnabled)
                    {
                        state = States.stateFadeIn;
                        tmrDelta.Init(350);
                        this.BringToFront();
                    }
                    else
                        this.state = States.stateHide;
                    break;
                case States.stateFadeIn:
                    // Finished is set by the Update call at the top of this same tick, so the
                    // final frame is skipped and stateShow applies the full DimOpacity on the next
                    // tick.
                    if (tmrDelta.HasFinished())
                        this.state = States.stateShow;
                    else
                        this.Opacity = (progress / 100.0) * DimOpacity;
                    break;
                case States.stateFadeOut:
                    if (tmrDelta.HasFinished())
                        this.state = States.stateHide;
                    else
                        this.Opacity = (1.0 - (progress / 100.0)) * DimOpacity;
                    // Once fade-out finishes, stateHide forces opacity to 0 on the next tick.
                    break;
                case States.stateShow:
                    if (IsMouseOver)
                    {
                        this.state = States.stateFadeOut;
                        tmrDelta.Init(350);
                    }
                    else
                        this.Opacity = DimOpacity;
                    break;                    
                case States.stateHide:
                    this.Opacity = 0;
                    // While the cursor stays over the form, the delay is kept off. Once it leaves,
                    // tmrMouse runs for DimTime and then fades back in.
                    if (IsMouseOver)
                    {
                        this.tmrMouse.Enabled = false;
                    }
                    else
                    {
                        if (this.IsEnabled)
                        {
                            // The cast truncates, so a DimTime of 2500.9 becomes 2500 ms.
                            this.tmrMouse.Interval = (int)(this.DimTime);
                            this.tmrMouse.Enabled = true;
                        }
                    }
                    break;  
                // This state does nothing, so opacity stays frozen until state is set from
                // outside.
                case States.stateConfig:
                    break;
            }
        }
        public void ForceShow()
        {
            // The fade restarts from progress 0, so a partly visible overlay first drops to 0 and
            // then rises.
            state = States.stateFadeIn;
            tmrDelta.Init(350);
            this.BringToFront();
            tmrMouse.Enabled = false;
        }
        public void ForceHide()
        {
            // The fade starts at the full DimOpacity even if the overlay was hidden.
            state = States.stateFadeOut;
            tmrDelta.Init(350);
            tmrMouse.Enabled = false;
        }
        private void FrmDim_MouseEnter(object sender, EventArgs e)
        {
        }
        private void tmrMouse_Tick(object sender, EventArgs e)
        {
            // The guard keeps an ongoing fade-in from restarting.
            if (state != States.stateFadeIn)
            {
                state = States.stateFadeIn;
                tmrDelta.Init(350);
                this.BringToFront();
                tmrMouse.Enabled = false;
            }
        }
    }
}
