/*
 * Decides whether a process is one of a fixed set of Windows system processes or one of the
 * firewall's own executables. It matches the process name against five name lists and then checks
 * that the file path equals the location that list expects. IsSystemProg does this check for one
 * process, and SafeProcess.GetProcessInfo calls it for each running process.
 * Get_AuthoredSystemApplicationInfo turns the same lists into OneProgInfo records marked as
 * default. The constructor captures the folders and lists once, and both methods only read them
 * afterwards.
 */
using System;
using System.Windows.Forms;
using TelmeVex.SafePrograms;


namespace AK_FireFrame { 
/// <summary>
/// 判断是否为系统默认进程
/// </summary>
public class AK_IsSystemApp 
{
    /// <summary>
    /// Folder of the running executable; the entries in InVELTARIXDir count as the firewall's own only
    /// when they run from here.
    /// </summary>
    private string myStartupPath;
    /// <summary>
    /// System folder from Environment.GetFolderPath; the names in InSystem32Dir and InVertDir are
    /// expected under it.
    /// </summary>
    private string system32Dir;
    /// <summary>
    /// Read from the WinDir environment variable; if that is unset this is null, and the expected
    /// Explorer path becomes just \Explorer.exe.
    /// </summary>
    private string winDir;
    /// <summary>
    /// Each of the five lists pairs process names with one expected location. A name should appear
    /// in only one list, because IsSystemProg stops at the first list that contains it.
    /// </summary>
    private string[] InSystem32Dir;
    private string[] InWinDir;
    private string[] InVertDir;
    /// <summary>
    /// Names whose file path cannot be read; they match the placeholder "can not access (name)"
    /// that SafeProcess.GetProcessInfo writes in place of a path.
    /// </summary>
    private string[] InCanNotAcc;
    private string[] InVELTARIXDir;
    /// <summary>
    /// Sum of the five list lengths, 8+1+2+2+2 = 15, used to size the array in
    /// Get_AuthoredSystemApplicationInfo.
    /// </summary>
    private int systemApplicationLength;

    public AK_IsSystemApp() 
    {
        myStartupPath = Application.StartupPath;
        system32Dir = Environment.GetFolderPath(Environment.SpecialFolder.System);
        winDir = Environment.GetEnvironmentVariable("WinDir");

        // Names are stored without .exe and compared ignoring case, so "Spoolsv" matches a process
        // named spoolsv.
        InSystem32Dir = new string[] {"services","svchost","smss","lsass","Spoolsv","wscntfy","ctfmon","pctspk"};
        InWinDir = new string[] {"Explorer"};
        InVertDir = new string[] {"winlogon","csrss"};
        InCanNotAcc = new string[] {"System","Idle"};
        InVELTARIXDir = new string[] {"VELTARIX","AK-Protection"};

        // Computed after the lists are built, since it reads their lengths.
        systemApplicationLength = InSystem32Dir.Length+InWinDir.Length+InVertDir.Length+
                                  InCanNotAcc.Length+InVELTARIXDir.Length;
    }

    /// <summary>
    /// Returns true only when the name is in one of the lists and the file name equals the path
    /// expected for that list; both comparisons ignore case. For example, with system32Dir
    /// C:\Windows\system32, smss matches only C:\Windows\system32\smss.exe, so a smss.exe running
    /// from any other folder gives false. A name in no list also gives false.
    /// </summary>
    public bool IsSystemProg(string myProcessName,string myFileName) 
    {
        // 判断是否是系统服务进程
        if(stringCompare(myProcessName,this.InSystem32Dir))
        {
            string systemProgName = this.system32Dir+"\\"+myProcessName+".exe";
            if(string.Compare(systemProgName,myFileName,true)==0)
                return true;
            else
                return false;
        }
        else if(stringCompare(myProcessName,this.InWinDir))
        {
            string systemProgName = this.winDir+"\\"+myProcessName+".exe";
            if(string.Compare(systemProgName,myFileName,true)==0)
                return true;
            else
                return false;
        }
        else if(stringCompare(myProcessName,this.InVertDir))
        {
            // winlogon and csrss are expected with the \??\ prefix before the System path, so the
            // same path without that prefix does not match.
            string systemProgName = "\\??\\"+this.system32Dir+"\\"+myProcessName+".exe";
            if(string.Compare(systemProgName,myFileName,true)==0)
                return true;
            else
                return false;
        }
        else if(stringCompare(myProcessName,this.InCanNotAcc))
        {
            // Here the expected file name is placeholder text rather than a path, e.g. "can not
            // access (Idle)" for Idle.
            string systemProgName = "can not access ("+myProcessName+")";
            if(string.Compare(systemProgName,myFileName,true)==0)
                return true;
            else
                return false;
        }
        else if(stringCompare(myProcessName,this.InVELTARIXDir))
        {
            // Firewall executables match only in the application's own folder.
            string systemProgName = this.myStartupPath+"\\"+myProcessName+".exe";
            if(string.Compare(systemProgName,myFileName,true)==0)
                return true;
            else
                return false;
        }

        return false;
    }

