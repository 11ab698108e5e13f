/*
 * Records video through the viewer's menus and toolbar, answering the compressor and save dialogs
 * from a timer. It then checks the status bar, which controls are enabled while recording, the
 * saved compressor setting and the written file's header. Each test sets up its dialog answers
 * before the click that opens the dialogs, because the click pumps messages and the dialogs appear
 * during it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Talrelor.BlueWater.Camera.Properties;
using TIS.Imaging;
using Xunit;

namespace Talrelor.Camera.Tests
{
	public class RecordingTests
	{
		[Fact]
		public void RecordsAnAviWithTheChosenCompressorUntilStopped()
		{
			string avi = Ui.TempFile(".avi");
			using(CameraViewer viewer = Ui.Start())
			{
				// The compressor dialog is expected twice before the save dialog: the first answer
				// picks Motion JPEG between two OK presses, and the second answer only accepts.
				var captions = Ui.Answer(dialog =>
				{
					Ui.Press("OK")(dialog);
					dialog.Controls.OfType<ListBox>().Single().SelectedItem = "Motion JPEG";
					Ui.Press("OK")(dialog);
				}, Ui.Press("OK"), Ui.SaveAs(avi));
				Ui.Click(viewer, "startRecordingToolStripMenuItem");
				Assert.Equal(new[] { "Select AVI Compressor", "Select AVI Compressor", "Save As" }, captions);
				Assert.Equal("Recording: On", Ui.Item(viewer, "recordingToolStripStatusLabel").Text);
				// Pumps for half a second so frames are written before recording stops.
				Ui.Pump(500);
				Ui.Click(viewer, "stopRecordingToolStripButton");
				Assert.Equal("Recording: Off", Ui.Item(viewer, "recordingToolStripStatusLabel").Text);
				Assert.True(Ui.Camera(viewer).LiveVideoRunning);
				viewer.Close();
			}
			// This is read after the viewer has closed, so it checks the compressor name the
			// settings hold afterwards.
			Assert.Equal("Motion JPEG", Settings.Default.AviCompressorName);
			byte[] file = File.ReadAllBytes(avi);
			// A RIFF file starts with "RIFF" and then a little-endian 32-bit size that counts
			// every byte after those first eight.
			Assert.Equal("RIFF", Encoding.ASCII.GetString(file, 0, 4));
			Assert.Equal(file.Length - 8, BitConverter.ToInt32(file, 4));
			Assert.Equal("MJPG", Encoding.ASCII.GetString(file, 112, 4));
			Assert.InRange(BitConverter.ToInt32(file, 48), 2, 100);
		}

		[Fact]
		public void CancelInTheCompressorDialogRecordsWithTheFirstCompressor()
		{
			using(CameraViewer viewer = Ui.Start())
			{
				var captions = Ui.Answer(Ui.Press("Cancel"), Ui.Press("OK"), Ui.SaveAs(Ui.TempFile(".avi")));
				// Clicking the recording status label starts recording, so the cancelled
				// compressor dialog, the next dialog and the save dialog give three captions; the
				// second click on the label stops recording.
				Ui.Click(viewer, "recordingToolStripStatusLabel");
				Assert.Equal(3, captions.Count);
				Ui.Click(viewer, "recordingToolStripStatusLabel");
				viewer.Close();
			}
			Assert.Equal("Uncompressed", Settings.Default.AviCompressorName);
		}

		[Fact]
		public void WhileRecordingOnlyStopAndTheCrosshairAnswer()
		{
			// With a compressor name already saved, here in lower case, only the save dialog is
			// expected.
			using(CameraViewer viewer = Ui.Start(saved => saved.AviCompressorName = "uncompressed"))
			{
				ICImagingControl camera = Ui.Camera(viewer);
				var captions = Ui.Answer(Ui.SaveAs(Ui.TempFile(".avi")));
				Ui.Click(viewer, "startRecordingToolStripButton");
				Assert.Single(captions);
				foreach(string name in new[] { "startRecordingToolStripMenuItem", "pauseToolStripButton", "liveToolStripMenuItem",
				                               "refreshNowToolStripButton", "copyToolStripButton", "saveImageToolStripMenuItem",
				                               "cameraOptionsToolStripMenuItem", "displayToolStripStatusLabel" })
					Assert.False(Ui.Item(viewer, name).Enabled, name);
				Assert.True(Ui.Item(viewer, "stopRecordingToolStripMenuItem").Enabled);
				Assert.True(Ui.Item(viewer, "cursorToolStripMenuItem").Enabled);
				Ui.MouseDown(camera, camera.Width / 2, camera.Height / 2);
				// Cursor positions are in image pixels, so the middle of the control lands near x
				// 320, give or take one pixel.
				Assert.InRange(viewer.CursorPosition.X, 319, 321);

				Ui.Click(viewer, "stopRecordingToolStripMenuItem");
				foreach(string name in new[] { "startRecordingToolStripButton", "pauseToolStripMenuItem", "copyToolStripMenuItem", "cameraOptionsToolStripMenuItem" })
					Assert.True(Ui.Item(viewer, name).Enabled, name);
				Assert.False(Ui.Item(viewer, "stopRecordingToolStripButton").Enabled);
			}
		}
	}
}
