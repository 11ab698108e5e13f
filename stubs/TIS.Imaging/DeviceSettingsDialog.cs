// Stand-in for the camera maker's imaging library (TIS.Imaging): the modal camera settings
// dialog. The video format box takes typed text too, so a format the camera lacks can be asked for.
using System.Drawing;
using System.Windows.Forms;

namespace TIS.Imaging
{
	internal class DeviceSettingsDialog : Form
	{
		private readonly ComboBox deviceComboBox = new ComboBox();
		private readonly ComboBox videoFormatComboBox = new ComboBox();

		public DeviceSettingsDialog(string[] devices, string[] videoFormats, string device, string videoFormat)
		{
			this.Text = "Device Settings";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(320, 110);

			this.deviceComboBox.Name = "deviceComboBox";
			this.deviceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.deviceComboBox.Items.AddRange(devices);
			this.deviceComboBox.SelectedIndex = device.Length > 0 ? this.deviceComboBox.Items.IndexOf(device) : 0;
			this.videoFormatComboBox.Name = "videoFormatComboBox";
			this.videoFormatComboBox.Items.AddRange(videoFormats);
			this.videoFormatComboBox.Text = videoFormat;

			Button okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 75) };
			Button cancelButton = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 75) };
			this.AcceptButton = okButton;
			this.CancelButton = cancelButton;
			this.AddRow("Camera:", this.deviceComboBox, 12);
			this.AddRow("Video format:", this.videoFormatComboBox, 42);
			this.Controls.Add(okButton);
			this.Controls.Add(cancelButton);
		}

		public string Device
		{
			get { return this.deviceComboBox.Text; }
		}

		public string VideoFormat
		{
			get { return this.videoFormatComboBox.Text; }
		}

		private void AddRow(string text, ComboBox comboBox, int top)
		{
			this.Controls.Add(new Label { Text = text, Location = new Point(10, top + 3), AutoSize = true });
			comboBox.SetBounds(100, top, 210, 21);
			this.Controls.Add(comboBox);
		}
	}
}
