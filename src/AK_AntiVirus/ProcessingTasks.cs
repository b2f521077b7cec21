using System;
using TelmeVex.AK_AntiVirus;
using TelmeVex.PelvoRo;
using FenbeNia.DLL;
using TelmeVex;
using System.Diagnostics;
namespace AK_AntiVirus
{
    /// <summary>
    /// Keeps a process snapshot loaded from a file and compares it with a live one. The results
    /// come out through the four index arrays.
    /// </summary>
    public class ProcessingTasks
    {
        private SaveAndReadBackupFile mySaveAndReadBackupFile;
        private int[] share_FristInstance;
        private int[] share_SecondInstance;
        private int[] different_FristInstance;
        private int[] different_SecondInstance;
        private string oldDateTime;
        private AllProcessInfo oldProcessInfo;
        private string currentDateTime;
        private AllProcessInfo currentProcessInfo;
        private string supPropertyName;
        private Process[] dp;
        public Process[] cp;
        bool is_busy = false;
        /// <summary>
        /// cp is filled here so it is not null before the first poll. "FileName" is the default key
        /// property passed to the comparison.
        /// </summary>
        public ProcessingTasks()
        {
            mySaveAndReadBackupFile = new SaveAndReadBackupFile();
            cp = Process.GetProcesses();
            supPropertyName = "FileName";
        }
        /// <summary>
        /// Saves a snapshot taken now, not the one loaded from a file. Any exception while writing
        /// gives false.
        /// </summary>
        public bool IS_SaveBackupState(string saveFileName)
        {
            if (mySaveAndReadBackupFile.IsSaveInstanceInResource(saveFileName, new AllProcessInfo()))
                return true;
            else
                return false;
        }
        /// <summary>
        /// On success the comparison runs at once. On failure oldProcessInfo stays null and
        /// Is_NeedToCompare always returns false.
        /// </summary>
        public bool IS_LoadOldProcessing(string fileName)
        {
            if (mySaveAndReadBackupFile.IsReadProcessingFile(fileName, out oldProcessInfo, out oldDateTime))
            {
                NowCompare();
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// A call made while another call is still running returns false. True means a comparison
        /// was run.
        /// </summary>
        public bool Is_NeedToCompare()
        {
            if (is_busy)
                return false;
            else
            {
                is_busy = true;
                if (oldProcessInfo == null)
                {
                    is_busy = false;
                    return false;
                }
                else if (dp == null)
                {
                    // First poll after a load only sets the baseline length. The comparison is
                    // still against the loaded snapshot.
                    dp = Process.GetProcesses();
                    NowCompare();
                    is_busy = false;
                    return true;
                }
                else
                {
                    cp = Process.GetProcesses();
                    // Only the total number of processes is compared. If one exits while another
                    // starts, the lengths match and no comparison is run.
                    if (cp.Length == dp.Length)
                    {
                        is_busy = false;
                        return false;
                    }
                    else
                    {
                        dp = cp;
                        NowCompare();
                        is_busy = false;
                        return true;
                    }    
                }
            }
        }
        /// <summary>
        /// Builds a fresh live snapshot and replaces all four result arrays.
        /// </summary>
        public void NowCompare()
        {
            currentProcessInfo = new AllProcessInfo();
            currentDateTime = DateTime.Now.ToString();
            ObjectCompare myObjectCompare = new ObjectCompare(typeof(AllProcessInfo), oldProcessInfo, typeof(AllProcessInfo), currentProcessInfo, "AllProgInfo", SupPropertyName);
            myObjectCompare.Elaborately_Compare(out share_FristInstance, out share_SecondInstance, out different_FristInstance, out different_SecondInstance);
        }
        public AllProcessInfo OldProcessInfo
        {
            get
            {
                return oldProcessInfo;
            }
        }
        public AllProcessInfo CurrentProcessInfo
        {
            get
            {
                return currentProcessInfo;
            }
        }
        public int[] Share_FristInstance
        {
            get
            {
                return share_FristInstance;
            }
        }
        public int[] Share_SecondInstance
        {
            get
            {
                return share_SecondInstance;
            }
        }
        public int[] Different_FristInstance
        {
            get
            {
                return different_FristInstance;
            }
        }
        public int[] Different_SecondInstance
        {
            get
            {
                return different_SecondInstance;
            }
        }
        public string SupPropertyName
        {
            get
            {
                return supPropertyName;
            }
            set
            {
                supPropertyName = value;
            }
        }
    }
}
