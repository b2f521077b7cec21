using System;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
namespace TelmeVex.AK_AntiVirus
{
    /// <summary>
    /// Stores one snapshot and the time it was taken in a .NET resources file, and reads it back
    /// for each of the three snapshot kinds.
    /// </summary>
    public class SaveAndReadBackupFile
    {
        string keyDateTime = "DateTime";
        string keyOldProcess = "OldProcess";
        /// <summary>
        /// This holds the same text as keyOldProcess. Service and device snapshots are therefore
        /// read from the entry that IsSaveInstanceInResource writes under keyOldProcess.
        /// </summary>
        string keyOldServices = "OldProcess";
        /// <summary>
        /// Any object passed in is written under keyOldProcess, with the current time as text. Any
        /// exception gives false.
        /// </summary>
        public bool IsSaveInstanceInResource(string fileName, object instanceToSave)
        {
            try
            {
                IResourceWriter rw = new ResourceWriter(fileName);
                rw.AddResource(keyDateTime, DateTime.Now.ToString());
                rw.AddResource(keyOldProcess, instanceToSave);
                rw.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns on the first keyOldProcess entry holding an AllProcessInfo; entries of another
        /// type are skipped. If that entry comes before the DateTime entry, dateTime is returned as
        /// an empty string.
        /// </summary>
        public bool IsReadProcessingFile(string fileName,out TelmeVex.PelvoRo.AllProcessInfo myAllProcessInfo, out string dateTime)
        {
            string oldDateTime = "";
            IResourceReader reader = null;
            try
            {
                reader = new ResourceReader(fileName);

                IDictionaryEnumerator id = reader.GetEnumerator();
                while (id.MoveNext())
                    if (id.Key.ToString() == keyDateTime)
                        oldDateTime = id.Value.ToString();
                    else
                        if (id.Key.ToString() == keyOldProcess && id.Value is TelmeVex.PelvoRo.AllProcessInfo)
                        {
                            myAllProcessInfo = (TelmeVex.PelvoRo.AllProcessInfo)id.Value;
                            reader.Close();
                            dateTime = oldDateTime;
                            return true;
                        }
            }
            catch { }
            // Reached when no matching entry exists or reading threw. Both outputs are then null.
            if (reader != null)
                reader.Close();
            dateTime = null;
            myAllProcessInfo = null;
            return false;
        }
        /// <summary>
        /// Same rules as IsReadProcessingFile, for All_nonDeviceDriverServices.
        /// </summary>
        public bool IsRead_BackupServiceFile(string fileName, out TelmeVex.VeltaVik.All_nonDeviceDriverServices myAllServicesInfo, out string dateTime)
        {
            string oldDateTime = "";
            IResourceReader reader = null;
            try
            {
                reader = new ResourceReader(fileName);

                IDictionaryEnumerator id = reader.GetEnumerator();
                while (id.MoveNext())
                    if (id.Key.ToString() == keyDateTime)
                        oldDateTime = id.Value.ToString();
                    else
                        if (id.Key.ToString() == keyOldServices && id.Value is TelmeVex.VeltaVik.All_nonDeviceDriverServices)
                        {
                            myAllServicesInfo = (TelmeVex.VeltaVik.All_nonDeviceDriverServices)id.Value;
                            reader.Close();
                            dateTime = oldDateTime;
                            return true;
                        }
            }
            catch { }
            if (reader != null)
                reader.Close();
            dateTime = null;
            myAllServicesInfo = null;
            return false;
        }
        /// <summary>
        /// Same rules as IsReadProcessingFile, for All_DeviceDriverServices.
        /// </summary>
        public bool IsRead_BackupDeviceseFile(string fileName, out TelmeVex.LanteLor.All_DeviceDriverServices myAllDevicesInfo, out string dateTime)
        {
            string oldDateTime = "";
            IResourceReader reader = null;
            try
            {
                reader = new ResourceReader(fileName);

                IDictionaryEnumerator id = reader.GetEnumerator();
                while (id.MoveNext())
                    if (id.Key.ToString() == keyDateTime)
                        oldDateTime = id.Value.ToString();
                    else
                        if (id.Key.ToString() == keyOldServices && id.Value is TelmeVex.LanteLor.All_DeviceDriverServices)
                        {
                            myAllDevicesInfo = (TelmeVex.LanteLor.All_DeviceDriverServices)id.Value;
                            reader.Close();
                            dateTime = oldDateTime;
                            return true;
                        }
            }
            catch { }
            if (reader != null)
                reader.Close();
            dateTime = null;
            myAllDevicesInfo = null;
            return false;
        }
    }

}
