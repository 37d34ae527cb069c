/*
 * Runs the transfer task types end to end: each test builds real folders under the shared install
 * folder, starts any server it needs (an HttpListener thread or pyftpdlib through python3),
 * launches task files through Task.launchTask, then checks the files on disk and the variables
 * that were set. Monitor tasks return -100 when their condition holds and 0 otherwise.
 * TransferRulesTests checks the filename, date, rename and critical-folder helpers directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.archive;
using com.fennovan.engine.mods.var;
using com.fennovan.engine.utils;
using Xunit;

namespace tests
{
	/// <summary>Monitor, web download, copy and FTP tasks, run through Task.launchTask as TaskRunner does.</summary>
	public class TransferTaskTests
	{
		public TransferTaskTests()
		{
			TestEnvironment.Init();
		}

		/// <summary>
		/// Any leftover tree of that name is deleted first, so files from an earlier run cannot
		/// change a test's matches or counts.
		/// </summary>
		private static string NewFolder(string name)
		{
			string folder = Path.Combine(TestEnvironment.Folder, name);
			if (Directory.Exists(folder))
			{
				Directory.Delete(folder, true);
			}
			Directory.CreateDirectory(folder);
			return folder;
		}

		[Fact]
		public void FileMonitorFindsFilesAndRunsTheFollowUpTask()
		{
			string folder = NewFolder("monitored");
			File.WriteAllText(Path.Combine(folder, "a.txt"), "12345");
			File.WriteAllText(Path.Combine(folder, "b.log"), "1");
			TestEnvironment.WriteTask("followup1", "VARIABLES_SET", "followup1::ran", "$%monitor1::FileName%$");
			// b.log fails the '\.txt$' filter and a.txt's 5 bytes pass 'file size > 3', so only
			// a.txt is found; followup1 is the task to run on a match.
			TestEnvironment.WriteTask("monitor1", "FILE_MONITOR", folder, "\\.txt$", "followup1", "file size", ">", "3", "last write", "older than", "1", "day");
			// On a match the follow-up task runs and expands $%monitor1::FileName%$, so
			// followup1::ran becomes 'a.txt'.
			Assert.Equal(-100, new Task().launchTask("monitor1"));
			Assert.Equal("a.txt", GetVariables.getValue("monitor1::Filenames"));
			Assert.Equal("True", GetVariables.getValue("monitor1::MonitoringConditionSatisfied"));
			Assert.Equal("a.txt", GetVariables.getValue("followup1::ran"));
			File.Delete(Path.Combine(folder, "a.txt"));
			// With a.txt deleted nothing matches, so the status is 0 and the flag reads 'False'.
			Assert.Equal(0, new Task().launchTask("monitor1"));
			Assert.Equal("False", GetVariables.getValue("monitor1::MonitoringConditionSatisfied"));

			TestEnvironment.WriteTask("monitor2", "FILE_MONITOR", folder, "\\.txt$", "", "file size", ">", "10", "", "", "", "");
			Assert.Equal(0, new Task().launchTask("monitor2"));
			// With no match, FileName gets the marker No_FILE_FOUND rather than staying empty.
			Assert.Equal("No_FILE_FOUND", GetVariables.getValue("monitor2::FileName"));
		}

		[Fact]
		public void SubdirectoryMonitorCountsFilesOfEachSubdirectory()
		{
			string folder = NewFolder("parent");
			Directory.CreateDirectory(Path.Combine(folder, "one"));
			Directory.CreateDirectory(Path.Combine(folder, "two"));
			File.WriteAllText(Path.Combine(folder, "two", "x"), "x");
			File.WriteAllText(Path.Combine(folder, "two", "y"), "y");
			// Only subdirectory two, holding files x and y, meets 'file total >= 2'; subdirectory
			// one is empty.
			TestEnvironment.WriteTask("submonitor1", "SUBDIRECTORY_MONITOR", folder, "", "", "file total", "", "", "", "", "", "", ">=", "2");
			Assert.Equal(-100, new Task().launchTask("submonitor1"));
			Assert.Equal("two", GetVariables.getValue("submonitor1::SubdirectoryNames"));
			Assert.Equal("2", GetVariables.getValue("submonitor1::TotalFiles"));
			// With only one file left, two no longer meets the limit, so the status goes back to
			// 0.
			File.Delete(Path.Combine(folder, "two", "y"));
			Assert.Equal(0, new Task().launchTask("submonitor1"));
			Assert.Equal("False", GetVariables.getValue("submonitor1::MonitoringConditionSatisfied"));
		}

		[Fact]
		public void WebDownloadFetchesFilesAndHonoursTheDateRules()
		{
			int port = FreePort();
			DateTime modified = DateTime.Now.AddHours(-3);
			// The server answers any path with 'content of ' plus the path, returns status 404 for
			// paths containing 'missing', and sends a Last-Modified three hours old for the date
			// rules.
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Thread server = new Thread(() =>
			{
				try
				{
					while (true)
					{
						// GetContext throws once the listener is closed in the finally block; the
						// empty catch then ends the loop and the background thread.
						HttpListenerContext context = listener.GetContext();
						byte[] body = Encoding.UTF8.GetBytes("content of " + context.Request.Url.AbsolutePath);
						context.Response.StatusCode = context.Request.Url.AbsolutePath.Contains("missing") ? 404 : 200;
						context.Response.Headers.Add("Last-Modified", modified.ToUniversalTime().ToString("R"));
						context.Response.OutputStream.Write(body, 0, body.Length);
						context.Response.Close();
					}
				}
				catch (Exception)
				{
				}
			});
			server.IsBackground = true;
			server.Start();
			try
			{
				string local = NewFolder("downloads");
				string url = "http://127.0.0.1:" + port + "/files";
				// Names separated by '|' are fetched from under the base URL, and FilesDownloaded
				// counts them, 2 here.
				TestEnvironment.WriteTask("web1", "WEB_DOWNLOAD", url, "a.txt|b.txt", local, "", "true", "false", "", "", "", "", "");
				Assert.Equal(0, new Task().launchTask("web1"));
				Assert.Equal("content of /files/a.txt", File.ReadAllText(Path.Combine(local, "a.txt")));
				Assert.Equal("2", GetVariables.getValue("web1::FilesDownloaded"));
				// The local write time is taken from Last-Modified; 2 seconds of slack covers that
				// header's whole-second precision.
				Assert.True(Math.Abs((File.GetLastWriteTime(Path.Combine(local, "b.txt")) - modified).TotalSeconds) < 2);

				// Only when the local copy is older: a newer local file is kept.
				File.WriteAllText(Path.Combine(local, "a.txt"), "local");
				// The local a.txt was just written, so it is newer than the server's
				// three-hour-old copy and is kept.
				TestEnvironment.WriteTask("web2", "WEB_DOWNLOAD", url, "a.txt", local, WebDownloadOption, "false", "false", "", "", "", "", "");
				Assert.Equal(0, new Task().launchTask("web2"));
				Assert.Equal("local", File.ReadAllText(Path.Combine(local, "a.txt")));

				// Date check: a file modified three hours ago is not newer than one hour.
				TestEnvironment.WriteTask("web3", "WEB_DOWNLOAD", url, "c.txt", local, "", "false", "true", Choices.NEWER_THAN, "1", Choices.HOUR, "", "");
				// A file three hours old fails 'newer than 1 hour', yet a file skipped by date
				// still leaves status 0.
				Assert.Equal(0, new Task().launchTask("web3"));
				Assert.False(File.Exists(Path.Combine(local, "c.txt")));

				TestEnvironment.WriteTask("web4", "WEB_DOWNLOAD", url, "missing.txt", local, "", "false", "false", "", "", "", "", "");
				// A 404 counts in FilesFailed and makes the status 1.
				Assert.Equal(1, new Task().launchTask("web4"));
				Assert.Equal("1", GetVariables.getValue("web4::FilesFailed"));
				// An empty file list with the path on the URL also fails with 1 on the server's
				// 404.
				TestEnvironment.WriteTask("web5", "WEB_DOWNLOAD", url + "/missing.htm", "", local, "", "false", "false", "", "", "", "", "");
				Assert.Equal(1, new Task().launchTask("web5"));
			}
			finally
			{
				listener.Close();
			}
		}

		/// <summary>
		/// The value is taken from the GUI's WebDownload class, so the task file holds the same
		/// option text that class defines.
		/// </summary>
		private const string WebDownloadOption = com.fennovan.gui.mods.web.WebDownload.DOWNLOAD_LOCAL_FILE_TIMESTAMP;

		[Fact]
		public void CopyCopiesMovesAndRenamesATree()
		{
			string source = NewFolder("copysource");
			Directory.CreateDirectory(Path.Combine(source, "sub"));
			File.WriteAllText(Path.Combine(source, "a.txt"), "a");
			File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "b");
			File.WriteAllText(Path.Combine(source, "skip.log"), "s");
			string target = NewFolder("copytarget");
			// The filter '\.txt$' keeps a.txt and sub/b.txt (at the same relative path) and drops
			// skip.log; no '.tmp' temporary name remains after the copy.
			TestEnvironment.WriteTask("copy1", "COPY", Choices.COPY_FILES, source, target, "\\.txt$", "", AppendFilenameCode.APPEND_NONE, "true", "false", "", "", "", "false", ".tmp");
			Assert.Equal(0, new Task().launchTask("copy1"));
			Assert.Equal("b", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
			Assert.True(File.Exists(Path.Combine(target, "a.txt")));
			Assert.False(File.Exists(Path.Combine(target, "skip.log")));
			Assert.False(File.Exists(Path.Combine(target, "a.txt.tmp")));

			string renamed = NewFolder("renametarget");
			// '<REPLACE>' separates the pattern from its replacement, turning '.txt' into '.bak',
			// and APPEND_DATE puts the month and day before the extension, giving aMMdd.bak; the
			// rename removes the source while sub/b.txt stays.
			TestEnvironment.WriteTask("rename1", "COPY", Choices.RENAME_FILES, source, renamed, "\\.txt$", "\\.txt$<REPLACE>.bak", AppendFilenameCode.APPEND_DATE, "false", "false", "", "", "", "false");
			Assert.Equal(0, new Task().launchTask("rename1"));
			Assert.True(File.Exists(Path.Combine(renamed, "a" + DateTime.Now.ToString("MMdd") + ".bak")));
			Assert.False(File.Exists(Path.Combine(source, "a.txt")));
			Assert.True(File.Exists(Path.Combine(source, "sub", "b.txt")));

			string moved = NewFolder("movetarget");
			// With an empty filter, the move takes what is left, including sub/b.txt, and removes
			// it from the source.
			TestEnvironment.WriteTask("move1", "COPY", Choices.MOVE_FILES, source, moved, "", "", "", "true", "false", "", "", "", "false");
			Assert.Equal(0, new Task().launchTask("move1"));
			Assert.True(File.Exists(Path.Combine(moved, "sub", "b.txt")));
			Assert.False(File.Exists(Path.Combine(source, "sub", "b.txt")));
		}

		[Fact]
		public void CopySkipsOrFailsByItsRules()
		{
			string source = NewFolder("rulesource");
			File.WriteAllText(Path.Combine(source, "empty.txt"), "");
			File.WriteAllText(Path.Combine(source, "old.txt"), "new content");
			string target = NewFolder("ruletarget");
			File.WriteAllText(Path.Combine(target, "empty.txt"), "kept");
			File.WriteAllText(Path.Combine(target, "old.txt"), "kept");
			File.SetLastWriteTime(Path.Combine(source, "old.txt"), DateTime.Now.AddDays(-1));
			// Empty source files and older source files do not overwrite the target.
			TestEnvironment.WriteTask("rules1", "COPY", Choices.COPY_FILES, source, target, "", "", "", "false", "false", "", "", "", "false");
			Assert.Equal(0, new Task().launchTask("rules1"));
			Assert.Equal("kept", File.ReadAllText(Path.Combine(target, "empty.txt")));
			Assert.Equal("kept", File.ReadAllText(Path.Combine(target, "old.txt")));
			// Ignoring dates forces the older file over the target.
			TestEnvironment.WriteTask("rules2", "COPY", Choices.COPY_FILES, source, target, "old", "", "", "false", "false", "", "", "", "true");
			// The filter 'old' matches as a substring, so only old.txt is selected, and its older
			// content replaces the target's.
			Assert.Equal(0, new Task().launchTask("rules2"));
			Assert.Equal("new content", File.ReadAllText(Path.Combine(target, "old.txt")));
			// A target folder that cannot be made (a file has its name) fails the task.
			string blocked = TestEnvironment.TempFile("blockedtarget", "a file");
			// TempFile made a plain file at this path, so no folder can be created there.
			TestEnvironment.WriteTask("rules3", "COPY", Choices.COPY_FILES, source, blocked, "old", "", "", "false", "false", "", "", "", "true");
			Assert.Equal(1, new Task().launchTask("rules3"));
			// The home folder is a critical folder: nothing is copied into it.
			File.WriteAllText(Path.Combine(source, "safe.txt"), "s");
			// The status stays 0 although nothing is copied, because refusing a critical folder
			// does not count as a failure.
			TestEnvironment.WriteTask("rules4", "COPY", Choices.COPY_FILES, source, Environment.GetEnvironmentVariable("userprofile"), "safe", "", "", "false", "false", "", "", "", "false");
			Assert.Equal(0, new Task().launchTask("rules4"));
			Assert.False(File.Exists(Path.Combine(Environment.GetEnvironmentVariable("userprofile"), "safe.txt")));
		}

		[Fact]
		public void FtpFetchesARemoteTreeAndSkipsFilesInItsLog()
		{
			string remote = NewFolder("ftpremote");
			Directory.CreateDirectory(Path.Combine(remote, "sub"));
			File.WriteAllText(Path.Combine(remote, "sub", "b.txt"), "b");
			File.WriteAllText(Path.Combine(remote, "a.txt"), "a");
			File.WriteAllText(Path.Combine(remote, "c.txt"), "c");
			string local = NewFolder("ftplocal");
			int port = FreePort();
			// pyftpdlib serves the remote folder on the free port with write access (-w), which
			// the later move needs in order to delete sources.
			Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p " + port + " -d \"" + remote + "\" -u user -P secret -w") { UseShellExecute = false, RedirectStandardError = true });
			try
			{
				WaitForPort(port);
				// The FTP task gets 36 positional parameters: host, port, user and password, then
				// 32 settings that stay empty unless set, where 0 is the remote folder and 1 the
				// local folder.
				string[] settings = new string[32];
				for (int i = 0; i < settings.Length; i++)
				{
					settings[i] = "";
				}
				settings[0] = "/";
				settings[1] = local;
				settings[18] = "true";   // FtpLogging
				settings[20] = "true";   // IncludeSubdirectories
				settings[27] = "true";   // TransferBasedOnFtpLog
				string[] parameters = new string[36];
				new[] { "127.0.0.1", port.ToString(), "user", "secret" }.CopyTo(parameters, 0);
				settings.CopyTo(parameters, 4);
				TestEnvironment.WriteTask("ftp1", "FTP", parameters);
				Assert.Equal(0, new Task().launchTask("ftp1"));
				Assert.Equal("a", File.ReadAllText(Path.Combine(local, "a.txt")));
				Assert.Equal("b", File.ReadAllText(Path.Combine(local, "sub", "b.txt")));

				// Logged with the same timestamp: not fetched again.
				File.Delete(Path.Combine(local, "a.txt"));
				// The log decides, not the local folder, so deleting the local copy is not enough
				// to fetch it again.
				Assert.Equal(0, new Task().launchTask("ftp1"));
				Assert.False(File.Exists(Path.Combine(local, "a.txt")));

				// A wrong password makes the login fail, and the task returns 1.
				parameters[3] = "wrong";
				TestEnvironment.WriteTask("ftp2", "FTP", parameters);
				Assert.Equal(1, new Task().launchTask("ftp2"));

				// A move: the first listed file cannot take its final name, so it alone stays.
				string moved = NewFolder("ftpmoved");
				// GetFiles order is not fixed, so the test blocks whichever file lists first by
				// making a folder, with a subfolder, of that name in the target; with
				// DeleteSourceFile on, that file alone stays on the server.
				string[] listed = Directory.GetFiles(remote);
				Directory.CreateDirectory(Path.Combine(moved, Path.GetFileName(listed[0]), "inner"));
				settings[1] = moved;
				settings[7] = ".tmp";     // TempExtension
				settings[20] = "false";  // IncludeSubdirectories
				settings[22] = "true";   // DeleteSourceFile
				settings[23] = "true";   // UseTempExtension
				settings[27] = "false";  // TransferBasedOnFtpLog
				settings.CopyTo(parameters, 4);
				parameters[3] = "secret";
				TestEnvironment.WriteTask("ftp3", "FTP", parameters);
				new Task().launchTask("ftp3");
				Assert.Equal(new[] { listed[0] }, Directory.GetFiles(remote));
			}
			finally
			{
				server.Kill();
			}
		}

		internal static int FreePort()
		{
			// Port 0 lets the system pick a free loopback port, which is read back and then
			// released for the server to bind.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint) listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		internal static void WaitForPort(int port)
		{
			// Tries up to 100 connections 100 ms apart, about 10 seconds; if none succeeds it
			// returns without error, and the next step fails instead.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Close();
					return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
		}
	}

	/// <summary>The rules the transfer tasks rest on.</summary>
	public class TransferRulesTests
	{
		public TransferRulesTests()
		{
			TestEnvironment.Init();
		}

		[Fact]
		public void FilenameFilterFindsButNeverFullyMatches()
		{
			// A bare pattern and REGEXF= both search within the name, so 'port' is found in
			// 'report.txt'; REGEXM= rejects even '.*', and an invalid pattern gives false.
			Assert.True(FilenameFilter.accept("report.txt", "REGEXF=port"));
			Assert.True(FilenameFilter.accept("report.txt", "\\.txt$"));
			Assert.False(FilenameFilter.accept("report.txt", "\\.log$"));
			Assert.False(FilenameFilter.accept("report.txt", "REGEXM=.*"));
			Assert.False(FilenameFilter.accept("report.txt", "[unclosed"));
		}

		[Fact]
		public void AcceptDateComparesAgainstNow()
		{
			DateTime twoHoursAgo = DateTime.Now.AddHours(-2);
			// Age is measured from now: 2 hours is newer than 3 hours but not 1, older than 60
			// minutes but not 1 day, and inside BETWEEN '1-3'; '3,5' and 'x' give false.
			Assert.True(UtilityMethods.acceptDate(ref twoHoursAgo, Choices.NEWER_THAN, "3", Choices.HOUR));
			Assert.False(UtilityMethods.acceptDate(ref twoHoursAgo, Choices.NEWER_THAN, "1", Choices.HOUR));
			Assert.True(UtilityMethods.acceptDate(ref twoHoursAgo, Choices.OLDER_THAN, "60", Choices.MINUTE));
			Assert.False(UtilityMethods.acceptDate(ref twoHoursAgo, Choices.OLDER_THAN, "1", Choices.DAY));
			Assert.True(UtilityMethods.acceptDate(ref twoHoursAgo, Choices.BETWEEN, "1-3", Choices.HOUR));
			Assert.False(UtilityMethods.acceptDate(ref twoHoursAgo, Choices.BETWEEN, "3,5", Choices.HOUR));
			Assert.False(UtilityMethods.acceptDate(ref twoHoursAgo, Choices.NEWER_THAN, "x", Choices.HOUR));
		}

		[Fact]
		public void RenameFilenameUsesTheReplaceTokenOrTheFilter()
		{
			// With '<REPLACE>', the third argument holds pattern and replacement; otherwise it
			// replaces the filter's REGEXF= match, so a.txt becomes a-old.txt, and an invalid
			// filter leaves the name unchanged.
			Assert.Equal("a.bak", CopyDirTree.getRenameFilename("a.txt", "", "\\.txt$<REPLACE>.bak"));
			Assert.Equal("a-old.txt", CopyDirTree.getRenameFilename("a.txt", "REGEXF=\\.txt$", "-old.txt"));
			Assert.Equal("a.txt", CopyDirTree.getRenameFilename("a.txt", "[bad", "x"));
		}

		[Fact]
		public void CriticalFoldersAreRootAndHome()
		{
			// The root, the home folder with or without a trailing slash, and the application data
			// folder count as critical; a folder under the test install folder does not.
			Assert.True(new CriticalFolder("/").isCriticalFolder());
			Assert.True(new CriticalFolder(Environment.GetEnvironmentVariable("userprofile")).isCriticalFolder());
			Assert.True(new CriticalFolder(Environment.GetEnvironmentVariable("userprofile") + "/").HomeFolder);
			Assert.True(new CriticalFolder(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "/").isCriticalFolder());
			Assert.False(new CriticalFolder(Path.Combine(TestEnvironment.Folder, "files")).isCriticalFolder());
		}
	}
}
