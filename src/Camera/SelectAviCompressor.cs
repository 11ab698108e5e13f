/*
 * A modal picker for the recording compressor. The caller assigns AviCompressors, whose setter
 * fills the list with each compressor's name, and then shows the dialog. Double-click, OK and
 * Enter (OK is the AcceptButton) all run okButton_Click. That handler either keeps the dialog open
 * with an error or stores the selected name and closes the dialog with OK. Cancel and Escape close
 * it through the cancel button's DialogResult and leave the name empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TIS.Imaging;
using Talrelor.BlueWater.Camera.Properties;

namespace Talrelor.Camera
{
	/// <summary>
	/// Lets the user choose the compressor for AVI recording from those the camera offers.
	/// </summary>
	public class SelectAviCompressor : Form
	{
		#region Fields
		private ListBox aviCompressorListBox;
		private Button okButton;
		private Button cancelButton;

		private AviCompressor[] aviCompressors;
		private String aviCompressorName;
		#endregion

		#region Constructor
		public SelectAviCompressor()
		{
			InitializeComponent();
			this.aviCompressorName = String.Empty;
		}
		#endregion

		#region Designer
		private void InitializeComponent()
		{
			this.aviCompressorListBox = new ListBox();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.SuspendLayout();
			// 
			// aviCompressorListBox
			// 
			this.aviCompressorListBox.Location = new Point(12, 12);
			this.aviCompressorListBox.Name = "aviCompressorListBox";
			this.aviCompressorListBox.Size = new Size(260, 95);
			this.aviCompressorListBox.DoubleClick += new EventHandler(this.okButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new Point(116, 117);
			this.okButton.Name = "okButton";
			this.okButton.Size = new Size(75, 23);
			this.okButton.Text = "OK";
			this.okButton.Click += new EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(197, 117);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.Text = "Cancel";
			// 
			// SelectAviCompressor
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(284, 152);
			this.Controls.Add(this.aviCompressorListBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectAviCompressor";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Select AVI Compressor";
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Properties
		public AviCompressor[] AviCompressors
		{
			get
			{
				return this.aviCompressors;
			}
			set
			{
				this.aviCompressors = value;
				// Clearing first makes a new assignment replace the list instead of appending to
				// it; only names are listed, so the choice comes back as a string.
				this.aviCompressorListBox.Items.Clear();
				foreach(AviCompressor compressor in this.aviCompressors)
					this.aviCompressorListBox.Items.Add(compressor.Name);
			}
		}

		/// <summary>
		/// The chosen compressor's name; empty unless the dialog was closed with OK.
		/// </summary>
		public String AviCompressorName
		{
			get
			{
				return this.aviCompressorName;
			}
		}
		#endregion

		#region Controls_Events
		/// <summary>
		/// OK with no compressor chosen shows an error and leaves the dialog open.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			if(this.aviCompressorListBox.SelectedItem == null)
			{
				MessageBox.Show(Resources.ErrorAviCompressorRequired,
				                this.Text,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return;
			}
			// Setting DialogResult on a form shown modally closes it, so no explicit Close is
			// needed.
			this.aviCompressorName = (String)this.aviCompressorListBox.SelectedItem;
			this.DialogResult = DialogResult.OK;
		}
		#endregion
	}
}
