// Stand-in for the Jscape FTP client library, which cannot be had here: a small working FTP
// client with only the members the project calls, handing the work on to FluentFTP.
using System;
using System.Collections;
using System.IO;
using FluentFTP;

namespace Jscape.Ftp
{
	/// <summary>An FTP connection with a current remote folder and a local folder for transfers.</summary>
	public class Ftp
	{
		private readonly FtpClient client;

		public Ftp(string host, string user, string password, int port)
		{
			client = new FtpClient(host, user, password, port);
		}

		/// <summary>The local folder that Download and Upload name their local files in.</summary>
		public string LocalDir { get; set; }

		public bool Connected
		{
			get { return client.IsConnected; }
		}

		public string RemoteDir
		{
			get { return Call(() => client.GetWorkingDirectory()); }
			set { Call(() => { client.SetWorkingDirectory(value); return true; }); }
		}

		public void Connect()
		{
			Call(() => { client.Connect(); return true; });
		}

		public void Disconnect()
		{
			Call(() => { client.Disconnect(); return true; });
		}

		/// <summary>The files and folders of the current remote folder.</summary>
		public ArrayList GetDirListingArray()
		{
			ArrayList list = new ArrayList();
			foreach (FtpListItem item in Call(() => client.GetListing(client.GetWorkingDirectory())))
			{
				list.Add(new FtpFile(item.Name, item.Type == FtpObjectType.Directory, item.Size));
			}
			return list;
		}

		/// <summary>The entries of the current remote folder with that name.</summary>
		public ArrayList GetDirListingArray(string name)
		{
			ArrayList list = new ArrayList();
			foreach (FtpFile file in GetDirListingArray())
			{
				if (file.Filename.Equals(name))
				{
					list.Add(file);
				}
			}
			return list;
		}

		public DateTime GetFileTimeStamp(string remoteName)
		{
			return Call(() => client.GetModifiedTime(remoteName));
		}

		public void Download(string localName, string remoteName)
		{
			Call(() => client.DownloadFile(Path.Combine(LocalDir, localName), remoteName, FtpLocalExists.Overwrite));
		}

		public void Upload(string localName, string remoteName)
		{
			Call(() => client.UploadFile(Path.Combine(LocalDir, localName), remoteName, FtpRemoteExists.Overwrite));
		}

		public void DeleteFile(string remotePath)
		{
			Call(() => { client.DeleteFile(remotePath); return true; });
		}

		private static T Call<T>(Func<T> action)
		{
			try
			{
				return action();
			}
			catch (Exception e) when (!(e is FtpException))
			{
				throw new FtpException(e.Message, e);
			}
		}
	}

	/// <summary>One entry of a remote listing.</summary>
	public class FtpFile
	{
		public FtpFile(string filename, bool isDirectory, long size)
		{
			Filename = filename;
			IsDirectory = isDirectory;
			Size = size;
		}

		public string Filename { get; }
		public bool IsDirectory { get; }
		public long Size { get; }
	}

	public class FtpException : Exception
	{
		public FtpException(string message, Exception inner) : base(message, inner)
		{
		}
	}
}
