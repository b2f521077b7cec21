/*
 * Captures, once and at construction, the device driver services from ServiceController.GetDevices
 * whose status is Running. For each one it copies the names, the type and the capability flags
 * into a serializable nested record. The constructor walks the controller array twice. The first
 * pass counts the running entries to size the result array, and the second pass fills that array
 * in the same order. Flags and type are kept as ToString text, so the records hold strings rather
 * than controllers. Callers read the snapshot through the GetDevices property, and nothing
 * refreshes it afterwards.
 */
using System;
using System.ServiceProcess;
namespace TelmeVex.LanteLor
{
    #region All_DeviceDriverServices
    /// <summary>
    /// Active Running Status Device Services.
    /// </summary>
    [Serializable]
    public class All_DeviceDriverServices
    {
        #region Public Class oneDeviceDriverService
        /// <summary>
        /// Device Driver Service Class.
        /// </summary>
        [Serializable]
        public class oneDeviceDriverService
        {
            #region canPauseAndContinue
            /// <summary>
            /// Holds Boolean text, "True" or "False", written by the outer constructor. The field
            /// is internal so only code in this assembly can set it, while the public property
            /// stays read-only.
            /// </summary>
            internal string canPauseAndContinue;
            /// <summary>
            /// Get Can Pause And Continue.
            /// </summary>
            public string CanPauseAndContinue
            {
                get { return canPauseAndContinue; }
            }
            #endregion
            #region canShutdown
            internal string canShutdown;
            /// <summary>
            /// Get Can Shut Down.
            /// </summary>
            public string CanShutdown
            {
                get { return canShutdown; }
            }
            #endregion
            #region canStop
            internal string canStop;
            /// <summary>
            /// Get Can Stop.
            /// </summary>
            public string CanStop
            {
                get { return canStop; }
            }
            #endregion
            #region displayName
            internal string displayName;
            /// <summary>
            /// Get Display Name.
            /// </summary>
            public string DisplayName
            {
                get { return displayName; }
            }
            #endregion
            #region serviceName
            internal string serviceName;
            /// <summary>
            /// Get Service Name.
            /// </summary>
            public string ServiceName
            {
                get { return serviceName; }
            }
            #endregion
            #region serviceType
            /// <summary>
            /// Holds the enum name text of ServiceController.ServiceType, for example
            /// "KernelDriver". A combined flag value gives comma-separated names.
            /// </summary>
            internal string serviceType;
            /// <summary>
            /// Get ServiceType.
            /// </summary>
            public string ServiceType
            {
                get { return serviceType; }
            }
            #endregion
        }
        #endregion
        #region getDevices[].
        /// <summary>
        /// returns Running "System.ServiceProcess.ServiceControllerStatus.Running" DevicesS Only.
        /// </summary>
        private oneDeviceDriverService[] getDevices;
        #endregion
        #region All_DeviceDriverServices()
        /// <summary>
        /// System.ServiceProcess.ServiceController.
        /// </summary>
        public All_DeviceDriverServices()
        {
            // GetDevices returns the driver services on the local computer. It does not include
            // ordinary Win32 services.
            System.ServiceProcess.ServiceController[] Al_Dev_Ser = System.ServiceProcess.ServiceController.GetDevices();
            // The first pass only counts, so the array below can be allocated at its final length
            // before it is filled.
            int size = 0;
            foreach (ServiceController SC in Al_Dev_Ser)
            {
                if (SC.Status == ServiceControllerStatus.Running)
                {
                    size++;
                }
            }
            getDevices = new oneDeviceDriverService[size];
            // The index i moves forward only on a running entry. Matches therefore land in
            // consecutive slots, in the order GetDevices returned them.
            int i = 0;
            foreach (ServiceController SC in Al_Dev_Ser)
            {
                if (SC.Status == ServiceControllerStatus.Running)
                {
                    getDevices[i] = new oneDeviceDriverService();
                    getDevices[i].canPauseAndContinue = SC.CanPauseAndContinue.ToString();
                    getDevices[i].canShutdown = SC.CanShutdown.ToString();
                    getDevices[i].canStop = SC.CanStop.ToString();
                    getDevices[i].displayName = SC.DisplayName;
                    getDevices[i].serviceName = SC.ServiceName;
                    getDevices[i].serviceType = SC.ServiceType.ToString();
                    i++;
                }
            }
        }
        #endregion
        #region public GetDevices[]
        /// <summary>
        /// Get One Device Driver Service.
        /// </summary>
        public oneDeviceDriverService[] GetDevices
        {
            // Returns the stored array itself, not a copy. A caller that replaces a slot changes
            // what every later read sees.
            get { return getDevices; }
        }
        #endregion
    }
    #endregion
}
