namespace EngineProgram
{
	class Program
	{
		static void Main()
		{
			com.fennovan.engine.core.Engine.start();
		}
	}
}
