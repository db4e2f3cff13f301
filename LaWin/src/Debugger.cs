using System;

namespace LaWin
{
	/// <summary>
	/// Writes debug messages as lines to the console.
	/// </summary>
	public class Debugger
	{
		public static void Debug(string message)
		{
			Console.WriteLine(message);
		}

		public static void Debug(string message, int level)
		{
			Console.WriteLine(message);
		}
	}
}
