using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.var;
using com.fennovan.engine.utils;
using com.fennovan.gui;
using Xunit;

namespace tests
{
	/// <summary>The engine program started from the test's install folder, driven through EngineLauncher.</summary>
	public class EngineTests : IDisposable
	{
		private readonly Process engine;

		public EngineTests()
		{
			engine = StartEngine();
		}

		public void Dispose()
		{
			if (!engine.HasExited)
			{
				engine.Kill();
			}
		}

		/// <summary>Writes a free port into engineSettings.jsd and starts Engine.exe as README says.</summary>
		internal static Process StartEngine()
		{
			TestEnvironment.Init();
			SetSetting("ENGINE_PORT", TransferTaskTests.FreePort().ToString());
			Process process = TestEnvironment.StartProgram("Engine.exe");
			TransferTaskTests.WaitForPort(Engine.EnginePort);
			return process;
		}


		internal static void SetSetting(string key, string value)
		{
			NameValueCollection settings = UtilityMethods.loadProperties(Paths.ENGINE_SETTINGS_FILEPATH);
			settings[key] = value;
			UtilityMethods.saveProperties(settings, Paths.ENGINE_SETTINGS_FILEPATH, "ENGINE_SETTINGS");
		}

		internal static string SendRaw(string line)
		{
			using (TcpClient client = new TcpClient("127.0.0.1", Engine.EnginePort))
			{
				StreamWriter writer = new StreamWriter(client.GetStream());
				writer.WriteLine(line);
				writer.Flush();
				return new StreamReader(client.GetStream()).ReadLine();
			}
		}

		internal static void WaitFor(Func<bool> condition)
		{
			for (int i = 0; i < 200 && !condition(); i++)
			{
				Thread.Sleep(50);
			}
			Assert.True(condition());
		}

		[Fact]
		public void ConfirmsRunningAndGivesItsInformation()
		{
			Assert.Equal("OK", EngineLauncher.sendEngineServerMsg("CONFIRM_RUNNING"));
			string[] information = EngineLauncher.sendEngineServerMsg("INFORMATION").Split('^');
			Assert.Equal(new[] { "Automation Star", "2.06", TestEnvironment.Folder, Engine.EnginePort.ToString() }, new[] { information[0], information[1], information[2], information[3] });
			Assert.Equal(7, information.Length);
		}

		[Fact]
		public void AnAdminPasswordIsChecked()
		{
			SetSetting("ADMIN_PASSWORD", "secret");
			try
			{
				Assert.Equal("OK", EngineLauncher.sendEngineServerMsg("CONFIRM_RUNNING"));
				Assert.Equal("ERROR", SendRaw("wrong^CONFIRM_RUNNING"));
			}
			finally
			{
				SetSetting("ADMIN_PASSWORD", "");
			}
		}

		[Fact]
		public void RunsTasksAndReportsThem()
		{
			TestEnvironment.WriteTask("engine1", "VARIABLES_SET", "engine1::ran", "yes");
			Assert.Equal("OK", EngineLauncher.sendEngineServerMsg("RUN_TASK^engine1"));
			WaitFor(() => "yes".Equals(GetVariables.getValue("engine1::ran")));
			TestEnvironment.WriteTask("engine2", "APPEND_FILES", Path.Combine(TestEnvironment.Folder, "t.txt"), Path.Combine(TestEnvironment.Folder, "missing"));
			Assert.Equal("1", EngineLauncher.sendEngineServerMsg("RUN_TASK_CROSS_SYSTEM^engine2"));
			string recent = EngineLauncher.sendEngineServerMsg("GET_RECENT_TASKS_INFORMATION");
			Assert.StartsWith("engine2#APPEND_FILES#", recent);
			Assert.Contains("^engine1#VARIABLES_SET#", recent);
			Assert.Equal("This task type is not supported by the TaskStopper Module", EngineLauncher.sendEngineServerMsg("STOP_TASK^engine1"));
		}

