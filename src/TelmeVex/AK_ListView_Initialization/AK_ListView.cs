using System.Windows.Forms;
using System;
using TelmeVex.AK_externDLL;
using System.Runtime.InteropServices;

namespace TelmeVex.AK_ListView_Initialization;


public class AK_ListView
{
    private ListView myListView;
    IntPtr idHandle;

    public enum enum_SystemIcons
    {
        InternetExplorer = 1,
        Pictures = 39,
        ControlPanel = 3,
        Printer = 4,
        Documents = 5,
        Normal = 6,
        RecycleBin = 10,
        Default = 12,
        Moves = 14,
        MyComputer = 17,
        InternetOption = 18,
        History = 34,
        NetworkConnections1 = 49,
        NetworkConnections2 = 61,


    }

    /// <summary>
    /// Attach the system image lists to the list view
    /// </summary>
    public AK_ListView(ListView myListView)
    {
        // Without a passed signature the list view is left untouched and myListView stays null.
        if (EvsaBex.IsSuccessSignature)
        {
            this.myListView = myListView;
            externDLL.SHFILEINFO shInfo = new();
            // SHGFI_USEFILEATTRIBUTES makes the shell answer from the "*.txt" pattern alone, so no
            // file needs to exist; only the returned image list handle is used.
            uint uiFlagsInfo = externDLL.SHGFI_SYSICONINDEX | externDLL.SHGFI_SMALLICON |externDLL.SHGFI_LARGEICON| externDLL.SHGFI_USEFILEATTRIBUTES;
            var iconLarge = externDLL.SHGetFileInfo("*.txt", 0, out shInfo, Marshal.SizeOf(typeof(externDLL.SHFILEINFO)), uiFlagsInfo);
            var iconSmall = externDLL.SHGetFileInfo("*.txt", 0, out shInfo, Marshal.SizeOf(typeof(externDLL.SHFILEINFO)),
                        externDLL.SHGFI_SYSICONINDEX | externDLL.SHGFI_USEFILEATTRIBUTES);
            

            // The handles returned by SHGetFileInfo are system image list handles, which the list
            // view shows by index.
            externDLL.SendMessage(this.myListView.Handle, externDLL.LVM_SETIMAGELIST, externDLL.LVSIL_SMALL, iconLarge);
            externDLL.SendMessage(this.myListView.Handle, externDLL.LVM_SETIMAGELIST, externDLL.LVSIL_NORMAL, iconSmall);
        }
       

    }

    /// <summary>
    /// Return list view index for the file or the folder
    /// </summary>
    /// <param name="fullPath">The file or folder full path and name</param>
    /// <returns>List view index</returns>
    public int AK_IconIndex(string fullPath)
    {
        if (EvsaBex.IsSuccessSignature) { return externDLL.GetIconIndex(fullPath); }
        return 0;
    }

    /// <summary>
    /// Return list view index for the file and the folder
    /// </summary>
    /// <param name="fullPath">The file or folder full path and name</param>
    /// <param name="fileType">The file type like "Directory"</param>
    /// <returns>List view index</returns>
    public int AK_IconIndex(string fullPath, out string fileType)
    {

        // Set first so the out value is defined even when the signature check fails.
        fileType = ""; 
        if (EvsaBex.IsSuccessSignature) { return externDLL.GetIconIndex(fullPath, out fileType); }
            return 0;
    }

    /// <summary>
    /// Return list view index for a system folder
    /// </summary>
    public int AK_SystemIcon(enum_SystemIcons mySystemIcons)
    {
        if (EvsaBex.IsSuccessSignature)
        {
            idHandle = IntPtr.Zero;

            // GetHashCode of an int-based enum is its numeric value, so each member is passed as
            // the shell special-folder number.
            externDLL.SHGetSpecialFolderLocation(myListView.Handle, (int)mySystemIcons, ref idHandle);

            // The ID list filled in above identifies the folder for the icon lookup; the shell
            // allocated it, and it is freed once the index is known.
            int index = externDLL.GetSystemIconIndex(idHandle);
            Marshal.FreeCoTaskMem(idHandle);
            return index;
        }

        return 0;
    }
}
