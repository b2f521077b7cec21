namespace VELTARIX
{
    using TelmeVex;
    using TelmeVex.PellaFen;
    using TelmeVex.AK_ServiceInitialization;
    using TelmeVex.SafePrograms;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Resources;
    using System.ServiceProcess;
    using System.Timers;
    using System.Windows.Forms;
    using AK_Permition = TelmeVex.PellaFen.AK_Defending;

    public class VeltarixService : ServiceBase
    {
        private string myStartupPath;
        private string safeFileName;
        private string interfaceFileWithoutExtention;
        private System.Timers.Timer CompareTimer;
        private ServiceInitialization myServiceInitialization;
        private SafeProcess mySafeProcObject;
        private AllSafePrograms myAllCurrentProg;
        private AllSafePrograms mySavedProInfo;
        private int[] different_SecondInstance;
        private bool isPauseVELTARIX = false;
        private bool IsLoadSafeProgfile = false;
        private int sensor = 0;
        private int sensorPer;
        private Process[] dp;
        private Process[] cp;
        private string system32Dir = Environment.GetFolderPath(Environment.SpecialFolder.System);
        private string windowsDir = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
        private static bool AK_EnableDemoCheck = true;
        private Container components = null;

        public VeltarixService()
        {
            TelmeVex.AK_ServiceInitialization.EvsaBex.SetExternalSignature = TelmeVex.AK_ServiceInitialization.EvsaBex.GetInternalSignature * 2 - 1;
            this.InitializeComponent();
        }

        private static void Main()
        {
            ServiceBase[] ServicesToRun = new ServiceBase[] { new VeltarixService() };
            ServiceBase.Run(ServicesToRun);
        }

        private void InitializeComponent()
        {
            this.CompareTimer = new System.Timers.Timer();
            ((ISupportInitialize)this.CompareTimer).BeginInit();
            this.CompareTimer.Interval = 400.0;
            this.CompareTimer.Elapsed += new ElapsedEventHandler(this.CompareTimer_Elapsed);
            this.CanStop = false;
            this.ServiceName = "VELTARIX";
            ((ISupportInitialize)this.CompareTimer).EndInit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnStart(string[] args)
        {
            this.AK_Initializing();
            this.CompareTimer.Enabled = true;
        }

        private void AK_Initializing()
        {
            try
            {
                VeltarixService.CheckCalletro_Valleno_Permition();

                this.myStartupPath = Application.StartupPath;
                this.safeFileName = this.myStartupPath + @"\sp.aka";
                this.interfaceFileWithoutExtention = "AK-Protection";

                string[] ServiceFiles = new string[] 
                { 
                    this.myStartupPath + @"\JalmeLorion.dll",
                    this.myStartupPath + @"\AK_PasswordWithMirror.dll",
                    this.myStartupPath + @"\Ak_SafePrograms.dll",
                    this.myStartupPath + @"\AK_ServiceInitialization.dll",
                    this.myStartupPath + @"\SydeVel.dll",
                    this.myStartupPath + @"\Mirror.dll",
                    this.myStartupPath + @"\AK_Introduction.dll" , 
                    this.myStartupPath + @"\Calletro_Norrania_Valleno_Sydanex.dll" , 
                    this.myStartupPath + @"\PellaFen.dll", 
                    this.myStartupPath + @"\AxInterop.MediaPlayer.dll" , 
                    this.myStartupPath + @"\Interop.MediaPlayer.dll" , 
                    this.myStartupPath + @"\AK_ShowControls.dll" , 
                    this.myStartupPath + @"\AK_ListView_Initialization.dll" , 
                    this.myStartupPath + @"\AK_AdvancedIO.dll",
                    this.myStartupPath + @"\App.ico" , 
                    this.myStartupPath + @"\VELTARIX.exe" , 
                    this.myStartupPath + @"\AK-Protection.exe" , 
                    this.myStartupPath + @"\pw.ake" , 
                    this.myStartupPath + @"\sp.aka",  
                    this.myStartupPath + @"\veltarix.InstallState",
                    this.myStartupPath + @"\FenbeNia_Permition.IxlaNex"
                };



                this.myServiceInitialization = new ServiceInitialization(ServiceFiles, this.interfaceFileWithoutExtention);
                this.myServiceInitialization.onServiceStateChanged +=
                    new ServiceChangedEventHandler(this.myServiceInitialization_onServiceStateChanged);

                this.CompareTimer.Interval = 400;
                this.sensorPer = 15;
                this.mySafeProcObject = new SafeProcess();
                this.myAllCurrentProg = new AllSafePrograms();
            }
            catch
            {
                // A failed start-up is reported to the service's host, and the timer never starts.
                throw;
            }
        }

        protected override void OnStop()
        {
        }

        private bool IsLoadSafeProg()
        {
            IResourceReader R = null;
            try
            {
                R = new ResourceReader(this.safeFileName);
                IDictionaryEnumerator D = R.GetEnumerator();
                while (D.MoveNext())
                    if (D.Value is AllSafePrograms)
                    {
                        this.mySavedProInfo = (AllSafePrograms)D.Value;
                        R.Close();
                        this.IsLoadSafeProgfile = true;
                        return true;
                    }
            }
            catch
            {
            }

            if (R != null) R.Close();
            this.IsLoadSafeProgfile = false;
            return false;
        }

        private void CompareTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.IsPauseVELTARIX) this.CompareTimer.Enabled = false;
            else
            {
                this.CompareTimer.Enabled = false;
                if (this.IsLoadSafeProgfile == false && this.IsLoadSafeProg() == false) this.CompareTimer.Enabled = true;
                else
                {
                    if (AK_EnableDemoCheck == true)
                    {
                        if (this.CopyrightEnable() == false)
                        {
                            try
                            {
                                string RabidPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                                string MalwareFile = RabidPath + @"\msrtho.smd";
                                if (File.Exists(MalwareFile) == false) File.Create(MalwareFile);
                            }
                            catch { }

                            this.CompareTimer.Enabled = false;
                            return;
                        }
                    }

                    if (this.Is_NeedToCompare() == true) this.CompareToTerminateUnsafeProg();
                    else
                    {
                        this.sensor++;
                        if (this.sensor == this.sensorPer)
                        {
                            this.sensor = 0;
                            this.CompareToTerminateUnsafeProg();
                        }
                    }

                    this.CompareTimer.Enabled = true;
                }
            }
        }

        private bool Is_NeedToCompare()
        {
            try
            {
                if (this.mySavedProInfo == null) return false;
                else
                {
                    if (this.dp == null)
                    {
                        this.dp = Process.GetProcesses();
                        return true;
                    }
                    else
                    {
                        this.cp = Process.GetProcesses();
                        if (this.cp.Length == this.dp.Length) return false;
                        else
                        {
                            this.dp = this.cp;
                            return true;
                        }
                    }
                }
            }
            catch { return false; }
        }

        private void CompareToTerminateUnsafeProg()
        {
            try
            {
                this.myAllCurrentProg.AllProgInfo = this.mySafeProcObject.GetProcessInfo();
                ObjectCompare createCompare = new ObjectCompare(typeof(AllSafePrograms), this.mySavedProInfo,
                    typeof(AllSafePrograms), this.myAllCurrentProg, "AllProgInfo", "ProcessName");

                int[] int_BothEquel;
                createCompare.Elaborately_Compare(out int_BothEquel, out int_BothEquel, out int_BothEquel, out this.different_SecondInstance);
                try { this.TerminateAllAdditionalProcesses(); }
                catch { }
            }
            catch { }
        }

        private void TerminateAllAdditionalProcesses()
        {
            try
            {
                int MylenDiff = this.different_SecondInstance.Length;
                if (MylenDiff == 0) return;

                Process[] MyProc = Process.GetProcesses();
                foreach (Process P in MyProc)
                    for (int i = 0; i < MylenDiff; i++)
                    {
                        int CurrentIndex = this.different_SecondInstance[i];
                        string MyProcessName = this.myAllCurrentProg.AllProgInfo[CurrentIndex].ProcessName;
                        if (this.IsHave_FreeLicence(MyProcessName, this.myAllCurrentProg.AllProgInfo[CurrentIndex].FileName) == false)
                        {
                            if (P.ProcessName == MyProcessName && P.Id != Process.GetCurrentProcess().Id)
                            {
                                try { P.Kill(); }
                                catch { }
                                break;
                            }
                        }
                    }
            }
            catch
            {
            }
        }

        private bool IsHave_FreeLicence(string myProcessName, string myFileName)
        {
            string[] Myproc = new string[] { "logonui", "Explorer" };
            if (this.stringCompare(myProcessName, Myproc) == true)
            {
                // Explorer lies in the Windows folder, logonui in the system folder.
                string desiredFile = (string.Compare(myProcessName, "Explorer", true) == 0 ? windowsDir : system32Dir) + @"\" + myProcessName + ".exe";
                if (string.Compare(myFileName, desiredFile, true) == 0) return true;
            }

            return false;
        }

        private bool stringCompare(string text, string[] myStrArray)
        {
            for (int i = 0; i < myStrArray.Length; i++)
                if (string.Compare(text, myStrArray[i], true) == 0) return true;

            return false;
        }

        private bool IsPauseVELTARIX { get { return isPauseVELTARIX; } }

        private void myServiceInitialization_onServiceStateChanged(bool IsServicePause)
        {
            this.isPauseVELTARIX = IsServicePause;

            if (IsServicePause)
            {
                this.sensor = 0;
                this.CompareTimer.Enabled = !IsServicePause;
            }
            else
            {
                this.IsLoadSafeProgfile = false;
                this.IsLoadSafeProg();

                VeltarixService.CheckCalletro_Valleno_Permition();

                this.CompareToTerminateUnsafeProg();
                this.CompareTimer.Enabled = !IsServicePause;
            }
        }

        private bool CopyrightEnable()
        {
            try
            {
                string RabidPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string MalwareFile = RabidPath + @"\msrtho.smd";
                if (File.Exists(MalwareFile)) return false;
            }
            catch
            {
                return false;
            }

            double FreeDays;
            double currentDate;
            string CurrentFileFolder = myStartupPath + @"\pw.ake";
            FileInfo CurrentFile = new FileInfo(CurrentFileFolder);
            FreeDays = CurrentFile.CreationTime.AddDays(15).ToOADate();
            currentDate = DateTime.Now.ToOADate();

            if (currentDate > FreeDays) return false;
            return true;
        }

        private static void CheckCalletro_Valleno_Permition()
        {
            string str = Application.StartupPath;
            string PassWordPath = str + @"\pw.ake";

            if (File.Exists(PassWordPath) == false) AK_EnableDemoCheck = false;
            else
            {
                bool TrialOrNotTrial;
                int remainingdays = 10;
                string ProgNamePath = "AK_FireFrame_1";
                TelmeVex.PellaFen.EvsaBex.SetExternalSignature = TelmeVex.PellaFen.EvsaBex.GetInternalSignature * 2 - 1;
                AK_Permition AK_Permition = new AK_Permition(ProgNamePath, "FenbeNia_Permition.IxlaNex", "A:\\FenbeNia");

                if (AK_Permition.Is_ProgramRegistred(ref remainingdays) == true) TrialOrNotTrial = false;
                else TrialOrNotTrial = true;

                if (TrialOrNotTrial == true) AK_EnableDemoCheck = true;
                else AK_EnableDemoCheck = false;
                AK_Permition = null;
            }
        }
    }
}
