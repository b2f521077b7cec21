/*
 * Attaches an attention-drawing animation to a Windows Forms control: either a hand cursor drawn
 * at a shrinking size near the control's centre, or a back colour that blinks between the original
 * colour and a highlight. Construction and each Play method do nothing unless
 * EvsaBex.IsSuccessSignature is true at that moment. Only one timer is started at a time, guarded
 * by isEffectRuning. A mouse press on the control stops the effect, while PauseEffect followed by
 * ResumeEffect restarts whichever effect was last selected. Stopping or pausing restores the
 * default cursor and the back colour captured at construction.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using System.Drawing;


namespace TelmeVex.CalneTia
{
    //Class effect for any control class
    public class ControlEffect
    {
        #region variables
    
        /// <summary>
        /// These two flags record the last chosen effect so ResumeEffect can restart it; StopEffect
        /// clears both, so after a stop ResumeEffect has nothing to restart.
        /// </summary>
        private bool isSelectColorEffect = false;
        private bool isSelectCursorEffect = false;
        /// <summary>
        /// Shrink offset for the cursor animation, advanced and reset in OnTimer_Cursor.
        /// </summary>
        private int Count = 0;
        private bool isEffectRuning;
        private bool isEffectPaused = false;

        private Control myControl;
        private System.Timers.Timer myCursorTimer;
        private System.Timers.Timer myColorTimer;
        /// <summary>
        /// Captured once in the constructor; every stop or pause writes it back, replacing any back
        /// colour set on the control since.
        /// </summary>
        private Color defaultColor;
        private Color myColorEffect;
        #endregion
        
        #region constructors
       
        public ControlEffect(Control myControl)
        {
            if (EvsaBex.IsSuccessSignature)
            {
                isEffectRuning = false;

                this.myControl = myControl;
                myCursorTimer = new System.Timers.Timer(140);
                myCursorTimer.Elapsed += new ElapsedEventHandler(OnTimer_Cursor);
                // With the control as SynchronizingObject, Elapsed is marshalled onto the
                // control's thread so the handlers can touch the control directly.
                myCursorTimer.SynchronizingObject = myControl;

                //Parameters
                defaultColor = myControl.BackColor;
                myColorEffect = Color.Yellow;

                // Each 700 ms tick flips the colour once, so a full blink cycle takes two ticks;
                // MyIntervalColorTime changes this interval.
                myColorTimer = new System.Timers.Timer(700);
                myColorTimer.Elapsed += new ElapsedEventHandler(OnTimer_Color);
                myColorTimer.SynchronizingObject = myControl;


                this.myControl.MouseDown += new MouseEventHandler(myControl_MouseDown);
            }
            
        }
        #endregion

        #region control effect Methods
        
        public void PlayCursorEffect()
        {
            if (EvsaBex.IsSuccessSignature)
            {
                isSelectCursorEffect = true;
                isSelectColorEffect = !isSelectCursorEffect;
                
                // If an effect is already running, only the selection flags change and the current
                // timer keeps going, so switching effects needs a stop first.
                if (isEffectRuning) return;
                isEffectRuning = true;
                myCursorTimer.Enabled = true;
            }
        }
        public void PlayColorEffect()
        {
            if (EvsaBex.IsSuccessSignature)
            {
                isSelectColorEffect = true;
                isSelectCursorEffect = !isSelectColorEffect;
                isSelectColorEffect = true;
                
                if (isEffectRuning) return;
                isEffectRuning = true;
                myColorTimer.Enabled = true;
            }
        }
        public void PlayRandomControlEffect()
        {
            Random r = new Random();
            // Next(0, 2) returns 0 or 1, giving each effect an even chance.
            if (r.Next(0, 2) == 0) PlayCursorEffect();
            else PlayColorEffect();
        }
        /// <summary>
        /// Both timers raise Elapsed on the control's own thread (their SynchronizingObject).
        /// </summary>
        private void OnTimer_Cursor(Object Source, ElapsedEventArgs e)
        {
            int widthEffect = 70;
            Graphics g = myControl.CreateGraphics();
            // Repainting first erases the cursor drawn on the previous tick before the new,
            // smaller one is drawn.
            myControl.Refresh();

            // Count grows by 3 per 140 ms tick, shrinking the drawn size from 67 down to 19 (70
            // minus 51) before resetting at 51 or more, a loop of 17 ticks.
            Count += 3;

            //animated cursor
            myControl.Cursor = Cursors.Hand;
            // The top-left corner sits 6 px left of and 3 px above the centre; for example, when
            // Count is 3, the cursor is drawn 67 by 67 from that point.
            myControl.Cursor.DrawStretched(g,
                new Rectangle(
                myControl.Width / 2 - 6,
                myControl.Height / 2 - 3,
                widthEffect-Count, widthEffect-Count));
            g.Dispose();

            // Resetting before the size goes below 20 keeps the drawn rectangle from reaching
            // zero or negative size.
            if (Count >= widthEffect - 20)
                Count = 0;
            
        }
        private void OnTimer_Color(Object Source, ElapsedEventArgs e)
        {
            // Each tick toggles against defaultColor, so if MyColorEffect equals the default
            // colour, no change is visible.
            if (myControl.BackColor == defaultColor)
                myControl.BackColor = myColorEffect;
            else
                myControl.BackColor = defaultColor;
        }
        /// <summary>
        /// A mouse press stops rather than pauses, so ResumeEffect will not restart it.
        /// </summary>
        private void myControl_MouseDown(object Sender, MouseEventArgs e)
        {
            StopEffect();
        }

        public void StopEffect()
        {
            RunPauseEffect();
            this.isSelectColorEffect = this.isSelectCursorEffect = false;
        }
        public void PauseEffect()
        {
            // The selection flags are left untouched here so ResumeEffect knows which effect to
            // replay.
            this.isEffectPaused = true;//Used for resume the effect
            RunPauseEffect();
        }
        private void RunPauseEffect()
        {
            // Both timers are disabled whichever one is running, then the cursor and colour are
            // put back.
            myCursorTimer.Enabled = false;
            myColorTimer.Enabled = false;
            myControl.Cursor = Cursors.Default;
            myControl.BackColor = defaultColor;
            myControl.Refresh();
            isEffectRuning = false;
        }
        public void ResumeEffect()
        {
            // Acts only after PauseEffect; it goes through the Play methods, so the signature gate
            // is checked again.
            if (isEffectPaused)
            {
                this.isEffectPaused = false;
                
                if (this.isSelectColorEffect) this.PlayColorEffect();
                else if (this.isSelectCursorEffect) this.PlayCursorEffect();
            }
        }
        #endregion

        #region Properies and Methods
        public bool IsEffectRuning
        {
            get { return isEffectRuning; }
            set { isEffectRuning = value; }
        }
        public Color MyColorEffect
        {
            set { myColorEffect = value; }
        }
        public double MyIntervalColorTime
        {
            set{myColorTimer.Interval=value;}
        }

        #endregion

    }
}