		[Fact]
		public void StopsARunningCopyTask()
		{
			string source = Path.Combine(TestEnvironment.Folder, "manyfiles");
			Directory.CreateDirectory(source);
			for (int i = 0; i < 2000; i++)
			{
				File.WriteAllText(Path.Combine(source, "f" + i), "x");
			}
			string target = Directory.CreateDirectory(Path.Combine(TestEnvironment.Folder, "manycopies")).FullName;
			TestEnvironment.WriteTask("longcopy", "COPY", Choices.COPY_FILES, source, target, "", "", "", "false", "false", "", "", "", "true");
			EngineLauncher.sendEngineServerMsg("RUN_TASK^longcopy");
			WaitFor(() => EngineLauncher.sendEngineServerMsg("IS_TASK_RUNNING^longcopy") == "True");
			Assert.Equal("longcopy", EngineLauncher.sendEngineServerMsg("GET_RUNNING_TASKS"));
			Assert.Equal("TaskStopper module requested to stop task: longcopy", EngineLauncher.sendEngineServerMsg("STOP_TASK^longcopy"));
			WaitFor(() => EngineLauncher.sendEngineServerMsg("IS_TASK_RUNNING^longcopy") == "False");
			Assert.True(Directory.GetFiles(target).Length < 2000);
		}

		[Fact]
		public void ReloadsLogSettingsAndWritesEngineProperties()
		{
			File.WriteAllText(Paths.LOG_SETTINGS_FILEPATH, "LOGGING_DATE_FORMAT=YY-pp-dd hh:mm:ss" + Environment.NewLine);
			try
			{
				Assert.Equal("OK", EngineLauncher.sendEngineServerMsg("RELOAD_LOG_SETTINGS"));
				Assert.Equal("OK", EngineLauncher.sendEngineServerMsg("CONFIRM_RUNNING"));
				string[] lines = File.ReadAllLines(com.fennovan.engine.mods.log.Log.activityLogFileInfo.FullName);
				Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd "), lines[lines.Length - 1]);
			}
			finally
			{
				File.WriteAllText(Paths.LOG_SETTINGS_FILEPATH, "");
				EngineLauncher.sendEngineServerMsg("RELOAD_LOG_SETTINGS");
			}
			string properties = Path.Combine(TestEnvironment.Folder, "engine.properties");
			Assert.Equal("OK", EngineLauncher.sendEngineServerMsg("GENERATE_ENGINE_PROPERTIES^" + properties));
			Assert.Contains("Computer Name", File.ReadAllText(properties));
		}

		[Fact]
		public void NotifiesByEmailAfterAManualRun()
		{
			int port = TransferTaskTests.FreePort();
			Process smtp = TestEnvironment.StartSmtpServer(port);
			try
			{
				File.WriteAllText(Paths.EMAIL_SERVER_PROFILES_FILEPATH, "profile_local=local\nlocal_host=127.0.0.1\nlocal_port=" + port + "\n");
				File.WriteAllText(Paths.EMAIL_NOTIFY_PROFILES_FILEPATH, "notified_profile=local\nnotified_from=engine@example.com\nnotified_to=admin@example.com\n");
				TestEnvironment.WriteTask("notified", "DELAY", "10");
				TestEnvironment.WriteTask("silent", "DELAY", "10");
				Assert.Equal("0", EngineLauncher.sendEngineServerMsg("RUN_TASK_CROSS_SYSTEM^silent"));
				Assert.Equal("0", EngineLauncher.sendEngineServerMsg("RUN_TASK_CROSS_SYSTEM^notified"));
				string line;
				string received = "";
				while ((line = smtp.StandardOutput.ReadLine()) != null && !line.Contains("END MESSAGE"))
				{
					received += line + "\n";
				}
				Assert.Contains("Subject: Delay - notified - Exit Code = 0", received);
				Assert.Contains("To: admin@example.com", received);
				Assert.DoesNotContain("silent", received);
			}
			finally
			{
				smtp.Kill();
				File.Delete(Paths.EMAIL_NOTIFY_PROFILES_FILEPATH);
			}
		}

		[Fact]
		public void RefusesToStartAfterTheTrial()
		{
			TestEnvironment.WithExpiredTrial(() =>
			{
				Process refused = TestEnvironment.StartProgram("Engine.exe");
				Assert.True(refused.WaitForExit(10000));
				Assert.Equal(1, refused.ExitCode);
			});
		}

		[Fact]
		public void RestartKeepsServingAndShutdownEndsTheProcess()
		{
			Assert.Equal("OK", EngineLauncher.sendEngineServerMsg("RESTART_ENGINE"));
			Assert.Equal("OK", EngineLauncher.sendEngineServerMsg("CONFIRM_RUNNING"));
			EngineLauncher.sendEngineServerMsg("SHUTDOWN_ENGINE");
			Assert.True(engine.WaitForExit(10000));

			Process service = StartEngine();
			SendRaw("NTSER^SHUTDOWN_ENGINE");
			Assert.True(service.WaitForExit(10000));
		}
	}
}
