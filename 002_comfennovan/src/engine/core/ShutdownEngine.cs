using com.fennovan.engine.mods.log;

namespace com.fennovan.engine.core
{
	/// <summary>Ends or restarts the engine's work.</summary>
	public class ShutdownEngine
	{
		/// <summary>Cancels all schedules and ends the engine process.</summary>
		public static void shutdownEngine()
		{
			Schedule.cancelAll();
			Log.log(Log.activityLogFileInfo, "Engine shut down");
			Log.log(Log.outputLogFileInfo, "Engine shut down");
			System.Environment.Exit(0);
		}

		/// <summary>Restarts in place: cancels the schedules, reloads the log settings and arms all schedules again.</summary>
		public static void restartEngine()
		{
			Schedule.cancelAll();
			Log.initialize();
			Schedule.scheduleAll();
			Log.log(Log.activityLogFileInfo, "Engine restarted");
			Log.log(Log.outputLogFileInfo, "Engine restarted");
		}
	}
}
