using System.Threading;

namespace com.fennovan.engine.core
{
	/// <summary>Runs a task on request of the engine server, on its own thread.</summary>
	public class RunTask
	{
		public void runTask(string taskTitle)
		{
			new Thread(new manualRunTask(taskTitle).Run).Start();
		}
	}
}
