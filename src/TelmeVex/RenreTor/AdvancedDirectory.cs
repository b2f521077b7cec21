using System.Collections;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TelmeVex;

namespace TelmeVex.RenreTor
{
	/// <summary>
	///  This delegate is used to notify the increment of the current progress bar.
	/// </summary>
	public delegate void IncreaseProgressBarHandler(string fileName);
	/// <summary>
	///  This delegate is used to notify the completion of the search process.
	/// </summary>
	public delegate void SearchCompleteHandler(System.Collections.ArrayList filesPath);
	/// <summary>
	/// Class that helps in seaching or deleting the files at specified directory.
	/// </summary>
	public class AdvancedDirectory
	{
		/// <summary>
		///  Whenever an event is happened, this function will be executed.
		/// </summary>
		public event TelmeVex.RenreTor.SearchCompleteHandler onSearchComplete;
		
		/// <summary>
		///  Whenever an event is happened, this function will be executed.
		/// </summary>
		public event TelmeVex.RenreTor.IncreaseProgressBarHandler onIncreaseProgressBar;

		private string searchPath;
		private string searchPattern;
		
		private System.Collections.ArrayList arrayList;

		private bool IsSearching = false;
		private System.Threading.Thread searchThread;
		private bool isDeleteFiles = false;
		private System.Collections.ArrayList disabledFiles = new System.Collections.ArrayList();
		
		/// <summary>
		/// Starts a thread that deletes the files matching a pattern.
		/// Requires a successful EvsaBex check.
		/// </summary>
		/// <param name="searchPath">A base directory to start deleting from.</param>
		/// <param name="searchPattern">A pattern used to delete files. (ex: *.bak)</param>
		public void DeleteFiles(string searchPath, string searchPattern)
		{
			if(!EvsaBex.IsSuccessSignature)
				return;
			// A search still running is stopped first, so that the two never share these fields
			// (not from its own completion handler, which runs on its thread).
			if(searchThread != Thread.CurrentThread)
				StopSearch();
			isDeleteFiles = true;

			this.searchPath = searchPath;
			this.searchPattern = searchPattern;
			arrayList = new System.Collections.ArrayList();
			searchThread = new Thread(new ThreadStart(ThreadProcedure));
			IsSearching  = true;
			searchThread.Start();
		}

		/// <summary>
		/// Delete a file specifed in the parameter.
		/// </summary>
		/// <param name="FilePath"></param>
		private void DeleteFile(string FilePath)
		{
			try
			{
				FileInfo thisFileInfo;
				thisFileInfo = new FileInfo(FilePath);
				// Clears read-only and other attributes first, because Delete throws on a
				// read-only file.
				thisFileInfo.Attributes=FileAttributes.Normal;
				thisFileInfo.Delete();
			}
			catch{}
		}

		/// <summary>
		/// This function starts the thread, then starts the search thread that looks for any file patterns.
		/// </summary>
		/// <param name="searchPath">A base directory to start searching from</param>
		/// <param name="searchPattern">A pattern used to search files.</param>
		public void BeginSearch(string searchPath, string searchPattern)
		{
			if(!EvsaBex.IsSuccessSignature)
				return;
			if(searchThread != Thread.CurrentThread)
				StopSearch();
			isDeleteFiles = false;
			
			this.searchPath = searchPath;
			this.searchPattern = searchPattern;
			arrayList = new System.Collections.ArrayList();
			searchThread = new Thread(new ThreadStart(ThreadProcedure));
			IsSearching  = true;
			searchThread.Start();
		}

		private void ThreadProcedure()
		{
			try
			{
				if(!Directory.Exists(searchPath))
				{
					if(onSearchComplete!=null)
					{
						onSearchComplete(arrayList);
					}
					return;
				}

				//Get all of the files that matches the search pattern.
				string[] files = searchPattern == null
					? System.IO.Directory.GetFiles(searchPath)
					: System.IO.Directory.GetFiles(searchPath, searchPattern);
				foreach(string file in files)
				{
					arrayList.Add(file);			
					// In delete mode the path is still added and reported after the deletion
					// attempt, whether or not the deletion succeeded.
					if(isDeleteFiles)
						DeleteFile(file);

					if(onIncreaseProgressBar!=null)
						onIncreaseProgressBar(file);						
					// Pumps the Windows Forms message queue from this worker thread after each
					// file.
					Application.DoEvents();
				}

				// Files in the root folder are handled first, then each subfolder depth first.
				RecurseDirectory(searchPath);
				if(onSearchComplete!=null)
				{
					onSearchComplete(arrayList);
				}
				
				// Stays true if an exception reaches the catch below, so StopSearch, SuspendSearch
				// and ResumeSearch still act on this thread.
				IsSearching = false;
			}
			catch
			{
				if(onSearchComplete!=null)
				{
					onSearchComplete(arrayList);
				}
			}
			
		}

