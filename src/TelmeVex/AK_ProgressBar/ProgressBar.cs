/*
 * Draws a progress bar on a WinForms panel, but only after a static signature check passes.
 * EvsaBex picks a random internal number when the type is first used. A caller reads it and must
 * write back twice that number minus one. A wrong value, or reading IsSuccessSignature while it is
 * still false, blocks any later attempt. Each IncreaseProgressBar call adds one step, the panel
 * repaints from percentageCount, and after the final step a timer hides the panel.
 */
using TelmeVex.AK_ProgressBar;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Timers;

namespace TelmeVex.AK_ProgressBar
{
    public class EvsaBex
    {
        static EvsaBex()
        {
            isSuccessSignature = false; isVirginValue = true;
            Random random = new Random();
            // Next's upper bound is exclusive, so the number is 13 to 179. For example, 50 means
            // the expected external value is 99.
            internalSignatureNumber = random.Next(13, 180);
        }
        private static int internalSignatureNumber;
        #region Getters
        public static int GetInternalSignature
        { get { return internalSignatureNumber; } }
        // This is the only way to set the External signature; once a wrong value is given it can no longer be set.
        public static int SetExternalSignature { set { if (isVirginValue) ReviewSignature(value); } }
        private static bool isSuccessSignature; internal static bool IsSuccessSignature
        {
            get
            {
                // Checking before the signature is set also clears isVirginValue, so the check
                // must come after SetExternalSignature.
                if (!isSuccessSignature) isVirginValue = false;
                return isSuccessSignature;
            }
        }
        // This is the main method for reviewing the External signature.
        private static void ReviewSignature(int externalSignatureNumber)
        {
            int extNumberReady = (internalSignatureNumber * 2) - 1;
            if (externalSignatureNumber == extNumberReady) isSuccessSignature = true;
            else { isVirginValue = false; isSuccessSignature = false; }
        }
        // if this value becomes false means less permissions.
        private static bool isVirginValue;
        #endregion
    }

    public class ProgressBar
    {
        System.Windows.Forms.Panel myPanal;
        Font myFont;
        double percentageCount = 0;
        double increaseRate;
        int length;
        Color myColor;
        bool IsTerminate = false;
        System.Timers.Timer myTimer;

        /// <summary>
        /// Construct a new Animated Progress Bar.
        /// </summary>
        /// <param name="myPanal">The (System.Windows.Forms) Panel that will appear as the ProgressBar.</param>
        /// <param name="length">The Progress Bar Size in Integer.</param>
        /// <param name="myColor">The color of the ProgressBar.</param>
        public ProgressBar(Panel myPanal, int length, Color myColor)
        {
            // Reading IsSuccessSignature here has the same locking effect. If the check fails, no
            // field is set and the panel gets no Paint handler.
            if(EvsaBex.IsSuccessSignature)
            {
                myPanal.Paint += new PaintEventHandler(myPanal_Paint);
                myFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
                this.length = length;
                this.myPanal = myPanal;
                // For example, length 4 gives a percent of 25, so each step adds 0.25 to
                // percentageCount.
                double percent = 100.0 / length;
                increaseRate = percent / 100;
                this.myColor = myColor;
                this.myPanal.Show();
            }
        }

        /// <summary>
        /// Increase the Progress Bar length.
        /// </summary>
        public void IncreaseProgressBar()
        {
            try
            {
                // After the final step, further calls do nothing.
                if (!IsTerminate)
                {
                    percentageCount += increaseRate;
                    // length counts down the steps left. If the constructor skipped setup, myPanal
                    // is null, so Invalidate throws and the catch ends the call.
                    length--;
                    if (length == 0)
                    {
                        // Forcing exactly 1 drops any sum drift from adding the fraction, so the
                        // bar shows 100%.
                        percentageCount = 1;
                        IsTerminate = true;
                    }
                    myPanal.Invalidate();

                    if (IsTerminate)
                    {
                        myTimer = new System.Timers.Timer();
                        // The interval is in milliseconds, so 2000 gives a two-second delay before
                        // the panel hides.
                        myTimer.Interval = 2000;
                        // Elapsed then runs on the panel's own thread.
                        myTimer.SynchronizingObject = myPanal;
                        myTimer.Enabled = true;
                        myTimer.Elapsed += new ElapsedEventHandler(myTimer_Elapsed);
                        if (IsTerminate) myTimer.Enabled = true;
                    }
                }
            }
            catch { return; }
        }      

        private void myPanal_Paint(object sender, PaintEventArgs e)
        {
            Graphics ShapeGraphics;
            RectangleF bgRect;
            RectangleF progressRect; float width;
            ShapeGraphics = myPanal.CreateGraphics();
            bgRect = myPanal.ClientRectangle; progressRect = bgRect;
            ShapeGraphics.Clear(Color.Gainsboro);

            Brush progressBrush = new LinearGradientBrush(bgRect, Color.Transparent, myColor, 0f);
            // The width is truncated to whole pixels. For example, a 200-pixel panel at 0.25 fills
            // 50.
            width = (int)((double)bgRect.Width * (float)percentageCount);
            progressRect.Width = width;
            ShapeGraphics.FillRectangle(progressBrush, progressRect);

            using (Brush brush = new SolidBrush(Color.Black))
            {
                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormat.Alignment = StringAlignment.Center;
                    // At 0.25 this is 25, so the text reads "25%" centred on the whole panel and
                    // "75% Remaining" right-aligned within the filled part.
                    int value = (int)(percentageCount * 100);
                    ShapeGraphics.DrawString(Convert.ToString(value) + "%", myFont, brush, bgRect, stringFormat);

                    stringFormat.Alignment = StringAlignment.Far;
                    ShapeGraphics.DrawString(Convert.ToString(100 - value) + "% Remaining", myFont, brush, progressRect, stringFormat);
                }
            }
            progressBrush.Dispose();
            ShapeGraphics.Dispose();
        }

        private void myTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on the panel's thread two seconds after the final step.
            myPanal.Hide();
            // Disabling the timer stops Elapsed from firing again and hiding the panel a second
            // time.
            myTimer.Enabled = false;
        }
    }
}
