// A stand-in for the FreeDB server, which can't be reached here. It answers LaWin's two requests,
// the album search (freedb_search.php) and the read of an album (~cddb/cddb.cgi), from the album
// files in db/<category>/<discid>, both as a plain HTTP server and as an HTTP proxy.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace FreeDb
{
	/// <summary>
	/// Listens on 127.0.0.1 at the port given as the first argument.
	/// </summary>
	public class FreeDbServer
	{
		static string db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "db");

		static void Main(string[] args)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("FreeDB stand-in listening on 127.0.0.1:" + args[0]);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				try
				{
					Answer(client.GetStream());
				}
				catch (Exception e)
				{
					Console.WriteLine("Request failed: " + e.Message);
				}
				client.Close();
			}
		}

		/// <summary>
		/// Reads a request such as "GET /~cddb/cddb.cgi?cmd=... HTTP/1.1" or, through a proxy,
		/// "GET http://host/~cddb/cddb.cgi?cmd=... HTTP/1.1", and writes the answer.
		/// </summary>
		static void Answer(NetworkStream stream)
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string target = reader.ReadLine().Split(' ')[1];
			string header = reader.ReadLine();
			while (header != null && header.Length > 0)
			{
				header = reader.ReadLine();
			}
			if (target.StartsWith("http://"))
			{
				target = target.Substring(target.IndexOf('/', 7));
			}
			string path = target;
			Hashtable query = new Hashtable();
			int mark = target.IndexOf('?');
			if (mark != -1)
			{
				path = target.Substring(0, mark);
				foreach (string pair in target.Substring(mark + 1).Split('&'))
				{
					string[] nameValue = pair.Split(new char[] {'='}, 2);
					if (nameValue.Length == 2)
					{
						query[nameValue[0]] = Uri.UnescapeDataString(nameValue[1].Replace('+', ' '));
					}
				}
			}

			string status = "200 OK";
			string body;
			if (path.EndsWith("/freedb_search.php"))
			{
				body = Search((string)query["words"]);
			}
			else if (path.EndsWith("/~cddb/cddb.cgi"))
			{
				body = Read((string)query["cmd"]);
			}
			else
			{
				status = "404 Not Found";
				body = "Not found\n";
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 " + status + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " +
				bytes.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// A page with a link for each album whose DTITLE or track titles hold all the words.
		/// </summary>
		static string Search(string words)
		{
			string[] wanted = (words == null ? "" : words).ToLower().Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
			StringBuilder page = new StringBuilder("<html><body>\n");
			foreach (string categoryDir in Directory.GetDirectories(db))
			{
				foreach (string file in Directory.GetFiles(categoryDir))
				{
					string dtitle = "";
					string titles = "";
					foreach (string line in File.ReadAllLines(file))
					{
						if (line.StartsWith("DTITLE="))
						{
							dtitle = line.Substring(7);
						}
						if (line.StartsWith("DTITLE=") || line.StartsWith("TTITLE"))
						{
							titles += line.Substring(line.IndexOf('=') + 1).ToLower() + "\n";
						}
					}
					bool found = wanted.Length > 0;
					foreach (string word in wanted)
					{
						found = found && titles.IndexOf(word) != -1;
					}
					if (found)
					{
						page.Append("<a href=\"http://www.freedb.org/freedb_search_fmt.php?cat=" + Path.GetFileName(categoryDir) +
							"&id=" + Path.GetFileName(file) + "\">" + dtitle + "</a><br>\n");
					}
				}
			}
			return page.Append("</body></html>\n").ToString();
		}

		/// <summary>
		/// Answers "cddb read &lt;category&gt; &lt;discid&gt;" with the album file, as cddb.cgi does.
		/// </summary>
		static string Read(string cmd)
		{
			string[] words = (cmd == null ? "" : cmd).Split(' ');
			if (words.Length != 4 || words[0] != "cddb" || words[1] != "read")
			{
				return "500 Command syntax error.\n";
			}
			string file = Path.Combine(Path.Combine(db, words[2]), words[3]);
			if (!File.Exists(file))
			{
				return "401 " + words[2] + " " + words[3] + " No such CD entry in database.\n";
			}
			return "210 " + words[2] + " " + words[3] + " CD database entry follows\n" + File.ReadAllText(file).TrimEnd('\n') + "\n.\n";
		}
	}
}
