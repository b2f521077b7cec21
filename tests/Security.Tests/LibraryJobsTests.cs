using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using AK_AntiVirus;
using AK_FireFrame;
using FenbeNia.DLL;
using AK_ShowControl = TelmeVex.AK_ShowControl;
using TelmeVex.AK_ProgressBar;
using TelmeVex.CalneTia;
using TelmeVex.RenreTor;
using TelmeVex.SafePrograms;
using Xunit;

namespace Security.Tests
{
    public class LibraryJobsTests
    {
        static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        [Fact]
        public void ProcessSnapshotShowsAProgramStartedSinceAndPollsOnCountChanges()
        {
            string snapshot = Path.Combine(NewFolder(), "processes.snapshot");
            // Saved before the child starts, so the child counts as new on load.
            Assert.True(new ProcessingTasks().IS_SaveBackupState(snapshot));
            Process child = Children.Start("snap-kid");
            ProcessingTasks tasks = new ProcessingTasks();

            Assert.True(tasks.IS_LoadOldProcessing(snapshot));
            // Different_SecondInstance holds indices into CurrentProcessInfo.AllProgInfo of
            // programs missing from the snapshot.
            Assert.Contains("snap-kid", tasks.Different_SecondInstance.Select(i => tasks.CurrentProcessInfo.AllProgInfo[i].ProcessName));
            Assert.True(tasks.Is_NeedToCompare());
            // A second call with the process count unchanged asks for no comparison.
            Assert.False(tasks.Is_NeedToCompare());
            Children.End(child);
            Assert.True(tasks.Is_NeedToCompare());
            Assert.DoesNotContain("snap-kid", tasks.Different_SecondInstance.Select(i => tasks.CurrentProcessInfo.AllProgInfo[i].ProcessName));
            File.WriteAllText(snapshot, "not a snapshot");
            // A file that is not a snapshot makes the load return false.
            Assert.False(new ProcessingTasks().IS_LoadOldProcessing(snapshot));
        }

        [Fact]
        public void DriverSnapshotLoadedBackSharesEveryDriver()
        {
            string snapshot = Path.Combine(NewFolder(), "drivers.snapshot");
            AK_DevicesTasks.DevicesTasks tasks = new AK_DevicesTasks.DevicesTasks();

            Assert.True(tasks.IS_SaveBackupState(snapshot));
            Assert.True(tasks.IS_LoadOldDevices(snapshot));
            Assert.NotEmpty(tasks.OldDevicesInfo.GetDevices);
            Assert.Equal(tasks.OldDevicesInfo.GetDevices.Length, tasks.Share_FristInstance.Length);
            // Nothing changed between save and load, so every old driver is shared and none is
            // different.
            Assert.Empty(tasks.Different_FristInstance);
            Assert.Empty(tasks.Different_SecondInstance);
        }

        /// <summary>
        /// Handlers are attached before the search begins; the wait pumps messages, so results that
        /// the library posts to this thread can arrive.
        /// </summary>
        static ArrayList Search(AdvancedDirectory directory, Action<string, string> begin, string folder, string pattern, ArrayList reported)
        {
            ArrayList complete = null;
            directory.onIncreaseProgressBar += file => reported.Add(file);
            directory.onSearchComplete += files => complete = files;
            begin(folder, pattern);
            Assert.True(Fresh.PumpUntil(() => complete != null, 5000));
            return complete;
        }

