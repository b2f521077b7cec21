/*
 * Collects OneProgInfo records from processes in two ways. GetSafeProcessInfo starts a given
 * executable hidden, reads its name, path and version details, then kills it. GetProcessInfo takes
 * a snapshot of every running process and reads the same details without starting or stopping
 * anything. GetProcessInfo also asks AK_IsSystemApp whether each process is a default system
 * process, while GetSafeProcessInfo marks its record as not default. Both methods keep their
 * process objects in the fields p and oldProgs, so calls on one instance share that state.
 */
using System.Threading;
using System.Diagnostics;
using AK_FireFrame;

namespace TelmeVex.SafePrograms
{
    /// <summary>
    /// 对进程安全的操作
    /// </summary>
    public class SafeProcess 
    {
        /// <summary>
        /// Made anew for every call to GetSafeProcessInfo, so that each call describes the program
        /// that it started.
        /// </summary>
        private System.Diagnostics.Process p;
        /// <summary>
        /// Filled only by GetProcessInfo; it is null until the first call and stays readable by
        /// callers until the next call, which releases the processes of the one before.
        /// </summary>
        public System.Diagnostics.Process[] oldProgs;

        /// <summary>
        /// Gives p an initial unstarted Process; GetSafeProcessInfo replaces it before use.
        /// </summary>
        public SafeProcess() 
        {
            p = new System.Diagnostics.Process();
        }

        // 获得指定文件的信息
        public OneProgInfo GetSafeProcessInfo(string filePath) 
        {
            // Read once below, then reused as the suffix appended to the version and product
            // fields.
            string processName;
            
            // 判断文件是否存在
            if(System.IO.File.Exists(filePath)==false)
                return null;

            // Start runs the program for real. A start failure of any kind returns null, and no
            // process is left to stop.
            try
            {
                p = new System.Diagnostics.Process();
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.StartInfo.FileName = filePath;
                p.Start();
            }
            catch
            {
                return null;
            }


            // 对文件进行数据挖掘
            OneProgInfo oneProgInfo = new OneProgInfo();

            // The three reads below follow each other with no wait, so only this single 100 ms
            // pause gives the process time to report its name. If all three reads fail, the
            // process is killed and null returned.
            Thread.Sleep(100);       //通过观察 sleep该时间后，可以取得ProcessName进程名; 
            try
            {
                oneProgInfo.processName = p.ProcessName;
            }
            catch
            {
                try
                {
                    oneProgInfo.processName = p.ProcessName;
                }
                catch
                {
                    try
                    {
                        oneProgInfo.processName = p.ProcessName;
                    }
                    catch
                    {
                        // 对于特殊进程不采集
                        try
                        {
                            // Kill errors are ignored here because the method returns null either
                            // way.
                            p.Kill();
                        }
                        catch{}

                        return null;
                    }
                }
            }


            // 当前进程的名称
            processName = oneProgInfo.ProcessName;

            // Without the main module path no record is kept, so the process is killed and null
            // returned.
            try
            {
                oneProgInfo.fileName = p.MainModule.FileName;
            }
            catch
            {
                try
                {
                    p.Kill();
                }
                catch{}

                return null;
            }

            // All version fields are read in one try, so any failure discards the whole record
            // rather than leaving it partly filled. The process is killed before null is returned.
            try
            {
                oneProgInfo.companyName = p.MainModule.FileVersionInfo.CompanyName;
                oneProgInfo.fileBuildPart = p.MainModule.FileVersionInfo.FileBuildPart.ToString();
                oneProgInfo.fileDescription = p.MainModule.FileVersionInfo.FileDescription;
                oneProgInfo.fileMajorPart = p.MainModule.FileVersionInfo.FileMajorPart.ToString();
                oneProgInfo.fileMinorPart = p.MainModule.FileVersionInfo.FileMinorPart.ToString();
                oneProgInfo.filePrivatePart = p.MainModule.FileVersionInfo.FilePrivatePart.ToString();
                // A null version still gets the suffix: null + "(" + "VELTARIX" + ")" gives "(VELTARIX)".
                oneProgInfo.fileVersion = p.MainModule.FileVersionInfo.FileVersion+"("+processName+")";
                oneProgInfo.internalName = p.MainModule.FileVersionInfo.InternalName;
                oneProgInfo.isDebug = p.MainModule.FileVersionInfo.IsDebug.ToString();
                oneProgInfo.isPatched = p.MainModule.FileVersionInfo.IsPatched.ToString();
                oneProgInfo.isPreRelease = p.MainModule.FileVersionInfo.IsPreRelease.ToString();
                oneProgInfo.isPrivateBuild = p.MainModule.FileVersionInfo.IsPrivateBuild.ToString();
                oneProgInfo.isSpecialBuild = p.MainModule.FileVersionInfo.IsSpecialBuild.ToString();
                oneProgInfo.language = p.MainModule.FileVersionInfo.Language;
                oneProgInfo.legalCopyright = p.MainModule.FileVersionInfo.LegalCopyright;
                oneProgInfo.legalTrademarks = p.MainModule.FileVersionInfo.LegalTrademarks;
                oneProgInfo.originalFilename = p.MainModule.FileVersionInfo.OriginalFilename;
                oneProgInfo.privateBuild = p.MainModule.FileVersionInfo.PrivateBuild;
                oneProgInfo.productBuildPart = p.MainModule.FileVersionInfo.ProductBuildPart.ToString();
                oneProgInfo.productMajorPart = p.MainModule.FileVersionInfo.ProductMajorPart.ToString();
                oneProgInfo.productMinorPart = p.MainModule.FileVersionInfo.ProductMinorPart.ToString();
                // Like fileVersion, productName and productVersion get the suffix; e.g. product
                // name "Tool" for process tool gives "Tool(tool)".
                oneProgInfo.productName = p.MainModule.FileVersionInfo.ProductName+"("+processName+")";
                oneProgInfo.productPrivatePart = p.MainModule.FileVersionInfo.ProductPrivatePart.ToString();
                oneProgInfo.productVersion = p.MainModule.FileVersionInfo.ProductVersion+"("+processName+")";
                oneProgInfo.specialBuild = p.MainModule.FileVersionInfo.SpecialBuild;
                // Not checked against AK_IsSystemApp, so a program started here is never marked
                // default.
                oneProgInfo.isDefaultProcess = false;
            }
            catch
            {
                try
                {
                    p.Kill();
                }
                catch
                {
                	return null;
                }

                return null;
            }

            // The started program is stopped before returning. If Kill throws, the collected
            // record is dropped and null returned.
            try
            {
                p.Kill();
            }
            catch
            {
                return null;
            }

            return oneProgInfo;
        } 


