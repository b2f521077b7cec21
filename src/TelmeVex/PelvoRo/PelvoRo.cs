/*
 * Takes a snapshot of the processes running on the local machine and turns it into an array of
 * text records that can be serialized. CallProcessInfo fetches the process list once when it is
 * built. The AllProcessInfo constructor walks that list in order, copying each process's name,
 * main module path and version details into a OneProgInfo, and AllProgInfo hands out the finished
 * array. Reads that throw are replaced by "can not access" texts, so a process that cannot be read
 * does not stop the others.
 */
using System;
using System.Diagnostics;

namespace TelmeVex.PelvoRo
{
    [Serializable()]
    public class AllProcessInfo
	{
        /// <summary>
        /// Holds one entry per process, in the order GetProcesses returned them; the constructor
        /// fills it and nothing shown changes it afterwards.
        /// </summary>
        OneProgInfo[] oneProgInfo;
        public AllProcessInfo()
        {
            // The process list is fetched once and indexed by j throughout, so every field of
            // entry j comes from the same process even if processes start or exit meanwhile.
            CallProcessInfo ci=new CallProcessInfo();
            int i = ci.OldProgs.Length;
            
            // Sized to the snapshot; with zero processes the array is empty and the loop does not
            // run.
            oneProgInfo = new OneProgInfo[i];
            for (int j = 0; j < i; j++)
            {
                oneProgInfo[j] = new OneProgInfo();
                try {
                    oneProgInfo[j].ProcessName = ci.OldProgs[j].ProcessName;
                } catch {
                    // The index keeps fallback names apart, e.g. an unreadable fourth process
                    // becomes "can not access (3)".
                    oneProgInfo[j].ProcessName = "can not access (" + j + ")";
                }
                // pn is appended to the fallback texts below and to FileVersion, ProductName and
                // ProductVersion, so those values show which process they belong to, e.g. version
                // "1.0" from process "app" is stored as "1.0(app)".
                String pn = oneProgInfo[j].ProcessName;

                try { 
                    // MainModule can throw for processes this one cannot inspect, so the path gets
                    // its own fallback independent of the name.
                    oneProgInfo[j].FileName = ci.OldProgs[j].MainModule.FileName;
                } catch {
                    oneProgInfo[j].FileName = "can not access (" + pn + ")";
                }
                
                // All version fields share one try: a throw at any line, such as MainModule
                // failing, sends every version field to the fallback and overwrites those already
                // copied, so an entry never mixes real and fallback version data.
                try
                {
                    oneProgInfo[j].CompanyName = ci.OldProgs[j].MainModule.FileVersionInfo.CompanyName;
                    // Numeric parts and flags are stored as text so that a failure can put the
                    // same fallback string into them.
                    oneProgInfo[j].FileBuildPart = ci.OldProgs[j].MainModule.FileVersionInfo.FileBuildPart.ToString();
                    oneProgInfo[j].FileDescription = ci.OldProgs[j].MainModule.FileVersionInfo.FileDescription;
                    oneProgInfo[j].FileMajorPart = ci.OldProgs[j].MainModule.FileVersionInfo.FileMajorPart.ToString();
                    oneProgInfo[j].FileMinorPart = ci.OldProgs[j].MainModule.FileVersionInfo.FileMinorPart.ToString();
                    oneProgInfo[j].FilePrivatePart = ci.OldProgs[j].MainModule.FileVersionInfo.FilePrivatePart.ToString();
                    oneProgInfo[j].FileVersion = ci.OldProgs[j].MainModule.FileVersionInfo.FileVersion + "(" + pn + ")";
                    oneProgInfo[j].InternalName = ci.OldProgs[j].MainModule.FileVersionInfo.InternalName;
                    oneProgInfo[j].IsDebug = ci.OldProgs[j].MainModule.FileVersionInfo.IsDebug.ToString();
                    oneProgInfo[j].IsPatched = ci.OldProgs[j].MainModule.FileVersionInfo.IsPatched.ToString();
                    oneProgInfo[j].IsPreRelease = ci.OldProgs[j].MainModule.FileVersionInfo.IsPreRelease.ToString();
                    oneProgInfo[j].IsPrivateBuild = ci.OldProgs[j].MainModule.FileVersionInfo.IsPrivateBuild.ToString();
                    oneProgInfo[j].IsSpecialBuild = ci.OldProgs[j].MainModule.FileVersionInfo.IsSpecialBuild.ToString();
                    oneProgInfo[j].Language = ci.OldProgs[j].MainModule.FileVersionInfo.Language;
                    oneProgInfo[j].LegalCopyright = ci.OldProgs[j].MainModule.FileVersionInfo.LegalCopyright;
                    oneProgInfo[j].LegalTrademarks = ci.OldProgs[j].MainModule.FileVersionInfo.LegalTrademarks;
                    oneProgInfo[j].OriginalFilename = ci.OldProgs[j].MainModule.FileVersionInfo.OriginalFilename;
                    oneProgInfo[j].PrivateBuild = ci.OldProgs[j].MainModule.FileVersionInfo.PrivateBuild;
                    oneProgInfo[j].ProductBuildPart = ci.OldProgs[j].MainModule.FileVersionInfo.ProductBuildPart.ToString();
                    oneProgInfo[j].ProductMajorPart = ci.OldProgs[j].MainModule.FileVersionInfo.ProductMajorPart.ToString();
                    oneProgInfo[j].ProductMinorPart = ci.OldProgs[j].MainModule.FileVersionInfo.ProductMinorPart.ToString();
                    oneProgInfo[j].ProductName = ci.OldProgs[j].MainModule.FileVersionInfo.ProductName + "(" + pn + ")";
                    oneProgInfo[j].ProductPrivatePart = ci.OldProgs[j].MainModule.FileVersionInfo.ProductPrivatePart.ToString();
                    oneProgInfo[j].ProductVersion = ci.OldProgs[j].MainModule.FileVersionInfo.ProductVersion + "(" + pn + ")";
                    oneProgInfo[j].SpecialBuild = ci.OldProgs[j].MainModule.FileVersionInfo.SpecialBuild;
                }
                catch 
                {
                    oneProgInfo[j].CompanyName = "can not access (" + pn + ")";
                    oneProgInfo[j].FileBuildPart = "can not access (" + pn + ")";
                    oneProgInfo[j].FileDescription = "can not access (" + pn + ")";
                    oneProgInfo[j].FileMajorPart = "can not access (" + pn + ")";
                    oneProgInfo[j].FileMinorPart = "can not access (" + pn + ")";
                    oneProgInfo[j].FilePrivatePart = "can not access (" + pn + ")";
                    oneProgInfo[j].FileVersion = "can not access (" + pn + ")";
                    oneProgInfo[j].InternalName = "can not access (" + pn + ")";
                    oneProgInfo[j].IsDebug = "can not access (" + pn + ")";
                    oneProgInfo[j].IsPatched = "can not access (" + pn + ")";
                    oneProgInfo[j].IsPreRelease = "can not access (" + pn + ")";
                    oneProgInfo[j].IsPrivateBuild = "can not access (" + pn + ")";
                    oneProgInfo[j].IsSpecialBuild = "can not access (" + pn + ")";
                    oneProgInfo[j].Language = "can not access (" + pn + ")";
                    oneProgInfo[j].LegalCopyright = "can not access (" + pn + ")";
                    oneProgInfo[j].LegalTrademarks = "can not access (" + pn + ")";
                    oneProgInfo[j].OriginalFilename = "can not access (" + pn + ")";
                    oneProgInfo[j].PrivateBuild = "can not access (" + pn + ")";
                    oneProgInfo[j].ProductBuildPart = "can not access (" + pn + ")";
                    oneProgInfo[j].ProductMajorPart = "can not access (" + pn + ")";
                    oneProgInfo[j].ProductMinorPart = "can not access (" + pn + ")";
                    oneProgInfo[j].ProductName = "can not access (" + pn + ")";
                    oneProgInfo[j].ProductPrivatePart = "can not access (" + pn + ")";
                    oneProgInfo[j].ProductVersion = "can not access (" + pn + ")";
                    oneProgInfo[j].SpecialBuild = "can not access (" + pn + ")";

                    
                }
            }
            // Only the text is kept, so the process handles are released now.
            foreach (Process process in ci.OldProgs) process.Dispose();
        }

        /// <summary>
        /// Returns the stored array itself rather than a copy, so changes made by callers change
        /// this object's entries.
        /// </summary>
        public OneProgInfo[] AllProgInfo
        {
            get { return oneProgInfo; }
        }
        
	}

    /// <summary>
    /// Holds the process snapshot taken at construction; AllProcessInfo disposes the Process
    /// objects it returns once their text has been copied.
    /// </summary>
    class CallProcessInfo {

        Process[] oldProgs;

        public CallProcessInfo()
        {
            // Each call returns new Process objects for the processes running at that moment.
            oldProgs = System.Diagnostics.Process.GetProcesses();
        }

        public Process[] OldProgs
        {
            get { return oldProgs; }
        }


    }

}
