/*
 * Blinks a control by toggling Visible on a WinForms Timer: StartBlink toggles at once and starts
 * the timer, each tick toggles again and counts returns to visible, and StopBlink disposes the
 * timer, leaving the control shown.
 */
using System;
using System.Windows.Forms;

namespace Reader_CN_Generator.Utilities
{
    internal class ControlBlinker
    {
        private Control theControl;
        private Timer theTimer;
        private int timesBlinked;
        private int blinkForNTimes;
        public ControlBlinker(Control theControl)
        {
            this.theControl = theControl;
        }

        public void StartBlink(int times, int interval)
        {
            timesBlinked = 0;
            blinkForNTimes = times;
            // A hidden control is shown by the first toggle, which counts as one blink, so times 3
            // then needs only two more returns to visible.
            if (!theControl.Visible)
            {
                blinkForNTimes--;
            }
            theControl.Visible = !theControl.Visible;
            // A timer that is already running keeps its old interval.
            if (theTimer == null)
            {
                theTimer = new Timer();
                theTimer.Interval = interval / 2;
                theTimer.Tick += TheTimer_Tick;
                theTimer.Start();
            }
        }

        private void TheTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                theControl.Visible = !theControl.Visible;
                if (theControl.Visible)
                {
                    timesBlinked++;
                    if (timesBlinked >= blinkForNTimes) StopBlink();
                }
            }
            catch(Exception) { StopBlink(); }
        }

        private void StopBlink()
        {
            theTimer.Stop();
            theTimer.Dispose();
            theTimer = null;
        }
    }
}
