using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using TelmeVex.AK_SaveAndReadBackup;
using TelmeVex.SafePrograms;
using TelmeVex.SydeVel;

namespace AK_FireFrame
{
	/// <summary>
	/// The start of AK-Protection: pauses VELTARIX while it is open, shows the programs that the
	/// saved list sp.aka does not hold beside the saved ones, and saves the list that the user accepts.
	/// </summary>
	internal class Program
	{
		private SaveAndReadBackupFile mySaveAndReadBackupFile = new SaveAndReadBackupFile();
		private SafeProcess mySafeProcess = new SafeProcess();
		private string safeFileName;
		/// <summary>
		/// Indexes into the current program list. The kill handler uses the same numbers on
		/// mySafeProcess.oldProgs, so both lists must share one order.
		/// </summary>
		private ArrayList unknownIndexs = new ArrayList();

		internal Program(string safeFileName)
		{
			this.safeFileName = safeFileName;
		}

		[STAThread]
		static void Main()
		{
			TelmeVex.SydeVel.EvsaBex.SetExternalSignature = TelmeVex.SydeVel.EvsaBex.GetInternalSignature * 2 - 1;
			TelmeVex.AK_ListView_Initialization.EvsaBex.SetExternalSignature = TelmeVex.AK_ListView_Initialization.EvsaBex.GetInternalSignature * 2 - 1;
			ServiceInterface myServiceInterface = new ServiceInterface("VELTARIX");
			new Program(Application.StartupPath + @"\sp.aka").ShowFormToSave();
			myServiceInterface.DeleteEncryptedKeyFile();
		}

		internal DialogResult ShowFormToSave()
		{
			AllSafePrograms mySavedPrograms;
			// mySavedPrograms stays null when sp.aka is missing or holds no list, and that null
			// picks the branch below.
			mySaveAndReadBackupFile.IsReadProcessingFile(safeFileName, out mySavedPrograms);
			AllSafePrograms myCurrentPrograms = new AllSafePrograms();
			myCurrentPrograms.AllProgInfo = mySafeProcess.GetProcessInfo();

			if (mySavedPrograms == null)
				for (int i = 0; i < myCurrentPrograms.AllProgInfo.Length; i++)
					unknownIndexs.Add(i);
			else
			{
				int[] share_FristInstance, share_SecondInstance, different_FristInstance, different_SecondInstance;
				new FenbeNia.DLL.ObjectCompare(typeof(AllSafePrograms), mySavedPrograms, typeof(AllSafePrograms), myCurrentPrograms, "AllProgInfo", "ProcessName")
					.Elaborately_Compare(out share_FristInstance, out share_SecondInstance, out different_FristInstance, out different_SecondInstance);
				// Indexes of current programs whose ProcessName matches no saved name, ignoring
				// case. For example, saved {a} and current {A, b} give {1}.
				unknownIndexs.AddRange(different_SecondInstance);
			}
			// This list is read again after the dialog closes, and what it holds then is what gets
			// saved.
			ArrayList allSafePrograms = mySavedPrograms == null ? new ArrayList() : new ArrayList(mySavedPrograms.AllProgInfo);

			FormToSave myFormToSave = new FormToSave();
			myFormToSave.onSafeModeButtonEvent += new FormToSave.SafeModeButtonEvent(myFormToSave_onSafeModeButtonEvent);
			myFormToSave.onStopButtonEvent += new FormToSave.StopButtonEvent(myFormToSave_onStopButtonEvent);
			myFormToSave.AK_Initialization(mySavedPrograms, myCurrentPrograms.AllProgInfo, unknownIndexs, allSafePrograms);
			DialogResult result = myFormToSave.ShowDialog();

			if (result == DialogResult.Yes)
			{
				// Unknown programs go first, then the saved ones. The unknown ones matched no
				// saved name, so the two parts share no name.
				ArrayList newSafePrograms = new ArrayList();
				foreach (int i in unknownIndexs)
					newSafePrograms.Add(myCurrentPrograms.AllProgInfo[i]);
				newSafePrograms.AddRange(allSafePrograms);
				AllSafePrograms myNewSafePrograms = new AllSafePrograms();
				myNewSafePrograms.AllProgInfo = (OneProgInfo[])newSafePrograms.ToArray(typeof(OneProgInfo));
				mySaveAndReadBackupFile.IsSaveInstanceInResource(safeFileName, myNewSafePrograms);
			}
			return result;
		}

		/// <summary>
		/// Ends the programs that the saved list does not hold.
		/// </summary>
		private void myFormToSave_onSafeModeButtonEvent()
		{
			foreach (int i in unknownIndexs)
			{
				try
				{
					// A program that has exited or cannot be ended throws here. It is skipped so
					// the rest are still ended.
					mySafeProcess.oldProgs[i].Kill();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Deletes the saved list, so the service has no list left to enforce.
		/// </summary>
		private void myFormToSave_onStopButtonEvent()
		{
			try
			{
				File.Delete(safeFileName);
			}
			catch
			{
			}
		}
	}
}
