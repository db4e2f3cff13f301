/*
 * Drains a StreamReader line by line into the debug log, prefixing each non-blank line with a
 * name.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LaWin
{
	/// <summary>
	/// Summary description for myStreamReader.
	/// </summary>
	public class myStreamReader {
		public StreamReader serr;
		public string name;
		public myStreamReader(StreamReader stream, string name) {
			serr = stream;
			this.name = name;
		}
		public void readStream() {
			while (true) {
				// Processes pending window messages before each read. The loop ends when ReadLine
				// returns null.
				Application.DoEvents();
				string msg = serr.ReadLine();
				if (msg != null) {
					if (msg.Trim().Length > 0) {
						Debugger.Debug(name + ": " + msg, 1);
					}
				}
				else {
					break;
				}
			}
		}
	}
}