        /// <summary>
        /// Returns one record per running process, in the order Process.GetProcesses gives them. No
        /// entry is null, and an unreadable field never throws; it gets placeholder text instead.
        /// </summary>
        public OneProgInfo[] GetProcessInfo() 
        {
            // 获得所有进程
            if (this.oldProgs != null) foreach (Process old in this.oldProgs) old.Dispose();
            // Records and oldProgs share indices, so record i describes oldProgs[i].
            this.oldProgs = Process.GetProcesses();
            int oldProgsLength = this.oldProgs.Length;

            // The result's length always equals the snapshot's length.
            OneProgInfo[] oneProgInfo = new OneProgInfo[oldProgsLength];
            string processName;

            // 通过循环实现对进程的数据挖掘
            for(int i = 0;i<oldProgsLength;i++)
            {
                oneProgInfo[i] = new OneProgInfo();

                AK_IsSystemApp akIsSystemApp = new AK_IsSystemApp();
                // 通过本地系统应用挖掘一部分
                try
                {
                    oneProgInfo[i].processName = oldProgs[i].ProcessName;
                }
                catch
                {
                    // The fallback name uses the index, e.g. "can not access (3)". It matches no
                    // list in AK_IsSystemApp, so such a process is never marked default.
                    oneProgInfo[i].processName = "can not access ("+i.ToString()+")";
                }

                processName = oneProgInfo[i].ProcessName;

                try
                {
                    oneProgInfo[i].fileName = oldProgs[i].MainModule.FileName;
                }
                catch
                {
                    // This placeholder is the exact form AK_IsSystemApp expects for System and
                    // Idle, so those two count as default when their path cannot be read.
                    oneProgInfo[i].fileName = "can not access ("+processName+")";
                }

                // Decided from the name and path alone, before any version details are read.
                if(akIsSystemApp.IsSystemProg(processName,oneProgInfo[i].fileName))
                    oneProgInfo[i].isDefaultProcess = true;
                else
                    oneProgInfo[i].isDefaultProcess = false;


                // 通过动态库挖掘数据          
                try
                {
                    // As in GetSafeProcessInfo, one failed read ends the block. Here, though,
                    // every version field, including any already set above, is overwritten with
                    // the placeholder, and the record is kept.
                    oneProgInfo[i].companyName = oldProgs[i].MainModule.FileVersionInfo.CompanyName;
                    oneProgInfo[i].fileBuildPart = oldProgs[i].MainModule.FileVersionInfo.FileBuildPart.ToString();
                    oneProgInfo[i].fileDescription = oldProgs[i].MainModule.FileVersionInfo.FileDescription;
                    oneProgInfo[i].fileMajorPart = oldProgs[i].MainModule.FileVersionInfo.FileMajorPart.ToString();
                    oneProgInfo[i].fileMinorPart = oldProgs[i].MainModule.FileVersionInfo.FileMinorPart.ToString();
                    oneProgInfo[i].filePrivatePart = oldProgs[i].MainModule.FileVersionInfo.FilePrivatePart.ToString();
                    oneProgInfo[i].fileVersion = oldProgs[i].MainModule.FileVersionInfo.FileVersion+"("+processName+")";
                    oneProgInfo[i].internalName = oldProgs[i].MainModule.FileVersionInfo.InternalName;
                    oneProgInfo[i].isDebug = oldProgs[i].MainModule.FileVersionInfo.IsDebug.ToString();
                    oneProgInfo[i].isPatched = oldProgs[i].MainModule.FileVersionInfo.IsPatched.ToString();
                    oneProgInfo[i].isPreRelease = oldProgs[i].MainModule.FileVersionInfo.IsPreRelease.ToString();
                    oneProgInfo[i].isPrivateBuild = oldProgs[i].MainModule.FileVersionInfo.IsPrivateBuild.ToString();
                    oneProgInfo[i].isSpecialBuild = oldProgs[i].MainModule.FileVersionInfo.IsSpecialBuild.ToString();
                    oneProgInfo[i].language = oldProgs[i].MainModule.FileVersionInfo.Language;
                    oneProgInfo[i].legalCopyright = oldProgs[i].MainModule.FileVersionInfo.LegalCopyright;
                    oneProgInfo[i].legalTrademarks = oldProgs[i].MainModule.FileVersionInfo.LegalTrademarks;
                    oneProgInfo[i].originalFilename = oldProgs[i].MainModule.FileVersionInfo.OriginalFilename;
                    oneProgInfo[i].privateBuild = oldProgs[i].MainModule.FileVersionInfo.PrivateBuild;
                    oneProgInfo[i].productBuildPart = oldProgs[i].MainModule.FileVersionInfo.ProductBuildPart.ToString();
                    oneProgInfo[i].productMajorPart = oldProgs[i].MainModule.FileVersionInfo.ProductMajorPart.ToString();
                    oneProgInfo[i].productMinorPart = oldProgs[i].MainModule.FileVersionInfo.ProductMinorPart.ToString();
                    oneProgInfo[i].productName = oldProgs[i].MainModule.FileVersionInfo.ProductName+"("+processName+")";
                    oneProgInfo[i].productPrivatePart = oldProgs[i].MainModule.FileVersionInfo.ProductPrivatePart.ToString();
                    oneProgInfo[i].productVersion = oldProgs[i].MainModule.FileVersionInfo.ProductVersion+"("+processName+")";
                    oneProgInfo[i].specialBuild = oldProgs[i].MainModule.FileVersionInfo.SpecialBuild;
                }
                catch
                {
                    // The placeholder carries the process name, e.g. "can not access (svchost)".
                    oneProgInfo[i].companyName = "can not access ("+processName+")";
                    oneProgInfo[i].fileBuildPart = "can not access ("+processName+")";
                    oneProgInfo[i].fileDescription = "can not access ("+processName+")";
                    oneProgInfo[i].fileMajorPart = "can not access ("+processName+")";
                    oneProgInfo[i].fileMinorPart = "can not access ("+processName+")";
                    oneProgInfo[i].filePrivatePart = "can not access ("+processName+")";
                    oneProgInfo[i].fileVersion = "can not access ("+processName+")";
                    oneProgInfo[i].internalName = "can not access ("+processName+")";
                    oneProgInfo[i].isDebug = "can not access ("+processName+")";
                    oneProgInfo[i].isPatched = "can not access ("+processName+")";
                    oneProgInfo[i].isPreRelease = "can not access ("+processName+")";
                    oneProgInfo[i].isPrivateBuild = "can not access ("+processName+")";
                    oneProgInfo[i].isSpecialBuild = "can not access ("+processName+")";
                    oneProgInfo[i].language = "can not access ("+processName+")";
                    oneProgInfo[i].legalCopyright = "can not access ("+processName+")";
                    oneProgInfo[i].legalTrademarks = "can not access ("+processName+")";
                    oneProgInfo[i].originalFilename = "can not access ("+processName+")";
                    oneProgInfo[i].privateBuild = "can not access ("+processName+")";
                    oneProgInfo[i].productBuildPart = "can not access ("+processName+")";
                    oneProgInfo[i].productMajorPart = "can not access ("+processName+")";
                    oneProgInfo[i].productMinorPart = "can not access ("+processName+")";
                    oneProgInfo[i].productName = "can not access ("+processName+")";
                    oneProgInfo[i].productPrivatePart = "can not access ("+processName+")";
                    oneProgInfo[i].productVersion = "can not access ("+processName+")";
                    oneProgInfo[i].specialBuild = "can not access ("+processName+")";          
                }
            }

            return oneProgInfo;
        }
    }
}
