using System;
using System.Collections;
using System.ComponentModel;

using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace TelmeVex.NorviZa
{
    /// <summary>
    /// Hidden control that plays sound files through the Media Player ActiveX. It either plays one
    /// file at once or queues files to play in turn. If the licence handshake has not succeeded,
    /// its child controls are never built.
    /// </summary>
    public class NorviZaControl : System.Windows.Forms.UserControl
    {
        #region Component Variables
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The timer runs only after the queue drains. Its tick reopens the capped overload, so
        /// with a cap reached, new files are refused until the queue empties and the interval
        /// passes.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private AxMediaPlayer.AxMediaPlayer axMediaPlayer1;
        #endregion

        #region Class Variables
        // Array to save Multiple File Remaining to Play
        System.Collections.ArrayList oldFile = new System.Collections.ArrayList();
        // flag used to disable Call of Another ManualPlay
        bool DisableManualPlay = false;
        // flag used to indicate that old file Array reach Maximum Size
        bool is_OldFileArrayMaximize = false;
        // are variable used to store Number of Play Files
        int PlayCount = 0;
        #endregion

        public NorviZaControl()
        {
            InitializeComponent();


        }

        // Constructor to init PlayMedia File
        public NorviZaControl(string soundFileName)
        {
            InitializeComponent();
            // If the handshake failed, the player is null. Play swallows the resulting exception,
            // so this call then does nothing.
            Play(soundFileName);

        }
        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            if (EvsaBex.IsSuccessSignature)
            {
                this.components = new System.ComponentModel.Container();
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NorviZaControl));
                this.axMediaPlayer1 = new AxMediaPlayer.AxMediaPlayer();
                this.timer1 = new System.Windows.Forms.Timer(this.components);
                ((System.ComponentModel.ISupportInitialize)(this.axMediaPlayer1)).BeginInit();
                this.SuspendLayout();
                // 
                // axMediaPlayer1
                // 
                this.axMediaPlayer1.Location = new System.Drawing.Point(32, 24);
                this.axMediaPlayer1.Name = "axMediaPlayer1";
                this.axMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMediaPlayer1.OcxState")));
                this.axMediaPlayer1.Size = new System.Drawing.Size(72, 80);
                this.axMediaPlayer1.TabIndex = 1;
                this.axMediaPlayer1.Visible = false;
                this.axMediaPlayer1.EndOfStream += new AxMediaPlayer._MediaPlayerEvents_EndOfStreamEventHandler(this.axMediaPlayer1_EndOfStream);
                // 
                // timer1
                // 
                this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
                // 
                // PlayMusicControl
                // 
                this.Controls.Add(this.axMediaPlayer1);
                this.Name = "PlayMusicControl";
                ((System.ComponentModel.ISupportInitialize)(this.axMediaPlayer1)).EndInit();
                this.ResumeLayout(false);
            }
        }
        #endregion

        /// <summary>
        /// Play Request Sound
        /// </summary>
        /// <param name="soundFileName"></param>
        public void Play(string soundFileName)
        {
            // The catch also covers a null player after a failed handshake, and any player error,
            // so callers never see an exception.
            try
            {
                // A missing file leaves the current media playing untouched.
                if (File.Exists(soundFileName))
                    this.axMediaPlayer1.Open(soundFileName);
            }
            catch { }

        }

        // Function Use to Pause Play Media
        public void Pause()
        {
            try
            {
                this.axMediaPlayer1.Pause();
            }
            catch { }
        }

        // Function Use to Resume Media File
        public void Resume()
        {
            try
            {
                this.axMediaPlayer1.Play();
            }
            catch { }
        }

        #region First Type Asynchronous Play Control
        /// First Type of Asynchronous Play 
        /// This type of Asynchronous play is a simple type,
        /// the user send instruction to play a file,
        /// if there is file, which was playing, the system make a new place in an array to store the Request file, after current file is finished,
        /// the system take a look on the array and play file if it finds any Requested File not Played
        public void AsynchronousPlay(string soundFileName)
        {
            // do nothing, if the file does not exists

            if (!File.Exists(soundFileName)) return;
            // add the file to array
            oldFile.Add(soundFileName);
            // check if the play process is End, then start a new play
            if (!DisableManualPlay)
            {
                // The flag is set before ManualPlay, so requests arriving while a file plays are
                // only queued. EndOfStream then drains the queue.
                DisableManualPlay = true;
                ManualPlay();
            }
        }
        #endregion

        #region Second Type of Asynchronous Play
        /// This type of Asynchronous play, which takes the same concept of 
        /// the first Asynchronous Play type, but the developer can restrict the size of the 
        /// array by a number which can make the user sleeping after a number of active play is received,
        /// the system will accept new file after waiting a number of time, which is after a call Timer_tick event.
        /// when the whole array self is played the system will wait until a timer event occurs,  
        public void AsynchronousPlay(string soundFileName, int MaximumPlayCount, int WaitingTimeBeforeReceiveingNewFile)
        {
            // do nothing, if the file does not exists
            if (!File.Exists(soundFileName)) return;

            // return, if flag is_OldFileArrayMaximize is active (indicating 
            // that number of current acceptable frames to play is Greater than MaximumPlayCount) 
            if (is_OldFileArrayMaximize) return;


            // add the file to array
            oldFile.Add(soundFileName);
            // increment PlayCount
            PlayCount += 1;

            // check if PlayCount is greater than MaximumPlayCount
            if (PlayCount >= MaximumPlayCount)
            {
                // set is_OldFileArrayMaximize to TRUE -> do not accept new Play file
                is_OldFileArrayMaximize = true;

                // set Interval of Timer to WaitingTimeBeforeReceiveingNewFile (there is no timer
                // without the handshake)
                if (this.timer1 != null)
                    this.timer1.Interval = WaitingTimeBeforeReceiveingNewFile;

            }


            // check if the play process is End, then start a new play
            if (!DisableManualPlay)
            {
                // Same rule as the simple overload. Only the call that finds the queue idle starts
                // playback.
                DisableManualPlay = true;
                ManualPlay();
            }

        }
        #endregion

        // this method is a Service method for AsynchronousPlay
        // this method starts excuting while array OldFile is Not Nothing and Count isnt equal zero
        private void ManualPlay()
        {
            // Opens the head of the queue and removes it. Entries stay in arrival order and each
            // plays once. A file that fails to open is dropped and counts as played to its end.
            try
            {
                if (oldFile.Count > 0)
                {
                    this.axMediaPlayer1.Open(oldFile[0].ToString());
                    oldFile.RemoveAt(0);
                }
            }
            catch
            {
                if (this.axMediaPlayer1 != null)
                {
                    oldFile.RemoveAt(0);
                    axMediaPlayer1_EndOfStream(this, null);
                }
            }
        }
        // Midea Player FinishPlaying Handler
        private void axMediaPlayer1_EndOfStream(object sender, AxMediaPlayer._MediaPlayerEvents_EndOfStreamEvent e)
        {

            // play one file from array, and then remove the played file from array  
            // and go across the array to play others

            //Working with Array in Here
            bool isOpenFailed = false;
            try
            {
                // Opens the next queued file. The finally block removes that entry, so the queue
                // shrinks by one per finished stream; one that fails to open ends at once.
                if (oldFile.Count > 0)
                    this.axMediaPlayer1.Open(oldFile[0].ToString());
            }
            catch
            {
                isOpenFailed = true;
            }
            finally
            {
                // Count is checked before the removal below. The file just opened is still queued
                // here, so the queue counts as drained only when nothing was left to open. Only
                // then is a new ManualPlay allowed and the timer started.
                if (oldFile.Count == 0)
                {
                    // terminate the Asynchronously process
                    DisableManualPlay = false;
                    // start Timer
                    this.timer1.Enabled = true;

                }
                // note: the subtraction line should be here,
                // since it should consider that all Files in array are
                // is_OldFileArrayMaximize,
                // and the play process is started by new accepted file in the Time_Tick function
                if (oldFile.Count > 0)
                    oldFile.RemoveAt(0);

            }
            if (isOpenFailed) axMediaPlayer1_EndOfStream(sender, e);

        }


        // Timer_Tick Method fires, when the Timer's Interval time is ended
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // termiate timer 
            this.timer1.Enabled = false;
            // reset the PlayCount
            PlayCount = 0;
            // reset the is_OldFileArrayMaximize
            is_OldFileArrayMaximize = false;
        }

    }
}
