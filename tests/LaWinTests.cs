/*
 * Tests LaWin's configuration dialog by working real windows and reading the saved settings back,
 * and tests two helpers: the ID3 tag reader and the thread that relays encoder output to the
 * console. The dialog tests show the main window and click its configuration button through
 * Ui.Drive, while a second thread finds each dialog and makes its control changes on the dialog's
 * own thread with Ui.On. After the dialog closes, they reload Configuration and check the main
 * window as well. The counts they assert rely on the encoders and modes in the settings file,
 * which SettingsTest puts back after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using LaWin;
using Encoder = LaWin.Encoder;

namespace Tests
{
	/// <summary>
	/// xUnit makes and disposes a new instance for every test, so each test restores the settings
	/// file to what it was before the test ran.
	/// </summary>
	public class ConfigurationDialogTests : SettingsTest
	{
		/// <summary>
		/// Opens the configuration dialog from the main window's button and lets user work it.
		/// </summary>
		static Form1 Configure(Action<EncodeConfiguration> user)
		{
			Form1 main = new Form1();
			main.Show();
			// The click runs on this thread while user works the dialog from a second thread, and
			// Drive rethrows anything that fails there.
			Ui.Drive(delegate { Ui.Get<Button>(main, "buttonConfiguration").PerformClick(); },
				delegate { user(Ui.WaitFor<EncodeConfiguration>()); });
			return main;
		}

		[Fact]
		public void SavedEditsReachTheSettingsFileAndTheMainWindow()
		{
			Form1 main = Configure(delegate(EncodeConfiguration dialog)
			{
				// Controls belong to the dialog's thread, so every edit and click is made inside
				// Invoke on that thread.
				Ui.On(dialog, delegate
				{
					Ui.Get<TextBox>(dialog, "EncoderName").Text = "LAME";
					Ui.Get<TrackBar>(dialog, "trackBarPriority").Value = 4;
					Ui.Get<RadioButton>(dialog, "radioOverwriteSkip").Checked = true;
					Ui.Get<RadioButton>(dialog, "radioBrokenDelete").Checked = true;
					Ui.Get<CheckBox>(dialog, "checkBoxUseProxy").Checked = true;
					Ui.Get<TextBox>(dialog, "textBoxProxyURL").Text = "127.0.0.1";
					Ui.Get<TextBox>(dialog, "textBoxProxyPort").Text = "8880";
					Ui.Get<TextBox>(dialog, "textBoxPattern").Text = "%2 - %1";
					Ui.Get<Button>(dialog, "Save").PerformClick();
				});
			});

			Configuration saved = Configuration.LoadConfig();
			Assert.Equal("LAME", saved.encoders[0].name);
			Assert.Equal(4, saved.encoderPriority);
			Assert.Equal(Configuration.kSkip, saved.overwrite);
			Assert.Equal(Configuration.kDelete, saved.broken);
			Assert.True(saved.useProxy);
			Assert.Equal("127.0.0.1", saved.proxyUrl);
			Assert.Equal("8880", saved.proxyPort);
			Assert.Equal("%2 - %1", saved.defaultPattern);
			// Save must also refresh the main window's encoder list, not only the file.
			Assert.Equal("LAME", Ui.Get<ListBox>(main, "listBoxEncoders").Items[0]);
			main.Close();
		}

		[Fact]
		public void SaveDropsUnnamedEncodersAndDeletedModesAndTakesTheMarkedDefault()
		{
			Encoder before = Configuration.LoadConfig().encoders[0];
			Form1 main = Configure(delegate(EncodeConfiguration dialog)
			{
				Ui.On(dialog, delegate
				{
					dialog.tabControl.SelectedIndex = 2;
					Ui.Get<ListView>(dialog, "ModesList").Items[1].Selected = true;
					Ui.Get<Button>(dialog, "buttonModeDelete").PerformClick();
				});
				// BeginInvoke posts the click without waiting for it, so this thread can go on to
				// find and fill the ModeEdit dialog the click opens.
				dialog.BeginInvoke(new MethodInvoker(Ui.Get<Button>(dialog, "buttonModeNew").PerformClick));
				ModeEdit mode = Ui.WaitFor<ModeEdit>();
				Ui.On(mode, delegate
				{
					mode.textBoxName.Text = "Fast";
					mode.textBoxParameter.Text = "-b 96";
					mode.checkBoxDefaultMode.Checked = true;
					Ui.Get<Button>(mode, "buttonOK").PerformClick();
				});
				// The modes list should go from three modes to two after the delete, then back to
				// three once Fast is added.
				Ui.Until(dialog, () => Ui.Get<ListView>(dialog, "ModesList").Items.Count == 3);
				Ui.On(dialog, delegate
				{
					// The new encoder keeps its default name, so Save must drop it: the file's two
					// encoders stay two.
					Ui.Get<Button>(dialog, "buttonNew").PerformClick();
					Ui.Get<Button>(dialog, "Save").PerformClick();
				});
			});

			Configuration saved = Configuration.LoadConfig();
			Assert.Equal(2, saved.encoders.Length);
			Assert.DoesNotContain(saved.encoders, e => e.name == Encoder.NewEncoder);
			Encoder encoder = saved.encoders[0];
			string[] expected = { before.modes[0].name, before.modes[2].name, "Fast" };
			Assert.Equal(expected, encoder.modes.Select(m => m.name).ToArray());
			Assert.Equal("-b 96", encoder.modes[2].parameter);
			// Fast was marked as the default, and it is at index 2 after the delete.
			Assert.Equal(2, encoder.defaultMode);
			Assert.Equal(2, Ui.Get<ListBox>(main, "listBoxModes").SelectedIndex);
			main.Close();
		}

		[Fact]
		public void DoubleClickBelowTheLastModeEditsNothing()
		{
			int count = 0;
			Configure(delegate(EncodeConfiguration dialog)
			{
				Ui.On(dialog, delegate
				{
					dialog.tabControl.SelectedIndex = 2;
					ListView modes = Ui.Get<ListView>(dialog, "ModesList");
					// Two clicks at x 10 and 5 pixels above the bottom of the list, below its last
					// item.
					MouseEventArgs below = new MouseEventArgs(MouseButtons.Left, 2, 10, modes.ClientSize.Height - 5, 0);
					// OnMouseDown and OnDoubleClick are protected, so reflection raises the events
					// without real mouse input.
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(modes, new object[] { below });
					typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(modes, new object[] { EventArgs.Empty });
					count = modes.Items.Count;
					Ui.Get<Button>(dialog, "Cancel").PerformClick();
				});
			}).Close();
			Assert.Equal(3, count);
		}
	}

	public class HelperTests
	{
		/// <summary>
		/// Writes text into a zero-filled ASCII field of fixed length; text longer than length
		/// makes CopyTo throw.
		/// </summary>
		static byte[] Field(string text, int length)
		{
			byte[] field = new byte[length];
			Encoding.ASCII.GetBytes(text).CopyTo(field, 0);
			return field;
		}

		[Fact]
		public void ID3ReadsTheTagAtTheEndAndFindsNoneWithoutIt()
		{
			string file = Path.GetTempFileName();
			byte[] audio = new byte[300];
			// The fields add up to 3+30+30+30+4+29+2 = 128 bytes, with track 3 and genre 17 in the
			// last two bytes.
			byte[] tag = new[] { Field("TAG", 3), Field("Low Tide", 30), Field("The Paper Lanterns", 30),
				Field("Harbour Lights", 30), Field("1998", 4), Field("made up", 29), new byte[] { 3, 17 } }
				.SelectMany(b => b).ToArray();
			File.WriteAllBytes(file, audio.Concat(tag).ToArray());

			ID3 id3 = new ID3(file);
			Assert.True(id3.exists);
			Assert.Equal("Low Tide", id3.title);
			Assert.Equal("The Paper Lanterns", id3.artist);
			Assert.Equal("Harbour Lights", id3.album);
			Assert.Equal("1998", id3.year);
			Assert.Equal("made up", id3.comment);
			Assert.Equal(3, id3.track);
			Assert.Equal(17, id3.genre);

			// An encoder still writing the file holds it open.
			using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.Read))
			{
				// The tag must still be read while another handle has the file open for writing.
				Assert.Equal("Low Tide", new ID3(file).title);
			}

			// The last 128 bytes are now zeros, so there is no tag marker.
			File.WriteAllBytes(file, audio);
			id3 = new ID3(file);
			Assert.False(id3.exists);
			Assert.Null(id3.title);
		}

		[Fact]
		public void StreamReaderRelaysEachNonEmptyLineWithItsNameUntilTheEnd()
		{
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			Thread thread = null;
			bool ended;
			try
			{
				// The empty line and the line of spaces must not come out.
				StreamReader encoderOutput = new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes("Encoding track\n\n   \nDone\n")));
				thread = new Thread(new myStreamReader(encoderOutput, "lame").readStream);
				// A background thread cannot keep the test process alive if readStream hangs.
				thread.IsBackground = true;
				thread.Start();
				// Join returns false if the thread has not finished within ten seconds.
				ended = thread.Join(10000);
			}
			finally
			{
				// Stops a thread that is still running and gives the console its own writer back
				// before anything is asserted.
				thread.Abort();
				Console.SetOut(console);
			}
			Assert.True(ended, "readStream went on past the end of the stream");
			Assert.Equal(new[] { "lame: Encoding track", "lame: Done" },
				output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
		}
	}
}
