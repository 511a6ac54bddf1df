using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObveZo
{
	/// <summary>
	/// The About window: name, version and folder of the program, and a link that sends
	/// the main form's web panel to the home page. It is shown modeless.
	/// </summary>
	public class FormHelpAbout : System.Windows.Forms.Form
	{
		private ObveZo parentForm;

		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelFolder;
		private System.Windows.Forms.LinkLabel linkLabelHome;
		private System.Windows.Forms.Button buttonClose;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		////////////////////////////////////////////////////////////////////////
		public FormHelpAbout(ObveZo parent)
		{
			InitializeComponent();

			parentForm = parent;
			labelVersion.Text = "Version " + Application.ProductVersion;
			labelFolder.Text = "Installed in: " + parentForm.APPLICATION_FOLDER_GET;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
			this.labelName = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelFolder = new System.Windows.Forms.Label();
			this.linkLabelHome = new System.Windows.Forms.LinkLabel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.labelName.Location = new System.Drawing.Point(12, 12);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(370, 24);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "ObveZo";
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(12, 40);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(370, 16);
			this.labelVersion.TabIndex = 1;
			// 
			// labelFolder
			// 
			this.labelFolder.Location = new System.Drawing.Point(12, 60);
			this.labelFolder.Name = "labelFolder";
			this.labelFolder.Size = new System.Drawing.Size(370, 32);
			this.labelFolder.TabIndex = 2;
			// 
			// linkLabelHome
			// 
			this.linkLabelHome.Location = new System.Drawing.Point(12, 96);
			this.linkLabelHome.Name = "linkLabelHome";
			this.linkLabelHome.Size = new System.Drawing.Size(200, 16);
			this.linkLabelHome.TabIndex = 3;
			this.linkLabelHome.TabStop = true;
			this.linkLabelHome.Text = "ObveZo home page";
			this.linkLabelHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelHome_LinkClicked);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(307, 120);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 4;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// FormHelpAbout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(394, 155);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelName,
																		  this.labelVersion,
																		  this.labelFolder,
																		  this.linkLabelHome,
																		  this.buttonClose});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormHelpAbout";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About ObveZo";
			this.ResumeLayout(false);

		}
		#endregion
		////////////////////////////////////////////////////////////////////////
		private void linkLabelHome_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The main form's web panel goes to the home page, and falls back to the local
			// help page when that cannot be reached.
			parentForm.Navigate();
		}
		////////////////////////////////////////////////////////////////////////
		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}//end of class
}//end of namespace
