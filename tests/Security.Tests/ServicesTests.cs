using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using AK_ServicesTasks;
using TelmeVex.AK_SaveAndReadBackup;
using TelmeVex.SafePrograms;
using Xunit;

namespace Security.Tests
{
    /// <summary>VELTARIX runs under mono-service from the test folder, which is then its
    /// Application.StartupPath; IXLANEX runs in the test process, whose StartupPath is the test
    /// host's folder. Run only inside the PID namespace of the README's test command: VELTARIX ends
    /// programs by name.</summary>
    public class ServicesTests : IDisposable
    {
        static readonly string folder = Path.GetDirectoryName(typeof(ServicesTests).Assembly.Location);
        readonly string safeFile = Path.Combine(folder, "sp.aka");
        readonly string keyFile = Path.Combine(folder, "akek.AKe");
        readonly string veltarixLock = Path.Combine(folder, "veltarix.lock");
        readonly string trialFile = Path.Combine(folder, "pw.ake");
        readonly string hostKeyFile = Path.Combine(Application.StartupPath, "akek.AKe");
        readonly string hostTrialFile = Path.Combine(Application.StartupPath, "pw.ake");
        readonly string iceFile = Path.Combine(Application.StartupPath, "IceFiles.akr");
        readonly ArrayList started = new ArrayList();

        public void Dispose()
        {
            foreach (Process process in started) Children.End(process);
            // VELTARIX writes its process id here. An instance that AK-Protection started is not
            // in started, so it is ended through this file.
            if (File.Exists(veltarixLock)) Process.GetProcessById(int.Parse(File.ReadAllText(veltarixLock))).Kill();
            // The key and trial files are removed from both the test folder and the test host's
            // StartupPath.
            foreach (string file in new[] { safeFile, keyFile, veltarixLock, trialFile, hostKeyFile, hostTrialFile, iceFile }) File.Delete(file);
        }

        Process Child(string name)
        {
            Process child = Children.Start(name);
            started.Add(child);
            return child;
        }

        /// <summary>Starts a program of the suite from the test folder, through the copy of Mono's
        /// runtime named after it.</summary>
        Process Program(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(folder, program), arguments);
            info.UseShellExecute = false;
            info.WorkingDirectory = folder;
            Process process = Process.Start(info);
            started.Add(process);
            return process;
        }

        /// <summary>Starts the service as its host does: under mono-service, from the test folder.</summary>
        Process Service(string program)
        {
            // -d makes the test folder the working directory. A fresh random -l lock file keeps a
            // lock from an earlier run from blocking this start.
            return Program(program, "mono-service.exe -d:" + folder + " -l:" + Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + " " + program + ".exe");
        }

