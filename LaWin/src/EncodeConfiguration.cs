/*
 * A settings dialog that loads the stored Configuration, shows its general, prompt, encoder and
 * FreeDB values in controls, and writes them back when Save is clicked. Encoder editing relies on
 * the Encoders list rows matching conf.encoders index for index, with curIndex naming the encoder
 * whose values the edit fields currently show. Before another encoder is displayed with
 * DisplayEncoderDetails, SaveEncoderDetails copies the fields back into the current one. While an
 * encoder is being edited, its modes live only as ModesList rows, and a trailing " *" on a name
 * marks the default mode. Save stores everything, drops encoders still named Encoder.NewEncoder,
 * writes the configuration, closes, and asks mainWindow to refresh. Cancel and Escape close
 * without writing anything.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LaWin
{
	/// <summary>
	/// Displays a configuration form, where the user can set default encoders etc.
	/// </summary>
	public class EncodeConfiguration : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox EncoderName;
		private System.Windows.Forms.TextBox EncodeCommandLine;
		private System.Windows.Forms.TextBox Extensions;
		private System.Windows.Forms.TextBox DecodeCommandLine;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;

		/// <summary>
		/// Column 0 of ModesList holds the mode name, including the " *" default marker when
		/// present, and column 1 holds the parameter.
		/// </summary>
		private System.Windows.Forms.ColumnHeader ModeName;
		private System.Windows.Forms.ColumnHeader ModeParameter;

		/// <summary>
		/// Row i of this list stands for conf.encoders[i], and the code that adds and removes
		/// encoders keeps the two in step.
		/// </summary>
		private System.Windows.Forms.ListBox Encoders;
		private System.Windows.Forms.Button Save;
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.ListView ModesList;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.CheckBox encodeConsoleInput;
		private System.Windows.Forms.CheckBox decodeConsoleInput;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		

		private System.Windows.Forms.CheckBox checkSoundOnCompletion;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.GroupBox groupBox3;
		public System.Windows.Forms.TabControl tabControl ;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.GroupBox groupBoxOverwrite;
		private System.Windows.Forms.GroupBox groupBox4;

		// Prompt settings
		private System.Windows.Forms.RadioButton radioOverwritePrompt;
		private System.Windows.Forms.RadioButton radioOverwriteOverwrite;
		private System.Windows.Forms.RadioButton radioOverwriteSkip;
		private System.Windows.Forms.RadioButton radioBrokenLeave;
		private System.Windows.Forms.RadioButton radioBrokenDelete;
		private System.Windows.Forms.RadioButton radioBrokenPrompt;
		private System.Windows.Forms.TabPage tabPageGeneral;
		private System.Windows.Forms.Button buttonModeNew;
		private System.Windows.Forms.Button buttonModeDelete;
		private System.Windows.Forms.Button buttonModeEdit;
		/// <summary>
		/// The designer sets Maximum to 5 and leaves the minimum at 0, so stored priorities must
		/// fall within 0..5.
		/// </summary>
		private System.Windows.Forms.TrackBar trackBarPriority;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.CheckBox checkBoxReadHeaders;
		private System.Windows.Forms.CheckBox checkBoxInheritPriority;
		private System.Windows.Forms.Label labelEncoderPriority;
		private System.Windows.Forms.Label labelLowest;
		private System.Windows.Forms.Label labelRealtime;
		private System.Windows.Forms.VScrollBar vScrollBarMode;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.GroupBox groupBox7;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.GroupBox groupBox8;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.CheckBox checkBoxUseProxy;
		private System.Windows.Forms.TextBox textBoxProxyURL;
		private System.Windows.Forms.TextBox textBoxProxyPort;
		private System.Windows.Forms.TextBox textBoxFreeDBServerURL;
		private System.Windows.Forms.TextBox textBoxPattern;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label25;

		/// <summary>
		/// This is the last mouse-down position inside ModesList, used by the double-click handler.
		/// </summary>
		private int X ;
		private int Y ;

		/// <summary>
		/// While this is true, Encoders_SelectedIndexChanged ignores selection changes, so
		/// RemoveCurrentEncoder can shift rows without the edit fields being saved into another
		/// encoder.
		/// </summary>
		bool inDelete = false;
		// index of encoder set in the editing form
		int curIndex = 0;
		// end prompt settings

		Configuration conf = null;
		/// <summary>
		/// A reference to the main form.
		/// </summary>
		public Form1 mainWindow = null; 

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// This only builds the controls; EncodeConfiguration_Load fills them with data.
		/// </summary>
		public EncodeConfiguration()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing)
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EncodeConfiguration));
			this.EncoderName = new System.Windows.Forms.TextBox();
			this.EncodeCommandLine = new System.Windows.Forms.TextBox();
			this.Extensions = new System.Windows.Forms.TextBox();
			this.DecodeCommandLine = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Encoders = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.ModesList = new System.Windows.Forms.ListView();
			this.ModeName = new System.Windows.Forms.ColumnHeader();
			this.ModeParameter = new System.Windows.Forms.ColumnHeader();
			this.Save = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.encodeConsoleInput = new System.Windows.Forms.CheckBox();
			this.decodeConsoleInput = new System.Windows.Forms.CheckBox();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageGeneral = new System.Windows.Forms.TabPage();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label18 = new System.Windows.Forms.Label();
			this.checkBoxReadHeaders = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.labelLowest = new System.Windows.Forms.Label();
			this.labelRealtime = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.checkBoxInheritPriority = new System.Windows.Forms.CheckBox();
			this.labelEncoderPriority = new System.Windows.Forms.Label();
			this.trackBarPriority = new System.Windows.Forms.TrackBar();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label14 = new System.Windows.Forms.Label();
			this.checkSoundOnCompletion = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.groupBoxOverwrite = new System.Windows.Forms.GroupBox();
			this.radioOverwritePrompt = new System.Windows.Forms.RadioButton();
			this.radioOverwriteOverwrite = new System.Windows.Forms.RadioButton();
			this.radioOverwriteSkip = new System.Windows.Forms.RadioButton();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.radioBrokenLeave = new System.Windows.Forms.RadioButton();
			this.radioBrokenDelete = new System.Windows.Forms.RadioButton();
			this.radioBrokenPrompt = new System.Windows.Forms.RadioButton();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.vScrollBarMode = new System.Windows.Forms.VScrollBar();
			this.buttonModeEdit = new System.Windows.Forms.Button();
			this.buttonModeDelete = new System.Windows.Forms.Button();
			this.buttonModeNew = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonNew = new System.Windows.Forms.Button();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.checkBoxUseProxy = new System.Windows.Forms.CheckBox();
			this.textBoxProxyURL = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.textBoxProxyPort = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.textBoxFreeDBServerURL = new System.Windows.Forms.TextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.textBoxPattern = new System.Windows.Forms.TextBox();
			this.label20 = new System.Windows.Forms.Label();
			this.groupBox9 = new System.Windows.Forms.GroupBox();
			this.label21 = new System.Windows.Forms.Label();
			this.label22 = new System.Windows.Forms.Label();
			this.label23 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.tabControl.SuspendLayout();
			this.tabPageGeneral.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarPriority)).BeginInit();
			this.tabPage1.SuspendLayout();
			this.groupBoxOverwrite.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.SuspendLayout();
			// 
			// EncoderName
			// 
			this.EncoderName.Location = new System.Drawing.Point(256, 32);
			this.EncoderName.Name = "EncoderName";
			this.EncoderName.Size = new System.Drawing.Size(88, 20);
			this.EncoderName.TabIndex = 11;
			this.EncoderName.Text = "EncoderName";
			// 
			// EncodeCommandLine
			// 
			this.EncodeCommandLine.Location = new System.Drawing.Point(296, 96);
			this.EncodeCommandLine.Name = "EncodeCommandLine";
			this.EncodeCommandLine.Size = new System.Drawing.Size(224, 20);
			this.EncodeCommandLine.TabIndex = 15;
			this.EncodeCommandLine.Text = "EncodeCommandLine";
			this.EncodeCommandLine.TextChanged += new System.EventHandler(this.EncodeCommandLine_TextChanged);
			// 
			// Extensions
			// 
			this.Extensions.Location = new System.Drawing.Point(256, 64);
			this.Extensions.Name = "Extensions";
			this.Extensions.Size = new System.Drawing.Size(88, 20);
			this.Extensions.TabIndex = 13;
			this.Extensions.Text = "Extensions";
			// 
			// DecodeCommandLine
			// 
			this.DecodeCommandLine.Location = new System.Drawing.Point(296, 128);
			this.DecodeCommandLine.Name = "DecodeCommandLine";
			this.DecodeCommandLine.Size = new System.Drawing.Size(224, 20);
			this.DecodeCommandLine.TabIndex = 16;
			this.DecodeCommandLine.Text = "EncodeCommandLine";
			this.DecodeCommandLine.TextChanged += new System.EventHandler(this.DecodeCommandLine_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(168, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Encoder Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Encoders
			// 
			this.Encoders.Location = new System.Drawing.Point(32, 56);
			this.Encoders.Name = "Encoders";
			this.Encoders.Size = new System.Drawing.Size(120, 108);
			this.Encoders.TabIndex = 0;
			this.Encoders.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Encoders_KeyDown);
			this.Encoders.SelectedIndexChanged += new System.EventHandler(this.Encoders_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "Supported Encoders";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(168, 168);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 16);
			this.label3.TabIndex = 7;
			this.label3.Text = "Modes:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(168, 128);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 16);
			this.label4.TabIndex = 8;
			this.label4.Text = "Decode Commandline:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(168, 96);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(128, 16);
			this.label5.TabIndex = 9;
			this.label5.Text = "Encode Commandline:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(168, 64);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Extension(s):";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ModesList
			// 
			this.ModesList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.ModeName,
																						this.ModeParameter});
			this.ModesList.FullRowSelect = true;
			this.ModesList.GridLines = true;
			this.ModesList.ImeMode = System.Windows.Forms.ImeMode.On;
			this.ModesList.LabelEdit = true;
			this.ModesList.Location = new System.Drawing.Point(256, 160);
			this.ModesList.Name = "ModesList";
			this.ModesList.Size = new System.Drawing.Size(216, 112);
			this.ModesList.TabIndex = 20;
			this.ModesList.View = System.Windows.Forms.View.Details;
			this.ModesList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ModesList_KeyDown);
			this.ModesList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ModesList_MouseDown);
			this.ModesList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ModesList_KeyPress);
			this.ModesList.DoubleClick += new System.EventHandler(this.ModesList_DoubleClick);
			// 
			// ModeName
			// 
			this.ModeName.Text = "Mode Name";
			this.ModeName.Width = 110;
			// 
			// ModeParameter
			// 
			this.ModeParameter.Text = "Parameter";
			this.ModeParameter.Width = 83;
			// 
			// Save
			// 
			this.Save.Location = new System.Drawing.Point(184, 357);
			this.Save.Name = "Save";
			this.Save.Size = new System.Drawing.Size(80, 24);
			this.Save.TabIndex = 6;
			this.Save.Text = "&Save";
			this.Save.Click += new System.EventHandler(this.Save_Click);
			this.Save.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Save_KeyDown);
			// 
			// Cancel
			// 
			this.Cancel.Location = new System.Drawing.Point(304, 357);
			this.Cancel.Name = "Cancel";
			this.Cancel.Size = new System.Drawing.Size(88, 24);
			this.Cancel.TabIndex = 7;
			this.Cancel.Text = "&Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			this.Cancel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cancel_KeyDown);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(40, 210);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(112, 16);
			this.label8.TabIndex = 13;
			this.label8.Text = "Available variables:";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(56, 232);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(100, 16);
			this.label9.TabIndex = 14;
			this.label9.Text = "$mode";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(56, 248);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(100, 16);
			this.label10.TabIndex = 15;
			this.label10.Text = "$infilename";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(56, 264);
			this.label11.Name = "label11";
			this.label11.TabIndex = 16;
			this.label11.Text = "$outfilename";
			// 
			// encodeConsoleInput
			// 
			this.encodeConsoleInput.Location = new System.Drawing.Point(360, 32);
			this.encodeConsoleInput.Name = "encodeConsoleInput";
			this.encodeConsoleInput.Size = new System.Drawing.Size(200, 24);
			this.encodeConsoleInput.TabIndex = 12;
			this.encodeConsoleInput.Text = "Use console input on encode";
			// 
			// decodeConsoleInput
			// 
			this.decodeConsoleInput.Location = new System.Drawing.Point(360, 64);
			this.decodeConsoleInput.Name = "decodeConsoleInput";
			this.decodeConsoleInput.Size = new System.Drawing.Size(184, 24);
			this.decodeConsoleInput.TabIndex = 14;
			this.decodeConsoleInput.Text = "Use console input on decode";
			// 
			// tabControl
			// 
			this.tabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.tabPageGeneral,
																					 this.tabPage1,
																					 this.tabPage2,
																					 this.tabPage3});
			this.tabControl.Location = new System.Drawing.Point(0, 8);
			this.tabControl.Multiline = true;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(568, 336);
			this.tabControl.TabIndex = 19;
			this.tabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl_KeyDown);
			// 
			// tabPageGeneral
			// 
			this.tabPageGeneral.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.groupBox6,
																						 this.groupBox5});
			this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabPageGeneral.Name = "tabPageGeneral";
			this.tabPageGeneral.Size = new System.Drawing.Size(560, 310);
			this.tabPageGeneral.TabIndex = 2;
			this.tabPageGeneral.Text = "General Settings";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label18,
																					this.checkBoxReadHeaders});
			this.groupBox6.Location = new System.Drawing.Point(24, 160);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(504, 128);
			this.groupBox6.TabIndex = 4;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Scanning of wav headers";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(248, 16);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(248, 104);
			this.label18.TabIndex = 3;
			this.label18.Text = "The .wav headers are by default read when a file is added to the list in order to" +
				" get information about the file. For already compressed files, the decoder is fi" +
				"rst run until it has output the wav header, which is then read. The decode procr" +
				"ess normally runs quickly, but depending on the encoder involved can sometimes sl" +
				"ow down the adding of files to the list.";
			// 
			// checkBoxReadHeaders
			// 
			this.checkBoxReadHeaders.Location = new System.Drawing.Point(32, 32);
			this.checkBoxReadHeaders.Name = "checkBoxReadHeaders";
			this.checkBoxReadHeaders.Size = new System.Drawing.Size(224, 24);
			this.checkBoxReadHeaders.TabIndex = 2;
			this.checkBoxReadHeaders.Text = "Read headers when adding files to list";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.labelLowest,
																					this.labelRealtime,
																					this.label7,
																					this.checkBoxInheritPriority,
																					this.labelEncoderPriority,
																					this.trackBarPriority});
			this.groupBox5.Location = new System.Drawing.Point(24, 24);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(504, 120);
			this.groupBox5.TabIndex = 3;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Priority";
			// 
			// labelLowest
			// 
			this.labelLowest.Location = new System.Drawing.Point(120, 88);
			this.labelLowest.Name = "labelLowest";
			this.labelLowest.Size = new System.Drawing.Size(48, 23);
			this.labelLowest.TabIndex = 5;
			this.labelLowest.Text = "Lowest";
			// 
			// labelRealtime
			// 
			this.labelRealtime.Location = new System.Drawing.Point(216, 88);
			this.labelRealtime.Name = "labelRealtime";
			this.labelRealtime.Size = new System.Drawing.Size(56, 23);
			this.labelRealtime.TabIndex = 4;
			this.labelRealtime.Text = "Realtime";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(296, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(192, 80);
			this.label7.TabIndex = 3;
			this.label7.Text = "Setting to a low priority will make it easier to perform other tasks while a tran" +
				"sformation is running in the background. A higher priority will cause the transf" +
				"ormation to run slightly faster.";
			// 
			// checkBoxInheritPriority
			// 
			this.checkBoxInheritPriority.Location = new System.Drawing.Point(32, 24);
			this.checkBoxInheritPriority.Name = "checkBoxInheritPriority";
			this.checkBoxInheritPriority.Size = new System.Drawing.Size(208, 24);
			this.checkBoxInheritPriority.TabIndex = 2;
			this.checkBoxInheritPriority.Text = "Encoders inherit priority from LaWin";
			this.checkBoxInheritPriority.CheckedChanged += new System.EventHandler(this.checkBoxInheritPriority_CheckedChanged);
			// 
			// labelEncoderPriority
			// 
			this.labelEncoderPriority.Location = new System.Drawing.Point(32, 64);
			this.labelEncoderPriority.Name = "labelEncoderPriority";
			this.labelEncoderPriority.TabIndex = 1;
			this.labelEncoderPriority.Text = "Encoder &Priority:";
			// 
			// trackBarPriority
			// 
			this.trackBarPriority.Location = new System.Drawing.Point(136, 56);
			this.trackBarPriority.Maximum = 5;
			this.trackBarPriority.Name = "trackBarPriority";
			this.trackBarPriority.Size = new System.Drawing.Size(104, 50);
			this.trackBarPriority.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.groupBox3,
																				   this.label14,
																				   this.checkSoundOnCompletion,
																				   this.groupBox2,
																				   this.groupBox1,
																				   this.label12,
																				   this.label13,
																				   this.groupBoxOverwrite});
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(560, 310);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Prompt Settings";
			// 
			// groupBox3
			// 
			this.groupBox3.Location = new System.Drawing.Point(216, 248);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(328, 3);
			this.groupBox3.TabIndex = 22;
			this.groupBox3.TabStop = false;
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label14.Location = new System.Drawing.Point(16, 240);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(192, 16);
			this.label14.TabIndex = 21;
			this.label14.Text = "After the transformation is finished:";
			// 
			// checkSoundOnCompletion
			// 
			this.checkSoundOnCompletion.Location = new System.Drawing.Point(32, 264);
			this.checkSoundOnCompletion.Name = "checkSoundOnCompletion";
			this.checkSoundOnCompletion.Size = new System.Drawing.Size(160, 24);
			this.checkSoundOnCompletion.TabIndex = 20;
			this.checkSoundOnCompletion.Text = "Play sound on completion";
			// 
			// groupBox2
			// 
			this.groupBox2.Location = new System.Drawing.Point(368, 136);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(176, 2);
			this.groupBox2.TabIndex = 19;
			this.groupBox2.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(304, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(240, 2);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(16, 16);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(320, 23);
			this.label12.TabIndex = 10;
			this.label12.Text = "If destination file already exists when transforming:";
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label13.Location = new System.Drawing.Point(16, 128);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(400, 16);
			this.label13.TabIndex = 14;
			this.label13.Text = "After a transform is interrupted (through skipping or error):";
			// 
			// groupBoxOverwrite
			// 
			this.groupBoxOverwrite.Controls.AddRange(new System.Windows.Forms.Control[] {
																							this.radioOverwritePrompt,
																							this.radioOverwriteOverwrite,
																							this.radioOverwriteSkip,
																							this.groupBox4});
			this.groupBoxOverwrite.Name = "groupBoxOverwrite";
			this.groupBoxOverwrite.Size = new System.Drawing.Size(592, 344);
			this.groupBoxOverwrite.TabIndex = 23;
			this.groupBoxOverwrite.TabStop = false;
			// 
			// radioOverwritePrompt
			// 
			this.radioOverwritePrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioOverwritePrompt.Location = new System.Drawing.Point(32, 40);
			this.radioOverwritePrompt.Name = "radioOverwritePrompt";
			this.radioOverwritePrompt.Size = new System.Drawing.Size(168, 24);
			this.radioOverwritePrompt.TabIndex = 11;
			this.radioOverwritePrompt.Text = "Prompt asking what to do.";
			// 
			// radioOverwriteOverwrite
			// 
			this.radioOverwriteOverwrite.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioOverwriteOverwrite.Location = new System.Drawing.Point(32, 64);
			this.radioOverwriteOverwrite.Name = "radioOverwriteOverwrite";
			this.radioOverwriteOverwrite.Size = new System.Drawing.Size(224, 24);
			this.radioOverwriteOverwrite.TabIndex = 12;
			this.radioOverwriteOverwrite.Text = "Automatically overwrite existing file.";
			// 
			// radioOverwriteSkip
			// 
			this.radioOverwriteSkip.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioOverwriteSkip.Location = new System.Drawing.Point(32, 88);
			this.radioOverwriteSkip.Name = "radioOverwriteSkip";
			this.radioOverwriteSkip.Size = new System.Drawing.Size(216, 24);
			this.radioOverwriteSkip.TabIndex = 13;
			this.radioOverwriteSkip.Text = "Automatically skip to the next file.";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.radioBrokenLeave,
																					this.radioBrokenDelete,
																					this.radioBrokenPrompt});
			this.groupBox4.Location = new System.Drawing.Point(-32, -40);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(680, 352);
			this.groupBox4.TabIndex = 24;
			this.groupBox4.TabStop = false;
			// 
			// radioBrokenLeave
			// 
			this.radioBrokenLeave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioBrokenLeave.Location = new System.Drawing.Point(64, 240);
			this.radioBrokenLeave.Name = "radioBrokenLeave";
			this.radioBrokenLeave.Size = new System.Drawing.Size(200, 24);
			this.radioBrokenLeave.TabIndex = 17;
			this.radioBrokenLeave.Text = "Leave interrupted output file.";
			// 
			// radioBrokenDelete
			// 
			this.radioBrokenDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioBrokenDelete.Location = new System.Drawing.Point(64, 216);
			this.radioBrokenDelete.Name = "radioBrokenDelete";
			this.radioBrokenDelete.Size = new System.Drawing.Size(184, 24);
			this.radioBrokenDelete.TabIndex = 16;
			this.radioBrokenDelete.Text = "Delete interrupted output file.";
			// 
			// radioBrokenPrompt
			// 
			this.radioBrokenPrompt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.radioBrokenPrompt.Location = new System.Drawing.Point(64, 192);
			this.radioBrokenPrompt.Name = "radioBrokenPrompt";
			this.radioBrokenPrompt.Size = new System.Drawing.Size(176, 24);
			this.radioBrokenPrompt.TabIndex = 15;
			this.radioBrokenPrompt.Text = "Prompt asking what to do.";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.vScrollBarMode,
																				   this.buttonModeEdit,
																				   this.buttonModeDelete,
																				   this.buttonModeNew,
																				   this.buttonDelete,
																				   this.buttonNew,
																				   this.label9,
																				   this.DecodeCommandLine,
																				   this.label10,
																				   this.encodeConsoleInput,
																				   this.decodeConsoleInput,
																				   this.label1,
																				   this.label11,
																				   this.EncodeCommandLine,
																				   this.ModesList,
																				   this.Extensions,
																				   this.Encoders,
																				   this.label6,
																				   this.label5,
																				   this.label2,
																				   this.label8,
																				   this.label3,
																				   this.label4,
																				   this.EncoderName});
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(560, 310);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Encoder Settings";
			// 
			// vScrollBarMode
			// 
			this.vScrollBarMode.Location = new System.Drawing.Point(480, 200);
			this.vScrollBarMode.Name = "vScrollBarMode";
			this.vScrollBarMode.Size = new System.Drawing.Size(26, 38);
			this.vScrollBarMode.TabIndex = 25;
			this.vScrollBarMode.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarMode_Scroll);
			// 
			// buttonModeEdit
			// 
			this.buttonModeEdit.Location = new System.Drawing.Point(328, 280);
			this.buttonModeEdit.Name = "buttonModeEdit";
			this.buttonModeEdit.Size = new System.Drawing.Size(64, 23);
			this.buttonModeEdit.TabIndex = 22;
			this.buttonModeEdit.Text = "&Edit";
			this.buttonModeEdit.Click += new System.EventHandler(this.buttonModeEdit_Click);
			// 
			// buttonModeDelete
			// 
			this.buttonModeDelete.Location = new System.Drawing.Point(408, 280);
			this.buttonModeDelete.Name = "buttonModeDelete";
			this.buttonModeDelete.Size = new System.Drawing.Size(64, 23);
			this.buttonModeDelete.TabIndex = 23;
			this.buttonModeDelete.Text = "&Delete";
			this.buttonModeDelete.Click += new System.EventHandler(this.buttonModeDelete_Click);
			// 
			// buttonModeNew
			// 
			this.buttonModeNew.Location = new System.Drawing.Point(256, 280);
			this.buttonModeNew.Name = "buttonModeNew";
			this.buttonModeNew.Size = new System.Drawing.Size(56, 23);
			this.buttonModeNew.TabIndex = 21;
			this.buttonModeNew.Text = "&New";
			this.buttonModeNew.Click += new System.EventHandler(this.buttonModeNew_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Location = new System.Drawing.Point(96, 173);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(56, 23);
			this.buttonDelete.TabIndex = 2;
			this.buttonDelete.Text = "&Delete";
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonNew
			// 
			this.buttonNew.Location = new System.Drawing.Point(32, 173);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(48, 23);
			this.buttonNew.TabIndex = 1;
			this.buttonNew.Text = "&New";
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.groupBox9,
																				   this.groupBox8,
																				   this.groupBox7});
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(560, 310);
			this.tabPage3.TabIndex = 3;
			this.tabPage3.Text = "FreeDB Settings";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label25,
																					this.label17,
																					this.label16,
																					this.textBoxProxyPort,
																					this.label15,
																					this.textBoxProxyURL,
																					this.checkBoxUseProxy});
			this.groupBox7.Location = new System.Drawing.Point(24, 24);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(512, 144);
			this.groupBox7.TabIndex = 0;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Proxy Settings";
			// 
			// checkBoxUseProxy
			// 
			this.checkBoxUseProxy.Location = new System.Drawing.Point(24, 32);
			this.checkBoxUseProxy.Name = "checkBoxUseProxy";
			this.checkBoxUseProxy.Size = new System.Drawing.Size(88, 24);
			this.checkBoxUseProxy.TabIndex = 0;
			this.checkBoxUseProxy.Text = "&Use Proxy";
			// 
			// textBoxProxyURL
			// 
			this.textBoxProxyURL.Location = new System.Drawing.Point(120, 64);
			this.textBoxProxyURL.Name = "textBoxProxyURL";
			this.textBoxProxyURL.Size = new System.Drawing.Size(120, 20);
			this.textBoxProxyURL.TabIndex = 1;
			this.textBoxProxyURL.Text = "textBox1";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 64);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(96, 16);
			this.label15.TabIndex = 2;
			this.label15.Text = "HTTP Proxy URL:";
			// 
			// textBoxProxyPort
			// 
			this.textBoxProxyPort.Location = new System.Drawing.Point(120, 96);
			this.textBoxProxyPort.Name = "textBoxProxyPort";
			this.textBoxProxyPort.Size = new System.Drawing.Size(88, 20);
			this.textBoxProxyPort.TabIndex = 3;
			this.textBoxProxyPort.Text = "textBox2";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(16, 96);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(96, 23);
			this.label16.TabIndex = 4;
			this.label16.Text = "HTTP Proxy Port:";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(272, 88);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(224, 48);
			this.label17.TabIndex = 5;
			this.label17.Text = "If you don\'t know what the correct settings are, look at the settings in your Int" +
				"ernet Browser (IE / Mozilla etc).";
			// 
			// groupBox8
			// 
			this.groupBox8.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label19,
																					this.textBoxFreeDBServerURL,
																					this.label20,
																					this.textBoxPattern});
			this.groupBox8.Location = new System.Drawing.Point(24, 184);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(360, 104);
			this.groupBox8.TabIndex = 1;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Misc. Settings";
			// 
			// textBoxFreeDBServerURL
			// 
			this.textBoxFreeDBServerURL.Location = new System.Drawing.Point(160, 32);
			this.textBoxFreeDBServerURL.Name = "textBoxFreeDBServerURL";
			this.textBoxFreeDBServerURL.Size = new System.Drawing.Size(168, 20);
			this.textBoxFreeDBServerURL.TabIndex = 0;
			this.textBoxFreeDBServerURL.Text = "textBox3";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(16, 32);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(112, 23);
			this.label19.TabIndex = 2;
			this.label19.Text = "FreeDB Server URL:";
			// 
			// textBoxPattern
			// 
			this.textBoxPattern.Location = new System.Drawing.Point(160, 64);
			this.textBoxPattern.Name = "textBoxPattern";
			this.textBoxPattern.Size = new System.Drawing.Size(168, 20);
			this.textBoxPattern.TabIndex = 0;
			this.textBoxPattern.Text = "textBox4";
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(16, 64);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(136, 23);
			this.label20.TabIndex = 1;
			this.label20.Text = "Default filenaming pattern:";
			// 
			// groupBox9
			// 
			this.groupBox9.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label21,
																					this.label22,
																					this.label23,
																					this.label24});
			this.groupBox9.Location = new System.Drawing.Point(408, 184);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new System.Drawing.Size(128, 104);
			this.groupBox9.TabIndex = 14;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "Formatting Tags";
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(16, 40);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(100, 16);
			this.label21.TabIndex = 6;
			this.label21.Text = "%2 - Artist";
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(16, 24);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(100, 16);
			this.label22.TabIndex = 5;
			this.label22.Text = "%1 - Title";
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(16, 72);
			this.label23.Name = "label23";
			this.label23.TabIndex = 11;
			this.label23.Text = "%4 - Track no.";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(16, 56);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(100, 16);
			this.label24.TabIndex = 7;
			this.label24.Text = "%3 - Album";
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(272, 16);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(224, 64);
			this.label25.TabIndex = 6;
			this.label25.Text = "In order to retrieve album information, the program fetches the information from " +
				"the internet, using the same protocol as web browsers use. If you are behind a f" +
				"irewall, you may need to enter proxy settings here. ";
			// 
			// EncodeConfiguration
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(560, 394);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tabControl,
																		  this.Save,
																		  this.Cancel});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EncodeConfiguration";
			this.ShowInTaskbar = false;
			this.Text = "Configuration";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EncodeConfiguration_KeyDown);
			this.Load += new System.EventHandler(this.EncodeConfiguration_Load);
			this.tabControl.ResumeLayout(false);
			this.tabPageGeneral.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBarPriority)).EndInit();
			this.tabPage1.ResumeLayout(false);
			this.groupBoxOverwrite.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox8.ResumeLayout(false);
			this.groupBox9.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the details of the given encoder in the editing controls.
		/// </summary>
		private void DisplayEncoderDetails(Encoder e)
		{
			EncoderName.Text = e.name;
			Extensions.Text = e.extensions;
			EncodeCommandLine.Text = e.enccmdline;
			DecodeCommandLine.Text = e.deccmdline;
			encodeConsoleInput.Checked = e.encconsolein;
			decodeConsoleInput.Checked = e.decconsolein;

			// Existing rows are discarded here, so any pending edits in ModesList must already be
			// stored by SaveEncoderDetails before this is called.
			Mode[] modes = e.modes;
			ModesList.Items.Clear();
			for (int i = 0; i < modes.Length; ++i)
			{
				string name = modes[i].name;
				// Modes with both name and parameter empty are not shown, but defaultMode is still
				// compared against the array index.
				if (name.Length > 0 || modes[i].parameter.Length > 0)
				{
					// SaveEncoderDetails strips this marker again and turns the row's position
					// back into defaultMode.
					if (e.defaultMode == i)
					{
						name += " *";
					}
					ModesList.Items.Add(new ListViewItem(new string [] {name, modes[i].parameter}));
				}
			}
			Debugger.Debug("modes list size " + ModesList.Items.Count);
		}
		
		private void EncodeConfiguration_Load(object sender, System.EventArgs e)
		{
			// Every change made in this dialog goes into this object, and it reaches storage only
			// through Save_Click.
			conf = Configuration.LoadConfig();

			// Rows are added in array order, which sets up the row-to-index match the rest of the
			// class depends on.
			foreach (Encoder encoder in conf.encoders)
			{
				Encoders.Items.Add(encoder.name);
			}
			// This needs at least one loaded encoder. curIndex is already 0, so the resulting
			// SelectedIndexChanged does not call UpdateEncoderList.
			Encoders.SelectedIndex = 0;
			// Because the selection change above does nothing, the first encoder is shown directly
			// here.
			DisplayEncoderDetails(conf.encoders[0]);

			// fill in prompt settings
			if (conf.broken != null)
			{
				// If the stored string matches none of the constants, no radio button is checked,
				// and Save then leaves the stored value unchanged.
				radioBrokenDelete.Checked = conf.broken.Equals(Configuration.kDelete);
				radioBrokenLeave.Checked = conf.broken.Equals(Configuration.kLeave);
				radioBrokenPrompt.Checked = conf.broken.Equals(Configuration.kPrompt);
			}
			// A null overwrite setting leaves all three overwrite radio buttons unchecked.
			if (conf.overwrite != null)
			{
				radioOverwriteOverwrite.Checked = conf.overwrite.Equals(Configuration.kOverwrite);
				radioOverwritePrompt.Checked = conf.overwrite.Equals(Configuration.kPrompt);
				radioOverwriteSkip.Checked = conf.overwrite.Equals(Configuration.kSkip);
			}
			checkSoundOnCompletion.Checked = conf.completionSound;
			// Setting Checked from false to true fires checkBoxInheritPriority_CheckedChanged,
			// which disables the priority slider so it matches the loaded setting.
			checkBoxInheritPriority.Checked = conf.inheritPriority;
			checkBoxReadHeaders.Checked = conf.readHeaders;
			// TrackBar throws if the stored value is outside its 0..5 range.
			trackBarPriority.Value = conf.encoderPriority;
			textBoxFreeDBServerURL.Text = conf.freeDBUrl;
			textBoxProxyPort.Text = conf.proxyPort;
			textBoxProxyURL.Text = conf.proxyUrl;
			checkBoxUseProxy.Checked = conf.useProxy;
			textBoxPattern.Text = conf.defaultPattern;
			// end prompt settings
		}

		/// <summary>
		/// Values are copied from the controls into conf in the same layout that
		/// EncodeConfiguration_Load used to read them.
		/// </summary>
		private void Save_Click(object sender, System.EventArgs e)
		{
			// save prompt settings
			if (radioBrokenDelete.Checked)
			{
				conf.broken = Configuration.kDelete;
			}
			if (radioBrokenLeave.Checked)
			{
				conf.broken = Configuration.kLeave;
			}
			if (radioBrokenPrompt.Checked)
			{
				conf.broken = Configuration.kPrompt;
			}
			if (radioOverwriteOverwrite.Checked)
			{
				conf.overwrite = Configuration.kOverwrite;
			}
			if (radioOverwritePrompt.Checked)
			{
				conf.overwrite = Configuration.kPrompt;
			}
			if (radioOverwriteSkip.Checked)
			{
				conf.overwrite = Configuration.kSkip;
			}
			// The priority is saved even while inheriting has disabled the slider.
			conf.encoderPriority = trackBarPriority.Value;
			conf.completionSound = checkSoundOnCompletion.Checked;
			conf.inheritPriority = checkBoxInheritPriority.Checked;
			conf.readHeaders = checkBoxReadHeaders.Checked;
			conf.freeDBUrl = textBoxFreeDBServerURL.Text;
			conf.proxyPort = textBoxProxyPort.Text;
			conf.proxyUrl = textBoxProxyURL.Text;
			conf.useProxy = checkBoxUseProxy.Checked;
			conf.defaultPattern = textBoxPattern.Text;
			// end prompt settings

			SaveEncoderDetails(conf.encoders[curIndex]);
			
			// The fields of the shown encoder have just been written back, so a new encoder that
			// the user renamed away from Encoder.NewEncoder is kept. Only untouched new entries
			// are filtered out.
			ArrayList encoderList = new ArrayList(conf.encoders);
			// While (at least one) empty encoder exists, remove it
			bool removedEncoder;
			// Entries are removed one at a time and the scan restarts after each one, because
			// removing from an ArrayList during foreach breaks the enumeration. Every encoder
			// still named Encoder.NewEncoder is dropped from what gets saved.
			do
			{
				removedEncoder = false;
				foreach (Encoder encoder in encoderList)
				{
					if (encoder.name == Encoder.NewEncoder)
					{
						encoderList.Remove(encoder);
						removedEncoder = true;
						break;
					}
				}
			}
			while (removedEncoder);
			// The filtered list replaces the array, so the positions of the remaining encoders
			// shift down past each removed entry.
			conf.encoders = (Encoder[])encoderList.ToArray(typeof(Encoder));
			
			Configuration.SaveConfig(conf);
			Close();

			// mainWindow must have been assigned before Save is clicked, because it is
			// dereferenced here after the form has closed.
			mainWindow.UpdateFormWithConfig();
		}

		/// <summary>
		/// Nothing is written, so every edit made in this session, including added or deleted
		/// encoders, is lost.
		/// </summary>
		private void Cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// This copies the edit fields into the given encoder and rebuilds its modes array from the
		/// ModesList rows in their displayed order. Reordering rows with the scrollbar therefore
		/// changes the stored order.
		/// </summary>
		private void SaveEncoderDetails(Encoder e)
		{
			e.name = EncoderName.Text;
			e.extensions = Extensions.Text;
			e.enccmdline = EncodeCommandLine.Text;
			e.deccmdline = DecodeCommandLine.Text;
			e.encconsolein = encodeConsoleInput.Checked;
			e.decconsolein = decodeConsoleInput.Checked;

			ArrayList theModes = new ArrayList();

			foreach (ListViewItem item in ModesList.Items)
			{
				ListViewItem.ListViewSubItemCollection subItems = item.SubItems;
				// Only the name is trimmed, so the " *" marker is found even when surrounded by
				// spaces. The parameter in subItems[1] is stored exactly as typed.
				string modename = subItems[0].Text.Trim();
				// A trailing " *" marks the default mode. defaultMode takes the index the mode is
				// about to get; with rows "a", "b *" it becomes 1. If no row is marked,
				// defaultMode keeps its previous value.
				if (modename.EndsWith(" *"))
				{
					modename = modename.Substring(0, modename.Length - 2);
					e.defaultMode = theModes.Count;
				}
				// A mode with an empty name is dropped, even if it has a parameter.
				if (modename.Length > 0)
				{
					theModes.Add(new Mode(modename, subItems[1].Text));
				}
			}
			// The old modes array is replaced entirely, so rows deleted from the list are gone
			// from the encoder.
			e.modes = (Mode[])theModes.ToArray(typeof(Mode));
		}

		/// <summary>
		/// This is called when the list selection moves away from curIndex. It stores the old
		/// encoder, then switches curIndex and the fields to the newly selected one.
		/// </summary>
		private void UpdateEncoderList()
		{
			// The fields still show the previously selected encoder; they are stored before
			// another one is displayed.
			if (curIndex != -1)
			{
				SaveEncoderDetails(conf.encoders[curIndex]);
			}
			// This refreshes the list text in case the stored encoder was renamed.
			Encoders.Items[curIndex] = conf.encoders[curIndex].name;
			// By the time the handler runs, SelectedIndex already holds the new selection, while
			// curIndex still names the old one.
			int index = Encoders.SelectedIndex;

			// A list row with no backing encoder gets a blank Encoder appended.
			if (index >= conf.encoders.Length)
			{
				ArrayList encoderList = new ArrayList(conf.encoders);
				encoderList.Add(new Encoder());
				conf.encoders = (Encoder[])(encoderList.ToArray(typeof(Encoder)));
			}
			// curIndex changes only after the array has a slot at index, so later saves always
			// land in an existing encoder.
			curIndex = index;
			DisplayEncoderDetails(conf.encoders[index]);
		}

		private void Encoders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Selections that equal curIndex are ignored too, such as the one set in
			// EncodeConfiguration_Load.
			if (!inDelete)
			{
				if (curIndex != Encoders.SelectedIndex)
				{
					UpdateEncoderList();
				}
			}
		}

		private void buttonNew_Click(object sender, System.EventArgs e)
		{
			// The item count before adding is the index the new row will take, for example 3 when
			// three encoders exist.
			int newIndex = Encoders.Items.Count;
			Encoders.Items.Add(Encoder.NewEncoder);

			// This fires SelectedIndexChanged, and UpdateEncoderList then saves the previous
			// encoder's edits and appends the blank Encoder. The length check below only adds one
			// if that did not happen.
			Encoders.SelectedIndex = newIndex;
			if (conf.encoders.Length <= newIndex)
			{
				ArrayList encoderList = new ArrayList(conf.encoders);
				encoderList.Add(new Encoder());
				conf.encoders = (Encoder[])(encoderList.ToArray(typeof(Encoder)));
			}
			// Setting curIndex and redisplaying here gives the same result whether or not the
			// selection handler already did so.
			curIndex = newIndex;
			DisplayEncoderDetails(conf.encoders[newIndex]);
		}

		/// <summary>
		/// This deletes the selected encoder from both the array and the list, then selects a
		/// neighbouring row and shows it.
		/// </summary>
		private void RemoveCurrentEncoder()
		{
			// Load and Save index conf.encoders directly, so at least one encoder must remain.
			if (Encoders.Items.Count < 2)
			{
				MessageBox.Show("Error: unable to delete last encoder!", "My Application", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// This suppresses SelectedIndexChanged while rows shift, so the fields, which still
			// show the deleted encoder, are not saved into whichever encoder gets selected next.
			inDelete = true;
			// This local shadows the field; the field is only updated once the list and array
			// agree again.
			int curIndex = Encoders.SelectedIndex;
			if (curIndex != -1)
			{
				ArrayList encoderList = new ArrayList(conf.encoders);
				// The array entry is removed before the list row, so both drop the same index and
				// stay aligned.
				encoderList.RemoveAt(curIndex);
				conf.encoders = (Encoder[])(encoderList.ToArray(typeof(Encoder)));
				Debugger.Debug("new encoders size = " + conf.encoders.Length);
			}
			Encoders.Items.RemoveAt(curIndex);
			// If the last row was deleted, the previous one is selected instead. With 3 rows,
			// deleting index 2 leaves 2 rows and selects 1.
			if (curIndex >= Encoders.Items.Count)
			{
				--curIndex;
			}
			// This fires SelectedIndexChanged, but inDelete is still true, so the handler does
			// nothing and the fields are refreshed explicitly on the next line.
			Encoders.SelectedIndex = curIndex;
			DisplayEncoderDetails(conf.encoders[curIndex]);
			this.curIndex = curIndex;
			inDelete = false;
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			RemoveCurrentEncoder();
		}

		private void Encoders_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete and Backspace both delete the selected encoder, with the same last-encoder
			// guard as the Delete button.
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				RemoveCurrentEncoder();
			}
		}

		private void EncodeConfiguration_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Debugger.Debug("keydown: " + e.KeyCode);
			// Without KeyPreview the form only sees keys when it has focus itself, so Escape is
			// also handled on the tab control and the buttons. Closing this way does not save.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void tabControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Debugger.Debug("tabcontrol keypress: " + e.KeyCode);
			// This repeats the form's Escape handling for when the tab control has focus.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void Save_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Debugger.Debug("save keypress: " + e.KeyCode);
			// This repeats the form's Escape handling for when the Save button has focus, and it
			// closes without saving.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void Cancel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			Debugger.Debug("cancel keypress: " + e.KeyCode);
			// This repeats the form's Escape handling for when the Cancel button has focus.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void EncodeCommandLine_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void DecodeCommandLine_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Removing rows changes only ModesList; the encoder's modes array is rebuilt from the list
		/// the next time SaveEncoderDetails runs.
		/// </summary>
		private void buttonModeDelete_Click(object sender, System.EventArgs e)
		{
			// Going backwards keeps the remaining indexes valid, since each removal shrinks
			// SelectedItems.
			for (int i = ModesList.SelectedItems.Count - 1; i >= 0 ; --i)
			{
				ModesList.SelectedItems[i].Remove();
			}
		}

		/// <summary>
		/// The slider and its labels are greyed out while priority is inherited, but the slider
		/// keeps its value.
		/// </summary>
		private void checkBoxInheritPriority_CheckedChanged(object sender, System.EventArgs e)
		{
			if (checkBoxInheritPriority.Checked)
			{
				labelEncoderPriority.Enabled = false;
				trackBarPriority.Enabled = false;
				labelLowest.Enabled = false;
				labelRealtime.Enabled = false;
			}
			else
			{
				labelEncoderPriority.Enabled = true;
				trackBarPriority.Enabled = true;
				labelLowest.Enabled = true;
				labelRealtime.Enabled = true;
			}
		}

		/// <summary>
		/// This builds a list row from the ModeEdit dialog's fields. When the default box is
		/// checked, the " *" marker is first stripped from every existing row, so at most one row
		/// stays marked. For example, rows "a *" and "b" plus a new default "c" become "a", "b", "c
		/// *".
		/// </summary>
		private ListViewItem GetNewMode(ModeEdit ed)
		{
			string name = ed.textBoxName.Text;
			if (ed.checkBoxDefaultMode.Checked)
			{
				name += " *";
				ListViewItem li;
				string mode;
				// remove all "... *" references
				for (int i = 0; i < ModesList.Items.Count; ++i)
				{
					li = ModesList.Items[i];
					mode = li.SubItems[0].Text;
					if (mode.EndsWith(" *"))
					{
						ModesList.Items[i].SubItems[0].Text = mode.Substring(0, mode.Length-2);
					}
				}
			}
			return new ListViewItem(new string[]{name, ed.textBoxParameter.Text});
		}

		private void buttonModeNew_Click(object sender, System.EventArgs e)
		{
			ModeEdit me = new ModeEdit();
			// A row is added only when the dialog returns OK. Any other result leaves the list
			// unchanged.
			if (me.ShowDialog(this) == DialogResult.OK)
			{
				ModesList.Items.Add(GetNewMode(me));
			}
		}

		private void EditMode(ListViewItem i)
		{
			// The dialog is prefilled with the row's current texts. In EditMode the old row is
			// still in the list when GetNewMode clears markers, and its replacement then carries
			// the new marker.
			ModeEdit me = new ModeEdit(i.SubItems[0].Text, i.SubItems[1].Text, false);
			// The edited item replaces the old one at the same index.
			if (me.ShowDialog(this) == DialogResult.OK)
			{
				ModesList.Items[i.Index] = GetNewMode(me);
			}
		}

		private void buttonModeEdit_Click(object sender, System.EventArgs e)
		{
			// Editing needs exactly one selected row. With none or several selected, the button
			// does nothing.
			if (ModesList.SelectedItems.Count == 1)
			{
				EditMode(ModesList.SelectedItems[0]);
			}
		}

		// le magic scrollbar algorithm
		private void vScrollBarMode_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			Debugger.Debug("Scroll type: " + e.Type);
			ListView.SelectedListViewItemCollection selitems = ModesList.SelectedItems; 
			if (selitems.Count > 0)
			{
				// Only the arrow direction is used; the scrollbar's value is ignored. Selected
				// items move up one place: the unselected item above is reinserted at the selected
				// item's old index. With A,B,C and C selected, B is removed (A,C) and reinserted
				// at 2, giving A,C,B.
				if (e.Type == ScrollEventType.SmallDecrement)
				{
					Debugger.Debug("decrementing");
					// Going top-down, a selected neighbour is never swapped, so a contiguous
					// selection moves as one block.
					for (int i = 0; i < selitems.Count; ++i)
					{
						int index = selitems[i].Index;
						if (index > 0)
						{
							ListViewItem other = ModesList.Items[index-1];
							if (!other.Selected)
							{
								other.Remove();
								ModesList.Items.Insert(index, other);
							}
						}
					}
				}
				else if (e.Type == ScrollEventType.SmallIncrement)
				{
					Debugger.Debug ("incrementing - count=" + ModesList.Items.Count);
					// Moving down mirrors moving up: it goes bottom-up, and the unselected item
					// below a selected one is reinserted at the selected item's old index. With
					// A,B,C and A selected, B is removed (A,C) and inserted at 0, giving B,A,C.
					for (int i = selitems.Count-1; i >= 0; --i)
					{
						int index = selitems[i].Index;
						// The last row cannot move further down, so it is skipped.
						if (index < ModesList.Items.Count-1)
						{
							ListViewItem other = ModesList.Items[index+1];
							if (!other.Selected)
							{
								other.Remove();
								ModesList.Items.Insert(index, other);
							}
						}
					}
				}

			}
		}
		// le end.
		private void ModesList_DoubleClick(object sender, System.EventArgs e)
		{
			// DoubleClick carries no position, so the point of the last MouseDown is used.
			ListViewItem i = ModesList.GetItemAt(X,Y) ;
			// A double-click on empty space finds no item, and nothing happens.
			if (i != null)
			{
				EditMode(i);
			}
		}

		private void ModesList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// These are client coordinates within ModesList, which is what GetItemAt expects.
			X = e.X ;
			Y = e.Y ;
		}

		private void ModesList_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		
		}

		private void ModesList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete and Backspace remove every selected mode row, just like the mode Delete
			// button.
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
			{
				// This goes backwards for the same reason as the Delete button.
				for (int i = ModesList.SelectedItems.Count - 1 ; i >= 0 ; --i)
				{
                    ModesList.SelectedItems[i].Remove();
				}
			}
		}
	}
}
