using System;
using TelmeVex;
using System.ServiceProcess;
using TelmeVex.AK_AntiVirus;
using FenbeNia.DLL;
namespace AK_DevicesTasks
{
    /// <summary>
    /// Keeps a device-driver snapshot loaded from a file and compares it with a live one. The
    /// results come out through the four index arrays.
    /// </summary>
    public class DevicesTasks
    {
        private SaveAndReadBackupFile mySaveAndReadBackupFile;
        private int[] share_FristInstance;
        private int[] share_SecondInstance;
        private int[] different_FristInstance;
        private int[] different_SecondInstance;
        private string oldDateTime;
        private TelmeVex.LanteLor.All_DeviceDriverServices oldDevicesInfo;
        private string currentDateTime;
        private TelmeVex.LanteLor.All_DeviceDriverServices currentDevicesInfo;
        private string supPropertyName;
        private ServiceController[] oldD;
        public ServiceController[] currentD;
        bool is_busy = false;
        /// <summary>
        /// currentD is filled here so it is not null before the first poll. "ServiceName" is the
        /// default key property passed to the comparison.
        /// </summary>
        public DevicesTasks()
        {
            mySaveAndReadBackupFile = new SaveAndReadBackupFile();
            currentD = ServiceController.GetDevices();
            supPropertyName = "ServiceName";
        }
        /// <summary>
        /// Saves a snapshot taken now, not the one loaded from a file. Any exception while writing
        /// gives false.
        /// </summary>
        public bool IS_SaveBackupState(string saveFileName)
        {
            if (mySaveAndReadBackupFile.IsSaveInstanceInResource(saveFileName, new TelmeVex.LanteLor.All_DeviceDriverServices()))
                return true;
            else
                return false;
        }
        /// <summary>
        /// On success the loaded snapshot is compared at once, so the result arrays are filled when
        /// this returns true. On failure oldDevicesInfo stays null and polling does nothing.
        /// </summary>
        public bool IS_LoadOldDevices(string fileName)
        {
            if (mySaveAndReadBackupFile.IsRead_BackupDeviceseFile(fileName, out oldDevicesInfo, out oldDateTime))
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
                if (oldDevicesInfo == null)
                {
                    is_busy = false;
                    return false;
                }
                else if (oldD == null)
                {
                    // First poll after a load. This read only sets the baseline for the running
                    // count; the comparison is still made against the loaded file.
                    oldD = ServiceController.GetDevices();
                    NowCompare();
                    is_busy = false;
                    return true;
                }
                else
                {
                    currentD = ServiceController.GetDevices();
                    int oldI = 0;
                    foreach (ServiceController item in oldD)
                        if (item.Status.ToString() == "Running")
                            oldI++;
                    int currenntI = 0;
                    foreach (ServiceController item in currentD)
                        if (item.Status.ToString() == "Running")
                            currenntI++;
                    // Only the number of running drivers is compared. If one stops while another
                    // starts, the counts are equal and no comparison is run.
                    if (oldI == currenntI)
                    {
                        is_busy = false;
                        return false;
                    }
                    else
                    {
                        oldD = currentD;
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
            currentDevicesInfo = new TelmeVex.LanteLor.All_DeviceDriverServices();
            currentDateTime = DateTime.Now.ToString();
            ObjectCompare myObjectCompare = new ObjectCompare(typeof(TelmeVex.LanteLor.All_DeviceDriverServices), oldDevicesInfo, typeof(TelmeVex.LanteLor.All_DeviceDriverServices), currentDevicesInfo, "GetDevices", SupPropertyName);
            myObjectCompare.Elaborately_Compare(out share_FristInstance, out share_SecondInstance, out different_FristInstance, out different_SecondInstance);
        }
        public TelmeVex.LanteLor.All_DeviceDriverServices OldDevicesInfo
        {
            get
            {
                return oldDevicesInfo;
            }
        }
        public TelmeVex.LanteLor.All_DeviceDriverServices CurrentDevicesInfo
        {
            get
            {
                return currentDevicesInfo;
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
