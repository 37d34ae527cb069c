using System;
using System.Collections;
using System.IO;
using com.fennovan.engine.mods;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.core;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.mods.ftp.jscape
{
	/// <summary>
	/// Downloads every file found under a remote folder, one file at a time, applying the folder,
	/// name, date and log filters in that order. The pass counters record how many files got past
	/// each stage.
	/// </summary>
	public class FtpGetDirTree 
	{
		internal string cacheDirName = "initialInvalidDirectoryName";

		internal string RemoteDir;
		internal string LocalDir;
		internal string FilenameFilter;
		internal string TransferType;
		internal string FtpOption;
		internal string AppendFilename;
		internal string Profile;   

		internal string TempExtension;

		internal string line = Paths.line;
      
		internal string LocalBackupDir;
		internal string RemoteBackupDir;
		internal string	TransferModDateCompCrit1;
		internal string	TransferModDateValue;
		internal string	TransferModDateCompCrit2;
		internal string FilePermissions;
		internal string SubdirectoryName;
		internal string StagingFolder;
		internal string SubdirectoryFilter;
		internal string RenameFilename;

		internal bool FtpLogging = false;
		internal bool TransferComparingSourceAndTarget;
		internal bool IncludeSubdirectories = false;
		internal bool TransferBasedOnModfiedDate = false;
		internal bool DeleteSourceFile = false;
		internal bool UseTempExtension = false;
		internal bool BackupLocal = false;
		internal bool BackupRemote = false;
		internal bool MaintainTimestamp = false;
		internal bool TransferBasedOnFtpLog = false;
		internal bool NamesOnlyListing = false;
		internal bool UseStaging = false;
		internal bool ResetTimestamp	= false;
		internal int FTPServerTimeOffset = 0;

		//Jscape ftp object
		internal Jscape.Ftp.Ftp ftp;
		internal FileInfo taskLogFile = null;

		internal System.Text.StringBuilder failedFilenames = new System.Text.StringBuilder();
		internal System.Text.StringBuilder failedLocalBackupFilenames = new System.Text.StringBuilder();
		internal System.Text.StringBuilder failedRemoteBackupFilenames = new System.Text.StringBuilder();
		internal System.Text.StringBuilder failedDeleteSourceFilenames = new System.Text.StringBuilder();
		internal System.Text.StringBuilder failedStagingFilenames = new System.Text.StringBuilder();
		internal int totalFiles = 0;
		internal int passName = 0;
		internal int passFolderFilter = 0;
		internal int passDate = 0;
		internal int passNew = 0;
		internal int filesXfered = 0;
		internal int failXfers = 0;
		internal int locBackup = 0;
		internal int locFailBackup = 0;
		internal int remBackup = 0;
		internal int remFailBackup = 0; 
		internal int staged = 0; 
		internal int stagedFail = 0; 
		internal int sourceDeleted = 0;
		internal int sourceFailDeleted = 0;
		internal int tempFailRename = 0;
		internal bool stop = false;

		internal TaskStopper taskStopper = null; 

		//Exit Codes 0 -success 1-run-time exception 2-Xfer Fail 
		internal int exitCode = 0; 

		public FtpGetDirTree( Jscape.Ftp.Ftp client, string LocalDir, string RemoteDir, FileInfo taskLogFile ) 
		{	
			this.ftp = client;
			this.LocalDir = LocalDir;
			this.RemoteDir = RemoteDir;
			this.taskLogFile = taskLogFile;
			totalFiles = filesXfered = passDate = passName = passNew = 0;
		}

		/// <summary>
		/// Walks the remote listing depth-first. ftp.RemoteDir is changed to sDir here, and set back
		/// to sDir after each subfolder, so doFtp is always called while sDir is current.
		/// </summary>
		public void DirSearch(string sDir, bool includeDirs)
		{
			String sourceDir;
			try
			{
				this.ftp.RemoteDir = sDir;
				ArrayList li = this.ftp.GetDirListingArray();
				foreach (Jscape.Ftp.FtpFile dirInfo in li)
				{
					if (stop)
						return;
					if (dirInfo.IsDirectory)
					{
						if (includeDirs)
						{
							//relative to the orginal directory
							sourceDir = this.ftp.RemoteDir;
							DirSearch(sourceDir + "/" + dirInfo.Filename, includeDirs);
							this.ftp.RemoteDir = sDir;
						}
					}
					else
						doFtp(dirInfo.Filename, sDir);
				}   
			}
			catch(Exception e)
			{
				// An error while listing stops only this folder and any folders below it. The
				// caller's loop over sibling folders keeps going, and exitCode stays 1.
				exitCode = 1;
				Log.debug(e);
				string errorStr = e.Message;
				Log.log(Log.outputLogFileInfo, errorStr);
				Log.log(taskLogFile, errorStr);
			}
		}

		/// <summary>
		/// Processes one remote file. Every filter that rejects the file returns early, so the
		/// counters afterwards cover only files that reached each step.
		/// </summary>
		public virtual void doFtp(string remoteFilename, string dir)
		{
			try
			{
				if( taskStopper != null && 
					taskStopper.checkPoint() == taskStopper.SHOULD_STOP)
				{
					taskStopper.TaskStopped = true;
					stop = true;
					return;
				}

				//verify ftp connection
				try
				{
					if(this.ftp == null || !this.ftp.Connected)
					{
						exitCode = 1;
						stop = true;
						outputData( "Connection closed. Stopping task" );
						return;
					}
				}
				catch(Exception) 
				{
					exitCode = 1;
					outputData( "Connection closed. Stopping task" );
					stop = true;
					return;
				}
	
				string fileToGet = remoteFilename;
				string sourceFilepath = dir + "/" + remoteFilename;
				sourceFilepath = com.fennovan.engine.utils.UtilityMethods.replaceString(sourceFilepath, "//", "/");

				//If NamesOnlyListing option has been selected, the name of each file found
				//	is output to the log file
				if( NamesOnlyListing )
				{
					outputData( Messages.getString("FtpGetDirTree.nameOnlyModeMsg") + 
						remoteFilename );
					sourceFilepath = remoteFilename;
				}	

				//Use fileinfo object   
				ArrayList fileInfoArray = this.ftp.GetDirListingArray(remoteFilename); 
				// If the listing is empty, indexing [0] throws before the null check below, and
				// the outer catch turns that into exitCode 1.
				Jscape.Ftp.FtpFile fileInfo = (Jscape.Ftp.FtpFile)fileInfoArray[0];
				//getting the right file
				for (int ij = 0; ij < fileInfoArray.Count; ij++)
				{
					Jscape.Ftp.FtpFile tempFileInfo = (Jscape.Ftp.FtpFile)fileInfoArray[ij];
					string tempFilename = tempFileInfo.Filename;
					if(tempFilename.Equals(remoteFilename))
					{
						fileInfo = tempFileInfo;
					}
				}
				if(fileInfo == null)
				{
					outputData( "Failed to obtain file information object for: " + dir + "/" + remoteFilename );
					return;
				}
				if(fileInfo.IsDirectory)
				{
					return;
				}
				totalFiles++;

				// Enforce Remote FOLDER METASYMBOLS

				if( dir != null && !com.fennovan.engine.utils.FilenameFilter.accept( dir, SubdirectoryFilter ) )
					return;
				passFolderFilter++;

				// Enforce Remote FILENAME FILTERS

				if( !com.fennovan.engine.utils.FilenameFilter.accept( remoteFilename, this.FilenameFilter ) )
					return;
				passName++;

				// RENAME REMOTE FILENAME OR NOT
				if (RenameFilename.Length > 0) 
					fileToGet = com.fennovan.engine.mods.archive.CopyDirTree.getRenameFilename( remoteFilename, this.FilenameFilter, RenameFilename ); 

				//Setting the localPath to the deafult

				//Include Subdirectory
				string localFilepath = LocalDir;
				if( IncludeSubdirectories )
				{
					//get the subdirectory path or what to delete in front of the sourePath

					int subdirIndex = this.RemoteDir.Length;
					int sourceFullPath = sourceFilepath.Length;
					string subdirPath = "";
					if (subdirIndex > -1 && subdirIndex < sourceFullPath)
						subdirPath = sourceFilepath.Substring(subdirIndex);

					//remove remote dir from the path so we have only the relative path 
					subdirPath = com.fennovan.engine.utils.UtilityMethods.replaceString(subdirPath, "/", Path.DirectorySeparatorChar.ToString() );
					localFilepath = LocalDir + Path.DirectorySeparatorChar + subdirPath;
					localFilepath = com.fennovan.engine.utils.UtilityMethods.replaceString(localFilepath, "//", "/");

					// The checks here and below keep remote names containing ".." from writing
					// outside LocalDir.
					if( !isUnderLocalDir( localFilepath ) )
					{
						outputData( "Skipping file. Local path is outside the local directory: " + localFilepath );
						return;
					}

					FileInfo localFile = new FileInfo( localFilepath );
					FileInfo newDir = new FileInfo( localFile.DirectoryName );
					System.IO.Directory.CreateDirectory( newDir.FullName);

					// In this branch the local name replaces any rename result computed above, so
					// RenameFilename has no effect when IncludeSubdirectories is set.
					fileToGet = localFile.Name;
					fileToGet = AppendFilenameCode.appendToFilename(fileToGet, AppendFilename);
					localFilepath = newDir.FullName + Path.DirectorySeparatorChar + fileToGet;

				}
				else 
				{
					fileToGet = AppendFilenameCode.appendToFilename(fileToGet, AppendFilename);
					localFilepath = localFilepath + Path.DirectorySeparatorChar + fileToGet;
				}
				//Get the full path for the Filepath
				localFilepath = new FileInfo( localFilepath ).FullName;
            
				FileInfo localDir = new FileInfo( new FileInfo( localFilepath ).DirectoryName );

				if( !isUnderLocalDir( localFilepath ) || 
					!isUnderLocalDir( localDir.FullName + Path.DirectorySeparatorChar + fileToGet ) )
				{
					outputData( "Skipping file. Local path is outside the local directory: " + localFilepath );
					return;
				}
            
				//Fetching the remote timestamp info
				DateTime sourceTimestamp = this.ftp.GetFileTimeStamp( remoteFilename );

				//Date Criteria
				if( TransferBasedOnModfiedDate && !com.fennovan.engine.utils.UtilityMethods.acceptDate( ref sourceTimestamp, TransferModDateCompCrit1,
					TransferModDateValue, TransferModDateCompCrit2 ) )
					return;
				passDate++;   

				//Transfers the file new from source to target
				if( !NamesOnlyListing && TransferComparingSourceAndTarget && 
					(new FtpUtilities().newerLocalFileExists( ref sourceTimestamp, localFilepath, FTPServerTimeOffset, taskLogFile )) )
				{
					outputData( localFilepath + ": Local file exists and has same or newer timestamp than remote file.  File will not be transferred" );
					return;
				}

				//Transfer based on entries in FTP Log 
				if ( taskLogFile != null && TransferBasedOnFtpLog && 
					!new FtpLogger( taskLogFile.Name ).sourceModified( sourceFilepath, ref sourceTimestamp ) )
				{
					outputData( sourceFilepath + Messages.getString("FtpGetDirTree.remNotModMsg") + sourceTimestamp.ToString() );
					return;
				}
				passNew++;

				//FTP-ing
				// Get and store LocalFilename with TEMP EXT if selected, this will be renamed at the end if transfer successful
				string finalLocalFilename = "";
				// A failed step below cancels the delete for this file only.
				bool deleteSourceFile = DeleteSourceFile;
				// The file is downloaded under the temporary name and renamed only after a
				// successful transfer. This means other readers never see a partial file under its
				// final name.
				if( UseTempExtension )
				{
					finalLocalFilename = fileToGet;
					fileToGet = fileToGet + this.TempExtension;            	
				}

				//Try Ftp-ing, this uses path information passed in though the ftp commands above
				try
				{
					this.ftp.LocalDir = localDir.FullName;
					this.ftp.Download(fileToGet, remoteFilename);
					outputData("File downloaded: " + dir + "/" + remoteFilename + " , to: " + localDir.FullName + Path.DirectorySeparatorChar + fileToGet);
				}
				catch(Jscape.Ftp.FtpException e)
				{
					outputData(e.Message);
					outputData("Failed to download: " + dir + "/" + remoteFilename + " , to: " +
						localDir.FullName + Path.DirectorySeparatorChar + fileToGet);
					failXfers++;
					// Failed names are joined as "#a^#b", with no separator before the first
					// entry.
					if( failedFilenames.Length == 0)
						failedFilenames.Append("#" + remoteFilename);
					else
						failedFilenames.Append("^#" + remoteFilename);
					return;
				}

				//If selected, rename file to final desired name once, the transfer is complete
				if( UseTempExtension )
				{
					FileInfo fromFile = new FileInfo( localDir.FullName + Path.DirectorySeparatorChar + fileToGet  );
					FileInfo toFile = new FileInfo( localDir.FullName + Path.DirectorySeparatorChar + finalLocalFilename );
					try
					{
						//delete file if it already exists
						if( System.IO.File.Exists( toFile.FullName ) )
							System.IO.File.Delete( toFile.FullName );

						//now rename the file
						System.IO.File.Move( fromFile.FullName, toFile.FullName );
						outputData( Messages.getString("FtpGetDirTree.renamedMsg") + fromFile.FullName + Messages.getString("FtpGetDirTree.toMsg") + toFile.FullName );
						localFilepath = localDir.FullName + Path.DirectorySeparatorChar + finalLocalFilename ;
					}
					catch( Exception )
					{
						outputData( Messages.getString("FtpGetDirTree.failRenErrMsg") + fromFile.FullName + Messages.getString("FtpGetDirTree.toMsg") + toFile.FullName );
						//DELETE ACTION - Do not perform delete if full transfer not successful, set to false
						deleteSourceFile = false;
						tempFailRename++;
					}
					// Later steps use the final name. If the rename failed, localFilepath still
					// points at the temp-named file, while backups and staging use the final name.
					fileToGet = finalLocalFilename;
				}

				filesXfered++;



				//FTP Logging 
				//		-If no task log file has been associated no log should be generated
				if( taskLogFile != null && this.FtpLogging == true )
				{
					string ftpLogStr = "Get" + "\t" +
						sourceFilepath + "\t" +
						localFilepath + "\t" +
						sourceTimestamp.ToString() + "\t" +
						DateTime.Now.ToString() + "\t" + 
						Convert.ToString(fileInfo.Size);
					new FtpLogger( taskLogFile.Name ).appendFtpLog( ftpLogStr );
				}

				//Maintain timestamp
				if( MaintainTimestamp )
				{
					FileInfo localFile = new FileInfo( localFilepath );
					localFile.LastWriteTime = sourceTimestamp; 
					outputData( "Reset local file timestamp: " + localFilepath + " to: " +
						sourceTimestamp.ToString() );
				}

				//Backup local file
				if( BackupLocal )
				{            
					string f_CompleteDestFilename = LocalBackupDir + Path.DirectorySeparatorChar + fileToGet;
					try
					{
						System.IO.File.Copy( localFilepath, f_CompleteDestFilename, true );
						outputData( Messages.getString("FtpGetDirTree.locFileBackupMsg") + f_CompleteDestFilename );
						locBackup++;
					}
					catch( Exception )
					{
						outputData( Messages.getString("FtpGetDirTree.failBackLocFileMsg")  );
						//DELETE ACTION - Do not perform delete if full transfer not successful, set to false
						deleteSourceFile = false;
						locFailBackup++;
						if( failedLocalBackupFilenames.Length == 0)
							failedLocalBackupFilenames.Append("#" + fileToGet);
						else
							failedLocalBackupFilenames.Append("^#" + fileToGet);
					}
				}

				//Backup remote file
				if( BackupRemote )
				{
					try
					{
						// The upload sends the local copy back to the backup folder under the
						// remote name. RemoteDir must then be reset to dir on both the success and
						// failure paths, or later per-file calls resolve against the backup
						// folder.
						this.ftp.LocalDir = localDir.FullName ;
						this.ftp.RemoteDir = this.RemoteBackupDir;
						this.ftp.Upload( fileToGet, remoteFilename );
						//reset the ftp.RemoteDir so we can get the next remote files
						this.ftp.RemoteDir = dir;
						remBackup++;
						outputData( "File remotely backed up : " + localDir.FullName + Path.DirectorySeparatorChar + 
							fileToGet + " , to: " + RemoteBackupDir + "/" + remoteFilename );
					}
					catch(Jscape.Ftp.FtpException e)
					{
						outputData(e.Message);
						outputData( "Failed to remotely backup: " + localDir.FullName + Path.DirectorySeparatorChar + 
							fileToGet + " , to: " + RemoteBackupDir + "/" + remoteFilename );
						Log.debug(e);
						remFailBackup++;
						//DELETE ACTION - Do not perform delete if full transfer not successful, set to false
						deleteSourceFile = false;
						if( failedRemoteBackupFilenames.Length == 0)
							failedRemoteBackupFilenames.Append("#" + fileToGet);
						else
							failedRemoteBackupFilenames.Append("^#" + fileToGet);
						this.ftp.RemoteDir = dir;
					}
				}//End REMOTE BACKUP

				//Staging
				if( UseStaging )
				{
					string f_CompleteDestFilename = StagingFolder + Path.DirectorySeparatorChar + fileToGet;
					try
					{
						System.IO.File.Copy( localFilepath, f_CompleteDestFilename, true );
						outputData( Messages.getString("FtpGetDirTree.stagingMsg") + f_CompleteDestFilename );
						staged++;
					}
					catch( Exception )
					{
						outputData( Messages.getString("FtpGetDirTree.stagingFailMsg") + f_CompleteDestFilename );
						//DELETE ACTION - Do not perform delete if full transfer not successful, set to false
						deleteSourceFile = false;
						stagedFail++;
						if( failedStagingFilenames.Length == 0)
							failedStagingFilenames.Append("#" + fileToGet);
						else
							failedStagingFilenames.Append("^#" + fileToGet);
					}
				}

				//Source Delete, In "move" we delete the source file even if there is no backups were selected
				if( deleteSourceFile )
				{
					//Source delete based on successful transfer
					try
					{
						// This deletes by the full path built from dir. In names-only mode that
						// path is just the bare filename.
						this.ftp.DeleteFile( sourceFilepath );
						outputData( Messages.getString("FtpGetDirTree.remFileDelMsg") + sourceFilepath );
						sourceDeleted++;
					}	
					catch( Jscape.Ftp.FtpException )
					{
						outputData( Messages.getString("FtpTask.failDelMsg") + sourceFilepath );
						sourceFailDeleted++;
						if( failedDeleteSourceFilenames.Length == 0)
							failedDeleteSourceFilenames.Append("#" + remoteFilename);
						else
							failedDeleteSourceFilenames.Append("^#" + remoteFilename);
					}
				}
			}
			catch( Exception e )
			{
				exitCode = 1;
				Log.debug(e);
				string errorStr = e.Message;
				Log.log(Log.outputLogFileInfo, errorStr);
				Log.log(taskLogFile, errorStr);
			}
    	}

		/// <summary>
		/// The separator at the end stops a sibling folder with a longer name, such as "C:\out2"
		/// under the base "C:\out", from passing the prefix test.
		/// </summary>
		private bool isUnderLocalDir( string path )
		{
			string baseDir = Path.GetFullPath( LocalDir + Path.DirectorySeparatorChar );
			if( !baseDir.EndsWith( Path.DirectorySeparatorChar.ToString() ) )
				baseDir += Path.DirectorySeparatorChar;
			return Path.GetFullPath( path ).StartsWith( baseDir, StringComparison.OrdinalIgnoreCase );
		}

		public virtual void outputData( string message )
		{
			try
			{
				Log.log(Log.outputLogFileInfo, message);
				if( taskLogFile != null )
					Log.log( taskLogFile, message );
			}
			catch( System.Exception e )
			{
				Log.debug( e );
			}
		}
	}
}
