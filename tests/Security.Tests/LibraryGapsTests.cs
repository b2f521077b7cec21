using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TelmeVex.AK_ServiceInitialization;
using TelmeVex.RenreTor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    public class LibraryGapsTests
    {
        [Fact]
        public void EncryptedTextComesBackWholeFromBothDecryptersAndAChangeGivesNull()
        {
            TelmeVex.ElroRix.EvsaBex.SetExternalSignature = TelmeVex.ElroRix.EvsaBex.GetInternalSignature * 2 - 1;
            TelmeVex.AK_DecryptSystem.EvsaBex.SetExternalSignature = TelmeVex.AK_DecryptSystem.EvsaBex.GetInternalSignature * 2 - 1;
            string text = "AK_FireFrame_1~20\nIntel64 Family 6 Model 85 && 5504 && 2\n";
            // Forty four-character blocks make the text 160 characters longer than its header
            // lines.
            for (int i = 0; i < 40; i++) text += (char)('A' + i % 26) + "x/y";

            string encrypted = TelmeVex.ElroRix.JalmeLor.EncryptText(text);

            Assert.Equal(text, TelmeVex.AK_DecryptSystem.AK_Decrypt.DecryptText(encrypted));
            Assert.Equal(text, TelmeVex.JalmeLorion.AK_Decrypt.DecryptText(encrypted));
            char[] changed = encrypted.ToCharArray();
            // One changed character in the middle makes both decrypters return null.
            changed[changed.Length / 2]++;
            Assert.Null(TelmeVex.AK_DecryptSystem.AK_Decrypt.DecryptText(new string(changed)));
            Assert.Null(TelmeVex.JalmeLorion.AK_Decrypt.DecryptText(new string(changed)));
        }

        [Fact]
        public void HeldFilesRefuseASecondWriterUntilReleased()
        {
            TelmeVex.RenreTor.EvsaBex.SetExternalSignature = TelmeVex.RenreTor.EvsaBex.GetInternalSignature * 2 - 1;
            string file = Path.GetTempFileName();
            AdvancedDirectory directory = new AdvancedDirectory();

            // A missing file in the list does not stop the others from being held.
            directory.AK_DisableDeletetingFiles(new string[] { file, file + ".missing" });

            Assert.Throws<IOException>(() => new FileStream(file, FileMode.Open, FileAccess.Write).Close());
            directory.AK_Release_DisableDeletetingFiles();
            new FileStream(file, FileMode.Open, FileAccess.Write).Close();
            File.Delete(file);
        }

        [Fact]
        public void ServicePausesWhileTheInterfaceKeyFileIsFreshAndResumesWhenItGoes()
        {
            TelmeVex.AK_ServiceInitialization.EvsaBex.SetExternalSignature = TelmeVex.AK_ServiceInitialization.EvsaBex.GetInternalSignature * 2 - 1;
            string keyFile = Path.Combine(Application.StartupPath, "akek.AKe");
            // Deleted first so a file left from an earlier run does not pause the service at once.
            File.Delete(keyFile);
            var states = new System.Collections.Concurrent.BlockingCollection<bool>();
            var service = new ServiceInitialization(new string[0], Process.GetCurrentProcess().ProcessName);
            service.onServiceStateChanged += new ServiceChangedEventHandler(states.Add);
            bool state;
            // Without the key file no state change comes in 2.5 s.
            Assert.False(states.TryTake(out state, 2500));

            File.WriteAllText(keyFile, "key");
            // True comes when the key file appears, false when it goes.
            Assert.True(states.TryTake(out state, 5000));
            Assert.True(state);
            File.Delete(keyFile);
            Assert.True(states.TryTake(out state, 5000));
            Assert.False(state);
        }
    }
}