		/// <summary>
		/// This function scans the directory and searches for a file pattern.
		/// </summary>
		/// <param name="searchPath"></param>
		private void RecurseDirectory(string searchPath)
		{
			try
			{
				string[] folders = Directory.GetDirectories(searchPath);
				foreach(string folder in folders)
				{
					// A folder that cannot be read is skipped silently, and the walk goes on with
					// its siblings.
					try
					{
						// As in the root folder, a null pattern takes every file.
						string[] files = searchPattern == null
							? System.IO.Directory.GetFiles(folder)
							: System.IO.Directory.GetFiles(folder,searchPattern);
						foreach(string file in files)
						{
							//Add to the array list
							arrayList.Add(file);								

							//Delete the file if requested
							if(isDeleteFiles)
								DeleteFile(file);

							if(onIncreaseProgressBar!=null)
							{
								onIncreaseProgressBar(file);						
							}
							Application.DoEvents();
						}
						RecurseDirectory(folder);
	
					}
					catch
					{}
				}
			}
			catch
			{
				// Only a failure listing the top-level subfolders gets here; ThreadProcedure then
				// raises onSearchComplete again, so listeners can be called twice.
				if(onSearchComplete!=null)
				{
					onSearchComplete(arrayList);
				}				
			}
		}

		/// <summary>
		/// Holds each existing file open for reading, so it cannot be written (and on Windows not
		/// deleted) until AK_Release_DisableDeletetingFiles. Files held before are released first;
		/// a file that cannot be opened is skipped.
		/// Requires a successful EvsaBex check.
		/// </summary>
		/// <param name="files">The full paths of the files to hold.</param>
		public void AK_DisableDeletetingFiles(string[] files)
		{
			if(!EvsaBex.IsSuccessSignature)
				return;
			AK_Release_DisableDeletetingFiles();
			foreach(string file in files)
			{
				try
				{
					disabledFiles.Add(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read));
				}
				catch{}
			}
		}

		/// <summary>
		/// Closes and forgets the files that AK_DisableDeletetingFiles holds.
		/// Requires a successful EvsaBex check.
		/// </summary>
		public void AK_Release_DisableDeletetingFiles()
		{
			if(!EvsaBex.IsSuccessSignature)
				return;
			foreach(FileStream file in disabledFiles)
				file.Close();
			disabledFiles.Clear();
		}

		/// <summary>
		/// Stop search engine.
		/// </summary>
		public void StopSearch()
		{
			if(! IsSearching )
				return;
			// Abort raises ThreadAbortException in the worker; its catch then raises
			// onSearchComplete with the partial list before Join returns. A suspended worker is
			// resumed first, since Abort throws on a suspended thread.
			if(searchThread.IsAlive)
			{
				try
				{
					ResumeSearch();
					searchThread.Abort();
					searchThread.Join();
				}
				catch{}

				IsSearching = false;				
			}

		}

		/// <summary>
		/// Suspend searching.
		/// </summary>
		public void SuspendSearch()
		{
			if(!IsSearching)
				return;
			if(searchThread.IsAlive)
			{
				try
				{
					// Suspending can leave the worker holding a lock that the calling thread later
					// waits for; ResumeSearch is the only way to continue.
					searchThread.Suspend();
				}
				catch{}
			}
		}

		/// <summary>
		/// Resume searching.
		/// </summary>
		public void ResumeSearch()
		{
			if(!IsSearching)
				return;
			if(searchThread.IsAlive)
			{
				try
				{
					searchThread.Resume();
				}
				catch{}
			}
		}
	}
}
