using System;
using System.Collections;
using System.IO;
using System.Threading;
using AK_AntiVirus;
using TelmeVex.RenreTor;
using TelmeVex.ZalvoNor;

namespace LibraryExample
{
    /// <summary>
    /// Usage: LibraryExample FOLDER PATTERN [SNAPSHOT]. Saves a process snapshot to SNAPSHOT (when
    /// it is not there yet), searches FOLDER for PATTERN, then loads the snapshot back and prints
    /// the programs that started or ended since, and the drives by kind.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            TelmeVex.RenreTor.EvsaBex.SetExternalSignature = TelmeVex.RenreTor.EvsaBex.GetInternalSignature * 2 - 1;
            TelmeVex.ZalvoNor.EvsaBex.SetExternalSignature = TelmeVex.ZalvoNor.EvsaBex.GetInternalSignature * 2 - 1;
            string snapshotFile = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "processes.snapshot");

            ProcessingTasks myProcessingTasks = new ProcessingTasks();
            if (!File.Exists(snapshotFile) && myProcessingTasks.IS_SaveBackupState(snapshotFile))
                Console.WriteLine("Process snapshot saved to " + snapshotFile);

            ManualResetEvent searchComplete = new ManualResetEvent(false);
            AdvancedDirectory myAdvancedDirectory = new AdvancedDirectory();
            myAdvancedDirectory.onIncreaseProgressBar += delegate (string fileName) { Console.WriteLine("found " + fileName); };
            myAdvancedDirectory.onSearchComplete += delegate (ArrayList filesPath)
            {
                Console.WriteLine(filesPath.Count + " files match " + args[1]);
                searchComplete.Set();
            };
            myAdvancedDirectory.BeginSearch(args[0], args[1]);
            searchComplete.WaitOne();

            if (myProcessingTasks.IS_LoadOldProcessing(snapshotFile))
            {
                foreach (int i in myProcessingTasks.Different_FristInstance)
                    Console.WriteLine("ended since the snapshot: " + myProcessingTasks.OldProcessInfo.AllProgInfo[i].ProcessName);
                foreach (int i in myProcessingTasks.Different_SecondInstance)
                    Console.WriteLine("started since the snapshot: " + myProcessingTasks.CurrentProcessInfo.AllProgInfo[i].ProcessName);
            }
            else
                Console.WriteLine(snapshotFile + " is not a process snapshot");

            GetDrives myGetDrives = new GetDrives();
            Console.WriteLine("hard disks: " + string.Join(" ", myGetDrives.Get_HardDrives().ToArray()));
            Console.WriteLine("RAM disks: " + string.Join(" ", myGetDrives.Get_RamDisk().ToArray()));
            Console.WriteLine("remote disks: " + string.Join(" ", myGetDrives.Get_RemoteDisk().ToArray()));
            Console.WriteLine("CD-ROMs: " + string.Join(" ", myGetDrives.Get_CDRom().ToArray()));
            Console.WriteLine("floppies: " + string.Join(" ", myGetDrives.Get_Floppy().ToArray()));
        }
    }
}
