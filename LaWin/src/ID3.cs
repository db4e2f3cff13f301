/*
 * Reads an ID3v1 tag from the last 128 bytes of a file into public fields. The fields keep their
 * defaults when the file is shorter than that, lacks the "TAG" marker, or cannot be read.
 */
using System;
using System.IO;
namespace LaWin
{
	/// <summary>
	/// Summary description for ID3.
	/// </summary>
	public class ID3
	{
		public bool exists = false;
		public string header = null;
		public string title = null; // 30
		public string artist = null; // 30
		public string album = null; // 30
		public string year = null; // 4
		public string comment = null; // 29
		public int track = 0; // 1
		public int genre = 0; // 1

		/// <summary>
		/// Maps each byte directly to a char, then strips trailing NUL padding and surrounding
		/// whitespace, so 30 NULs become "".
		/// </summary>
		public string MyRead(BinaryReader br, int length) {
			string s = "";
			for(int i=0;i<length;i++) {
				s += (char) br.BaseStream.ReadByte();
			}
			return s.TrimEnd('\0').Trim();
		}

		public ID3(string filename)
		{
			try {
			FileStream fs = new FileStream(filename,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
			BinaryReader br = new BinaryReader(fs);
			// The layout is 3 + 30 + 30 + 30 + 4 + 29 + 1 + 1 = 128 bytes, so track and genre are
			// the last two bytes of the file.
			if (br.BaseStream.Length >= 128) { 
				br.BaseStream.Seek(-128,SeekOrigin.End);
				string h = MyRead(br,3);
				Debugger.Debug("Tag = " + h);
				if (h == "TAG") {
					Debugger.Debug("File already has ID3 tag!");
					exists = true;
					title = MyRead(br,30);
					artist = MyRead(br,30);
					album = MyRead(br,30);
					year = MyRead(br,4);
					comment = MyRead(br,29);
					track = br.BaseStream.ReadByte();
					genre = br.BaseStream.ReadByte();
				}
				else {
					Debugger.Debug("File doesn't have an ID3 tag yet");
				}
							}
			br.Close();
			}
			catch(Exception e) {
				Debugger.Debug("Error reading ID3 tag ..." + e.Message);
			}
		}
	}
}
