/*
 * Walks a folder tree depth-first, collecting plain files into one list and subfolders into
 * another; both are synchronized ArrayLists of FileInfo that are never cleared, so repeated calls
 * on one instance append duplicates.
 */
using System.IO;
using System.Collections;
namespace com.fennovan.engine.utils
{
	public class RecursiveList
	{
		virtual public System.Collections.ArrayList FileList
		{
			get
			{
				return fileList;
			}
			
		}
		virtual public System.Collections.ArrayList FolderList
		{
			get
			{
				return folderList;
			}
			
		}
		private System.Collections.ArrayList fileList = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
		private System.Collections.ArrayList folderList = System.Collections.ArrayList.Synchronized(new System.Collections.ArrayList(10));
		
		public RecursiveList()
		{
		}
		
		public virtual void  listFiles(FileInfo root)
		{
			// A null root, or a path that is not an existing directory, adds nothing.
			if (root != null && System.IO.Directory.Exists(root.FullName))
			{
				FileInfo[] filesAndDirs = SupportClass1.FileSupport.GetFiles(root);
				for (int i = 0; i < filesAndDirs.Length; i++)
				{
					if (System.IO.Directory.Exists(filesAndDirs[i].FullName))
					{
						listFiles(filesAndDirs[i]);
					}
					else
					{
						fileList.Add(filesAndDirs[i]);
					}
				}
			}
		}
		
		public virtual void  listFolders(FileInfo root)
		{
			if (root != null && System.IO.Directory.Exists(root.FullName))
			{
				FileInfo[] filesAndDirs = SupportClass1.FileSupport.GetFiles(root);
				for (int i = 0; i < filesAndDirs.Length; i++)
				{
					if (System.IO.Directory.Exists(filesAndDirs[i].FullName))
					{
						// Each folder is added before its children are visited, so a parent always
						// precedes its descendants in the list.
						folderList.Add(filesAndDirs[i]);
					    listFolders(filesAndDirs[i]);
					}
				}
			}
		}
	}
}
