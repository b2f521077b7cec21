using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using TelmeVex.RenreTor;

#region    Signature
namespace TelmeVex.AK_ServiceInitialization
{
    /// <summary>
    /// Same lock as the other EvsaBex classes. It unlocks only for twice the internal number minus
    /// one, set before any failed read.
    /// </summary>
    public class EvsaBex
    {
        static int internalSignatureNumber;
        static bool isSuccessSignature;
        static bool isVirginValue;
        static EvsaBex()
        {
            isSuccessSignature = false;
            isVirginValue = true;
            //Create Signature Number
            Random rd = new Random();
            internalSignatureNumber = rd.Next(13, 180);
        }
        public static int GetInternalSignature
        {
            get
            {
                return internalSignatureNumber;
            }
        }
        public static int SetExternalSignature
        {
            set
            {
                if (isVirginValue) ReviewSignature(value);
            }
        }
        static void ReviewSignature(int externalSignatureNumber)
        {
            int compeareValue = (internalSignatureNumber * 2) - 1;
            if (externalSignatureNumber == compeareValue)
                isSuccessSignature = true;
            else
            {
                isVirginValue = false;
                isSuccessSignature = false;
            }
        }
        internal static bool IsSuccessSignature
        {
            get
            {
                if (!isSuccessSignature) isVirginValue = false;
                return isSuccessSignature;
            }
        }
    }
}
#endregion      Signature

namespace TelmeVex.AK_ServiceInitialization
{
    public delegate void ServiceChangedEventHandler(bool isServicePaused);

    /// <summary>
    /// The service's side of SydeVel.ServiceInterface: holds the service files, and pauses the
    /// service while its interface is open, that is while the interface's key file akek.AKe is
    /// fresh and a process of the interface's name runs.
    /// </summary>
    public class ServiceInitialization
    {
        /// <summary>
        /// Raised on a thread-pool thread, because the watch timer has no SynchronizingObject.
        /// </summary>
        public event ServiceChangedEventHandler onServiceStateChanged;
        string[] serviceFiles;
        string interfaceFileWithoutExtention;
        string encryptedKeyFileName;
        AdvancedDirectory myAdvancedDirectory;
        System.Timers.Timer timer_ToWatchInterface;
        bool isServicePaused = false;
        public ServiceInitialization(string[] serviceFiles, string interfaceFileWithoutExtention)
        {
            if (EvsaBex.IsSuccessSignature)
            {
                // RenreTor is unlocked before AdvancedDirectory is created, so that class sees a
                // passed signature.
                RenreTor.EvsaBex.SetExternalSignature = (RenreTor.EvsaBex.GetInternalSignature * 2) - 1;
                this.serviceFiles = serviceFiles;
                this.interfaceFileWithoutExtention = interfaceFileWithoutExtention;
                // Application.StartupPath has no trailing backslash, so one is added.
                encryptedKeyFileName = Application.StartupPath + @"\akek.AKe";
                myAdvancedDirectory = new AdvancedDirectory();
                myAdvancedDirectory.AK_DisableDeletetingFiles(serviceFiles);
                timer_ToWatchInterface = new System.Timers.Timer(1000);
                // With AutoReset false and Start at the end of the handler, there is one check per
                // second and checks never overlap, even when one is slow.
                timer_ToWatchInterface.AutoReset = false;
                timer_ToWatchInterface.Elapsed += new System.Timers.ElapsedEventHandler(timer_ToWatchInterface_Elapsed);
                timer_ToWatchInterface.Start();
            }
        }
        private void timer_ToWatchInterface_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Only a change of state toggles file protection and raises the event, so
                // listeners hear each pause or resume once.
                if (IsInterfaceOpen() != isServicePaused)
                {
                    isServicePaused = !isServicePaused;
                    if (isServicePaused) myAdvancedDirectory.AK_Release_DisableDeletetingFiles();
                    else myAdvancedDirectory.AK_DisableDeletetingFiles(serviceFiles);
                    if (onServiceStateChanged != null) onServiceStateChanged(isServicePaused);
                }
            }
            catch
            {
            }
            // Restarted outside the try, so a failed check does not stop the watching.
            timer_ToWatchInterface.Start();
        }
        /// <summary>
        /// ServiceInterface rewrites the key file every 50 s, so one older than 100 s is left
        /// from an interface that has gone.
        /// </summary>
        private bool IsInterfaceOpen()
        {
            if (!File.Exists(encryptedKeyFileName)) return false;
            if ((DateTime.Now - File.GetLastWriteTime(encryptedKeyFileName)).TotalSeconds > 100) return false;
            // GetProcessesByName matches names without the extension, which is why the name is
            // kept without one.
            return Process.GetProcessesByName(interfaceFileWithoutExtention).Length > 0;
        }
    }
}
