/*
 * Runs as a Windows service that, on start, decides whether a trial limit applies and then asks
 * AdvancedDirectory to block deletion of the file paths listed in IceFiles.akr beside the
 * executable. OnStart calls AK_Initializing, which runs CheckCalletro_Valleno_Permition to set the
 * static AK_EnableDemoCheck flag, fills the path fields and then calls
 * LoadReferenceFileThenProtectFile. When the trial has ended, that method writes a marker file
 * instead of protecting anything. ServiceInitialization reports state changes: a pause releases
 * protection, and a resume repeats the check and the load.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ServiceProcess;
using System.Configuration.Install;
using TelmeVex.AK_ServiceInitialization;
using TelmeVex.PellaFen;
using TelmeVex.RenreTor;
using System.Resources;
using System.IO;
using System.Windows.Forms;


namespace IXLANEX
{
	public class IxlanexService : System.ServiceProcess.ServiceBase
	{


		private System.ComponentModel.IContainer components;
		
		private string myStartupPath;
		private string resourceKey;
		private ServiceInitialization myServiceInitialization;
		private AdvancedDirectory myAdvancedDirectory;
		private ArrayList arrayList_ProtectedFile;
		private string resourceFileName;
		/// <summary>
		/// Starts true. The permission check sets it false when pw.ake is absent or the
		/// registration check passes, and true when that check fails.
		/// </summary>
		static bool AK_EnableDemoCheck = true;
		public IxlanexService()
		{  
            // Each signature becomes twice the internal value minus one, so an internal value of 5
            // gives 9.
            TelmeVex.AK_ServiceInitialization.EvsaBex.SetExternalSignature = TelmeVex.AK_ServiceInitialization.EvsaBex.GetInternalSignature * 2 - 1;
            TelmeVex.RenreTor.EvsaBex.SetExternalSignature = TelmeVex.RenreTor.EvsaBex.GetInternalSignature * 2 - 1;
			InitializeComponent();
           


			
		}

		// The main entry point for the process
		static void Main()
		{
			System.ServiceProcess.ServiceBase[] ServicesToRun;
	
			ServicesToRun = new System.ServiceProcess.ServiceBase[] { new IxlanexService() };
			System.ServiceProcess.ServiceBase.Run(ServicesToRun);
		}

	
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		
		private void InitializeComponent()
		{
		
			this.CanStop = false;
			this.ServiceName = "Service1";

		}

		/// Clean up any resources being used.
	
		protected override void Dispose( bool disposing )
		{
		if(disposing && components != null)
			{
			components.Dispose();
			}
		base.Dispose( disposing );
		}

		// Start routine .
		protected override void OnStart(string[] args)
		{
            AK_Initializing();
		}

		// Stop Routine 
		protected override void OnStop()
		{
  
		}
		//all this serivce method goes here .
		private void AK_Initializing()
		{
         
			// Any failure here fails the start, and the service host reports it.
			try
			{  
				// Must run first because it sets AK_EnableDemoCheck, which
				// LoadReferenceFileThenProtectFile reads.
				CheckCalletro_Valleno_Permition(); 
				myAdvancedDirectory = new  AdvancedDirectory();
				myStartupPath = System.Windows.Forms.Application.StartupPath;
				resourceFileName = myStartupPath + @"\IceFiles.akr";
				resourceKey = "IceFiles_ListView";
				arrayList_ProtectedFile = new ArrayList();
				
				//security Control
				myServiceInitialization = new ServiceInitialization(new string[] {myStartupPath  + @"\pw.ake"},"AK-Isolator");
				// The handler uses the fields set above, so it is attached only after they are
				// filled.
				myServiceInitialization.onServiceStateChanged +=new ServiceChangedEventHandler(myServiceInitialization_onServiceStateChanged);
				LoadReferenceFileThenProtectFile();


			}
			catch
			{ 
				throw;
			}
			
		}

		private void LoadReferenceFileThenProtectFile()
		{
			if(AK_EnableDemoCheck && !CopyrightEnable())
			{
				try
				{ 
					string specialFolderPath;
					string filepath;
					specialFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
					filepath = specialFolderPath + @"\msrhto.smd";
					if(!File.Exists(filepath))
						File.Create(filepath);
					
				}
				catch
				{
				}
				
			}
			else
			{
				// Runs when the demo check is off or the trial is still valid; a missing or
				// unreadable list protects nothing.
				if(IsLoadReferenceFile())
				{ 
					int j = arrayList_ProtectedFile.Count ;
					string[] protectedArray = new string[j] ;
					for(int i = 0 ; i < j ; i ++)
						protectedArray[i] = arrayList_ProtectedFile[i].ToString() ;
					
						myAdvancedDirectory.AK_DisableDeletetingFiles(protectedArray) ;
					
				}
			}
		}
		// loading R-file . 
		private bool IsLoadReferenceFile()
		{
			// Reset first, so a failed load leaves an empty list rather than stale paths.
			arrayList_ProtectedFile = new ArrayList();
			if(!File.Exists(resourceFileName))	
				return false;
			else
			{
				IResourceReader myResourceReader = null;

				try
				{
					myResourceReader = new ResourceReader (resourceFileName);
					IDictionaryEnumerator myEnumerator;
					myEnumerator = myResourceReader.GetEnumerator();
					while ( myEnumerator.MoveNext() )
					{
						// An entry with the right key but a non-ArrayList value is skipped, and
						// scanning continues.
						if(myEnumerator.Key.ToString() == resourceKey)
						{
							if(myEnumerator.Value is ArrayList)
							{
								arrayList_ProtectedFile = (ArrayList) myEnumerator.Value;
								myResourceReader.Close();
								return true;
							}
							
						}
					}
				}
				catch
				{
				}

				if(myResourceReader != null)
					myResourceReader.Close();
		return false;

			}
			
		}
		//this is belogs to Security Control
		private void myServiceInitialization_onServiceStateChanged(bool isServicePaused) 
		{  

				// A pause lifts protection; a resume rechecks the licence and reloads the list
				// before protecting again.
				if(isServicePaused)
				{

					myAdvancedDirectory.AK_Release_DisableDeletetingFiles();
				}
				 
				else
				{
						CheckCalletro_Valleno_Permition();
					    LoadReferenceFileThenProtectFile();
				}
	
		}
		//trial period checking
		private bool CopyrightEnable() 
		{

			string specialFolderPath;
			string filepath;
			
			try
			{ 
				specialFolderPath =  Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				
				filepath = specialFolderPath + @"\msrhto.smd";

				// An existing marker means the trial has already ended.
				if (File.Exists(filepath))
					return false;

			}
			catch
			{
				return false;
			}
        
				double dateEnd;
				double dateNow;
			
				string fileName = myStartupPath + @"\pw.ake"; 
			
				FileInfo f = new FileInfo(fileName);
				
				// The trial lasts 15 days from pw.ake's creation time. A file created at day
				// 40000.0 in OLE Automation days expires once now passes 40015.0.
				dateEnd = f.CreationTime.AddDays(15).ToOADate();
			
				dateNow = System.DateTime.Now.ToOADate();
				if(dateNow > dateEnd)
					return false;
				else
					return true;

			
		}

		private static void CheckCalletro_Valleno_Permition()
		{
			try
			{   
				TelmeVex.PellaFen.EvsaBex.SetExternalSignature = TelmeVex.PellaFen.EvsaBex.GetInternalSignature * 2 - 1;
             
				string startupPath = Application.StartupPath;
                
				string fileName = startupPath + @"\pw.ake"; 

				if(!File.Exists(fileName))
					AK_EnableDemoCheck = false;
				else
				{ 
					bool isValid;
					// Passed by reference to Is_ProgramRegistred.
					int value = 10; //valid days. 
					string key = "AK_Freeze_1";
					AK_Defending myAkDefending = new AK_Defending(key,"FenbeNia_Permition.IxlaNex",@"A:\FenbeNia");
				
					if(myAkDefending.Is_ProgramRegistred(ref value) == false)
						isValid = false;
					else
						isValid = true;
				
					if(!isValid)
						AK_EnableDemoCheck = true;
					else
						AK_EnableDemoCheck = false;
					
					myAkDefending = null;
				}

			}
			catch
			{
			}

		}

		
	}


}
