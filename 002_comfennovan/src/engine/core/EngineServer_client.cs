/*
 * Serves one administrative TCP connection. Run reads a single text line, passes it to
 * parseMessage, writes the one-line reply back and closes the connection. parseMessage splits the
 * line on "^" into a password token, a command token and, for some commands, one argument. It
 * checks the password, then dispatches to the engine, task and schedule services. The reply is
 * "OK" by default, "ERROR" on a wrong password or any exception, or command-specific text; the
 * TcpClient field is the only state the two methods share.
 */
namespace com.fennovan.engine.core
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Net.Sockets;
	using Log = com.fennovan.engine.mods.log.Log;
	using PasswordEncDec = com.fennovan.engine.utils.PasswordEncDec;
	using UtilityMethods = com.fennovan.engine.utils.UtilityMethods;
	using Tokenizer = SupportClass1.Tokenizer;

	internal class EngineServer_client
	{

		/// <summary>
		/// Owned by this instance. Run closes it on success and on failure, and parseMessage reads
		/// its remote endpoint for logging, so it must still be open while a message is being
		/// parsed.
		/// </summary>
		protected internal TcpClient client;

		public EngineServer_client(TcpClient client)
		{
			this.client = client;
		}

		/// <summary>
		/// Handles exactly one request per connection: one newline-terminated line in, one line
		/// out, then the socket is closed.
		/// </summary>
		public void Run()
		{
			try
			{
				Stream clientStream = client.GetStream();
				StreamReader input = new StreamReader(clientStream, System.Text.Encoding.Default);
				string Parameter = input.ReadLine();
				string returnParameter = parseMessage(Parameter);
				System.IO.StreamWriter writer = new System.IO.StreamWriter(client.GetStream());
				writer.WriteLine(returnParameter);
				// Flush pushes the buffered reply onto the socket before the streams and client
				// are closed below; without it the caller could receive nothing.
				writer.Flush();
				clientStream.Close();
				input.Close();
				client.Close();
				clientStream = null;
				input = null;
				client = null;
				Parameter = null;
			}
			catch (System.Exception ex)
			{
				// Reached on read or write failures; parseMessage catches its own exceptions. The
				// engine port is appended so the log shows which listener failed.
				string message = Messages.getString("EngineServer.engComProErrMsg") + System.Convert.ToString(Engine.EnginePort);
				Log.log(Log.outputLogFileInfo, message);
				Log.log(Log.activityLogFileInfo, message);
				Log.debug(ex);
				client.Close();
			}
		}

		internal virtual string parseMessage(string msg)
		{
			// Locks on this connection's own object, so it only excludes concurrent calls on the
			// same instance, not requests arriving on other connections.
			lock (this)
			{
				// Default reply for commands that return no data, including unknown commands,
				// which are only logged.
				string returnParameter = "OK";
				try
				{
					Tokenizer tokenizer = new Tokenizer(msg, "^");
					string AdminPassword = tokenizer.NextToken();
					// A first token starting with "NTSER" is a service message handled before the
					// password check; any service type other than SHUTDOWN_ENGINE returns "OK"
					// immediately.
					if (AdminPassword.StartsWith("NTSER"))
					{
						string serviceMessageType = tokenizer.NextToken();
						if (serviceMessageType.Equals("SHUTDOWN_ENGINE"))
						{
							ShutdownEngine.shutdownEngine();
						}
						else
						{
							return returnParameter;
						}
					}
					string EncryptedAdminPassword = Engine.EncryptedAdminPassword;
					// The password is compared only when the stored encrypted value is longer than
					// three characters; with a shorter stored value, any first token is accepted.
					if (EncryptedAdminPassword.Length > 3)
					{
						if (!AdminPassword.Equals(PasswordEncDec.decodePassword(EncryptedAdminPassword)))
						{
							string message;
							message = "Engine Server Error: Admin Password provided is incorrect";
							Log.log(Log.activityLogFileInfo, message);
							Log.log(Log.outputLogFileInfo, message);
							return "ERROR";
						}
					}
					// The command is the second "^"-separated token; for example
					// "pw^RUN_TASK^Nightly" yields the command RUN_TASK and the argument
					// "Nightly".
					string MessageType = tokenizer.NextToken();
					if (MessageType.Equals("CONFIRM_RUNNING"))
					{
						string message = Messages.getString("EngineServer.engAdmComMsg") + System.Convert.ToString(Engine.EnginePort);
						Log.log(Log.activityLogFileInfo, message);
					}
					else if (MessageType.Equals("CONFIRM_RUNNING_TO_CLM"))
					{
						string message = "CLM " + Messages.getString("EngineServer.engAdmComMsg") + System.Convert.ToString(Engine.EnginePort);
						Log.log(Log.activityLogFileInfo, message);
					}
					else if (MessageType.Equals("SHUTDOWN_ENGINE"))
					{
						ShutdownEngine.shutdownEngine();
					}
					else if (MessageType.Equals("RESTART_ENGINE"))
					{
						ShutdownEngine.restartEngine();
					}
					else if (MessageType.Equals("RUN_TASK"))
					{
						string TaskName = tokenizer.NextToken();
						new RunTask().runTask(TaskName);
					}
					else if (MessageType.Equals("STOP_TASK"))
					{
						string TaskName = tokenizer.NextToken();
						ArrayList taskStoppers = TaskStopper.getTaskStoppers(TaskName);
						// Every matching stopper is asked to stop the task; the reply text is the
						// same whether there is one stopper or several.
						for (int count = 0; count < taskStoppers.Count; count++)
						{
							TaskStopper taskStopper = (TaskStopper) taskStoppers[count];
							taskStopper.StopTask();
							returnParameter = "TaskStopper module requested to stop task: " + TaskName;
						}
						if (taskStoppers.Count == 0)
						{
							returnParameter = "This task type is not supported by the TaskStopper Module";
						}
					}
					else if (MessageType.Equals("RUN_TASK_CROSS_SYSTEM"))
					{
						string taskName = tokenizer.NextToken();
						string message = "Remote system has requested a task run. Remote system = " + client.Client.RemoteEndPoint + " , Task = " + taskName;
						Log.log(Log.outputLogFileInfo, message);
						Log.log(Log.activityLogFileInfo, message);
						manualRunTask manualRun = new manualRunTask(taskName);
						// The thread is joined at once, so this request blocks until the task
						// finishes, and the reply is the task's exit code as a string.
						System.Threading.Thread manualRunThread = new System.Threading.Thread(manualRun.Run);
						manualRunThread.Start();
						manualRunThread.Join();
						returnParameter = System.Convert.ToString(manualRun.exitCode);
						message = "Exit Code sent to remote system which requested task run. Remote system = " + client.Client.RemoteEndPoint + " , Task = " + taskName + " , Exit Code = " + returnParameter;
						Log.log(Log.outputLogFileInfo, message);
						Log.log(Log.activityLogFileInfo, message);
					}
					else if (MessageType.Equals("RELOAD_REG_SETTINGS"))
					{
					}
					else if (MessageType.Equals("GENERATE_ENGINE_PROPERTIES"))
					{
						string enginePropertiesFile = tokenizer.NextToken();
						System.IO.FileInfo fi_properties = new System.IO.FileInfo(enginePropertiesFile);
						UtilityMethods.utilSysProperties(fi_properties);
					}
					else if (MessageType.Equals("INFORMATION"))
					{
						// Seven caret-separated fields in fixed order: program, version, working
						// directory, port, user, machine and instance, which callers split by
						// position.
						returnParameter = Programs.Program + "^" + Engine.Version + "^" + Environment.CurrentDirectory + "^" + System.Convert.ToString(Engine.EnginePort) + "^" + Environment.UserName + "^" + Environment.MachineName + "^" + System.Convert.ToString(Engine.Instance);
					}
					else if (MessageType.Equals("ADD_SCHEDULE") || MessageType.Equals("RESUME_SCHEDULE"))
					{
						string scheduleName = tokenizer.NextToken();
						Schedule.createSchedule(scheduleName);
					}
					else if (MessageType.Equals("SUSPEND_SCHEDULE") || MessageType.Equals("DELETE_SCHEDULE"))
					{
						string scheduleName = tokenizer.NextToken();
						Schedule.cancelSchedule(scheduleName);
					}
					else if (MessageType.Equals("MODIFY_SCHEDULE"))
					{
						// Cancel comes before create, so the schedule is rebuilt from its current
						// definition and the new one is not cancelled.
						string scheduleName = tokenizer.NextToken();
						Schedule.cancelSchedule(scheduleName);
						Schedule.createSchedule(scheduleName);
					}
					else if (MessageType.Equals("SUSPEND_ALL_SCHEDULES"))
					{
						Schedule.cancelAll();
					}
					else if (MessageType.Equals("CREATE_ALL_SCHEDULES"))
					{
						Schedule.scheduleAll();
					}
					else if (MessageType.Equals("RELOAD_LOG_SETTINGS"))
					{
						Log.initialize();
					}
					else if (MessageType.Equals("IS_TASK_RUNNING"))
					{
						string taskname = tokenizer.NextToken();
						bool running = Task.isTaskRunning(taskname);
						returnParameter = System.Convert.ToString(running);
					}
					else if (MessageType.Equals("GET_RUNNING_TASKS"))
					{
						ArrayList runningTasks = Task.TasksRunning;
						returnParameter = "";
						// Joins running tasks with commas and no trailing comma; with no running
						// tasks the reply is an empty string, not "OK".
						for (int i = 0; i < runningTasks.Count; i++)
						{
							if (returnParameter.Length == 0)
							{
								returnParameter = runningTasks[i].ToString();
							}
							else
							{
								returnParameter = returnParameter + "," + runningTasks[i].ToString();
							}
						}
					}
					else if (MessageType.Equals("GET_RECENT_TASKS_INFORMATION"))
					{
						ArrayList recentTasks = Task.RecentTasksInformation;
						returnParameter = "";
						for (int i = 0; i < recentTasks.Count; i++)
						{
							// Breaking when i exceeds 500 caps the reply at 501 entries, indices 0
							// to 500.
							if (i > 500)
							{
								break;
							}
							ArrayList recentTask = (ArrayList) recentTasks[i];
							string s = "";
							// Each field is followed by "#", and entries are joined by "^"; for
							// example, entries [a,b] and [c] produce "a#b#^c#".
							for (int k = 0; k < recentTask.Count; k++)
							{
								s = s + recentTask[k].ToString() + "#";
							}
							if (returnParameter.Length == 0)
							{
								returnParameter = s;
							}
							else
							{
								returnParameter = returnParameter + "^" + s;
							}
						}
					}
					else if (MessageType.Equals("GET_ACTIVE_SCHEDULES_INFORMATION"))
					{
						ArrayList activeSchedules = Schedule.ActiveScheduleInformation;
						returnParameter = "";
						// Same format and 501-entry cap as the recent tasks reply.
						for (int i = 0; i < activeSchedules.Count; i++)
						{
							if (i > 500)
							{
								break;
							}
							ArrayList activeSchedule = (ArrayList) activeSchedules[i];
							string s = "";
							for (int k = 0; k < activeSchedule.Count; k++)
							{
								s = s + activeSchedule[k].ToString() + "#";
							}
							if (returnParameter.Length == 0)
							{
								returnParameter = s;
							}
							else
							{
								returnParameter = returnParameter + "^" + s;
							}
						}
					}
					else if (MessageType.Equals("GET_RECENT_SCHEDULES_INFORMATION"))
					{
						// Same format and cap, built from the recent schedule records.
						ArrayList recentSchedules = Schedule.RecentScheduleInformation;
						returnParameter = "";
						for (int i = 0; i < recentSchedules.Count; i++)
						{
							if (i > 500)
							{
								break;
							}
							ArrayList recentSchedule = (ArrayList) recentSchedules[i];
							string s = "";
							for (int k = 0; k < recentSchedule.Count; k++)
							{
								s = s + recentSchedule[k].ToString() + "#";
							}
							if (returnParameter.Length == 0)
							{
								returnParameter = s;
							}
							else
							{
								returnParameter = returnParameter + "^" + s;
							}
						}
					}
					else
					{
						// Unknown commands are only written to the debug log; the client still
						// receives "OK".
						Log.log(Log.debugLogFileInfo, "EngineServer: Unknown Message: " + msg);
					}
				}
				catch (System.Exception ex)
				{
					// Any exception during dispatch, such as a failed task or schedule call, is
					// reported to the client only as "ERROR"; the details go to the debug log.
					returnParameter = "ERROR";
					Log.debug(ex);
				}
				return returnParameter;
			}
		}
	}

}