        [Fact]
        public void SearchReportsTheRootFilesFirstThenEachSubfolderDepthFirst()
        {
            TelmeVex.RenreTor.EvsaBex.SetExternalSignature = TelmeVex.RenreTor.EvsaBex.GetInternalSignature * 2 - 1;
            string root = NewFolder();
            string deeper = Directory.CreateDirectory(Path.Combine(root, "sub", "deeper")).FullName;
            // Root files come first, then sub, then sub/deeper; other.log does not match the
            // pattern.
            string[] expected = { Path.Combine(root, "a.txt"), Path.Combine(root, "sub", "b.txt"), Path.Combine(deeper, "c.txt") };
            foreach (string file in expected.Concat(new[] { Path.Combine(root, "sub", "other.log") })) File.WriteAllText(file, "");
            ArrayList reported = new ArrayList();
            AdvancedDirectory directory = new AdvancedDirectory();

            Assert.Equal(expected, Search(directory, directory.BeginSearch, root, "*.txt", reported).Cast<string>());
            Assert.Equal(expected, reported.Cast<string>());
            AdvancedDirectory nowhere = new AdvancedDirectory();
            // A missing folder completes with an empty list.
            Assert.Empty(Search(nowhere, nowhere.BeginSearch, Path.Combine(root, "none"), "*.txt", new ArrayList()));
            AdvancedDirectory everything = new AdvancedDirectory();
            // A null pattern matches all four files, other.log too.
            Assert.Equal(4, Search(everything, everything.BeginSearch, root, null, new ArrayList()).Count);
        }

        [Fact]
        public void ANewSearchStopsTheRunningOne()
        {
            TelmeVex.RenreTor.EvsaBex.SetExternalSignature = TelmeVex.RenreTor.EvsaBex.GetInternalSignature * 2 - 1;
            string slow = NewFolder(), quick = NewFolder();
            for (int i = 0; i < 20; i++) File.WriteAllText(Path.Combine(slow, i + ".txt"), "");
            File.WriteAllText(Path.Combine(quick, "q.txt"), "");
            AdvancedDirectory directory = new AdvancedDirectory();
            ArrayList completed = ArrayList.Synchronized(new ArrayList());
            // Each report waits 50 ms, so the twenty slow files need at least a second.
            directory.onIncreaseProgressBar += file => Thread.Sleep(50);
            directory.onSearchComplete += files => completed.Add(new ArrayList(files));

            directory.BeginSearch(slow, "*.txt");
            Thread.Sleep(200);
            directory.BeginSearch(quick, "*.txt");
            // The stopped search still completes once; the extra wait shows that no third
            // completion follows.
            Assert.True(Fresh.PumpUntil(() => completed.Count == 2, 5000));
            Fresh.PumpUntil(() => false, 1500);
            Assert.Equal(new[] { Path.Combine(quick, "q.txt") }, ((ArrayList)completed[completed.Count - 1]).Cast<string>());
            Assert.Equal(2, completed.Count);
        }