        /// <summary>Saves the running programs as AK-Protection does, with the programs named. Mono
        /// names this test host, which holds several programs, after its runtime binary when another
        /// process asks: that name is saved too, as AK-Protection would see the host.</summary>
        void SaveRunningPrograms(params string[] names)
        {
            OneProgInfo[] named = names.Concat(new[] { Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName) })
                .Select(name => new OneProgInfo { processName = name }).ToArray();
            AllSafePrograms running = new AllSafePrograms();
            running.AllProgInfo = new SafeProcess().GetProcessInfo().Concat(named).ToArray();
            Assert.True(new SaveAndReadBackupFile().IsSaveInstanceInResource(safeFile, running));
        }

        [Fact]
        public void VeltarixEndsAProgramThatIsNotOnTheSafeList()
        {
            Process listed = Child("velt-listed");
            Process service = Service("VELTARIX");
            // The list is saved only after the service and the listed child are running, so both
            // are on it.
            Thread.Sleep(1500);
            SaveRunningPrograms();

            Process unlisted = Child("velt-unlisted");

            // The unlisted child must be ended within 5 s, while the listed child and the service
            // keep running.
            Assert.True(unlisted.WaitForExit(5000));
            Assert.False(listed.HasExited);
            Assert.False(service.HasExited);
        }

        [Fact]
        public void VeltarixLeavesAKProtectionOpenAndPausesUntilItHasEnded()
        {
            Service("VELTARIX");
            // AK-Protection is named on the list before it starts.
            SaveRunningPrograms("AK-Protection");
            Process userInterface = Program("AK-Protection", "AK-Protection.exe");
            // The key file is the sign that AK-Protection is up.
            Assert.True(Fresh.PumpUntil(() => File.Exists(keyFile), 30000));
            Thread.Sleep(2500);

            Process unlisted = Child("velt-unlisted");
            // While AK-Protection runs, the unlisted child survives for 3 s. Once AK-Protection
            // ends, the child is ended within 5 s.
            Assert.False(unlisted.WaitForExit(3000));
            Assert.False(userInterface.HasExited);
            Children.End(userInterface);

            Assert.True(unlisted.WaitForExit(5000));
        }

        [Fact]
        public void AKProtectionStartsVeltarixWhenItIsStopped()
        {
            Program("AK-Protection", "AK-Protection.exe");

            Assert.True(Fresh.PumpUntil(() => File.Exists(keyFile), 30000));
            // The file can exist before the process id is written into it, so the text must also
            // be non-empty.
            Assert.True(Fresh.PumpUntil(() => File.Exists(veltarixLock) && File.ReadAllText(veltarixLock) != "", 10000));
            // /proc/<pid>/cmdline shows that the id belongs to VELTARIX. This works only on Linux.
            Assert.Contains("VELTARIX.exe", File.ReadAllText("/proc/" + File.ReadAllText(veltarixLock).Trim() + "/cmdline"));
        }

        [Fact]
        public void ServiceSnapshotShowsAServiceStartedSinceAsNew()
        {
            string snapshot = Path.GetTempFileName();
            ServicesTasks tasks = new ServicesTasks();
            Assert.True(tasks.IS_SaveBackupState(snapshot));
            Service("IXLANEX");
            Thread.Sleep(1000);

            Assert.True(tasks.IS_LoadOldServices(snapshot));
            // The indices point into CurrentServicesInfo.GetServices. Only IXLANEX is new, and no
            // service has gone.
            Assert.Equal(new[] { "IXLANEX" }, tasks.Different_SecondInstance.Select(i => tasks.CurrentServicesInfo.GetServices[i].ServiceName));
            Assert.Empty(tasks.Different_FristInstance);
            File.Delete(snapshot);
        }

        /// <summary>A pw.ake made 16 days ago (Mono takes the older of its change and write times as
        /// its creation time); returns the service's trial marker, which must not be there yet.</summary>
        static string ExpiredTrial(string trialFile, string markerName)
        {
            string marker = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + markerName;
            Assert.False(File.Exists(marker), "a trial marker that this test did not make is there");
            File.WriteAllText(trialFile, "");
            File.SetLastWriteTime(trialFile, DateTime.Now.AddDays(-16));
            return marker;
        }

        [Fact]
        public void VeltarixEndsNothingOnceTheTrialIsOver()
        {
            string marker = ExpiredTrial(trialFile, "msrtho.smd");
            SaveRunningPrograms();
            Service("VELTARIX");

            Process unlisted = Child("velt-unlisted");

            Assert.False(unlisted.WaitForExit(4000));
            // The service leaves the marker behind. The test removes it so that a later run passes
            // the check in ExpiredTrial.
            Assert.True(File.Exists(marker));
            File.Delete(marker);
        }

        static IXLANEX.IxlanexService StartIxlanex()
        {
            IXLANEX.IxlanexService service = new IXLANEX.IxlanexService();
            // OnStart is protected, so it is called by reflection, with no arguments, inside this
            // process.
            typeof(IXLANEX.IxlanexService).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            return service;
        }

        static bool IsHeld(string file)
        {
            try
            {
                // Opening for write throws IOException while another handle holds the file. The
                // probe is closed at once, so it holds nothing itself.
                new FileStream(file, FileMode.Open, FileAccess.Write).Close();
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        string[] IceFiles()
        {
            string[] files = { Path.GetTempFileName(), Path.GetTempFileName() };
            ResourceWriter writer = new ResourceWriter(iceFile);
            // The list is written under this key, as an ArrayList of the two temporary paths.
            writer.AddResource("IceFiles_ListView", new ArrayList(files));
            writer.Close();
            return files;
        }

        [Fact]
        public void IxlanexHoldsTheListedFilesUntilItsInterfaceOpens()
        {
            string[] files = IceFiles();
            StartIxlanex();

            Assert.True(IsHeld(files[0]) && IsHeld(files[1]));
            // Written into the host's StartupPath before AK-Isolator starts. The files are
            // released while it runs and held again once it ends.
            File.WriteAllText(hostKeyFile, "key");
            Process userInterface = Child("AK-Isolator");
            Assert.True(Fresh.PumpUntil(() => !IsHeld(files[0]) && !IsHeld(files[1]), 5000));
            Children.End(userInterface);
            Assert.True(Fresh.PumpUntil(() => IsHeld(files[0]) && IsHeld(files[1]), 5000));
        }

        [Fact]
        public void IxlanexHoldsNothingOnceTheTrialIsOver()
        {
            string marker = ExpiredTrial(hostTrialFile, "msrhto.smd");
            string[] files = IceFiles();

            StartIxlanex();

            // After the trial has ended, the listed files are not held.
            Assert.False(IsHeld(files[0]));
            Assert.True(File.Exists(marker));
            File.Delete(marker);
        }
    }
}
