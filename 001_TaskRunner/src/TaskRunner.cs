namespace TaskRunner
{
  class TaskRunner
  {
    static void Main(string[] args)
    {
      // With no arguments, args[0] throws IndexOutOfRangeException.
      int status = new com.fennovan.engine.core.Task().launchTask(args[0]);
      // Callers read the task's status from the exit code.
      System.Environment.Exit(status);
    }
  }
}
