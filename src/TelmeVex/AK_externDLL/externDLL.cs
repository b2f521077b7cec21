/*
 * Wraps the shell32 and user32 calls that the list view code needs. SHGetFileInfo returns indexes
 * into the system image list for file paths or shell ID lists, and SendMessage with
 * LVM_SETIMAGELIST attaches those lists to a list view. Each index helper also asks for an icon
 * handle, destroys it right away and keeps only the index.
 */
using System;
using System.Runtime.InteropServices;

namespace TelmeVex.AK_externDLL;

internal class externDLL
{
    #region CONST
    private const int LVM_FIRST = 0x1000;
    /// <summary>
    /// This works out to 0x1003; wParam picks LVSIL_NORMAL or LVSIL_SMALL, and lParam carries the
    /// image list handle.
    /// </summary>
    internal const int LVM_SETIMAGELIST = (LVM_FIRST + 3);

    private const int SHGFI_ICON = 0x000000100; 
    /// <summary>
    /// This flag is zero, so OR-ing it into flags changes nothing; large is what the shell uses
    /// whenever SHGFI_SMALLICON is absent.
    /// </summary>
    internal const int SHGFI_LARGEICON = 0x000000000; 
    internal const int SHGFI_SYSICONINDEX = 0x000004000; 
    internal const int SHGFI_SMALLICON = 0x000000001;
    private const int SHGFI_TYPENAME = 0x000000400; internal const int SHGFI_USEFILEATTRIBUTES = 0x000000010; private const int SHGFI_ADDOVERLAYS = 0x000000020; private const int SHGFI_PIDL = 0x000000008;
    
    internal const int LVSIL_NORMAL = 0;
    internal const int LVSIL_SMALL = 1;
    #endregion CONST

    [DllImport("shell32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, 
                  ref IntPtr ppidl);

    [DllImport("Shell32.dll", CharSet = CharSet.Auto)]
    internal static extern IntPtr SHGetFileInfo(string drivePath, int fileAttributes, 
    out SHFILEINFO fileInfo, int countBytesFileInfo, uint flags);

    [DllImport("Shell32.dll", CharSet = CharSet.Auto)]
    internal static extern IntPtr SHGetFileInfo(IntPtr pszPath, int dwFileAttributes,
           out SHFILEINFO psfi, int cbFileInfo, uint flags);

    [DllImport("user32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
    internal static extern int SendMessage(IntPtr hwnd, uint Msg, int wParam, IntPtr lParam);

    /// <summary>
    /// Releases the icon that SHGFI_ICON makes the shell create in hIcon.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool DestroyIcon(IntPtr hIcon);



    /// <summary>
    /// Sequential layout with the Auto charset follows the native SHFILEINFO, with fixed 260- and
    /// 80-character name buffers; Marshal.SizeOf of this struct is passed as the buffer size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    internal struct SHFILEINFO
    {
        internal IntPtr hIcon;
        internal int iIcon;
        internal int dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        internal string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        internal string szTypeName;
    }


    internal static int GetIconIndex(string strFilename)
    {        
        externDLL.SHFILEINFO shINFO = new();

        uint uiFlags = externDLL.SHGFI_SYSICONINDEX | externDLL.SHGFI_ICON;
        IntPtr iconHandle;

        iconHandle = externDLL.SHGetFileInfo(strFilename, 0, out shINFO, Marshal.SizeOf(shINFO), uiFlags);
        // Only iIcon is returned, so the icon handle is not kept past this call.
        if (shINFO.hIcon != IntPtr.Zero) DestroyIcon(shINFO.hIcon);

        return shINFO.iIcon;
    }

    internal static int GetIconIndex(string strFilename, out string strFileType)
    {       
        externDLL.SHFILEINFO shINFO=new();

        uint uiFlags = externDLL.SHGFI_SYSICONINDEX | externDLL.SHGFI_SMALLICON|externDLL.SHGFI_TYPENAME | externDLL.SHGFI_ICON | externDLL.SHGFI_ADDOVERLAYS;
        IntPtr iconHandle;

        iconHandle = externDLL.SHGetFileInfo(strFilename, 0, out shINFO, Marshal.SizeOf(shINFO), uiFlags);
        if (shINFO.hIcon != IntPtr.Zero) DestroyIcon(shINFO.hIcon);

        // A zero return from SHGetFileInfo is reported as -1 with an empty type name; a nonzero
        // return takes the type name and index from the struct.
        if (iconHandle!=IntPtr.Zero)
        {
            strFileType = shINFO.szTypeName;            
            return shINFO.iIcon;            
        }

        strFileType = "";
        return -1;

    }

   internal  static int GetSystemIconIndex(IntPtr ipIDList)
    {        

		externDLL.SHFILEINFO shFileInfo=new();
		// SHGFI_PIDL makes the shell read the first argument as an ID list pointer rather than a
		// path, which is why the IntPtr overload is called; this method does not free that list.
		uint dwFlags=externDLL.SHGFI_SYSICONINDEX | externDLL.SHGFI_SMALLICON|externDLL.SHGFI_PIDL | externDLL.SHGFI_ICON | externDLL.SHGFI_ADDOVERLAYS;
		externDLL.SHFILEINFO shInfo;
        shInfo= new externDLL.SHFILEINFO();
        IntPtr iconHandle;

        iconHandle = externDLL.SHGetFileInfo(ipIDList, 0, out shInfo, Marshal.SizeOf(shInfo), dwFlags);
        if (shInfo.hIcon != IntPtr.Zero) DestroyIcon(shInfo.hIcon);
        return shInfo.iIcon;

    }


}
