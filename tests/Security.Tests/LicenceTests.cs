using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TelmeVex.AK_AntiCrack;
using TelmeVex.PellaFen;
using Xunit;

namespace Security.Tests
{
    /// <summary>The licence checks refuse on this machine. No test here writes a file that passes one.</summary>
    public class LicenceTests
    {
        /// <summary>
        /// Sets the library's handshake before the object is built. Without it, ZalvoNor returns no
        /// drives at all, as the Win32 test shows.
        /// </summary>
        static AK_Defending Defending()
        {
            TelmeVex.PellaFen.EvsaBex.SetExternalSignature = TelmeVex.PellaFen.EvsaBex.GetInternalSignature * 2 - 1;
            return new AK_Defending("AK_FireFrame_1", "FenbeNia_Permition.IxlaNex", @"A:\FenbeNia");
        }

        [Fact]
        public void WithoutAPermissionFileTheProgramIsNotRegistered()
        {
            int count = 10;

            // The refusal still changes the counter passed by ref: 10 goes in and 15 comes out,
            // and the next assert pins that.
            Assert.False(Defending().Is_ProgramRegistred(ref count));
            Assert.Equal(15, count);
        }

        [Fact]
        public void RegisterRefusesWithoutTheGenuineFloppy()
        {
            Fresh.BoxFinder finder = new Fresh.BoxFinder();
            string caption = null;
            bool stillOpen = false;
            Func<Form> registry = () => Application.OpenForms.Cast<Form>().Single(form => form is TelmeVex.AK_RegistryForm.Registry);
            int[] done = Fresh.Schedule(
                () => ((Button)typeof(TelmeVex.AK_RegistryForm.Registry).GetField("button_Register", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(registry())).PerformClick(),
                () => caption = Fresh.Confirm(finder),
                () => { stillOpen = registry().Visible; registry().Close(); });
            // Added before the form is shown, so the finder can see the box that Register opens.
            Application.AddMessageFilter(finder);

            Defending().AK_ShowDemoForm();

            Application.RemoveMessageFilter(finder);
            // All three scheduled steps must have run, the last of them closing the form.
            Assert.Equal(3, done[0]);
            Assert.Equal("Insert Genuine Disk", caption);
            Assert.True(stillOpen);
        }

        [Fact]
        public void AntiCrackRefusesWithoutARecordAndForAnotherFileLength()
        {
            string record = Path.Combine(Environment.CurrentDirectory, "AK_DNA.AKD");
            // The first check needs no record to exist. A file left over from an earlier run fails
            // the test here.
            Assert.False(File.Exists(record));
            Assert.False(new AKAntiCrack().AK_DNA_IsNoCrack());

            TelmeVex.ElroRix.EvsaBex.SetExternalSignature = TelmeVex.ElroRix.EvsaBex.GetInternalSignature * 2 - 1;
            ProcessModule module = Process.GetCurrentProcess().MainModule;
            byte[] program = File.ReadAllBytes(module.FileName);
            string text = module.FileVersionInfo.InternalName + "\n" + module.FileVersionInfo.OriginalFilename + "\n"
                + (program.Length + 1) + "\n" + program[396] + "\n" + new string('-', 80);
            File.WriteAllText(record, TelmeVex.ElroRix.JalmeLor.EncryptText(text));
            try
            {
                Assert.False(new AKAntiCrack().AK_DNA_IsNoCrack());
            }
            finally
            {
                // Deleted even when the assert fails, so the next run starts with no record.
                File.Delete(record);
            }
        }
    }
}
