/*
 * Writes task files into the shared test install folder and launches them by title through
 * Task.launchTask, checking its status (0 for success, 1 for failure) and the variables, files or
 * log lines each task leaves. EngineRulesTests checks the helpers the task types use: the
 * tokenizer, property files, statistics counters and variable expansion.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using com.fennovan.engine.core;
using com.fennovan.engine.mods.var;
using com.fennovan.engine.utils;
using Xunit;

namespace tests
{
	/// <summary>TaskRunner: each task type run through Task.launchTask, as TaskRunner does.</summary>
	public class TaskRunnerTests
	{
		public TaskRunnerTests()
		{
			// Init has an empty body; calling it runs TestEnvironment's static constructor, which
			// sets up the install folder and current directory before any engine path is read.
			TestEnvironment.Init();
		}

		[Fact]
		public void DelayWaitsTheGivenTime()
		{
			TestEnvironment.WriteTask("delay1", "DELAY", "300");
			Stopwatch watch = Stopwatch.StartNew();
			Assert.Equal(0, new Task().launchTask("delay1"));
			// This is a lower bound only, so a slow machine cannot fail the test.
			Assert.True(watch.ElapsedMilliseconds >= 300);
		}

		[Fact]
		public void SetVariableStoresTheExpandedValue()
		{
			VariableUtilities.setDynamicVariable("source::name", "world");
			// The task expands the $%...%$ reference before storing it: 'hello $%source::name%$'
			// becomes 'hello world'.
			TestEnvironment.WriteTask("setvar1", "VARIABLES_SET", "setvar1::greeting", "hello $%source::name%$");
			Assert.Equal(0, new Task().launchTask("setvar1"));
			Assert.Equal("hello world", GetVariables.getValue("setvar1::greeting"));
		}

		[Fact]
		public void SetTaskParameterRewritesTheParameterOfAnotherTask()
		{
			string target = TestEnvironment.WriteTask("target1", "DELAY", "5000");
			// WriteTask puts the title in PARAMETERS[0], so '1' names target1's first parameter,
			// '5000', which becomes '10'.
			TestEnvironment.WriteTask("setpar1", "SET_TASK_PARAMETER", "target1", "1", "10");
			Assert.Equal(0, new Task().launchTask("setpar1"));
			Assert.Equal("10", ReadData.getPar(target, Task.PARAMETERS[1]));
			Assert.Equal("DELAY", ReadData.getPar(target, "TASK_TYPE"));
		}

		[Fact]
		public void ExtractVariableReplacesByRegex()
		{
			VariableUtilities.setDynamicVariable("report::file", "report-2024.txt");
			TestEnvironment.WriteTask("extract1", "VARIABLES_EXTRACT", "report::file", "[0-9]+", "X", "extract1::out");
			Assert.Equal(0, new Task().launchTask("extract1"));
			Assert.Equal("report-X.txt", GetVariables.getValue("extract1::out"));
			Assert.Equal("report-X.txt", GetVariables.getValue("extract1::RenamedValue"));
			// '[bad' is an invalid regular expression, and the task returns 1 rather than
			// throwing.
			TestEnvironment.WriteTask("extract2", "VARIABLES_EXTRACT", "report::file", "[bad", "X", "extract2::out");
			Assert.Equal(1, new Task().launchTask("extract2"));
		}

		[Fact]
		public void AppendFilesAppendsTheSourceToTheTarget()
		{
			string to = TestEnvironment.TempFile("to.txt", "first\n");
			string from = TestEnvironment.TempFile("from.txt", "second\n");
			TestEnvironment.WriteTask("append1", "APPEND_FILES", to, from);
			Assert.Equal(0, new Task().launchTask("append1"));
			Assert.Equal("first\nsecond\n", File.ReadAllText(to));
		}

		[Fact]
		public void AppendFilesFailsOnAMissingSource()
		{
			string to = TestEnvironment.TempFile("to2.txt", "first\n");
			TestEnvironment.WriteTask("append2", "APPEND_FILES", to, Path.Combine(TestEnvironment.Folder, "missing.txt"));
			Assert.Equal(1, new Task().launchTask("append2"));
			Assert.Equal("first\n", File.ReadAllText(to));
		}

		[Fact]
		public void UnknownTitleAndUnknownTypeFailWithALogLine()
		{
			// Each failure returns 1 and names its cause in the output log: first a title with no
			// task file, then a type that does not run.
			Assert.Equal(1, new Task().launchTask("no-such-task"));
			Assert.Contains("no-such-task", File.ReadAllText(com.fennovan.engine.mods.log.Log.outputLogFileInfo.FullName));
			TestEnvironment.WriteTask("nomodule1", "PING", "localhost");
			Assert.Equal(1, new Task().launchTask("nomodule1"));
			Assert.Contains("PING", File.ReadAllText(com.fennovan.engine.mods.log.Log.outputLogFileInfo.FullName));
		}

		[Fact]
		public void ExpiredTrialRunsNothing()
		{
			TestEnvironment.WithExpiredTrial(() =>
			{
				TestEnvironment.WriteTask("expired1", "VARIABLES_SET", "expired1::ran", "yes");
				// With the trial record forty days old the task never runs, so its variable reads
				// as null.
				Assert.Equal(1, new Task().launchTask("expired1"));
				Assert.Null(GetVariables.getValue("expired1::ran"));
			});
		}

		[Fact]
		public void TaskRunnerProgramExitsWithTheTaskStatus()
		{
			TestEnvironment.WriteTask("program1", "VARIABLES_SET", "program1::ran", "yes");
			// The parent reads the value the child process set, so variables are stored where both
			// processes can see them.
			Assert.Equal(0, RunTaskRunner("program1"));
			Assert.Equal("yes", GetVariables.getValue("program1::ran"));
			Assert.Equal(1, RunTaskRunner("no-such-task"));
		}

		private static int RunTaskRunner(string title)
		{
			// The working directory is the install folder, so the engine's relative paths resolve
			// there; the title is the only argument.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestEnvironment.BaseDirectory, "TaskRunner.exe") + "\" " + title);
			start.WorkingDirectory = TestEnvironment.Folder;
			start.UseShellExecute = false;
			using (Process process = Process.Start(start))
			{
				process.WaitForExit();
				return process.ExitCode;
			}
		}
	}

	/// <summary>The rules the task types rest on.</summary>
	public class EngineRulesTests
	{
		public EngineRulesTests()
		{
			TestEnvironment.Init();
		}

		[Fact]
		public void TokenizerSkipsEmptyTokens()
		{
			// Both '^' and ',' act as separators, and empty tokens are dropped: '^a^^b,c^' yields
			// a, b and c.
			SupportClass1.Tokenizer tokenizer = new SupportClass1.Tokenizer("^a^^b,c^", "^,");
			Assert.Equal(3, tokenizer.Count);
			Assert.Equal("a", tokenizer.NextToken());
			Assert.Equal("b", tokenizer.NextToken());
			Assert.Equal("c", tokenizer.NextToken());
			Assert.False(tokenizer.HasMoreTokens());
			Assert.Throws<InvalidOperationException>(() => tokenizer.NextToken());
		}

		[Fact]
		public void PropertiesSurviveASaveAndLoad()
		{
			string path = Path.Combine(TestEnvironment.Folder, "roundtrip.jsd");
			NameValueCollection saved = new NameValueCollection();
			// Values containing '=' and spaces, and empty values, must survive the round trip
			// unchanged.
			saved["KEY"] = "a=b c";
			saved["EMPTY"] = "";
			Assert.True(UtilityMethods.saveProperties(saved, path, "HEADER"));
			NameValueCollection loaded = UtilityMethods.loadProperties(path);
			Assert.Equal("a=b c", loaded["KEY"]);
			Assert.Equal("", loaded["EMPTY"]);
			Assert.Equal(2, loaded.Count);
			// This hand-added line checks that loading trims the space after '='; keys missing
			// from the file come from the defaults.
			File.AppendAllText(path, "SPACED= value\n");
			NameValueCollection defaults = new NameValueCollection();
			defaults["DEFAULT"] = "kept";
			loaded = UtilityMethods.loadProperties(path, defaults);
			Assert.Equal("value", loaded["SPACED"]);
			Assert.Equal("kept", loaded["DEFAULT"]);
		}

		[Fact]
		public void StatisticsAddToAnExistingCounter()
		{
			// Counters accumulate in the engine_statistics file: 2 and then 3 copied files read
			// back as 5.
			Statistics.addValue(Statistics.totalFilesCopied, 2);
			Statistics.addValue(Statistics.totalFilesDeleted, 1);
			Statistics.addValue(Statistics.totalFilesCopied, 3);
			NameValueCollection counters = UtilityMethods.loadProperties(Paths.VARIABLES_FOLDER + "/engine_statistics");
			Assert.Equal("5", counters[Statistics.totalFilesCopied]);
		}

		[Fact]
		public void VariablesExpandFromTaskUserAndSystemVariables()
		{
			VariableUtilities.setDynamicVariable("job::count", "3");
			NameValueCollection user = new NameValueCollection();
			user["owner"] = "ann";
			UtilityMethods.saveProperties(user, Paths.USER_VARIABLES_FILEPATH, "");
			// The sources are the dynamic variable job::count, the user variable owner from
			// USER_VARIABLES_FILEPATH and the built-in YEAR; an unknown name stays literal.
			string text = GetVariables.parseVariables("$%job::count%$ by $%owner%$ in $%YEAR%$, $%unknown%$");
			Assert.Equal("3 by ann in " + DateTime.Now.Year + ", $%unknown%$", text);
		}
	}
}
