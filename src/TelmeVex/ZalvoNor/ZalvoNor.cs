/*
 * Gates drive enumeration behind a one-shot numeric handshake whose flags are static and shared
 * across the process. A caller reads GetInternalSignature, computes twice that number minus one,
 * and assigns the result to SetExternalSignature before making any GetDrives query. A wrong
 * answer, or a drive query made before a correct one, clears the one-time flag. After that, later
 * answers are ignored and every drive list stays empty. GetDrives lists the logical drive roots
 * and keeps those whose kernel32 GetDriveType code matches the requested kind.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO;

namespace TelmeVex.ZalvoNor
{
	#region EvsaBex Class

	/// <summary>
	///  Used To Ensure The Security of the DLLs.
	/// </summary>
	public class EvsaBex
	{
		static EvsaBex()
		{
			isSuccessSignature					= false;
			isVirginValue						= true;

			Random random						= new Random();
			// Random.Next excludes its upper bound, so the number lies in 13..179.
			internalSignatureNumber				= random.Next(13,180);
		}

		private static int  internalSignatureNumber;
		private static bool isSuccessSignature;
		/// <summary>
		/// Stays true until a wrong answer arrives or IsSuccessSignature is read before success;
		/// once false, assignments to SetExternalSignature are silently dropped.
		/// </summary>
		private static bool isVirginValue;

		public static int GetInternalSignature
		{			
			get 
			{
				return internalSignatureNumber;
			}
		}

		public static int SetExternalSignature
		{
			set 
			{ 
				if(isVirginValue)
					ReviewSignature(value);
			}
		}

		internal static bool IsSuccessSignature
		{
			get 
			{
				// Reading the result before a successful handshake locks out any later correct
				// answer, so the handshake must happen first.
				if(!isSuccessSignature)
					isVirginValue					= false;
				
				return isSuccessSignature; 
			}
		}

		private static void ReviewSignature(int externalSignatureNumber)
		{
			// For example, an internal number of 20 requires an external value of 39.
			int signatureConstruction				= internalSignatureNumber*2-1;
				
			if(externalSignatureNumber == signatureConstruction)
				isSuccessSignature					= true;
			else
			{
				isVirginValue						= false;
				isSuccessSignature					= false;
			}
		}
	}

	#endregion

	#region GetDrives Class

	/// <summary>
	/// A Class To Get Different Disk Drives. Hard Disks,CD-ROMs,Remote Disks,Flopy Disks,etc.
	/// </summary>
	public class GetDrives
	{
		[DllImport("kernel32.dll", EntryPoint="GetDriveType")] 
		private static extern uint GetDriveType(string driveLetter); 
	 
		private int getDriveType(string drive) 
		{ 
			// Without an accepted handshake every drive reports 0, so each Get_ method returns an
			// empty list.
			if(!EvsaBex.IsSuccessSignature)
				return 0;

			// Codes outside 2 to 6 collapse to 0, so no Get_ method matches them.
			if(GetDriveType(drive) == 5) 
				return 5; // 5 = CD_ROM Disk. 
			else if(GetDriveType(drive) == 3) 
				return 3; // 3 = Normal Hard Disk.
			else if(GetDriveType(drive) == 2)
				return 2; // 2 = Floppy Disk.
			else if(GetDriveType(drive) == 4)
				return 4; // 4 = Remote Disk.
			else if(GetDriveType(drive) == 6)
				return 6; // 6 = RAm Drive.
			else
				return 0; 
		}

		#region Get Funcions

		/// <summary>
		///  Gets all CDRom Drives.
		/// </summary>
		/// <returns>ArrayList</returns>
		public ArrayList Get_CDRom() 
		{ 
			ArrayList drives		= new ArrayList(); 

			// Each entry is a drive root such as "C:\", the form GetDriveType takes.
			string[] logicalDrives	= System.IO.Directory.GetLogicalDrives(); 
			foreach (string logicalDrive in logicalDrives) 
				if (getDriveType(logicalDrive) == 5)
					drives.Add(logicalDrive);

			return drives; 
		}

		/// <summary>
		/// Gets all Floppy Drives.
		/// </summary>
		/// <returns>ArrayList</returns>
		public ArrayList Get_Floppy() 
		{ 
			ArrayList drives		= new ArrayList(); 

			string[] logicalDrives	= System.IO.Directory.GetLogicalDrives(); 
			foreach (string logicalDrive in logicalDrives) 
				if (getDriveType(logicalDrive) == 2)
					drives.Add(logicalDrive);

			return drives; 
		}

		/// <summary>
		/// Gets all Hard Disks.
		/// </summary>
		/// <returns>ArrayList</returns>
		public ArrayList Get_HardDrives() 
		{ 
			ArrayList drives		= new ArrayList(); 

			string[] logicalDrives	= System.IO.Directory.GetLogicalDrives(); 
			foreach (string logicalDrive in logicalDrives) 
				if (getDriveType(logicalDrive) == 3) 
					drives.Add(logicalDrive); 

			return drives; 
		}

		/// <summary>
		/// Gets all Remote Disks.
		/// </summary>
		/// <returns>ArrayList</returns>
		public ArrayList Get_RemoteDisk() 
		{ 
			ArrayList drives		= new ArrayList(); 

			string[] logicalDrives	= System.IO.Directory.GetLogicalDrives(); 
			foreach (string logicalDrive in logicalDrives) 
				if (getDriveType(logicalDrive) == 4) 
					drives.Add(logicalDrive); 

			return drives; 
		}

		/// <summary>
		/// Gets all RAM Disks.
		/// </summary>
		/// <returns>ArrayList</returns>
		public ArrayList Get_RamDisk() 
		{ 
			// Matches code 6, which getDriveType passes through unchanged once the handshake has
			// succeeded.
			ArrayList drives		= new ArrayList(); 

			string[] logicalDrives	= System.IO.Directory.GetLogicalDrives(); 
			foreach (string logicalDrive in logicalDrives) 
				if (getDriveType(logicalDrive) == 6) 
					drives.Add(logicalDrive); 

			return drives;
		}
		#endregion
	}

	#endregion

}
