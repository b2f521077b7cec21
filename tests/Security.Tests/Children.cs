using System;
using System.Diagnostics;
using System.IO;

namespace Security.Tests
{
    /// <summary>Test helper: child programs under names of their own (copies of sleep), ended by their id.</summary>
    static class Children
    {
        public static Process Start(string name)
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string file = Path.Combine(folder, name);
            File.Copy("/bin/sleep", file);
            Process child = Process.Start(new ProcessStartInfo(file, "120") { UseShellExecute = false });
            System.Threading.Thread.Sleep(200);
            return child;
        }

        public static void End(Process child)
        {
            if (!child.HasExited) child.Kill();
            child.WaitForExit();
        }
    }
}
