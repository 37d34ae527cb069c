using System.IO;
using System.Windows.Forms;

namespace com.fennovan.gui.core
{
	/// <summary>A tree of the folders and files under one folder; each node's Tag is its full path.</summary>
	public class FileSystemTreeView : TreeView
	{
		private string rootFolder;

		/// <summary>The image index of a folder (0) or a file (1).</summary>
		public static int GetStaticIconImageIndex(string path)
		{
			return Directory.Exists(path) ? 0 : 1;
		}

		public void Load(string folder)
		{
			rootFolder = folder;
			BeginUpdate();
			Nodes.Clear();
			addEntries(Nodes, folder);
			EndUpdate();
		}

		public void Reload()
		{
			Load(rootFolder);
		}

		private static void addEntries(TreeNodeCollection nodes, string folder)
		{
			string[] entries = Directory.GetFileSystemEntries(folder);
			System.Array.Sort(entries, System.StringComparer.Ordinal);
			foreach (string entry in entries)
			{
				int image = GetStaticIconImageIndex(entry);
				TreeNode node = new TreeNode(Path.GetFileName(entry), image, image) { Tag = entry };
				nodes.Add(node);
				if (image == 0)
				{
					addEntries(node.Nodes, entry);
				}
			}
		}
	}
}
