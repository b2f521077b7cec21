using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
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
        readonly string trialFile = Path.Combine(folder, "pw.ake");
        readonly string hostKeyFile = Path.Combine(Application.StartupPath, "akek.AKe");
        readonly string hostTrialFile = Path.Combine(Application.StartupPath, "pw.ake");
        readonly string iceFile = Path.Combine(Application.StartupPath, "IceFiles.akr");
        readonly ArrayList started = new ArrayList();

        public void Dispose()
        {
            foreach (Process process in started) Children.End(process);
            foreach (string file in new[] { safeFile, keyFile, trialFile, hostKeyFile, hostTrialFile, iceFile }) File.Delete(file);
        }

        Process Child(string name)
        {
            Process child = Children.Start(name);
            started.Add(child);
            return child;
        }

        /// <summary>Starts the service as its host does: under mono-service, from the test folder.</summary>
        Process Service(string program)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "mono-service.exe -d:" + folder + " -l:" + Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + " " + program);
            info.UseShellExecute = false;
            info.WorkingDirectory = folder;
            Process service = Process.Start(info);
            started.Add(service);
            return service;
        }

        /// <summary>Saves the running programs as AK-Protection does. Mono names this test host, which
        /// holds several programs, after its runtime binary when another process asks: that name is
        /// saved too, as AK-Protection would see the host.</summary>
        void SaveRunningPrograms()
        {
            OneProgInfo host = new OneProgInfo();
            host.processName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName);
            AllSafePrograms running = new AllSafePrograms();
            running.AllProgInfo = new SafeProcess().GetProcessInfo().Concat(new[] { host }).ToArray();
            Assert.True(new SaveAndReadBackupFile().IsSaveInstanceInResource(safeFile, running));
        }

        [Fact]
        public void VeltarixEndsAProgramThatIsNotOnTheSafeList()
        {
            Process listed = Child("velt-listed");
            Process service = Service("VELTARIX.exe");
            Thread.Sleep(1500);
            SaveRunningPrograms();

            Process unlisted = Child("velt-unlisted");

            Assert.True(unlisted.WaitForExit(5000));
            Assert.False(listed.HasExited);
            Assert.False(service.HasExited);
        }

        [Fact]
        public void VeltarixPausesWhileItsInterfaceIsOpen()
        {
            File.WriteAllText(keyFile, "key");
            Process userInterface = Child("AK-Protection");
            SaveRunningPrograms();
            Service("VELTARIX.exe");
            Thread.Sleep(2500);

            Process unlisted = Child("velt-unlisted");
            Assert.False(unlisted.WaitForExit(3000));
            File.Delete(keyFile);

            Assert.True(unlisted.WaitForExit(5000));
            Assert.False(userInterface.HasExited);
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
            Service("VELTARIX.exe");

            Process unlisted = Child("velt-unlisted");

            Assert.False(unlisted.WaitForExit(4000));
            Assert.True(File.Exists(marker));
            File.Delete(marker);
        }

        static IXLANEX.Service1 StartIxlanex()
        {
            IXLANEX.Service1 service = new IXLANEX.Service1();
            typeof(IXLANEX.Service1).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { new string[0] });
            return service;
        }

        static bool IsHeld(string file)
        {
            try
            {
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

            Assert.False(IsHeld(files[0]));
            Assert.True(File.Exists(marker));
            File.Delete(marker);
        }
    }
}
