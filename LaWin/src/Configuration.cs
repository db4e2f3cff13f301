/*
 * Holds LaWin's settings as public fields and round-trips them through config.xml in the
 * executable's folder with XmlSerializer. LoadConfig reads the whole object back, and SaveConfig
 * overwrites the file with it. The callers shown load a fresh copy each time they need a setting,
 * so they see a change only after SaveConfig has written it.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace LaWin
{
	/// <summary>
	/// The settings, kept in config.xml in the program's folder.
	/// </summary>
	public class Configuration
	{
		/// <summary>
		/// These are the string values the broken and overwrite fields take, and both fields start
		/// at kPrompt.
		/// </summary>
		public const string kDelete = "delete";
		public const string kLeave = "leave";
		public const string kPrompt = "prompt";
		public const string kOverwrite = "overwrite";
		public const string kSkip = "skip";

		public Encoder[] encoders = new Encoder[0];
		public string broken = kPrompt;
		public string overwrite = kPrompt;
		public bool completionSound = false;
		public bool inheritPriority = false;
		public bool readHeaders = false;
		/// <summary>
		/// 0 (lowest) to 5 (realtime).
		/// </summary>
		public int encoderPriority = 0;
		public string freeDBUrl = "";
		public string proxyUrl = "";
		public string proxyPort = "";
		public bool useProxy = false;
		public string defaultPattern = "";

		static string FileName()
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml");
		}

		public static Configuration LoadConfig()
		{
			XmlSerializer reader = new XmlSerializer(typeof(Configuration));
			StreamReader file = new StreamReader(FileName());
			Configuration conf = (Configuration)reader.Deserialize(file);
			file.Close();
			return conf;
		}

		public static void SaveConfig(Configuration conf)
		{
			XmlSerializer writer = new XmlSerializer(typeof(Configuration));
			StreamWriter file = new StreamWriter(FileName());
			writer.Serialize(file, conf);
			file.Close();
		}
	}
}
