/*
 * Lets the user search the online FreeDB album index by keywords and pick one album whose track
 * names are then fetched. DoSearch runs on a worker thread: it downloads the HTML result page,
 * scrapes each album link into an id, artist, title and genre, and fills the list view through
 * Invoke. Choosing a row, by button or double-click, starts GetTracks in the same thread field;
 * GetTracks sends a CDDB read request, collects the track titles and hands them to FreeDbSearch2.
 * Search and Use only start a worker when that field holds no live thread, and Stop and Cancel
 * abort it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using System.Threading;
using System.Diagnostics;
using System.Net;

namespace LaWin
{
	/// <summary>
	/// One scraped search hit. DoSearch copies its four fields into a list row in the column order
	/// id, artist, title, genre.
	/// </summary>
	internal class Album
	{
		public string id;
		public string artist;
		public string title;
		public string genre;
	}

	/// <summary>
	/// Zusammenfassung für FreeDbSearch.
	/// </summary>
	public class FreeDbSearch : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox textBoxSearchString;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button buttonApply;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Button buttonStopSearch;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds the worker running DoSearch or GetTracks. It is null before the first search and
		/// after Stop.
		/// </summary>
		private Thread thread = null;

		public FreeDbSearch()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBoxSearchString = new System.Windows.Forms.TextBox();
			this.buttonSearch = new System.Windows.Forms.Button();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.buttonApply = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.buttonStopSearch = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			this.SuspendLayout();
			// 
			// textBoxSearchString
			// 
			this.textBoxSearchString.Location = new System.Drawing.Point(104, 24);
			this.textBoxSearchString.Name = "textBoxSearchString";
			this.textBoxSearchString.Size = new System.Drawing.Size(256, 20);
			this.textBoxSearchString.TabIndex = 0;
			this.textBoxSearchString.Text = "";
			this.textBoxSearchString.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSearchString_KeyDown);
			// 
			// buttonSearch
			// 
			this.buttonSearch.Location = new System.Drawing.Point(368, 24);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.TabIndex = 1;
			this.buttonSearch.Text = "&Search";
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnHeader1,
																						this.columnHeader2,
																						this.columnHeader3,
																						this.columnHeader4});
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(24, 64);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(504, 248);
			this.listView1.TabIndex = 2;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Id";
			this.columnHeader1.Width = 50;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Artist";
			this.columnHeader2.Width = 170;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Title";
			this.columnHeader3.Width = 200;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Genre";
			// 
			// buttonApply
			// 
			this.buttonApply.Enabled = false;
			this.buttonApply.Location = new System.Drawing.Point(144, 328);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(128, 23);
			this.buttonApply.TabIndex = 3;
			this.buttonApply.Text = "&Use selected Album";
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(296, 328);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(96, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Search string:";
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 364);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						  this.statusBarPanel1});
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(552, 22);
			this.statusBar1.TabIndex = 6;
			// 
			// statusBarPanel1
			// 
			this.statusBarPanel1.Width = 530;
			// 
			// buttonStopSearch
			// 
			this.buttonStopSearch.Enabled = false;
			this.buttonStopSearch.Location = new System.Drawing.Point(456, 24);
			this.buttonStopSearch.Name = "buttonStopSearch";
			this.buttonStopSearch.Size = new System.Drawing.Size(72, 24);
			this.buttonStopSearch.TabIndex = 7;
			this.buttonStopSearch.Text = "S&top";
			this.buttonStopSearch.Click += new System.EventHandler(this.buttonStopSearch_Click);
			// 
			// FreeDbSearch
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(552, 386);
			this.ControlBox = false;
			this.Controls.Add(this.buttonStopSearch);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApply);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.buttonSearch);
			this.Controls.Add(this.textBoxSearchString);
			this.Name = "FreeDbSearch";
			this.Text = "FreeDB Album Search";
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs on the worker thread, so every read or write of a control goes through Invoke.
		/// </summary>
		private void DoSearch() {
			Invoke(new MethodInvoker(delegate { SetStatus("Connecting to FreeDB database ..."); }));


			string search = (string)Invoke(new Func<string>(delegate { return textBoxSearchString.Text; }));
			string dbg="";
			// A blank search string passes a local file path as GetPage's second argument instead
			// of an empty string.
			if (search.Trim().Length == 0) {
				dbg="c:\\testdata.txt"; 
			}
			string uri = "http://www.freedb.org/freedb_search.php?words=";
			uri += WebUtility.UrlEncode(search);
			uri += "&allfields=NO&fields=artist&fields=title";
			uri += "&fields=track";
			uri += "&allcats=YES&grouping=none";
			


			string s="";
			try {
				s = GetWebPage.GetPage(uri,dbg);
			}
			catch(Exception err) {
				// On a failed download the buttons are restored and the list keeps its previous
				// rows, because Clear only runs after a successful download.
				Invoke(new MethodInvoker(delegate {
					SetStatus("Error connecting to FreeDB database - check proxy settings.");
					Debugger.Debug("Error connecting to FreeDB - " + err.Message);
					buttonSearch.Enabled = true;
					buttonStopSearch.Enabled = false;
				}));
				return;
				
			}

			
			string albumLink = "http://www.freedb.org/freedb_search_fmt.php?cat=";
			string ids = "&id=";
			string lookfor = "?cat=";

			int start = 0;

			Invoke(new MethodInvoker(listView1.Items.Clear));
			// Scrapes each hit by position. For
			// "...freedb_search_fmt.php?cat=rock&id=ab12cd34\">Artist / Title</a>", the genre is
			// the text between "?cat=" and "&id=" ("rock"). The id is the 8 characters after
			// "&id=". The artist is the link text up to one character before the first "/"
			// ("Artist"). The title runs from after the "/" up to "</a>" (" Title", keeping its
			// leading space).
			while(start != -1) {
				start = s.IndexOf(albumLink,start);
				if (start == -1) break;
				start = s.IndexOf(lookfor,start);
				if (start == -1) break;
				Album a = new Album();
				int id = s.IndexOf(ids,start);
				a.id = s.Substring(id + 4,8);
				if (start == -1) break;
				a.genre = s.Substring(start + 5,id - start - 5);
				start = id + 4;

				// Skips the 8 id characters plus two more, which places start at the link text.
				start += 10;
				if (start >=  s.Length) break;
				int slash = s.IndexOf("/",start);
				int linkEnd = s.IndexOf("</a>",start);
				if (slash != -1 && linkEnd != -1) {
					
					a.artist = s.Substring(start,slash-start-1);
					// Hits whose text begins with a font tag are skipped. Start stays just past
					// the id, so the next search continues from there.
					if (a.artist.StartsWith("<font size=-1")) {
						continue;
					}
					a.title = s.Substring(slash + 1,linkEnd-slash-1);
					start = linkEnd + 4;
					// Each row is added as soon as it is parsed, so rows appear while scraping is
					// still running.
					Invoke(new MethodInvoker(delegate { listView1.Items.Add(new ListViewItem(new string[] {a.id,a.artist,a.title,a.genre})); }));
			
				}

			}
			Invoke(new MethodInvoker(delegate {
				SetStatus("Search successfully completed - " + listView1.Items.Count + " albums found.");
				buttonSearch.Enabled = true;
				buttonStopSearch.Enabled = false;
			}));
		}

		private void buttonSearch_Click(object sender, System.EventArgs e)
		{
			// The Search button is disabled and Stop is enabled until the worker's final Invoke,
			// Stop, or an error restores them.
			if (thread == null || thread.IsAlive == false) {
				buttonSearch.Enabled = false;
				buttonStopSearch.Enabled = true;

				thread = new System.Threading.Thread(new ThreadStart(this.DoSearch));
				thread.Start();
			}
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Apply needs exactly one selected row. MultiSelect is off, so the count is zero or
			// one.
			if (listView1.SelectedItems.Count == 1) {
				buttonApply.Enabled = true;
			}
			else {
				buttonApply.Enabled = false;
			}
		}

		/// <summary>
		/// Runs on the worker started by UseSelected. It reads the selected row's id and genre on
		/// the UI thread, so it relies on exactly one row being selected.
		/// </summary>
		public void GetTracks() {
			string newid = "", newgenre = "";
			Invoke(new MethodInvoker(delegate {
				ListView.SelectedListViewItemCollection a = listView1.SelectedItems;
				SetStatus("Retrieving tracklist of selected album from FreeDB ...");

				newid = a[0].SubItems[0].Text;
				newgenre = a[0].SubItems[3].Text;
			}));
			
			string hostname = Dns.GetHostName();
			// Identifies the request as coming from an anonymous user at this machine's host name,
			// with the program name and version.
			string hello = "&hello=anon+" + hostname + "+LaWin+" + 0.4 + "&proto=1";

			Configuration c = Configuration.LoadConfig();
			string dhost = c.freeDBUrl;
			// A missing or blank configured server falls back to the default host. A trailing
			// slash is added so the cgi path joins correctly.
			if (dhost == null || dhost.Trim().Length == 0) {
					dhost = "http://freedb.freedb.org/";
			}
			if (!dhost.EndsWith("/")) {
				dhost += "/";
			}
			string getUri ="" +
				dhost +
				"~cddb/cddb.cgi?cmd=cddb+read+" + 
				newgenre + "+" + newid + 
				hello;
			

			Debugger.Debug("Sending request URL: " + getUri);

			StreamReader s=null;
			try {
				s = GetWebPage.GetPageStream(getUri,"");
			}
			catch(Exception err) {
				Invoke(new MethodInvoker(delegate {
					SetStatus("Error connecting to FreeDB database - check proxy settings.");
					Debugger.Debug("Error connecting to FreeDB - " + err.Message);
					buttonSearch.Enabled = true;
					buttonApply.Enabled = (listView1.SelectedItems.Count == 1);
				}));
				return;
				
			}



			ArrayList trackList = new ArrayList();

			string album = "";
			string artist = "";
			try {
				while(true) {
					string line = s.ReadLine();
					if (line == null) break;
					// Each TTITLE line adds the text after its first "=" as one track, in response
					// order. A DTITLE line splits at " / ". For "DTITLE=Foo / Bar", st=6 and
					// end=10, which gives the artist "Foo" and the album "Bar".
					if (line.IndexOf("TTITLE") != -1) {
						int start = line.IndexOf("=");
						if (start != -1) {
							trackList.Add(line.Substring(start+1));
						}
					}
					else if (line.IndexOf("DTITLE") != -1) {
						int st = line.IndexOf("=");
						int end = line.IndexOf(" / ");
						if (end != -1) {
							if (st != -1) {
								artist = line.Substring(st + 1,end-st-1);
								album = line.Substring(end + 3);
							}
						}
					}
				}
			}
			finally {
				// Closes the stream even when reading throws.
				s.Close();
			}

			// Shows the track dialog modally on the UI thread, so this Invoke blocks the worker
			// until the dialog closes. A non-null Form1.newTrackNames afterwards closes this form
			// as well.
			Invoke(new MethodInvoker(delegate {
				if (trackList.Count == 0) {
					SetStatus("Unable to find tracks for the given album in database.");
				}
				else {
					SetStatus("Successfully retrieved " + trackList.Count + 
						" tracks from database.");
					FreeDbSearch2 fs = new FreeDbSearch2(((string[])trackList.ToArray(typeof(string))),album,artist);
					fs.ShowDialog();
					if (Form1.newTrackNames != null) {
						this.Close();
					}
				}

				buttonSearch.Enabled = true;
				buttonApply.Enabled = (listView1.SelectedItems.Count == 1);
			}));
		}

		/// <summary>
		/// Shared by the Apply button and a double-click on a row.
		/// </summary>
		private void UseSelected() {
			ListView.SelectedListViewItemCollection a = listView1.SelectedItems;
			if (a.Count == 1) {
				if (thread == null || thread.IsAlive == false) {

					buttonSearch.Enabled = false;
					buttonApply.Enabled = false;

					thread = new System.Threading.Thread(new ThreadStart(this.GetTracks));
					thread.Start();
				}
			}
		}

		private void buttonApply_Click(object sender, System.EventArgs e)
		{
			UseSelected();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// kill thread if still alive
			if (thread != null && thread.IsAlive) {
				// Aborts the worker wherever it is running before the form closes.
				thread.Abort();
			}
			this.Close();
		}

		private void buttonStopSearch_Click(object sender, System.EventArgs e)
		{
			if (thread != null) {
				// Aborts the worker and clears the field so a new search can start. The buttons
				// are reset here because the worker's own closing Invoke no longer runs.
				thread.Abort();
			}
			thread = null;
			buttonSearch.Enabled = true;
			buttonStopSearch.Enabled = false;
		}

		private void SetStatus(string text) {
			// Must run on the UI thread. It prefixes a space to the text and also writes the text
			// to the debug log.
			statusBar1.Panels[0].Text = " " + text;
			Debugger.Debug("FreeDbSearch - Setting status to '" + text + "'");
		}

		private void textBoxSearchString_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter runs the search just as clicking Search does.
			if (e.KeyCode == Keys.Return) {
				buttonSearch.PerformClick();
			}
		}

		private void listView1_DoubleClick(object sender, System.EventArgs e)
		{
			UseSelected();
		}

	}
}