    /// <summary>
    /// 比较数组中是否含有特定的元素
    /// </summary>
    /// <param name="text"></param>
    /// <param name="myStrArray"></param>
    /// <returns></returns>
    private bool stringCompare(string text,string[] myStrArray) 
    {
        // Linear scan with case-insensitive comparison; it returns on the first match, and an
        // empty array gives false.
        for(int i = 0;i<myStrArray.Length;i++)
        {
            if(string.Compare(text,myStrArray[i],true)==0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 字符串数组转化为OneProgInfo类
    /// </summary>
    /// <returns></returns>
    public OneProgInfo[] Get_AuthoredSystemApplicationInfo() 
    {
        // The indices below are written by hand for exactly 8, 1, 2, 2 and 2 names in the five
        // lists, so changing a list means changing this layout too.
        int systemLength = this.Get_SystemApplicationLength;
        OneProgInfo[] systemApplication = new OneProgInfo[systemLength];

        // Entries 0 to 7 come from InSystem32Dir in list order, each with the same path
        // IsSystemProg expects, so every record built here would also pass IsSystemProg.
        systemApplication[0] = new OneProgInfo();
        systemApplication[0].processName = InSystem32Dir[0];
        systemApplication[0].fileName = system32Dir+"\\"+InSystem32Dir[0]+".exe";
        systemApplication[0].isDefaultProcess = true;

        systemApplication[1] = new OneProgInfo();
        systemApplication[1].processName = InSystem32Dir[1];
        systemApplication[1].fileName = system32Dir+"\\"+InSystem32Dir[1]+".exe";
        systemApplication[1].isDefaultProcess = true;

        systemApplication[2] = new OneProgInfo();
        systemApplication[2].processName = InSystem32Dir[2];
        systemApplication[2].fileName = system32Dir+"\\"+InSystem32Dir[2]+".exe";
        systemApplication[2].isDefaultProcess = true;

        systemApplication[3] = new OneProgInfo();
        systemApplication[3].processName = InSystem32Dir[3];
        systemApplication[3].fileName = system32Dir+"\\"+InSystem32Dir[3]+".exe";
        systemApplication[3].isDefaultProcess = true;

        systemApplication[4] = new OneProgInfo();
        systemApplication[4].processName = InSystem32Dir[4];
        systemApplication[4].fileName = system32Dir+"\\"+InSystem32Dir[4]+".exe";
        systemApplication[4].isDefaultProcess = true;

        systemApplication[5] = new OneProgInfo();
        systemApplication[5].processName = InSystem32Dir[5];
        systemApplication[5].fileName = system32Dir+"\\"+InSystem32Dir[5]+".exe";
        systemApplication[5].isDefaultProcess = true;

        systemApplication[6] = new OneProgInfo();
        systemApplication[6].processName = InSystem32Dir[6];
        systemApplication[6].fileName = system32Dir+"\\"+InSystem32Dir[6]+".exe";
        systemApplication[6].isDefaultProcess = true;

        systemApplication[7] = new OneProgInfo();
        systemApplication[7].processName = InSystem32Dir[7];
        systemApplication[7].fileName = system32Dir+"\\"+InSystem32Dir[7]+".exe";
        systemApplication[7].isDefaultProcess = true;

        // Entry 8 is Explorer under winDir, 9 and 10 are the prefixed winlogon and csrss, 11 and
        // 12 are the placeholders for System and Idle, and 13 and 14 are the firewall's own
        // executables.
        systemApplication[8] = new OneProgInfo();
        systemApplication[8].processName = InWinDir[0];
        systemApplication[8].fileName = winDir+"\\"+InWinDir[0]+".exe";
        systemApplication[8].isDefaultProcess = true;
    
        systemApplication[9] = new OneProgInfo();
        systemApplication[9].processName = InVertDir[0];
        systemApplication[9].fileName = "\\??\\"+system32Dir+"\\"+InVertDir[0]+".exe";
        systemApplication[9].isDefaultProcess = true;

        systemApplication[10] = new OneProgInfo();
        systemApplication[10].processName = InVertDir[1];
        systemApplication[10].fileName = "\\??\\"+system32Dir+"\\"+InVertDir[1]+".exe";
        systemApplication[10].isDefaultProcess = true;
 
        systemApplication[11] = new OneProgInfo();
        systemApplication[11].processName = InCanNotAcc[0];
        systemApplication[11].fileName = "can not access ("+InCanNotAcc[0]+")";
        systemApplication[11].isDefaultProcess = true;

        systemApplication[12] = new OneProgInfo();
        systemApplication[12].processName = InCanNotAcc[1];
        systemApplication[12].fileName = "can not access ("+InCanNotAcc[1]+")";
        systemApplication[12].isDefaultProcess = true;

        systemApplication[13] = new OneProgInfo();
        systemApplication[13].processName = InVELTARIXDir[0];
        systemApplication[13].fileName = this.myStartupPath+"\\"+InVELTARIXDir[0]+".exe";
        systemApplication[13].isDefaultProcess = true;

        systemApplication[14] = new OneProgInfo();
        systemApplication[14].processName = InVELTARIXDir[1];
        systemApplication[14].fileName = this.myStartupPath+"\\"+InVELTARIXDir[1]+".exe";
        systemApplication[14].isDefaultProcess = true;
        
        return systemApplication;
    }

    /// <summary>
    /// Read-only access to the count set in the constructor.
    /// </summary>
    private int Get_SystemApplicationLength 
    {
        get{
            return this.systemApplicationLength;
        }
    }

}
}
