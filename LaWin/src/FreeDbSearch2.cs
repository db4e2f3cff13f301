/*
 * Builds one name per FreeDB track from the configured defaultPattern and shows the names with the
 * album and artist. OK publishes the array through Form1.newTrackNames and closes, while Cancel
 * closes without touching that field.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LaWin
{
	/// <summary>
	/// Shows the tracks of an album found on FreeDB, named by the configuration's defaultPattern
	/// (%1 title, %2 artist, %3 album, %4 track no.). OK hands the names on in Form1.newTrackNames.
	/// </summary>
	public class FreeDbSearch2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labelArtist;
		private System.Windows.Forms.Label labelAlbum;
		private System.Windows.Forms.ListBox listBoxNames;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string[] names;

		public FreeDbSearch2(string[] tracks, string album, string artist)
		{
			InitializeComponent();
			labelAlbum.Text = album;
			labelArtist.Text = artist;

			// The configuration is read again here, so a pattern saved after the main window
			// loaded still applies.
			string pattern = Configuration.LoadConfig().defaultPattern;
			names = new string[tracks.Length];
			for (int i = 0; i < tracks.Length; ++i)
			{
				// For example, pattern "%4 %2 - %3 - %1" with track "Static", artist "Static
				// Orchard", album "Paper Moons" and i = 2 gives "03 Static Orchard - Paper Moons -
				// Static". The replacements run in order, so a %2, %3 or %4 inside a track title
				// is replaced as well.
				names[i] = pattern.Replace("%1", tracks[i]).Replace("%2", artist).Replace("%3", album).Replace("%4", (i + 1).ToString("00"));
			}
			listBoxNames.Items.AddRange(names);
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.labelArtist = new System.Windows.Forms.Label();
			this.labelAlbum = new System.Windows.Forms.Label();
			this.listBoxNames = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(24, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Artist:";
			// 
			// labelArtist
			// 
			this.labelArtist.Location = new System.Drawing.Point(104, 16);
			this.labelArtist.Name = "labelArtist";
			this.labelArtist.Size = new System.Drawing.Size(424, 16);
			this.labelArtist.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(24, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Album:";
			// 
			// labelAlbum
			// 
			this.labelAlbum.Location = new System.Drawing.Point(104, 40);
			this.labelAlbum.Name = "labelAlbum";
			this.labelAlbum.Size = new System.Drawing.Size(424, 16);
			this.labelAlbum.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(24, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "New track names:";
			// 
			// listBoxNames
			// 
			this.listBoxNames.Location = new System.Drawing.Point(24, 96);
			this.listBoxNames.Name = "listBoxNames";
			this.listBoxNames.Size = new System.Drawing.Size(504, 212);
			this.listBoxNames.TabIndex = 5;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(144, 328);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(128, 23);
			this.buttonOK.TabIndex = 6;
			this.buttonOK.Text = "&Use these names";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(296, 328);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(96, 23);
			this.buttonCancel.TabIndex = 7;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FreeDbSearch2
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(552, 368);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.listBoxNames,
																		  this.label3,
																		  this.labelAlbum,
																		  this.label2,
																		  this.labelArtist,
																		  this.label1});
			this.Name = "FreeDbSearch2";
			this.Text = "FreeDB Album Tracks";
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			Form1.newTrackNames = names;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
