namespace AutoStarProgram
{
	class Program
	{
		[System.STAThread]
		static void Main()
		{
			com.fennovan.gui.AutoStar.start();
		}
	}
}
