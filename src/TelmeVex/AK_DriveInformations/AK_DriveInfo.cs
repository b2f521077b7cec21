/*
 * Reads the WMI Win32_LogicalDisk record for one drive letter and exposes its values as read-only
 * properties. All lookup work happens once in the constructor, which copies each WMI property into
 * a private field. The getters only return those stored copies, so the values never refresh after
 * construction.
 */
using System.IO;
using System.Management;

namespace TelmeVex.AK_DriveInformations
{
    internal class AK_DriveInfo
    {
        private string caption = null;
        private string deviceID = null;
        private string name = null;
        private string volumeName = null;
        private string volumeSerialNumber = null;
        private ulong fullSize = default(ulong);
        private ulong freeSpace = default(ulong);
        private ulong usedSpace = default(ulong);
        private uint driveType = default(uint);
        private string description = null;
        private string fileSystem = null;

        private ManagementObject driveInfo = null;
        /// <summary>
        /// The WMI lookup runs only when EvsaBex.IsSuccessSignature is true and a directory "X:"
        /// exists for the given letter. Otherwise every string stays null and every number stays 0.
        /// </summary>
        internal AK_DriveInfo(char driveName)
        {
            if (EvsaBex.IsSuccessSignature && Directory.Exists(string.Format("{0}:", driveName.ToString())))
            {
                // Any exception stops the copying. Fields read before the failure keep their
                // values, and the later ones stay at null or 0.
                try
                {
                    // For a drive letter of C the object path becomes
                    // Win32_LogicalDisk.deviceid="C:".
                    string objAdr = string.Format("Win32_LogicalDisk.deviceid=\"{0}:\"", driveName);
                    driveInfo = new ManagementObject(objAdr);
                    // Get loads the instance's properties, and the indexer reads that loaded data.
                    driveInfo.Get();
                    caption = (string)driveInfo["Caption"];
                    deviceID = (string)driveInfo["DeviceID"];
                    name = (string)driveInfo["Name"];
                    volumeName = (string)driveInfo["VolumeName"];
                    volumeSerialNumber = (string)driveInfo["VolumeSerialNumber"];
                    fullSize = (ulong)driveInfo["Size"];
                    freeSpace = (ulong)driveInfo["FreeSpace"];
                    // Derived rather than read from WMI; for example, a Size of 500 and a
                    // FreeSpace of 120 give 380.
                    usedSpace = fullSize - freeSpace;
                    driveType = (uint)driveInfo["DriveType"];
                    description = (string)driveInfo["Description"];
                    fileSystem = (string)driveInfo["FileSystem"];
                }
                catch { }
            }
        }
        internal string Caption
        {
            get { return caption; }
        }

        internal string DeviceID
        {
            get { return deviceID; }
        }

        internal string Name
        {
            get { return name; }
        }

        internal string VolumeName
        {
            get { return volumeName; }
        }

        internal string VolumeSerialNumber
        {
            get { return volumeSerialNumber; }
        }

        internal ulong FullSize
        {
            get { return fullSize; }
        }

        internal ulong FreeSpace
        {
            get { return freeSpace; }
        }

        internal ulong UsedSpace
        {
            get { return usedSpace; }
        }

        /// <summary>
        /// Holds the raw numeric Win32_LogicalDisk DriveType value, or 0 if it was never read.
        /// </summary>
        internal uint DriveType
        {
            get { return driveType; }
        }

        internal string Description
        {
            get { return description; }
        }

        internal string FileSystem
        {
            get { return fileSystem; }
        }
    }
}