        [Fact]
        public void DeleteFilesRemovesTheMatchingFilesReadOnlyOnesToo()
        {
            TelmeVex.RenreTor.EvsaBex.SetExternalSignature = TelmeVex.RenreTor.EvsaBex.GetInternalSignature * 2 - 1;
            string root = NewFolder();
            string sub = Directory.CreateDirectory(Path.Combine(root, "sub")).FullName;
            foreach (string file in new[] { "a.bak", "b.txt" }) File.WriteAllText(Path.Combine(root, file), "");
            File.WriteAllText(Path.Combine(sub, "c.bak"), "");
            File.SetAttributes(Path.Combine(sub, "c.bak"), FileAttributes.ReadOnly);
            AdvancedDirectory directory = new AdvancedDirectory();

            Search(directory, directory.DeleteFiles, root, "*.bak", new ArrayList());

            // The read-only c.bak goes too; the emptied sub folder may stay, as only files are
            // listed.
            Assert.Equal(new[] { Path.Combine(root, "b.txt") }, Directory.GetFiles(root, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void NothingStartsWithoutTheHandshake()
        {
            string root = NewFolder();
            File.WriteAllText(Path.Combine(root, "a.txt"), "");
            // The root is passed through the domain's data, so the job captures no local of this
            // domain.
            AppDomain.CurrentDomain.SetData("root", root);

            bool reported = (bool)Fresh.InNewDomain(() =>
            {
                bool any = false;
                AdvancedDirectory directory = new AdvancedDirectory();
                directory.onSearchComplete += files => any = true;
                directory.BeginSearch((string)AppDomain.CurrentDomain.GetData("root"), "*.txt");
                Thread.Sleep(500);
                AppDomain.CurrentDomain.SetData("result", any);
            });

            // The fresh domain never got the handshake, so no search completes within 500 ms.
            Assert.False(reported);
        }

        class Item { public string Name { get; set; } }
        /// <summary>
        /// The shape ObjectCompare walks: the array property All and the inner property Name.
        /// </summary>
        class Items { public object[] All { get; set; } }

        /// <summary>Compares through the library's ObjectCompare, or through VELTARIX's own.</summary>
        static int[][] Compare(string[] first, string[] second, bool inVeltarix = false)
        {
            Items one = new Items { All = first.Select(name => (object)new Item { Name = name }).ToArray() };
            Items two = new Items { All = second.Select(name => (object)new Item { Name = name }).ToArray() };
            int[] shareFirst, shareSecond, differentFirst, differentSecond;
            if (inVeltarix)
                new TelmeVex.ObjectCompare(typeof(Items), one, typeof(Items), two, "All", "Name")
                    .Elaborately_Compare(out shareFirst, out shareSecond, out differentFirst, out differentSecond);
            else
                new ObjectCompare(typeof(Items), one, typeof(Items), two, "All", "Name")
                    .Elaborately_Compare(out shareFirst, out shareSecond, out differentFirst, out differentSecond);
            return new[] { shareFirst, shareSecond, differentFirst, differentSecond };
        }

        [Fact]
        public void ObjectComparePairsByTheInnerPropertyIgnoringCase()
        {
            // "a" pairs with "A" and "B" with "b", giving shared indices {0, 1} and {2, 0}; "c"
            // and "x" differ. The second "a" at index 3 lies in no list.
            int[][] result = Compare(new[] { "a", "B", "c" }, new[] { "b", "x", "A", "a" });
            Assert.Equal(new[] { 0, 1 }, result[0]);
            Assert.Equal(new[] { 2, 0 }, result[1]);
            Assert.Equal(new[] { 2 }, result[2]);
            Assert.Equal(new[] { 1 }, result[3]);

            // With one side empty, every item of the other side is different, in both
            // ObjectCompares.
            Assert.Equal(new[] { 0, 1 }, Compare(new[] { "a", "b" }, new string[0])[2]);
            Assert.Equal(new[] { 0, 1 }, Compare(new string[0], new[] { "a", "b" })[3]);
            Assert.Equal(new[] { 0, 1 }, Compare(new[] { "a", "b" }, new string[0], true)[2]);
            Assert.Equal(new[] { 0, 1 }, Compare(new string[0], new[] { "a", "b" }, true)[3]);
        }

        [Fact]
        public void ColorEffectSwitchesOnItsTimerAndStopsOrResumesAsAsked()
        {
            TelmeVex.CalneTia.EvsaBex.SetExternalSignature = TelmeVex.CalneTia.EvsaBex.GetInternalSignature * 2 - 1;
            Form form = new Form();
            Button button = new Button();
            form.Controls.Add(button);
            System.Drawing.Color standard = button.BackColor;
            // Reading Handle creates it, so the effect can invoke its colour changes onto this
            // thread.
            IntPtr shown = button.Handle;
            ControlEffect effect = new ControlEffect(button);
            effect.MyIntervalColorTime = 50;
            Thread changedOn = null;
            button.BackColorChanged += (sender, e) => changedOn = Thread.CurrentThread;
            Func<bool> switched = () => button.BackColor != standard;
            Action settle = () => Thread.Sleep(300);

            effect.PlayColorEffect();
            Assert.True(Fresh.PumpUntil(switched, 2000));
            // The colour changes on the test thread, not on a timer thread.
            Assert.Same(Thread.CurrentThread, changedOn);
            effect.StopEffect();
            settle();
            Assert.Equal(standard, button.BackColor);

            effect.PlayColorEffect();
            Assert.True(Fresh.PumpUntil(switched, 2000));
            // A mouse press on the button stops the effect.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(button, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
            settle();
            Assert.Equal(standard, button.BackColor);

            effect.PlayColorEffect();
            // Paused before its first switch, the button keeps its standard colour.
            effect.PauseEffect();
            settle();
            Assert.Equal(standard, button.BackColor);
            effect.ResumeEffect();
            Assert.True(Fresh.PumpUntil(switched, 2000));

            effect.PauseEffect();
            effect.StopEffect();
            // Stop after pause wins over the later resume.
            effect.ResumeEffect();
            settle();
            Assert.Equal(standard, button.BackColor);
            Assert.False(effect.IsEffectRuning);
            form.Dispose();
        }

        [Fact]
        public void ProgressBarFillsAfterLengthStepsThenHides()
        {
            TelmeVex.AK_ProgressBar.EvsaBex.SetExternalSignature = TelmeVex.AK_ProgressBar.EvsaBex.GetInternalSignature * 2 - 1;
            Panel panel = new Panel { Visible = false };
            // Reading Handle creates it, so the bar can invoke onto this thread.
            IntPtr shownOnAForm = panel.Handle;
            TelmeVex.AK_ProgressBar.ProgressBar bar = new TelmeVex.AK_ProgressBar.ProgressBar(panel, 4, System.Drawing.Color.Green);
            Thread hiddenOn = null;
            panel.VisibleChanged += (sender, e) => hiddenOn = Thread.CurrentThread;
            FieldInfo percentage = typeof(TelmeVex.AK_ProgressBar.ProgressBar).GetField("percentageCount", BindingFlags.NonPublic | BindingFlags.Instance);
            // The constructor shows the hidden panel.
            Assert.True(panel.Visible);

            for (int i = 0; i < 4; i++) bar.IncreaseProgressBar();
            Assert.Equal(1.0, (double)percentage.GetValue(bar));
            bar.IncreaseProgressBar();
            // A fifth step past a length of four stays at 1.0.
            Assert.Equal(1.0, (double)percentage.GetValue(bar));
            Thread.Sleep(1500);
            // Without pumping the panel is still shown 1.5 s later, so the hide comes through the
            // message loop.
            Assert.True(panel.Visible);
            Assert.True(Fresh.PumpUntil(() => !panel.Visible, 2000));
            Assert.Same(Thread.CurrentThread, hiddenOn);

            bool shown = (bool)Fresh.InNewDomain(() =>
            {
                Panel hidden = new Panel { Visible = false };
                new TelmeVex.AK_ProgressBar.ProgressBar(hidden, 4, System.Drawing.Color.Green);
                AppDomain.CurrentDomain.SetData("result", hidden.Visible);
            });
            // Without the handshake the constructor leaves the panel hidden.
            Assert.False(shown);
        }

        [Fact]
        public void ShowControlShowsOneMoreControlOnEachTickInOrder()
        {
            Button[] buttons = { new Button(), new Button(), new Button() };
            AK_ShowControl show = new AK_ShowControl(buttons, 300);

            show.AK_ShowControls();

            // Starting shows nothing at once; each 300 ms tick shows the next control in order.
            Assert.All(buttons, button => Assert.False(button.Visible));
            for (int shown = 1; shown <= 3; shown++)
            {
                Assert.True(Fresh.PumpUntil(() => buttons.Count(button => button.Visible) == shown, 2000));
                Assert.All(buttons.Take(shown), button => Assert.True(button.Visible));
            }
            Timer timer = (Timer)typeof(AK_ShowControl).GetField("MyTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(show);
            // The timer stops after the last control.
            Assert.True(Fresh.PumpUntil(() => !timer.Enabled, 2000));
        }

        [Fact]
        public void SafeProcessDescribesTheRunningProgramsAndEachProgramFile()
        {
            Process child = Children.Start("safe-kid");
            SafeProcess safeProcess = new SafeProcess();

            OneProgInfo[] running = safeProcess.GetProcessInfo();

            // The descriptions come in the same order as oldProgs.
            Assert.Equal(safeProcess.oldProgs.Select(process => process.ProcessName), running.Select(program => program.ProcessName));
            Assert.Equal(child.MainModule.FileName, running.Single(program => program.ProcessName == "safe-kid").FileName);
            Children.End(child);

            // Programs that wait without arguments or input, as program files that a user adds would;
            // each is described under its own name, though one SafeProcess describes both.
            string program = Path.Combine(NewFolder(), "safe-wait");
            // Needs sh and gcc; the copy with suffix 2 gives a second program name.
            Process gcc = Process.Start(new ProcessStartInfo("sh", "-c \"echo 'int main(){for(;;)pause();}' | gcc -x c -include unistd.h -o " + program + " - && cp " + program + " " + program + "2\"") { UseShellExecute = false });
            gcc.WaitForExit();
            foreach (string suffix in new[] { "", "2" })
            {
                OneProgInfo started = safeProcess.GetSafeProcessInfo(program + suffix);
                Assert.Equal("safe-wait" + suffix, started.ProcessName);
                Assert.Equal(program + suffix, started.FileName);
                // The started program is gone within 2 s.
                Assert.True(Fresh.PumpUntil(() => Process.GetProcessesByName("safe-wait" + suffix).Length == 0, 2000));
            }
            // A missing file gives null.
            Assert.Null(safeProcess.GetSafeProcessInfo(program + ".missing"));
        }

        [Fact]
        public void SystemProgramsAreKnownByNameAndPathTogether()
        {
            AK_IsSystemApp systemApp = new AK_IsSystemApp();
            string ownFolder = Application.StartupPath + @"\";

            // Name and path both compare ignoring case; the same name in another folder is no
            // system program.
            Assert.True(systemApp.IsSystemProg("veltarix", ownFolder.ToUpper() + "VELTARIX.EXE"));
            Assert.False(systemApp.IsSystemProg("VELTARIX", @"C:\elsewhere\VELTARIX.exe"));
            // "System" counts with this placeholder path.
            Assert.True(systemApp.IsSystemProg("System", "can not access (System)"));
            Assert.False(systemApp.IsSystemProg("notepad", ownFolder + "notepad.exe"));
            Assert.All(systemApp.Get_AuthoredSystemApplicationInfo(), program => Assert.True(systemApp.IsSystemProg(program.ProcessName, program.FileName)));
        }

        [Fact]
        public void HandshakeOpensOnlyForTheRightFirstReply()
        {
            // Each case needs a fresh domain, since the handshake state is static.
            Func<CrossAppDomainDelegate, bool> inFreshDomain = job => (bool)Fresh.InNewDomain(job);

            Assert.True(inFreshDomain(() =>
            {
                TelmeVex.AK_ProgressBar.EvsaBex.SetExternalSignature = TelmeVex.AK_ProgressBar.EvsaBex.GetInternalSignature * 2 - 1;
                AppDomain.CurrentDomain.SetData("result", TelmeVex.AK_ProgressBar.EvsaBex.IsSuccessSignature);
            }));
            Assert.False(inFreshDomain(() =>
            {
                // A wrong first reply keeps the handshake shut though the right one follows.
                TelmeVex.AK_ProgressBar.EvsaBex.SetExternalSignature = TelmeVex.AK_ProgressBar.EvsaBex.GetInternalSignature * 2;
                TelmeVex.AK_ProgressBar.EvsaBex.SetExternalSignature = TelmeVex.AK_ProgressBar.EvsaBex.GetInternalSignature * 2 - 1;
                AppDomain.CurrentDomain.SetData("result", TelmeVex.AK_ProgressBar.EvsaBex.IsSuccessSignature);
            }));
            Assert.False(inFreshDomain(() =>
            {
                // Reading the result before any reply also keeps it shut.
                bool early = TelmeVex.AK_ProgressBar.EvsaBex.IsSuccessSignature;
                TelmeVex.AK_ProgressBar.EvsaBex.SetExternalSignature = TelmeVex.AK_ProgressBar.EvsaBex.GetInternalSignature * 2 - 1;
                AppDomain.CurrentDomain.SetData("result", early || TelmeVex.AK_ProgressBar.EvsaBex.IsSuccessSignature);
            }));
        }
    }
}
