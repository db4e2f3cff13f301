using System;

namespace LaWin
{
	/// <summary>
	/// An encoder's command lines and modes. A new Encoder is the blank one the configuration
	/// dialog appends; it is not saved while it is still named NewEncoder.
	/// </summary>
	public class Encoder
	{
		public const string NewEncoder = "New Encoder";

		public string name = NewEncoder;
		public string extensions = "";
		public string enccmdline = "";
		public string deccmdline = "";
		public bool encconsolein = false;
		public bool decconsolein = false;
		public Mode[] modes = new Mode[0];
		public int defaultMode = 0;
	}
}
