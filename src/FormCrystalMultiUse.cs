using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ObveZo
{
	/// <summary>
	/// One dialog for the three report commands that need a value: Search (mode 1),
	/// Go To Page (mode 2) and Zoom (mode 3). The main form reads SEARCH_TEXT_GET,
	/// GOTO_PAGE_GET or ZOOM_FACTOR_GET after it closes with OK.
	/// </summary>
	public class FormCrystalMultiUse : System.Windows.Forms.Form
	{
		public const int MODE_SEARCH = 1;
		public const int MODE_GOTO_PAGE = 2;
		public const int MODE_ZOOM = 3;
		private const int ZOOM_MIN = 25;
		private const int ZOOM_MAX = 400;

		private int nMode = MODE_SEARCH;
		private ObveZo parentForm;

		private string strSearchText = "";
		private int nGotoPage = 1;
		private int nZoomFactor = 100;

		public string SEARCH_TEXT_GET{
			get{return strSearchText;}
		}

		public int GOTO_PAGE_GET{
			get{return nGotoPage;}
		}

		public int ZOOM_FACTOR_GET{
			get{return nZoomFactor;}
		}

		////////////////////////////////////////////////////////////////////////

		private System.Windows.Forms.Label labelPrompt;
		private System.Windows.Forms.TextBox textBoxValue;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		////////////////////////////////////////////////////////////////////////
		public FormCrystalMultiUse(int mode, ObveZo parent)
		{
			InitializeComponent();

			nMode = mode;
			parentForm = parent;

			// The prompt and the title follow the mode; the limits are shown so the user
			// knows what will be accepted.
			if (nMode == MODE_SEARCH)
			{
				this.Text = "Search";
				labelPrompt.Text = "Find what:";
			}
			else if (nMode == MODE_GOTO_PAGE)
			{
				this.Text = "Go To Page";
				labelPrompt.Text = "Page number (1 - "+parentForm.REPORT_PAGES_GET+"):";
			}
			else
			{
				this.Text = "Zoom";
				labelPrompt.Text = "Zoom factor in percent ("+ZOOM_MIN+" - "+ZOOM_MAX+"):";
			}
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
			this.labelPrompt = new System.Windows.Forms.Label();
			this.textBoxValue = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelPrompt
			// 
			this.labelPrompt.Location = new System.Drawing.Point(12, 12);
			this.labelPrompt.Name = "labelPrompt";
			this.labelPrompt.Size = new System.Drawing.Size(270, 16);
			this.labelPrompt.TabIndex = 0;
			// 
			// textBoxValue
			// 
			this.textBoxValue.Location = new System.Drawing.Point(12, 32);
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.Size = new System.Drawing.Size(270, 20);
			this.textBoxValue.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(126, 64);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(207, 64);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// FormCrystalMultiUse
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(294, 99);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.labelPrompt,
																		  this.textBoxValue,
																		  this.buttonOK,
																		  this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormCrystalMultiUse";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}
		#endregion
		////////////////////////////////////////////////////////////////////////
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Input that cannot be used is refused with a message, and the dialog stays open
			// because DialogResult is only set when the value is good.
			if (nMode == MODE_SEARCH)
			{
				if (textBoxValue.Text.Trim().Length == 0)
				{
					MessageBox.Show("Please enter the text to search for.", this.Text);
					return;
				}
				strSearchText = textBoxValue.Text;
			}
			else if (nMode == MODE_GOTO_PAGE)
			{
				if (!ReadNumber(1, parentForm.REPORT_PAGES_GET, ref nGotoPage))
				{
					return;
				}
			}
			else
			{
				if (!ReadNumber(ZOOM_MIN, ZOOM_MAX, ref nZoomFactor))
				{
					return;
				}
			}
			this.DialogResult = DialogResult.OK;
		}
		////////////////////////////////////////////////////////////////////////
		private bool ReadNumber(int nMin, int nMax, ref int nValue)
		{
			int nRead = 0;
			try
			{
				nRead = Int32.Parse(textBoxValue.Text.Trim());
			}
			catch(Exception)
			{
				nRead = nMin - 1;
			}

			if (nRead < nMin || nRead > nMax)
			{
				MessageBox.Show("Please enter a whole number from "+nMin+" to "+nMax+".", this.Text);
				textBoxValue.Focus();
				return false;
			}
			nValue = nRead;
			return true;
		}
	}//end of class
}//end of namespace
