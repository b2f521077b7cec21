using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using AK_FireFrame;
using TelmeVex.AK_SaveAndReadBackup;
using TelmeVex.SafePrograms;
using Xunit;

namespace Security.Tests
{
    public class FormToSaveTests
    {
        readonly string safeFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".aka");

        public FormToSaveTests()
        {
            // Opens this library's handshake; only this first reply opens it, as
            // HandshakeOpensOnlyForTheRightFirstReply shows.
            TelmeVex.AK_ListView_Initialization.EvsaBex.SetExternalSignature = TelmeVex.AK_ListView_Initialization.EvsaBex.GetInternalSignature * 2 - 1;
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        static FormToSave Form()
        {
            // Only one FormToSave may be open when a step runs.
            return Application.OpenForms.OfType<FormToSave>().Single();
        }

        static void Click(string button)
        {
            Field<Button>(Form(), button).PerformClick();
        }

        static void ShowAdvancedOptions()
        {
            LinkLabel link = Field<LinkLabel>(Form(), "linkLabel_AdvancedOptions");
            // LinkLabel has no public click, so the protected handler is invoked for its first
            // link.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        void Confirm()
        {
            Fresh.Confirm(finder);
        }

        void Decline()
        {
            Fresh.Confirm(finder, DialogResult.Cancel);
        }

        readonly Fresh.BoxFinder finder = new Fresh.BoxFinder();

        /// <summary>Runs the start's own path to FormToSave, with the steps done while it is open.</summary>
        DialogResult Show(params Action[] steps)
        {
            // Scheduled before the form opens: ShowFormToSave blocks as a modal, and the timers
            // tick in its message loop.
            int[] done = Fresh.Schedule(steps);
            Application.AddMessageFilter(finder);
            DialogResult result = new Program(safeFile).ShowFormToSave();
            Application.RemoveMessageFilter(finder);
            // Every step must have begun before the form closed, or a later step never ran.
            Assert.Equal(steps.Length, done[0]);
            return result;
        }

        /// <summary>Saves the running programs, less any named here, with the given extra programs.</summary>
        void SaveRunningPrograms(string leftOut, params OneProgInfo[] extra)
        {
            List<OneProgInfo> programs = new SafeProcess().GetProcessInfo().Where(program => program.ProcessName != leftOut).ToList();
            programs.AddRange(extra);
            AllSafePrograms saved = new AllSafePrograms();
            saved.AllProgInfo = programs.ToArray();
            Assert.True(new SaveAndReadBackupFile().IsSaveInstanceInResource(safeFile, saved));
        }

        static OneProgInfo Program(string name, string file)
        {
            OneProgInfo program = new OneProgInfo();
            program.processName = name;
            program.fileName = file;
            return program;
        }

        static string[] Names(ListView listView)
        {
            return listView.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        [Fact]
        public void YesSavesTheUnknownProgramsWithTheSavedOnes()
        {
            Process unlisted = Children.Start("akp-unlisted");
            OneProgInfo other = Program("akp-other", "/opt/akp-other");
            // The other program is saved twice, and VELTARIX is saved last with a path in the
            // start folder.
            SaveRunningPrograms("akp-unlisted", other, other, Program("VELTARIX", Application.StartupPath + @"\VELTARIX.exe"));
            AllSafePrograms saved;
            new SaveAndReadBackupFile().IsReadProcessingFile(safeFile, out saved);
            string[] savedNames = saved.AllProgInfo.Select(program => program.ProcessName).ToArray();
            string[] shownNew = null, shownOld = null;

            DialogResult result = Show(() =>
            {
                shownNew = Names(Field<ListView>(Form(), "listView_SaveNewChange"));
                shownOld = Names(Field<ListView>(Form(), "listView_OldFireFrame"));
                Click("button_Yes");
            });

            Children.End(unlisted);
            Assert.Equal(DialogResult.Yes, result);
            // The unknown program comes first, then the saved ones once per name, file and
            // version, so the duplicate shows once.
            Assert.Equal(new[] { "akp-unlisted" }.Concat(saved.AllProgInfo.GroupBy(program => program.ProcessName + program.FileName + program.FileVersion)
                .Select(same => same.First().ProcessName)), shownNew);
            // The last saved entry, VELTARIX, is left out of the old list.
            Assert.Equal(savedNames.Take(savedNames.Length - 1), shownOld);
            ResourceReader reader = new ResourceReader(safeFile);
            AllSafePrograms written = reader.Cast<DictionaryEntry>().Select(entry => entry.Value).OfType<AllSafePrograms>().Single();
            reader.Close();
            // The written list keeps every saved entry, duplicates too, behind the new program.
            Assert.Equal(new[] { "akp-unlisted" }.Concat(savedNames), written.AllProgInfo.Select(program => program.ProcessName));
            File.Delete(safeFile);
        }

        [Fact]
        public void SafeModeEndsTheUnknownProgramsStopDeletesTheListAndNoOrADeclinedChoiceKeepsIt()
        {
            Process listed = Children.Start("akp-listed");
            // Saved before akp-unlisted starts, so only that program is unknown to the list.
            SaveRunningPrograms("akp-unlisted");
            Process unlisted = Children.Start("akp-unlisted");
            byte[] savedList = File.ReadAllBytes(safeFile);

            // Each choice is declined, so nothing ends and the saved list keeps its bytes.
            Assert.Equal(DialogResult.Cancel, Show(ShowAdvancedOptions, () => Click("button_SafeMode"), Decline,
                () => Click("button_Stop"), Decline, () => Click("button_Cancel")));
            Assert.False(unlisted.WaitForExit(500));
            Assert.Equal(savedList, File.ReadAllBytes(safeFile));
            // Confirmed safe mode gives Ignore, ends the unknown program and leaves the listed one
            // running.
            Assert.Equal(DialogResult.Ignore, Show(ShowAdvancedOptions, () => Click("button_SafeMode"), Confirm));
            Assert.True(unlisted.WaitForExit(5000));
            Assert.False(listed.HasExited);
            Assert.Equal(DialogResult.No, Show(() => Click("button_No")));
            Assert.Equal(savedList, File.ReadAllBytes(safeFile));

            // Confirmed stop gives Abort and deletes the saved list.
            Assert.Equal(DialogResult.Abort, Show(ShowAdvancedOptions, () => Click("button_Stop"), Confirm));
            Assert.False(File.Exists(safeFile));
            Children.End(listed);
        }

        [Fact]
        public void AdvancedOptionsWidenTheFormAroundItsCentre()
        {
            int[] widths = new int[3], lefts = new int[3];
            Action measure = null;
            int k = 0;
            measure = () => { widths[k] = Form().Width; lefts[k] = Form().Left; k++; };

            Show(measure, ShowAdvancedOptions, measure, ShowAdvancedOptions, measure, () => Click("button_Cancel"));

            // The first width is not checked; opening the options gives 694 and closing them gives
            // 454.
            Assert.Equal(new[] { 694, 454 }, widths.Skip(1));
            // The left edge moves by half the change, (694 - 454) / 2 = 120, so the centre stays
            // put.
            Assert.Equal(new[] { lefts[0], lefts[0] - 120, lefts[0] }, lefts);
        }
    }
}
