// Stand-in for the Media Player ActiveX control (AxInterop.MediaPlayer), which is a device and
// not rebuilt here: it plays no sound. Open starts a clock as long as the file's playing time (for
// a WAV file its data size over its byte rate; any other file ends at once) and raises EndOfStream
// on the control's own thread when it runs out; Pause stops the clock and Play lets it run on.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace AxMediaPlayer
{
    public delegate void _MediaPlayerEvents_EndOfStreamEventHandler(object sender, _MediaPlayerEvents_EndOfStreamEvent e);

    public class _MediaPlayerEvents_EndOfStreamEvent
    {
        public int result;
        public _MediaPlayerEvents_EndOfStreamEvent(int result)
        {
            this.result = result;
        }
    }

    public class AxMediaPlayer : Control, ISupportInitialize
    {
        public event _MediaPlayerEvents_EndOfStreamEventHandler EndOfStream;
        private Timer clock = new Timer();
        private Stopwatch played = new Stopwatch();
        private double playingMilliseconds;
        private bool isOpen = false;

        public AxMediaPlayer()
        {
            clock.Tick += new EventHandler(clock_Tick);
        }

        public AxHost.State OcxState { get; set; }

        public void BeginInit() { }

        public void EndInit() { }

        public void Open(string fileName)
        {
            clock.Stop();
            played.Reset();
            playingMilliseconds = PlayingTime(fileName);
            isOpen = true;
            Play();
        }

        public void Play()
        {
            if (!isOpen || clock.Enabled) return;
            played.Start();
            clock.Interval = RemainingMilliseconds();
            clock.Start();
        }

        public void Pause()
        {
            clock.Stop();
            played.Stop();
        }

        private void clock_Tick(object sender, EventArgs e)
        {
            if (played.Elapsed.TotalMilliseconds < playingMilliseconds)
            {
                clock.Interval = RemainingMilliseconds();
                return;
            }
            clock.Stop();
            played.Reset();
            isOpen = false;
            EndOfStream?.Invoke(this, new _MediaPlayerEvents_EndOfStreamEvent(0));
        }

        private int RemainingMilliseconds()
        {
            return Math.Max(1, (int)Math.Ceiling(playingMilliseconds - played.Elapsed.TotalMilliseconds));
        }

        /// <summary>
        /// Milliseconds of a RIFF WAVE file: the "data" chunk's size over the "fmt " chunk's byte
        /// rate. Anything else, or a damaged header, gives 0.
        /// </summary>
        private static double PlayingTime(string fileName)
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
                {
                    if (new string(reader.ReadChars(4)) != "RIFF") return 0;
                    reader.ReadInt32();
                    if (new string(reader.ReadChars(4)) != "WAVE") return 0;
                    int byteRate = 0;
                    while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                    {
                        string chunk = new string(reader.ReadChars(4));
                        int size = reader.ReadInt32();
                        long next = reader.BaseStream.Position + size + (size & 1);
                        if (chunk == "fmt ")
                        {
                            reader.ReadInt32();
                            reader.ReadInt32();
                            byteRate = reader.ReadInt32();
                        }
                        else if (chunk == "data")
                            return byteRate > 0 ? 1000.0 * size / byteRate : 0;
                        reader.BaseStream.Position = next;
                    }
                }
            }
            catch { }
            return 0;
        }
    }
}
