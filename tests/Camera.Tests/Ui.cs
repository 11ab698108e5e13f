using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using Talrelor.BlueWater.Camera.Properties;
using TIS.Imaging;
using Xunit;

// Windows Forms under Mono wants one UI thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talrelor.Camera.Tests
{
	/// <summary>
	/// Drives the real viewer as a user would: its menus, toolbar and status bar, and the modal
	/// dialogs it opens, answered from a timer while they are up.
	/// </summary>
	internal static class Ui
	{
		/// <summary>Starts the viewer on fresh settings that hold a saved camera, and what <paramref name="saved"/> sets.</summary>
		public static CameraViewer Start(Action<Settings> saved = null)
		{
			Settings.Default.Reset();
			Settings.Default.DeviceName = "Simulated Camera 1";
			if(saved != null)
				saved(Settings.Default);
			return Run();
		}

		/// <summary>Starts the viewer as Program does, on the settings as they are.</summary>
		public static CameraViewer Run()
		{
			CameraViewer viewer = new CameraViewer();
			viewer.Show();
			Pump();
			return viewer;
		}

		public static void Pump(int milliseconds = 200)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			do
				Application.DoEvents();
			while(DateTime.Now < end);
		}

		/// <summary>Answers the modal dialogs that open next, one answer each, in turn; returns their captions.</summary>
		public static List<string> Answer(params Action<Form>[] answers)
		{
			List<string> captions = new List<string>();
			HashSet<Form> answered = new HashSet<Form>();
			Timer timer = new Timer { Interval = 150 };
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Modal && !answered.Contains(form));
				if(dialog == null)
					return;
				answered.Add(dialog);
				captions.Add(dialog.Text);
				Action<Form> answer = answers[captions.Count - 1];
				dialog.BeginInvoke(new MethodInvoker(() => answer(dialog)));
				if(captions.Count == answers.Length)
					timer.Dispose();
			};
			timer.Start();
			return captions;
		}

		public static Action<Form> Press(string buttonText)
		{
			return dialog => dialog.Controls.OfType<Button>().First(button => button.Text == buttonText).PerformClick();
		}

		/// <summary>Types a file name into the save dialog and presses Save.</summary>
		public static Action<Form> SaveAs(string fileName)
		{
			return dialog =>
			{
				dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
				Press("Save")(dialog);
			};
		}

		/// <summary>Fills the camera settings dialog's video format and presses OK.</summary>
		public static Action<Form> ChooseFormat(string videoFormat)
		{
			return dialog =>
			{
				dialog.Controls.Find("videoFormatComboBox", false)[0].Text = videoFormat;
				Press("OK")(dialog);
			};
		}

		public static ToolStripItem Item(Form viewer, string name)
		{
			return viewer.Controls.OfType<ToolStrip>().SelectMany(strip => All(strip.Items)).First(item => item.Name == name);
		}

		public static void Click(Form viewer, string name)
		{
			Item(viewer, name).PerformClick();
			Pump();
		}

		public static ICImagingControl Camera(Form viewer)
		{
			return viewer.Controls.OfType<ICImagingControl>().Single();
		}

		/// <summary>A mouse press on the picture at a point of the control.</summary>
		public static void MouseDown(Control control, int x, int y)
		{
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		}

		/// <summary>A digest of what the control shows.</summary>
		public static string Picture(Control control)
		{
			using(Bitmap bitmap = new Bitmap(control.Width, control.Height))
			using(MemoryStream stream = new MemoryStream())
			{
				control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
				bitmap.Save(stream, ImageFormat.Bmp);
				return Convert.ToBase64String(SHA1.Create().ComputeHash(stream.ToArray()));
			}
		}

		public static string TempFile(string extension)
		{
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
		}

		private static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
		{
			foreach(ToolStripItem item in items)
			{
				yield return item;
				ToolStripDropDownItem menu = item as ToolStripDropDownItem;
				if(menu != null)
					foreach(ToolStripItem child in All(menu.DropDownItems))
						yield return child;
			}
		}
	}
}
