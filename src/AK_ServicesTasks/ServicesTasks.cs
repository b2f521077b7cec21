using System;
using TelmeVex;
using System.ServiceProcess;
using TelmeVex.AK_AntiVirus;
using FenbeNia.DLL;
namespace AK_ServicesTasks
{
    /// <summary>
    /// Keeps a non-driver service snapshot loaded from a file and compares it with a live one. The
    /// results come out through the four index arrays.
    /// </summary>
    public class ServicesTasks
    {
        private SaveAndReadBackupFile mySaveAndReadBackupFile;
        private int[] share_FristInstance;
        private int[] share_SecondInstance;
        private int[] different_FristInstance;
        private int[] different_SecondInstance;
        private string oldDateTime;
        private TelmeVex.VeltaVik.All_nonDeviceDriverServices oldServicesInfo;
        private string currentDateTime;
        private TelmeVex.VeltaVik.All_nonDeviceDriverServices currentServicesInfo;
        private string supPropertyName;
        private ServiceController[] oldS;
        public ServiceController[] currentS;
        bool is_busy = false;
        /// <summary>
        /// currentS is filled here so it is not null before the first poll. "ServiceName" is the
        /// default key property passed to the comparison.
        /// </summary>
        public ServicesTasks()
        {
            mySaveAndReadBackupFile = new SaveAndReadBackupFile();
            currentS = ServiceController.GetServices();
            supPropertyName = "ServiceName";
        }
        /// <summary>
        /// Saves a snapshot taken now, not the one loaded from a file. Any exception while writing
        /// gives false.
        /// </summary>
        public bool IS_SaveBackupState(string saveFileName)
        {
            if (mySaveAndReadBackupFile.IsSaveInstanceInResource(saveFileName, new TelmeVex.VeltaVik.All_nonDeviceDriverServices()))
                return true;
            else
                return false;
        }
        /// <summary>
        /// On success the comparison runs at once, so the result arrays are filled when this
        /// returns true. On failure oldServicesInfo stays null and polling does nothing.
        /// </summary>
        public bool IS_LoadOldServices(string fileName)
        {
            if (mySaveAndReadBackupFile.IsRead_BackupServiceFile(fileName, out oldServicesInfo, out oldDateTime))
            {
                NowCompare();
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Returns true only when a comparison was run. A call made while another call is still
        /// running returns false at once.
        /// </summary>
        public bool Is_NeedToCompare()
        {
            if (is_busy)
                return false;
            else
            {
                is_busy = true;
                if (oldServicesInfo == null)
                {
                    is_busy = false;
                    return false;
                }
                else if (oldS == null)
                {
                    // First poll after a load only sets the baseline running count. The comparison
                    // is still made against the loaded file.
                    oldS = ServiceController.GetServices();
                    NowCompare();
                    is_busy = false;
                    return true;
                }
                else
                {
                    currentS = ServiceController.GetServices();
                    int oldI = 0;
                    foreach (ServiceController item in oldS)
                        if (item.Status.ToString() == "Running")
                            oldI++;
                    int currenntI = 0;
                    foreach (ServiceController item in currentS)
                        if (item.Status.ToString() == "Running")
                            currenntI++;
                    // Only the number of running services is compared. If one stops while another
                    // starts, the counts are equal and no comparison is run.
                    if (oldI == currenntI)
                    {
                        is_busy = false;
                        return false;
                    }
                    else
                    {
                        // The list just read becomes the baseline for the next poll.
                        oldS = currentS;
                        NowCompare();
                        is_busy = false;
                        return true;
                    }
                }
            }
        }
        /// <summary>
        /// Takes a new live snapshot and compares it with the loaded one. All four result arrays
        /// are replaced on every call.
        /// </summary>
        public void NowCompare()
        {
            currentServicesInfo = new TelmeVex.VeltaVik.All_nonDeviceDriverServices();
            currentDateTime = DateTime.Now.ToString();
            ObjectCompare myObjectCompare = new ObjectCompare(typeof(TelmeVex.VeltaVik.All_nonDeviceDriverServices), oldServicesInfo, typeof(TelmeVex.VeltaVik.All_nonDeviceDriverServices), currentServicesInfo, "GetServices", SupPropertyName);
            myObjectCompare.Elaborately_Compare(out share_FristInstance, out share_SecondInstance, out different_FristInstance, out different_SecondInstance);
        }
        public TelmeVex.VeltaVik.All_nonDeviceDriverServices OldServicesInfo
        {
            get
            {
                return oldServicesInfo;
            }
        }
        public TelmeVex.VeltaVik.All_nonDeviceDriverServices CurrentServicesInfo
        {
            get
            {
                return currentServicesInfo;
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
