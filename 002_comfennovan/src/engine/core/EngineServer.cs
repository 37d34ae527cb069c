/*
 * Runs the engine's command listener on the loopback address at Engine.EnginePort. The constructor
 * logs the port, builds the TcpListener, and ends the process with exit code 1 if that fails. Run
 * then accepts connections one at a time and passes each TcpClient to EngineServer_client.Run on
 * the accepting thread, so the next accept waits until that handler returns. The listener and the
 * current client are static, so every instance shares them. Any exception from the accept loop
 * ends Run and is logged to the debug log.
 */
using System;
using System.Net;
using System.Net.Sockets;

using com.fennovan.gui;
using com.fennovan.engine.mods.log;

namespace com.fennovan.engine.core
{
	public class EngineServer
	{
		/// <summary>
		/// Public string constants compiled into callers as const values, so changing a value needs
		/// every assembly that uses it to be rebuilt.
		/// </summary>
		public const System.String OK = "OK";

		public const System.String ERROR = "ERROR";

		/// <summary>
		/// The value differs from the name: INFO holds "INFORMATION".
		/// </summary>
		public const System.String INFO = "INFORMATION";

		public const System.String CONFIRM_RUNNING_TO_CLM = "CONFIRM_RUNNING_TO_CLM";

		public const System.String CONFIRM_RUNNING = "CONFIRM_RUNNING";

		public const System.String SHUTDOWN_ENGINE = "SHUTDOWN_ENGINE";

		public const System.String RESTART_ENGINE = "RESTART_ENGINE";

		public const System.String RUN_TASK = "RUN_TASK";

		public const System.String STOP_TASK = "STOP_TASK";

		public const System.String RUN_TASK_CROSS_SYSTEM = "RUN_TASK_CROSS_SYSTEM";

		public const System.String ADD_SCHEDULE = "ADD_SCHEDULE";

		public const System.String MODIFY_SCHEDULE = "MODIFY_SCHEDULE";

		public const System.String DELETE_SCHEDULE = "DELETE_SCHEDULE";

		public const System.String SUSPEND_SCHEDULE = "SUSPEND_SCHEDULE";

		public const System.String RESUME_SCHEDULE = "RESUME_SCHEDULE";

		public const System.String SUSPEND_ALL_SCHEDULES = "SUSPEND_ALL_SCHEDULES";

		public const System.String CREATE_ALL_SCHEDULES = "CREATE_ALL_SCHEDULES";

		public const System.String RELOAD_REG_SETTINGS = "RELOAD_REG_SETTINGS";

		public const System.String RELOAD_USER_SETTINGS = "RELOAD_USER_SETTINGS";

		public const System.String GENERATE_ENGINE_PROPERTIES = "GENERATE_ENGINE_PROPERTIES";

		public const System.String RELOAD_LOG_SETTINGS = "RELOAD_LOG_SETTINGS";

		public const System.String IS_TASK_RUNNING = "IS_TASK_RUNNING";

		public const System.String GET_RUNNING_TASKS = "GET_RUNNING_TASKS";

		public const System.String GET_RECENT_TASKS_INFORMATION = "GET_RECENT_TASKS_INFORMATION";

		public const System.String GET_ACTIVE_SCHEDULES = "GET_ACTIVE_SCHEDULES";

		public const System.String GET_ACTIVE_SCHEDULES_INFORMATION = "GET_ACTIVE_SCHEDULES_INFORMATION";

		public const System.String GET_RECENT_SCHEDULES_INFORMATION = "GET_RECENT_SCHEDULES_INFORMATION";

		/// <summary>
		/// Static, so constructing a second EngineServer replaces the listener that Server returns
		/// for all instances.
		/// </summary>
		private static TcpListener server = null;

		/// <summary>
		/// Holds only the connection being handled and is reset to null once its handler returns.
		/// </summary>
		private static TcpClient client = null;

		public static TcpListener Server
		{
			get
			{
				return(server);
			}
		}

		/// <summary>
		///     Constructor called upon instantiation, logs the engine port and
		///     creates the listener on the loopback address.
		/// </summary>
		public EngineServer()
		{
			String msg = com.fennovan.engine.core.Messages.getString("EngineServer.engStaMsg") + System.Convert.ToString(Engine.EnginePort);
			Log.log(Log.outputLogFileInfo, msg);

			try
			{
				// Loopback binding means only connections from the same machine can reach this
				// port.
				server = new TcpListener(IPAddress.Loopback, Engine.EnginePort);
			}
			catch(System.Exception e)
			{
                // The TcpListener constructor checks the port range, so an out-of-range EnginePort
                // lands here; the message goes to both the activity and output logs before the
                // process exits.
                String errMsg = com.fennovan.engine.core.Messages.getString("EngineServer.engFaiStaErrMsg") + System.Convert.ToString(Engine.EnginePort) + com.fennovan.engine.core.Messages.getString("EngineServer.anoSerMsg");
				Log.log(Log.activityLogFileInfo, errMsg);
				Log.log(Log.outputLogFileInfo, errMsg);

				Log.debug(e);
                // Exits the whole process with code 1 instead of leaving an instance with no
                // listener.
                System.Environment.Exit(1);
			}
		}

        #region Run()

		/// <summary>
		///     the server loop. Loops forever waiting for connections.  Each
		///     connection is handed to a client handler.
		/// </summary>
		public void Run()
		{
			try
			{
				// Only an exception leaves this loop; there is no other exit condition.
				while(true)
				{
					client = server.AcceptTcpClient();
					if (client != null)
					{
						// The handler runs synchronously, so clients are served strictly one after
						// another.
						EngineServer_client clientThread = new EngineServer_client(client);
						clientThread.Run();
						clientThread = null;
						client = null;
					}
				}
			}
			catch(System.Exception)
			{
				// Any exception, including one raised when the listener is closed, ends Run here
				// and is logged only at debug level.
				String msg = com.fennovan.engine.core.Messages.getString("EngineServer.engSocCloMsg") + System.Convert.ToString(Engine.EnginePort);
				msg += com.fennovan.engine.core.Messages.getString("EngineServer.errNorMsg");
				Log.log(Log.debugLogFileInfo, msg);
			}
		}
        #endregion
	}
}
