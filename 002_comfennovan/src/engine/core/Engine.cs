using System;
using System.Collections.Specialized;
using com.fennovan.engine.mods.log;
using com.fennovan.engine.utils;

namespace com.fennovan.engine.core
{
	/// <summary>
	/// The engine program: a control server on the loopback port and the schedules. Its settings
	/// come from engineSettings.jsd in the current folder.
	/// </summary>
	public class Engine
	{
		public const string Version = "2.06";
		private const string ENGINE_PORT_KEY = "ENGINE_PORT";
		private const string ADMIN_PASSWORD_KEY = "ADMIN_PASSWORD";
		private const string INSTANCE_KEY = "INSTANCE";

		private static string setting(string key, string defaultValue)
		{
			NameValueCollection settings = UtilityMethods.loadProperties(Paths.ENGINE_SETTINGS_FILEPATH);
			return settings == null || settings[key] == null ? defaultValue : settings[key].Trim();
		}

		/// <summary>
		/// Starts the engine: refuses outside the trial without a valid key, otherwise listens on
		/// 127.0.0.1, arms all schedules and serves the control messages until shut down.
		/// </summary>
		public static void start()
		{
			Log.initialize();
			if (!new Registration().runPermit())
			{
				string message = "Trial period has expired. Engine not started";
				Log.log(Log.activityLogFileInfo, message);
				Log.log(Log.outputLogFileInfo, message);
				Console.Error.WriteLine(message);
				Environment.Exit(1);
			}
			EngineServer engineServer = new EngineServer();
			EngineServer.Server.Start();
			Schedule.scheduleAll();
			engineServer.Run();
		}

		/// <summary>The loopback port of the engine's control server.</summary>
		public static int EnginePort
		{
			get { return Convert.ToInt32(setting(ENGINE_PORT_KEY, "7711")); }
		}

		/// <summary>The admin password as stored; empty means that messages are not checked.</summary>
		public static string EncryptedAdminPassword
		{
			get { return setting(ADMIN_PASSWORD_KEY, ""); }
		}

		/// <summary>The number of this engine among the engines of one machine.</summary>
		public static int Instance
		{
			get { return Convert.ToInt32(setting(INSTANCE_KEY, "1")); }
		}
	}
}
