/*
 * Runs LaWin's main window: at load it reads the configuration and lists the encoders, and
 * selecting an encoder lists that encoder's modes. The configuration dialog receives this form
 * through its mainWindow field. The FreeDB search returns its result through the static
 * newTrackNames field rather than a return value, and that field is read once ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace LaWin
{
	/// <summary>
	/// LaWin's main window: the configured encoders and their modes, the configuration dialog and
	/// the FreeDB album search.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ListBox listBoxEncoders;
		private System.Windows.Forms.ListBox listBoxModes;
		private System.Windows.Forms.ListBox listBoxTracks;
		private System.Windows.Forms.Button buttonConfiguration;
		private System.Windows.Forms.Button buttonFreeDb;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The track names the FreeDB search hands on; null when it was cancelled.
		/// </summary>
		public static string[] newTrackNames = null;

		/// <summary>
		/// This is the configuration last read by UpdateFormWithConfig, and listBoxEncoders indexes
		/// into its encoders array, so the list and the array must stay in the same order.
		/// </summary>
		Configuration conf = null;

		public Form1()
		{
			InitializeComponent();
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
			this.listBoxEncoders = new System.Windows.Forms.ListBox();
			this.listBoxModes = new System.Windows.Forms.ListBox();
			this.listBoxTracks = new System.Windows.Forms.ListBox();
			this.buttonConfiguration = new System.Windows.Forms.Button();
			this.buttonFreeDb = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Encoders:";
			// 
			// listBoxEncoders
			// 
			this.listBoxEncoders.Location = new System.Drawing.Point(16, 40);
			this.listBoxEncoders.Name = "listBoxEncoders";
			this.listBoxEncoders.Size = new System.Drawing.Size(160, 108);
			this.listBoxEncoders.TabIndex = 1;
			this.listBoxEncoders.SelectedIndexChanged += new System.EventHandler(this.listBoxEncoders_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(192, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(176, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Modes:";
			// 
			// listBoxModes
			// 
			this.listBoxModes.Location = new System.Drawing.Point(192, 40);
			this.listBoxModes.Name = "listBoxModes";
			this.listBoxModes.Size = new System.Drawing.Size(176, 108);
			this.listBoxModes.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 160);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Track names:";
			// 
			// listBoxTracks
			// 
			this.listBoxTracks.Location = new System.Drawing.Point(16, 184);
			this.listBoxTracks.Name = "listBoxTracks";
			this.listBoxTracks.Size = new System.Drawing.Size(352, 134);
			this.listBoxTracks.TabIndex = 5;
			// 
			// buttonConfiguration
			// 
			this.buttonConfiguration.Location = new System.Drawing.Point(384, 40);
			this.buttonConfiguration.Name = "buttonConfiguration";
			this.buttonConfiguration.Size = new System.Drawing.Size(112, 23);
			this.buttonConfiguration.TabIndex = 6;
			this.buttonConfiguration.Text = "&Configuration...";
			this.buttonConfiguration.Click += new System.EventHandler(this.buttonConfiguration_Click);
			// 
			// buttonFreeDb
			// 
			this.buttonFreeDb.Location = new System.Drawing.Point(384, 72);
			this.buttonFreeDb.Name = "buttonFreeDb";
			this.buttonFreeDb.Size = new System.Drawing.Size(112, 23);
			this.buttonFreeDb.TabIndex = 7;
			this.buttonFreeDb.Text = "&FreeDB Search...";
			this.buttonFreeDb.Click += new System.EventHandler(this.buttonFreeDb_Click);
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 336);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonFreeDb,
																		  this.buttonConfiguration,
																		  this.listBoxTracks,
																		  this.label3,
																		  this.listBoxModes,
																		  this.label2,
																		  this.listBoxEncoders,
																		  this.label1});
			this.Name = "Form1";
			this.Text = "LaWin";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// Reads the configuration and shows its encoders, the first one selected.
		/// </summary>
		public void UpdateFormWithConfig()
		{
			conf = Configuration.LoadConfig();
			listBoxEncoders.Items.Clear();
			foreach (Encoder encoder in conf.encoders)
			{
				listBoxEncoders.Items.Add(encoder.name);
			}
			// Setting the index raises SelectedIndexChanged, which fills the mode list for the
			// first encoder.
			listBoxEncoders.SelectedIndex = 0;
		}

		private void Form1_Load(object sender, System.EventArgs e)
		{
			UpdateFormWithConfig();
		}

		/// <summary>
		/// Shows the modes of the selected encoder, its default mode selected.
		/// </summary>
		private void listBoxEncoders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			listBoxModes.Items.Clear();
			// An index of -1 means no encoder is selected, and in that case the mode list stays
			// empty.
			if (listBoxEncoders.SelectedIndex == -1)
			{
				return;
			}
			Encoder encoder = conf.encoders[listBoxEncoders.SelectedIndex];
			foreach (Mode mode in encoder.modes)
			{
				listBoxModes.Items.Add(mode.name);
			}
			// A defaultMode past the last mode, such as 3 with two modes, leaves no mode selected
			// instead of throwing.
			if (encoder.defaultMode < listBoxModes.Items.Count)
			{
				listBoxModes.SelectedIndex = encoder.defaultMode;
			}
		}

		private void buttonConfiguration_Click(object sender, System.EventArgs e)
		{
			EncodeConfiguration ec = new EncodeConfiguration();
			ec.mainWindow = this;
			ec.ShowDialog();
		}

		private void buttonFreeDb_Click(object sender, System.EventArgs e)
		{
			// Clearing the field first means a search closed without choosing tracks empties the
			// track list instead of showing the earlier result.
			newTrackNames = null;
			FreeDbSearch search = new FreeDbSearch();
			search.ShowDialog();
			listBoxTracks.Items.Clear();
			if (newTrackNames != null)
			{
				listBoxTracks.Items.AddRange(newTrackNames);
			}
		}
	}
}
