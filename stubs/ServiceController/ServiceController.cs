// Stand-in for the Windows service control manager behind System.ServiceProcess.ServiceController,
// which Mono does not implement on Linux. It is compiled into TelmeVex (warning CS0436) and has only
// the members that the parts call. A service is a program X.exe in the library's folder, run by
// mono-service through the copy of Mono's runtime named X that lies beside it; a device driver is a
// kernel driver under /sys/bus/*/drivers/*. It can neither stop, pause nor shut down anything.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public class ServiceController
    {
        static readonly string folder = Path.GetDirectoryName(typeof(ServiceController).Assembly.Location);
        string driverFolder;

        public ServiceController(string name)
        {
            ServiceName = name;
            DisplayName = name;
            ServiceType = ServiceType.Win32OwnProcess;
        }

        public string ServiceName { get; private set; }
        public string DisplayName { get; private set; }
        public ServiceType ServiceType { get; private set; }
        public bool CanStop { get { return false; } }
        public bool CanShutdown { get { return false; } }
        public bool CanPauseAndContinue { get { return false; } }

        /// <summary>
        /// A driver runs while it is bound to a device (its folder holds a link to one); a service
        /// while mono-service runs it. A service whose program is not in the folder is not installed.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get
            {
                if (driverFolder != null)
                    return Directory.GetDirectories(driverFolder).Any(link => Path.GetFileName(link) != "module") ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
                if (RunningServices().Contains(ServiceName, StringComparer.OrdinalIgnoreCase)) return ServiceControllerStatus.Running;
                if (File.Exists(Path.Combine(folder, ServiceName + ".exe"))) return ServiceControllerStatus.Stopped;
                throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
            }
        }

        /// <summary>
        /// Starts the service under mono-service, with its lock file beside it. A lock file left by
        /// an ended service is deleted first, since mono-service does not start while it names a
        /// running process.
        /// </summary>
        public void Start()
        {
            if (Status == ServiceControllerStatus.Running) throw new InvalidOperationException("An instance of the service is already running.");
            string lockFile = Path.Combine(folder, ServiceName.ToLowerInvariant() + ".lock");
            File.Delete(lockFile);
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(folder, ServiceName),
                "\"" + Path.Combine(folder, "mono-service.exe") + "\" \"-d:" + folder + "\" \"-l:" + lockFile + "\" " + ServiceName + ".exe");
            info.UseShellExecute = false;
            info.WorkingDirectory = folder;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process.Start(info).Dispose();
        }

        public void Close()
        {
        }

        public static ServiceController[] GetServices()
        {
            return RunningServices().Distinct().Select(name => new ServiceController(name)).ToArray();
        }

        public static ServiceController[] GetDevices()
        {
            return Directory.GetDirectories("/sys/bus")
                .SelectMany(bus => Directory.Exists(bus + "/drivers") ? Directory.GetDirectories(bus + "/drivers") : new string[0])
                .Select(driver => new ServiceController(Path.GetFileName(driver)) { ServiceType = ServiceType.KernelDriver, driverFolder = driver })
                .ToArray();
        }

        /// <summary>The names of the programs that mono-service runs, from each process's command line.</summary>
        static IEnumerable<string> RunningServices()
        {
            foreach (string process in Directory.GetDirectories("/proc"))
            {
                if (!Path.GetFileName(process).All(char.IsDigit)) continue;
                string[] arguments;
                try
                {
                    arguments = File.ReadAllText(process + "/cmdline").Split('\0');
                }
                catch
                {
                    continue;
                }
                if (!arguments.Any(argument => Path.GetFileName(argument) == "mono-service.exe")) continue;
                string program = arguments.LastOrDefault(argument => !argument.StartsWith("-") && argument.EndsWith(".exe") && Path.GetFileName(argument) != "mono-service.exe");
                if (program != null) yield return Path.GetFileNameWithoutExtension(program);
            }
        }
    }
}
