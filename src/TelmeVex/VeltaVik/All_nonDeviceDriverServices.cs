/*
 * Takes a one-time snapshot of the running Windows services, which ServiceController.GetServices
 * lists without device drivers, as records of strings. The constructor builds it and the
 * GetServices property returns it unchanged, so later service changes are not seen.
 */
using System;
using System.ServiceProcess;

namespace TelmeVex.VeltaVik
{
    [Serializable()]
    public class All_nonDeviceDriverServices
    {
        /// <summary>
        /// The outer constructor fills these fields through internal access, storing flags and the
        /// service type as their ToString text, such as "True".
        /// </summary>
        [Serializable()]
        public class oneNonDeviceDriverService
        {
            internal string canPauseAndContinue;
            public string CanPauseAndContinue { get { return (canPauseAndContinue); } }

            internal string canShutdown; 
            public string CanShutdown { get { return (canShutdown); } }

            internal string canStop;
            public string CanStop { get { return (canStop); } }

            internal string displayName;
            public string DisplayName { get { return (displayName); } }

            internal string serviceName;
            public string ServiceName { get { return (serviceName); } }

            internal string serviceType;
            public string ServiceType { get { return (serviceType); } }
        }
        private oneNonDeviceDriverService[] getServices;

        public All_nonDeviceDriverServices()
        {
            ServiceController[] services = ServiceController.GetServices();
            // The first pass counts Running services so the array is sized exactly for the second
            // pass, which copies only those services.
            int i = 0;
            foreach (ServiceController service in services)
                if (service.Status == ServiceControllerStatus.Running) i++;
            getServices = new All_nonDeviceDriverServices.oneNonDeviceDriverService[i];

            int j = 0;
            foreach (ServiceController service in services)
                if (service.Status == ServiceControllerStatus.Running)
                {
                    getServices[j] = new oneNonDeviceDriverService();
                    getServices[j].canPauseAndContinue = service.CanPauseAndContinue.ToString();
                    getServices[j].canShutdown = service.CanShutdown.ToString();
                    getServices[j].canStop = service.CanStop.ToString();
                    getServices[j].displayName = service.DisplayName;
                    getServices[j].serviceName = service.ServiceName;
                    getServices[j].serviceType = service.ServiceType.ToString();
                    j++;
                }
        }

        public oneNonDeviceDriverService[] GetServices
        {
            // Returns the internal array itself, not a copy. With no running services it is empty,
            // not null.
            get { return (getServices); }
        }
    }
}
