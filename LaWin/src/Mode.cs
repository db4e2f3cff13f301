using System;

namespace LaWin
{
	/// <summary>
	/// An encoder mode: a name and the parameter put in for $mode.
	/// </summary>
	public class Mode
	{
		public string name = "";
		public string parameter = "";

		public Mode(string name, string parameter)
		{
			this.name = name;
			this.parameter = parameter;
		}
		public Mode() {}
	}
}
