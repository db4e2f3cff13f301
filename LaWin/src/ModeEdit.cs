/*
 * Collects a mode's name, parameter and default flag in a fixed-size dialog, and its input
 * controls are public so code outside the form can read what was entered. The three-argument
 * constructor pre-fills them. OK and Cancel carry DialogResult values and are the form's Accept
 * and Cancel buttons. Enter or Escape therefore closes the dialog with that result and needs no
 * click handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LaWin
{
	/// <summary>
	/// Edits the name and parameter of an encoder mode, and whether it is the default mode.
	/// </summary>
	public class ModeEdit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.TextBox textBoxName;
		public System.Windows.Forms.TextBox textBoxParameter;
		public System.Windows.Forms.CheckBox checkBoxDefaultMode;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ModeEdit()
		{
			InitializeComponent();
		}

		public ModeEdit(string name, string parameter, bool defaultMode)
		{
			InitializeComponent();
			textBoxName.Text = name;
			textBoxParameter.Text = parameter;
			checkBoxDefaultMode.Checked = defaultMode;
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
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxParameter = new System.Windows.Forms.TextBox();
			this.checkBoxDefaultMode = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(96, 16);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(176, 20);
			this.textBoxName.TabIndex = 1;
			this.textBoxName.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 20);
			this.label2.TabIndex = 2;
			this.label2.Text = "&Parameter:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxParameter
			// 
			this.textBoxParameter.Location = new System.Drawing.Point(96, 48);
			this.textBoxParameter.Name = "textBoxParameter";
			this.textBoxParameter.Size = new System.Drawing.Size(176, 20);
			this.textBoxParameter.TabIndex = 3;
			this.textBoxParameter.Text = "";
			// 
			// checkBoxDefaultMode
			// 
			this.checkBoxDefaultMode.Location = new System.Drawing.Point(96, 80);
			this.checkBoxDefaultMode.Name = "checkBoxDefaultMode";
			this.checkBoxDefaultMode.Size = new System.Drawing.Size(176, 20);
			this.checkBoxDefaultMode.TabIndex = 4;
			this.checkBoxDefaultMode.Text = "&Default mode";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(96, 112);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(184, 112);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			// 
			// ModeEdit
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(288, 152);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.buttonCancel,
																		  this.buttonOK,
																		  this.checkBoxDefaultMode,
																		  this.textBoxParameter,
																		  this.label2,
																		  this.textBoxName,
																		  this.label1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModeEdit";
			this.ShowInTaskbar = false;
			this.Text = "Mode";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
