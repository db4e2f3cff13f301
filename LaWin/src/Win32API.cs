/*
 * Declares P/Invoke entry points in winmm.dll and user32.dll for playing sounds and beeping.
 */
using System;
using System.Runtime.InteropServices;

namespace LaWin
{
	/// <summary>
	/// Summary description for Win32API.
	/// </summary>
	public class Win32API
	{
		/// <summary>
		/// The PlaySound overloads take a resource pointer, a file name or an in-memory image.
		/// Combine the SND_ flags below in dwFlags to say which one is meant.
		/// </summary>
		[DllImport("winmm.dll")]
		public static extern bool PlaySound(IntPtr rsc, IntPtr hMod, uint dwFlags);

		[DllImport("winmm.dll")]
		public static extern bool PlaySound(String Sound, IntPtr hMod, uint dwFlags);

		[DllImport("winmm.dll")]
		public static extern bool PlaySound(byte[] data, IntPtr hMod, uint dwFlags);

		public const uint SND_ASYNC = 0x0001; 
		public const uint SND_FILENAME = 0x00020000; 
		public const uint SND_MEMORY = 0x0004;

		[DllImport("user32.dll")] 
		public static extern int MessageBeep(uint n);	

		public Win32API()
		{
		}
	}
}
