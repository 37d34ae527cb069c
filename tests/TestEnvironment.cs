using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using com.fennovan.engine.core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	/// <summary>
	/// Lays out an install folder (engineSettings.jsd, a home for the trial file) and makes it the
	/// current folder before Paths is first read, as a user starting the programs from it would.
	/// </summary>
	public static class TestEnvironment
	{
		public static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;
		public static readonly string Folder = Path.Combine(Path.GetTempPath(), "comfennovan-tests-" + Process.GetCurrentProcess().Id);

		static TestEnvironment()
		{
			Directory.CreateDirectory(Path.Combine(Folder, "home"));
			File.Copy(Path.Combine(BaseDirectory, "engineSettings.jsd"), Path.Combine(Folder, "engineSettings.jsd"), true);
			Environment.SetEnvironmentVariable("userprofile", Path.Combine(Folder, "home"));
			Environment.CurrentDirectory = Folder;
		}

		public static void Init()
		{
		}

		/// <summary>Writes a task file the way the editors do: title, type and numbered parameters.</summary>
		public static string WriteTask(string title, string type, params string[] parameters)
		{
			Init();
			NameValueCollection task = new NameValueCollection();
			task.Add("TASK_TITLE", title);
			task.Add("TASK_TYPE", type);
			task.Add(Task.PARAMETERS[0], title);
			for (int i = 0; i < parameters.Length; i++)
			{
				task.Add(Task.PARAMETERS[i + 1], parameters[i]);
			}
			string path = Paths.TASKS_FOLDER + Path.DirectorySeparatorChar + title;
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			WriteData.writeTaskData("", task);
			return path;
		}

		/// <summary>A program of the install started from the test's install folder, as README says.</summary>
		public static Process StartProgram(string program)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(BaseDirectory, program) + "\"");
			start.WorkingDirectory = Folder;
			start.UseShellExecute = false;
			return Process.Start(start);
		}

		/// <summary>Runs the action with a trial that ended ten days ago, then puts the trial record back.</summary>
		public static void WithExpiredTrial(Action action)
		{
			Init();
			new com.fennovan.engine.utils.Registration();
			string trialFile = Path.Combine(Environment.GetEnvironmentVariable("userprofile"), ".userNetIni1Aut");
			string saved = File.ReadAllText(trialFile);
			try
			{
				File.WriteAllText(trialFile, "ID=" + DateTime.Now.AddDays(-40).ToString() + Environment.NewLine);
				action();
			}
			finally
			{
				File.WriteAllText(trialFile, saved);
			}
		}

		/// <summary>A loopback SMTP server that prints each message it receives on its standard output.</summary>
		public static Process StartSmtpServer(int port)
		{
			ProcessStartInfo start = new ProcessStartInfo("/usr/bin/python3", "-u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:" + port);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			Process smtp = Process.Start(start);
			TransferTaskTests.WaitForPort(port);
			return smtp;
		}

		public static string TempFile(string name, string content)
		{
			Init();
			string path = Path.Combine(Folder, "files", name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, content);
			return path;
		}
	}
}
