/*
 * Runs a number handshake that gates a Windows service starter. A caller reads EvsaBex's random
 * internal number n and must set the external value to 2n-1; a single wrong value, or reading
 * IsSuccessSignature while it is false, locks the check for the rest of the process. Only after
 * success does ServiceInterface answer the ElroRix counterpart's handshake the same way, start the
 * named service and rewrite an encrypted timestamp file now and then on a timer.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.ServiceProcess;
using System.IO;
using TelmeVex.ElroRix;

#region    Signature
namespace TelmeVex.SydeVel
{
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
            // Next(13, 180) returns 13 through 179, so the expected reply ranges from 25 to 357.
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
                // After a failure isVirginValue stays false, so later values, even correct ones,
                // are ignored.
                if (isVirginValue) ReviewSignature(value);
            }
        }
        static void ReviewSignature(int externalSignatureNumber)
        {
            // Example: for an internal number of 40 the caller must send 79.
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
                // Reading the flag before a correct value arrives also locks out any later
                // attempt.
                if (!isSuccessSignature) isVirginValue = false;
                return isSuccessSignature;
            }
        }

    }
}
#endregion      Signature

namespace TelmeVex.SydeVel
{
    public class ServiceInterface
    {
        int interval_ToUpdateEncryptedKeyFile;
        string serviceName;
        string encryptedKeyFileName;
        Timer timer_ToUpdateEncryptedKey;
        public ServiceInterface(string serviceName)
        {
            // On a failed check every field keeps its default and no timer is created, so the
            // object does nothing.
            if (EvsaBex.IsSuccessSignature)
            {
                ElroRix.EvsaBex.SetExternalSignature =
                    (ElroRix.EvsaBex.GetInternalSignature * 2) - 1;
                this.serviceName = serviceName;
                encryptedKeyFileName = System.Windows.Forms.Application.StartupPath + @"\akek.AKe";
                // In milliseconds, so the file is rewritten about every 50 seconds.
                interval_ToUpdateEncryptedKeyFile = 50000;
                timer_ToUpdateEncryptedKey = new Timer();
                timer_ToUpdateEncryptedKey.Enabled = true;
                timer_ToUpdateEncryptedKey.Interval = interval_ToUpdateEncryptedKeyFile;
                timer_ToUpdateEncryptedKey.Tick += new EventHandler(timer_ToUpdateEncryptedKey_Tick);
                // A stale file is removed first, and a new one is written at once rather than
                // waiting for the first tick.
                DeleteEncryptedKeyFile();
                StartService();
                CreateEncryptedKey();
            }
        }

        private void timer_ToUpdateEncryptedKey_Tick(object sender, EventArgs e)
        {
            CreateEncryptedKey();
        }
        private void StartService()
        {
            try
            {
                ServiceController startController = new ServiceController(serviceName);
                // A service in any other state, including pending ones, is left as it is.
                if (startController.Status == ServiceControllerStatus.Stopped) startController.Start();
                startController.Close();
            }
            catch
            {
                MessageBox.Show("Error 1010 (you must reInstal program again)");
            }
        }
        private void CreateEncryptedKey()
        {
            // The current time as an OLE Automation date is encrypted and overwrites the file;
            // write errors are ignored and the next tick tries again.
            string textToEncrypt = ElroRix.JalmeLor.EncryptText(DateTime.Now.ToOADate().ToString());
            StreamWriter sw;
            try
            {
                sw = new StreamWriter(encryptedKeyFileName, false, Encoding.UTF8);
                sw.Write(textToEncrypt);
                sw.Close();
            }
            catch
            {
            }
        }
        public void DeleteEncryptedKeyFile()
        {
            try
            {
                if (File.Exists(encryptedKeyFileName))
                    File.Delete(encryptedKeyFileName);
            }
            catch
            {
                // One retry after 100 ms covers a file briefly held by another process.
                try
                {
                    System.Threading.Thread.Sleep(100);
                    File.Delete(encryptedKeyFileName);
                }
                catch { }
            }
        }
    }



}
