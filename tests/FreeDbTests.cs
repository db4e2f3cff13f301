/*
 * Drives LaWin's FreeDB dialogs against the FreeDbServer program, which runs once per test run on
 * a background thread and is reached as an HTTP proxy through the saved configuration. Each test
 * saves proxy settings pointing at a loopback port and opens a search dialog. It then fills in and
 * clicks controls looked up by name, and checks what the dialogs listed or handed back.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using LaWin;

namespace Tests
{
	public class FreeDbTests : SettingsTest
	{
		/// <summary>
		/// Binding to port 0 lets the OS pick an unused port, which is then released, so nothing
		/// listens there until something binds it again.
		/// </summary>
		static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public FreeDbTests()
		{
			// As under a debugger: a control touched off the thread that made it throws.
			Control.CheckForIllegalCrossThreadCalls = true;
		}

		/// <summary>
		/// The FreeDB stand-in in stubs/, started once on a free loopback port.
		/// </summary>
		static int standIn = StartStandIn();

		/// <summary>
		/// Runs the server's Main on a background thread so it cannot keep the process alive. The
		/// loop polls up to 100 times, 100 ms apart (about 10 seconds), until a connection
		/// succeeds, and the port is returned either way.
		/// </summary>
		static int StartStandIn()
		{
			int port = FreePort();
			Thread server = new Thread(delegate()
			{
				typeof(FreeDb.FreeDbServer).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { port.ToString() } });
			});
			server.IsBackground = true;
			server.Start();
			for (int i = 0; i < 100; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", port).Close();
					break;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			return port;
		}

		/// <summary>
		/// Points LaWin's proxy settings at the given loopback port.
		/// </summary>
		static void UseProxy(int port)
		{
			Configuration c = Configuration.LoadConfig();
			c.useProxy = true;
			c.proxyUrl = "127.0.0.1";
			c.proxyPort = port.ToString();
			// This is the pattern the expected track names follow: number, artist, album, title.
			c.defaultPattern = "%4 %2 - %3 - %1";
			Configuration.SaveConfig(c);
		}

		/// <summary>
		/// Types the words, clicks Search and waits for the search to end.
		/// </summary>
		static void Search(FreeDbSearch search, string words)
		{
			Ui.On(search, delegate
			{
				Ui.Get<TextBox>(search, "textBoxSearchString").Text = words;
				Ui.Get<Button>(search, "buttonSearch").PerformClick();
			});
			// Waits on the form's thread field so results are final before the caller inspects
			// them.
			Ui.Get<Thread>(search, "thread").Join();
		}

		[Fact]
		public void SearchFromTheMainWindowFindsAlbumsAndHandsTheTrackNamesBack()
		{
			UseProxy(standIn);
			Form1 main = new Form1();
			main.Show();
			string[][] albums = null;
			Ui.Drive(delegate { Ui.Get<Button>(main, "buttonFreeDb").PerformClick(); }, delegate
			{
				FreeDbSearch search = Ui.WaitFor<FreeDbSearch>();
				Search(search, "paper");
				ListView list = Ui.Get<ListView>(search, "listView1");
				Ui.On(search, delegate
				{
					albums = list.Items.Cast<ListViewItem>().Select(item =>
						item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text.Trim()).ToArray()).ToArray();
					// This picks the second result, whose five tracks come back formatted by the
					// pattern.
					list.Items[1].Selected = true;
					Ui.Get<Button>(search, "buttonApply").PerformClick();
				});
				FreeDbSearch2 tracks = Ui.WaitFor<FreeDbSearch2>();
				Ui.On(tracks, delegate { Ui.Get<Button>(tracks, "buttonOK").PerformClick(); });
			});

			Assert.Equal(new[] {
				new[] { "0a1b2c3d", "The Paper Lanterns", "Harbour Lights", "rock" },
				new[] { "5c2d8e04", "Static Orchard", "Paper Moons", "rock" } }, albums);
			string[] names = {
				"01 Static Orchard - Paper Moons - Paper Moons",
				"02 Static Orchard - Paper Moons - Orchard Road",
				"03 Static Orchard - Paper Moons - Static",
				"04 Static Orchard - Paper Moons - Last Light",
				"05 Static Orchard - Paper Moons - Fieldwork" };
			Assert.Equal(names, Form1.newTrackNames);
			// The names must reach both the static field and the main window's track list.
			Assert.Equal(names, Ui.Get<ListBox>(main, "listBoxTracks").Items.Cast<string>().ToArray());
			main.Close();
		}

		[Fact]
		public void SearchWithNothingListeningEndsInTheErrorStatus()
		{
			// A freshly released port has no listener, so the proxied request fails to connect.
			UseProxy(FreePort());
			string status = null;
			bool searchEnabled = false;
			Ui.Drive(delegate { new FreeDbSearch().ShowDialog(); }, delegate
			{
				FreeDbSearch search = Ui.WaitFor<FreeDbSearch>();
				Search(search, "paper");
				Ui.On(search, delegate
				{
					status = Ui.Get<StatusBar>(search, "statusBar1").Panels[0].Text;
					searchEnabled = Ui.Get<Button>(search, "buttonSearch").Enabled;
					Ui.Get<Button>(search, "buttonCancel").PerformClick();
				});
			});

			Assert.Equal(" Error connecting to FreeDB database - check proxy settings.", status);
			// The Search button must be enabled again after the failure so the user can retry.
			Assert.True(searchEnabled);
		}
	}
}
