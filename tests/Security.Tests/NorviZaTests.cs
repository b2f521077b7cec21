using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TelmeVex.NorviZa;
using Xunit;

namespace Security.Tests
{
    public class NorviZaTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own random folder and
        /// its own list of end times.
        /// </summary>
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        readonly List<DateTime> ends = new List<DateTime>();

        /// <summary>A silent WAV file of 8000 bytes a second, so its playing time is its data size / 8 ms.</summary>
        string Wave(string name, int milliseconds)
        {
            string file = Path.Combine(folder, name);
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                // Eight bytes per millisecond at 8000 bytes a second; for example, 300 ms is 2400
                // bytes.
                int size = milliseconds * 8;
                // The RIFF size counts everything after this field: 4 for "WAVE", 24 for the fmt
                // chunk, 8 for the data header, plus the data.
                writer.Write("RIFF".ToCharArray()); writer.Write(36 + size); writer.Write("WAVE".ToCharArray());
                writer.Write("fmt ".ToCharArray()); writer.Write(16); writer.Write((short)1); writer.Write((short)1);
                writer.Write(8000); writer.Write(8000); writer.Write((short)1); writer.Write((short)8);
                writer.Write("data".ToCharArray()); writer.Write(size); writer.Write(new byte[size]);
            }
            return file;
        }

        NorviZaControl Control()
        {
            TelmeVex.NorviZa.EvsaBex.SetExternalSignature = TelmeVex.NorviZa.EvsaBex.GetInternalSignature * 2 - 1;
            NorviZaControl control = new NorviZaControl();
            var player = (AxMediaPlayer.AxMediaPlayer)typeof(NorviZaControl)
                .GetField("axMediaPlayer1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
            // One time stamp for each file that ends. The asserts compare the gaps between these
            // stamps.
            player.EndOfStream += (sender, e) => ends.Add(DateTime.Now);
            return control;
        }

        [Fact]
        public void QueuedFilesPlayOneAfterAnother()
        {
            NorviZaControl control = Control();
            DateTime start = DateTime.Now;

            control.AsynchronousPlay(Wave("1.wav", 300));
            control.AsynchronousPlay(Wave("2.wav", 200));
            // A missing file is passed over without an end event, so four calls give three ends.
            control.AsynchronousPlay(Path.Combine(folder, "missing.wav"));
            control.AsynchronousPlay(Wave("3.wav", 200));

            Assert.True(Fresh.PumpUntil(() => ends.Count == 3, 5000));
            // Keeps pumping for a further 500 ms to show that no fourth end arrives.
            Fresh.PumpUntil(() => false, 500);
            Assert.Equal(3, ends.Count);
            // 10 ms below each file's length, to allow for timer resolution.
            Assert.True(ends[0] - start >= TimeSpan.FromMilliseconds(290));
            Assert.True(ends[1] - ends[0] >= TimeSpan.FromMilliseconds(190));
            Assert.True(ends[2] - ends[1] >= TimeSpan.FromMilliseconds(190));
            DateTime again = DateTime.Now;
            control.AsynchronousPlay(Wave("4.wav", 100));
            Assert.True(Fresh.PumpUntil(() => ends.Count == 4, 2000));
            // Once the queue is empty, a new file starts at once, so a 100 ms file ends within 600
            // ms.
            Assert.True(ends[3] - again < TimeSpan.FromMilliseconds(600));
        }

        [Fact]
        public void TheCappedQueueRefusesFilesUntilItsTimerHasRun()
        {
            NorviZaControl control = Control();
            string file = Wave("short.wav", 100);

            // With a cap of 2, the third call is refused and only two ends arrive.
            control.AsynchronousPlay(file, 2, 700);
            control.AsynchronousPlay(file, 2, 700);
            control.AsynchronousPlay(file, 2, 700);

            Assert.True(Fresh.PumpUntil(() => ends.Count == 2, 3000));
            // Still refused: no end follows within 400 ms, because the 700 ms timer has not run
            // yet.
            control.AsynchronousPlay(file, 2, 700);
            Fresh.PumpUntil(() => false, 400);
            Assert.Equal(2, ends.Count);
            // After this further wait, the timer has run and a file is taken again.
            Fresh.PumpUntil(() => false, 600);
            control.AsynchronousPlay(file, 2, 700);
            Assert.True(Fresh.PumpUntil(() => ends.Count == 3, 2000));
        }
    }
}
