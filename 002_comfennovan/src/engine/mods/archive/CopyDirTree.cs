/*
 * Copies, moves or renames the files of a folder tree into a target folder, keeping each file's
 * path relative to the source root. DirSearch walks the tree and hands each file path to Copy.
 * Copy runs the file through the folder, name and date filters, builds the target path, applies
 * the rename and append rules, and then refuses or performs the transfer. Copy updates counters
 * and the failedFilenames list on this instance, so one instance tallies one run. DirSearch reads
 * the stop flag that Copy sets when the task stopper asks to halt.
 */
using System;
using System.IO;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.core;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.mods.archive
{
	public class CopyDirTree 
	{	
		/// <summary>
		/// Suffix rule passed to AppendFilenameCode.appendToFilename for every destination name;
		/// the constructor overwrites this default.
		/// </summary>
		internal string appendToFilename	= "None";
		/// <summary>
		/// Compared in Copy against Choices.COPY_FILES, MOVE_FILES and RENAME_FILES; any other
		/// value goes through every check but transfers nothing.
		/// </summary>
		internal string action;
		/// <summary>
		/// Root that source paths are cut against: Copy drops the first sourceDir.Length characters
		/// of each file path, so every file must lie under it.
		/// </summary>
		internal string sourceDir;
		internal string targetDir;

		internal string fileFilter;
		internal string renameFileFilter;
		internal string folderFilter;

		internal string fileDateCrit1;
		internal string fileDateCrit2;
		/// <summary>
		/// Suffix for the intermediate copy when tempFile is set; no constructor parameter sets
		/// tempFile or tempExt.
		/// </summary>
		internal string tempExt;

		internal bool fileDateCheck		= false;
		internal bool ignoreDate			= false;
		internal bool tempFile			= false;
		internal bool includeDirs			= false;
		/// <summary>
		/// When true, an empty source never replaces an existing target; an empty source with no
		/// target is still copied.
		/// </summary>
		internal bool doNotCopyEmptyFile	= true;
		internal bool criticalFolderCheck	= true;
		internal bool doNotOverwriteExistingTarget	= false;

		internal string fileDateValue		= "5";

		/// <summary>
		/// Running tallies: each counts files that got at least that far through Copy, so for one
		/// run totalFiles &gt;= passFolderFilter &gt;= passFileFilter &gt;= passDateCheck.
		/// </summary>
		internal int totalFiles	= 0;
		internal int passFileFilter	= 0;
		internal int passFolderFilter	= 0;
		internal int passDateCheck		= 0;
		internal int filesCopied		= 0;
		internal int sourceOlder		= 0;
		internal int forceCopied		= 0;
		internal int delFailed			= 0;
		internal int copyFailed		= 0;

		/// <summary>
		/// Pipe-separated bare names of files that failed; the constructor swaps in an empty
		/// builder, so the first name goes in without a leading separator.
		/// </summary>
		internal System.Text.StringBuilder failedFilenames = new System.Text.StringBuilder( "NO_FAILED_FILENAMES" );
		internal FileInfo taskLogFile = null;

		internal bool debug = false;
		/// <summary>
		/// Set by Copy when the stopper asks to halt; DirSearch checks it after each file.
		/// </summary>
		internal bool stop = false;

		internal TaskStopper taskStopper = null; 

		public CopyDirTree( string action, string sourceDir, string targetDir, string fileFilter, 
			string renameFileFilter, string appendToFilename, bool includeDirs, bool fileDateCheck, 
			string fileDateCrit1, string fileDateValue, string fileDateCrit2, bool ignoreDate, FileInfo taskLogFile )
		{
			this.action					= action;
			this.fileFilter				= fileFilter;
			this.renameFileFilter		= renameFileFilter;
			this.appendToFilename		= appendToFilename;
			this.includeDirs			= includeDirs;
			this.sourceDir				= sourceDir;
			this.targetDir				= targetDir;
			this.fileDateCrit1			= fileDateCrit1;
			this.fileDateCrit2			= fileDateCrit2;
			this.fileDateCheck			= fileDateCheck;
			this.fileDateValue			= fileDateValue;
			this.ignoreDate				= ignoreDate;
			this.taskLogFile			= taskLogFile;
			// Empty unless changed after construction, as no constructor parameter sets it.
			this.folderFilter			= "";    
			this.failedFilenames		= new System.Text.StringBuilder() ;
		}

		/// <summary>
		/// Depth-first walk: all files of sDir first, then each subfolder when includeDirs is set.
		/// An exception, such as an unreadable folder, ends the walk of this folder only; it is
		/// logged, and the caller's loop carries on with its next subfolder.
		/// </summary>
		public void DirSearch(string sDir, bool includeDirs)
		{
			try
			{
				foreach (string f in System.IO.Directory.GetFiles(sDir))
				{
					Copy( f );
					if (stop)
						return;
				}

				foreach (string d in System.IO.Directory.GetDirectories(sDir))
				{
					if (includeDirs) 
					{
						DirSearch(d, includeDirs);
					}
				}

			}
			catch(System.Exception e)
			{
				Log.debug( e );
				string errorStr = e.Message;
				Log.log(Log.outputLogFileInfo, errorStr);
				Log.log(taskLogFile, errorStr);
			}

		}	  

		/// <summary>
		/// Handles one path; each early return leaves the file untouched, counted only by the
		/// tallies it already passed.
		/// </summary>
		public virtual void Copy(string sourceFilepath)
		{
			FileInfo sourceFile = new FileInfo( sourceFilepath );
			try
			{
				// Checked before any work, so a halt request is honoured between files; stop makes
				// DirSearch leave its file loop.
				if( taskStopper != null && 
					taskStopper.checkPoint() == taskStopper.SHOULD_STOP)
				{
					taskStopper.TaskStopped = true;
					stop = true;
					return;
				}

				// Directory paths are ignored without being counted.
				if (System.IO.Directory.Exists(sourceFile.FullName)) 
					return;			

				totalFiles++;

				DirectoryInfo sourceDir = new DirectoryInfo( sourceFile.DirectoryName);

				// Enforce Directory filters  
				if( sourceDir != null && !FilenameFilter.accept( sourceDir.FullName, folderFilter ) )
					return;
				passFolderFilter++;

				// Enforce FILENAME FILTERS   
				if( !FilenameFilter.accept( sourceFile.Name, this.fileFilter ) )
					return;
				passFileFilter++;

								   
				// Date check                              
				if( fileDateCheck && !com.fennovan.engine.utils.UtilityMethods.acceptDate( sourceFile, this.fileDateCrit1, 
					this.fileDateValue, this.fileDateCrit2 ) )
					return;
				passDateCheck++;    

				System.DateTime sourceDate = sourceFile.LastWriteTime;
            
				outputData( Messages.getString("CopyDirTree.srcEqMsg") + " = " + sourceFilepath +
					Messages.getString("CopyDirTree.dateEqMsg") + " = " + sourceDate.ToString() );

				// Create target dirs as necessary                                 
				string targetFilepath = sourceFilepath.Substring( this.sourceDir.Length);
				targetFilepath = Path.DirectorySeparatorChar + targetFilepath;

				//Replace double directory separator // with one /
				while( targetFilepath.IndexOf( Path.DirectorySeparatorChar.ToString() + Path.DirectorySeparatorChar ) > -1 )
					targetFilepath = com.fennovan.engine.utils.UtilityMethods.replaceString( targetFilepath, 
						Path.DirectorySeparatorChar.ToString() + Path.DirectorySeparatorChar, 
						Path.DirectorySeparatorChar.ToString() );
            
				targetFilepath = this.targetDir + targetFilepath;
            
				FileInfo targetFile = new FileInfo( targetFilepath );
            
				// Create target directory(s)
				DirectoryInfo targetDir = new DirectoryInfo( targetFile.DirectoryName);  
				// Creates every missing level and does nothing when the folder exists. This runs
				// before the overwrite, critical-folder and date checks, so a skipped file can
				// still leave an empty target folder behind.
				System.IO.Directory.CreateDirectory(targetDir.FullName);
            
				string destDirStr = targetDir.FullName;
				string destFilename = targetFile.Name;

				// Only the rename action changes the name; the append rule below applies to every
				// action.
				if( this.action.Equals( Choices.RENAME_FILES ) )
					destFilename = getRenameFilename( destFilename, this.fileFilter, this.renameFileFilter );

				//Append to filename
				destFilename = AppendFilenameCode.appendToFilename(destFilename, this.appendToFilename);

				// Rebuilt because renaming or appending may have changed the name, and the
				// existence and date checks must look at the final target.
				targetFilepath = destDirStr + Path.DirectorySeparatorChar + destFilename;
				targetFile = new FileInfo( targetFilepath );
            
				// Test to see if we should process this file if the file already exists
				if( targetFile.Exists ) 							
				{
					// If the flag is set to TRUE and the target file already exists, then 
					//	do not continue
					if( this.doNotOverwriteExistingTarget == true )
					{
						outputData("Skipping file. Selected option to NOT overwrite existing Target file if Target file exists:" + targetFilepath);
						return;
					}
					// Else if a flag has been set to not allow 0K files to overwrite an exiting target file
					//	then echo a falure message
					if( this.doNotCopyEmptyFile == true && sourceFile.Length == 0 )
					{
						outputData("Skipping file. Selected option to NOT overwrite existing Target file IF Source file size is 0 :" + sourceFilepath);
						return;
					}
				}

				// Check to see if source or destination falls in "critical folder" check
				//	this was originally added to prevent accidental 'move' actions in a directory
				//	that had a hardocded list of critical critical folders
				if( this.criticalFolderCheck )
				{
					// Both the source and the target folder are checked; either one matching stops
					// the file.
					CriticalFolder folderChecker = new CriticalFolder( sourceFile.DirectoryName ) ;
					if( folderChecker.isCriticalFolder() )
					{
						outputData( "File not processed.  Source directory deemed as Critical Folder:" + sourceFile.DirectoryName);
						return;
					}
					//Check the destination as well
					folderChecker = new CriticalFolder( targetFile.DirectoryName ) ;
					if( folderChecker.isCriticalFolder() )
					{
						outputData( "File not processed.  Target directory deemed as Critical Folder:" + targetFile.DirectoryName);
						return;
					}
				}

				// A target that does not exist reports a very early time, so any existing source
				// counts as newer and is transferred.
				System.DateTime targetDate = new FileInfo(targetFilepath).LastWriteTime;
            
				// CompareTo <= 0 means the source is the same age as or older than the target;
				// then only ignoreDate lets it through, counted as forceCopied.
				if( sourceDate.CompareTo( targetDate ) <= 0 ) 
				{
					if( this.ignoreDate ) 
					{
						outputData( Messages.getString("CopyDirTree.forceCopMsg") +  ".  Target date =  " + targetDate.ToString()  );
						this.forceCopied++;
					}
					else 
					{
						outputData( Messages.getString("CopyDirTree.notCopMsg") +  ".  Target date =  " + targetDate.ToString()  );
						this.sourceOlder++;
						return;
					}
				}
            
				if( this.action.Equals( Choices.COPY_FILES ) ) 
				{					
					try
					{
						// If we are using temp extension then copy through a temp file
						if( this.tempFile ) 
						{ 
							// Copying through a temp file means the final name only receives a
							// complete copy, because the finished temp file is renamed to it.
							string tempFilepath = targetFilepath + this.tempExt;
							// File.Delete does not throw when the target is missing, so this
							// sequence also works for new targets.
							File.Copy( sourceFilepath, tempFilepath, true);
							File.Delete( targetFilepath);
							File.Move( tempFilepath, targetFilepath);
						} 
						else 
							File.Copy(sourceFilepath, targetFilepath, true);
					
						this.filesCopied++;
						outputData( Messages.getString("CopyDirTree.copToMsg") + targetFilepath);				
					}
					catch( Exception e)
					{
						// The failure is recorded and Copy returns normally; the outer catch is
						// not reached.
						copyFailed++;
						outputData( Messages.getString("CopyDirTree.copFailMsg") + targetFilepath);
						outputData("Error:" + e.Message);
                    
						string nameOnlyStr = new FileInfo(sourceFilepath).Name;
						if( failedFilenames.Length == 0)
							failedFilenames.Append( nameOnlyStr );
						else
							failedFilenames.Append( "|" + nameOnlyStr);
					}
				}
            
				// If selected action is to move or rename files
				if (this.action.Equals( Choices.MOVE_FILES ) || this.action.Equals( Choices.RENAME_FILES )) 
				{
					// The source is deleted only after the copy, and with tempFile the rename,
					// succeeds; an exception before that leaves the source in place. Moves are
					// counted in filesCopied too.
					try
					{
						// If we are using temp extension then copy through a temp file
						if( this.tempFile ) 
						{ 
							string tempFilepath = targetFilepath + this.tempExt;
							File.Copy(sourceFilepath, tempFilepath, true);
							File.Delete(targetFilepath);
							File.Move(tempFilepath, targetFilepath);
							File.Delete(sourceFilepath);

						} 
						else 
						{
							File.Copy(sourceFilepath, targetFilepath, true);
							File.Delete(sourceFilepath);
						}
					
						this.filesCopied++;
						
						outputData( "File moved/renamed to: " + targetFilepath );
					}
					catch( Exception e)
					{
						copyFailed++;
						outputData(Messages.getString("CopyDirTree.copFailMsg") + targetFilepath);
						outputData("Error:" + e.Message);
                    
						string nameOnlyStr = new FileInfo(sourceFilepath).Name;
						if( failedFilenames.Length == 0)
							failedFilenames.Append( nameOnlyStr );
						else
							failedFilenames.Append( "|" + nameOnlyStr);
					}
				}			
            
			}
			catch(Exception e)
			{
				// Catches errors from the filter, path and directory steps; unlike the inner
				// catches it does not raise copyFailed, but it still lists the file name.
				Log.debug( e );
				string errorStr = e.Message;
				Log.log(Log.outputLogFileInfo, errorStr);

				string nameOnlyStr = "";
				try
				{
					nameOnlyStr = sourceFile.Name;
				}
				catch( System.SystemException )
				{
				}
				if( nameOnlyStr.Length > 0 )
				{
					if( failedFilenames.Length == 0)
						failedFilenames.Append( nameOnlyStr );
					else
						failedFilenames.Append( "|" + nameOnlyStr);
				}			
			}
		}

		/// <summary>
		/// Writes to the global output log and, when set, the task log; logging errors are
		/// swallowed so they never abort a transfer.
		/// </summary>
		internal virtual void outputData( string message )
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

		/// <summary>
		/// Builds the new name by regex replacement. A renameFileFilter such as
		/// \.txt$&lt;REPLACE&gt;.bak splits at the token into the pattern \.txt$ and the
		/// replacement .bak, turning a.txt into a.bak. Without the token, fileFilter is the pattern
		/// and renameFileFilter the whole replacement. Any exception, such as an invalid pattern,
		/// returns the name unchanged.
		/// </summary>
		public static string getRenameFilename( string filename, string fileFilter, string renameFileFilter )
		{
			try
			{				
				// Strips the seven-character REGEXF= or REGEXM= prefix so only the pattern
				// remains.
				if( fileFilter.StartsWith( "REGEXF=" ) || fileFilter.StartsWith( "REGEXM=" ) )
					fileFilter = fileFilter.Substring( 7 );

				string replaceToken = "<REPLACE>";
				int index = renameFileFilter.IndexOf(replaceToken);
				if( index > -1 )
				{
					string oldFilenameExtPartRegEx = renameFileFilter.Substring( 0, index);
					string newFilenameExtPart = renameFileFilter.Substring(index + replaceToken.Length);
					System.Text.RegularExpressions.Regex regFileFilter = 
						new System.Text.RegularExpressions.Regex( oldFilenameExtPartRegEx );
					filename = regFileFilter.Replace( filename, newFilenameExtPart );					
				}
				else
				{					
					System.Text.RegularExpressions.Regex regFileFilter = 
						new System.Text.RegularExpressions.Regex( fileFilter );
					filename = regFileFilter.Replace( filename, renameFileFilter );
				}
				return filename;
			}
			catch( System.Exception e )
			{
				Log.debug( e );
				return filename;
			}
		}
	}

}
