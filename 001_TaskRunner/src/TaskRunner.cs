namespace TaskRunner
{
  class TaskRunner
  {
    static void Main(string[] args)
    {
      // With no arguments no task is found, and the status is 1.
      int status = new com.fennovan.engine.core.Task().launchTask(args.Length > 0 ? args[0] : "");
      // Callers read the task's status from the exit code.
      System.Environment.Exit(status);
    }
  }
}
