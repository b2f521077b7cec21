using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using TelmeVex.AK_ListView_Initialization;
using TelmeVex.ZalvoNor;
using Xunit;

namespace Security.Tests
{
    public class Win32StandInTests
    {
        [Fact]
        public void HardDrivesHoldTheRootAndNothingWithoutTheHandshake()
        {
            TelmeVex.ZalvoNor.EvsaBex.SetExternalSignature = TelmeVex.ZalvoNor.EvsaBex.GetInternalSignature * 2 - 1;

            // The first logical drive must be among the hard drives once the handshake is set.
            Assert.Contains(Directory.GetLogicalDrives()[0], new GetDrives().Get_HardDrives().ToArray());
            // A new AppDomain has its own static state, so the handshake set above does not reach
            // it. All five lists come back empty there, and the total is passed back through the
            // domain's data.
            int found = (int)Fresh.InNewDomain(() =>
            {
                GetDrives drives = new GetDrives();
                AppDomain.CurrentDomain.SetData("result", drives.Get_HardDrives().Count + drives.Get_CDRom().Count
                    + drives.Get_Floppy().Count + drives.Get_RemoteDisk().Count + drives.Get_RamDisk().Count);
            });
            Assert.Equal(0, found);
        }

        [Fact]
        public void ListViewIconsFollowTheKindOfFile()
        {
            TelmeVex.AK_ListView_Initialization.EvsaBex.SetExternalSignature = TelmeVex.AK_ListView_Initialization.EvsaBex.GetInternalSignature * 2 - 1;
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            File.WriteAllText(Path.Combine(folder, "b.TXT"), "b");
            Form form = new Form();
            ListView listView = new ListView();
            form.Controls.Add(listView);
            AK_ListView akListView = new AK_ListView(listView);
            string type;

            int text = akListView.AK_IconIndex(Path.Combine(folder, "a.txt"));
            // Extensions that differ only in case share one icon index and the type "TXT File".
            Assert.Equal(text, akListView.AK_IconIndex(Path.Combine(folder, "b.TXT"), out type));
            Assert.Equal("TXT File", type);
            // A folder gets its own icon and the type "File Folder".
            Assert.NotEqual(text, akListView.AK_IconIndex(folder, out type));
            Assert.Equal("File Folder", type);
            // A path that does not exist gives -1 and an empty type.
            Assert.Equal(-1, akListView.AK_IconIndex(Path.Combine(folder, "none.txt"), out type));
            Assert.Equal("", type);
            Assert.True(akListView.AK_SystemIcon(AK_ListView.enum_SystemIcons.MyComputer) >= 0);
            form.Dispose();
            Directory.Delete(folder, true);
        }
    }
}
