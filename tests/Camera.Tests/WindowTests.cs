/*
 * Exercises the viewer's window behaviour through its menus: always-on-top, the camera options
 * dialog, the picture's shape and mouse mapping when resized, the about box, exit, and keeping the
 * window on screen. It also checks that settings are saved on close and read back at the next
 * start.
 */
using System.Drawing;
using System.Windows.Forms;
using Talrelor.BlueWater.Camera.Properties;
using TIS.Imaging;
using Xunit;

namespace Talrelor.Camera.Tests
{
	public class WindowTests
	{
		[Fact]
		public void AlwaysOnTopTogglesTheWindow()
		{
			using(CameraViewer viewer = Ui.Start())
			{
				Ui.Click(viewer, "alwaysOnTopToolStripMenuItem");
				Assert.True(viewer.TopMost);
				Ui.Click(viewer, "alwaysOnTopToolStripMenuItem");
				Assert.False(viewer.TopMost);
			}
		}

		[Fact]
		public void CameraOptionsApplyTheChosenFormatAskAgainAfterAnInvalidOneAndKeepThePause()
		{
			using(CameraViewer viewer = Ui.Start())
			{
				ICImagingControl camera = Ui.Camera(viewer);
				// A valid format is applied at once, live video keeps running, and the live
				// display is scaled to the control's width.
				Ui.Answer(Ui.ChooseFormat("RGB32 (320x240)"));
				Ui.Click(viewer, "cameraOptionsToolStripMenuItem");
				Assert.Equal(320, camera.ImageWidth);
				Assert.True(camera.LiveVideoRunning);
				Assert.Equal(camera.Width, camera.LiveDisplayWidth);

				// An invalid format brings a message box with the viewer's caption and then the
				// settings dialog again; Cancel there keeps the earlier format.
				var captions = Ui.Answer(Ui.ChooseFormat("RGB32 (100x100)"), Ui.Press("OK"), Ui.Press("Cancel"));
				Ui.Click(viewer, "cameraOptionsToolStripMenuItem");
				Assert.Equal(new[] { "Device Settings", viewer.Text, "Device Settings" }, captions);
				Assert.Equal("RGB32 (320x240)", camera.VideoFormat);
				Assert.True(camera.LiveVideoRunning);

				// Pausing first shows that accepting the options does not restart live video.
				Ui.Click(viewer, "pauseToolStripButton");
				Ui.Answer(Ui.Press("OK"));
				Ui.Click(viewer, "cameraOptionsToolStripMenuItem");
				Assert.False(camera.LiveVideoRunning);
				Assert.Equal("Display: Paused", Ui.Item(viewer, "displayToolStripStatusLabel").Text);
			}
		}

		[Fact]
		public void ResizingKeepsThePicture4By3AndTheMouseOnImagePixels()
		{
			using(CameraViewer viewer = Ui.Start())
			{
				ICImagingControl camera = Ui.Camera(viewer);
				Ui.Click(viewer, "pauseToolStripButton");
				foreach(Size size in new[] { new Size(1000, 500), new Size(500, 900) })
				{
					viewer.Size = size;
					Ui.Pump();
					// Height times 4 minus width times 3 must fall between 0 and 3, which keeps
					// the control 4:3 up to rounding; for example, 640 by 480 gives 0.
					Assert.InRange(camera.Height * 4 - camera.Width * 3, 0, 3);
					Assert.InRange(camera.Left, 0, viewer.ClientSize.Width - camera.Width);
					Assert.True(camera.Bottom <= viewer.ClientSize.Height, "picture below the window");
					// Three quarters across and half way down map to about (480, 240) in image
					// pixels at both window sizes, so the mapping follows the control's size.
					Ui.MouseDown(camera, camera.Width * 3 / 4, camera.Height / 2);
					Assert.InRange(viewer.CursorPosition.X, 478, 482);
					Assert.InRange(viewer.CursorPosition.Y, 238, 242);
				}
			}
		}

		[Fact]
		public void AboutShowsTheCopyright()
		{
			using(CameraViewer viewer = Ui.Start())
			{
				var captions = Ui.Answer(Ui.Press("OK"));
				Ui.Click(viewer, "aboutToolStripMenuItem");
				Assert.Equal(new[] { "Nanoflow Camera" }, captions);
			}
		}

		[Fact]
		public void ExitClosesTheWindowAndStopsTheCamera()
		{
			// There is no using block here because Exit itself must dispose the window.
			CameraViewer viewer = Ui.Start();
			ICImagingControl camera = Ui.Camera(viewer);
			Ui.Click(viewer, "exitToolStripMenuItem");
			Assert.True(viewer.IsDisposed);
			Assert.False(camera.LiveVideoRunning);
		}

		[Fact]
		public void SettingsAreSavedOnCloseAndRestoredAtTheNextStart()
		{
			using(CameraViewer viewer = Ui.Start(saved => saved.CursorColor = Color.Red))
			{
				Ui.Click(viewer, "cursorToolStripMenuItem");
				Ui.Answer(Ui.Press("OK"));
				Ui.Click(viewer, "cursorColourToolStripMenuItem");
				Ui.Click(viewer, "alwaysOnTopToolStripMenuItem");
				Ui.Answer(Ui.ChooseFormat("RGB32 (800x600)"));
				Ui.Click(viewer, "cameraOptionsToolStripMenuItem");
				viewer.SetBounds(150, 120, 700, 620);
				Ui.Click(viewer, "pauseToolStripButton");
				Ui.MouseDown(Ui.Camera(viewer), 10, 20);
				viewer.Close();
			}
			// Reload reads back what closing stored, and Run starts without the reset that Start
			// does.
			Settings.Default.Reload();
			using(CameraViewer viewer = Ui.Run())
			{
				ICImagingControl camera = Ui.Camera(viewer);
				Assert.Equal("Simulated Camera 1", camera.Device);
				Assert.Equal("RGB32 (800x600)", camera.VideoFormat);
				// Live video is running again even though the window was closed while paused.
				Assert.True(camera.LiveVideoRunning);
				Assert.True(viewer.IsCursorVisible);
				// The OK in the colour dialog leaves the cursor black, replacing the red that was
				// saved beforehand.
				Assert.Equal(Color.Black.ToArgb(), viewer.CursorColor.ToArgb());
				Assert.InRange(viewer.CursorPosition.X, 10, 14);
				Assert.True(viewer.TopMost);
				Assert.Equal(new Rectangle(150, 120, 700, 620), viewer.Bounds);
			}
		}

		[Fact]
		public void TheWindowIsKeptOnTheScreen()
		{
			Size screen = SystemInformation.PrimaryMonitorSize;
			// A saved position off the top-left corner is replaced by (100, 100). One past the
			// bottom-right is pulled back so the whole window fits. A size larger than the primary
			// screen is cut down to the screen's size.
			using(CameraViewer viewer = Ui.Start(saved => saved.WindowPosition = new Point(-5, -5)))
				Assert.Equal(new Point(100, 100), viewer.Location);
			using(CameraViewer viewer = Ui.Start(saved => saved.WindowPosition = new Point(screen.Width, screen.Height)))
				Assert.Equal(new Point(screen.Width - viewer.Width, screen.Height - viewer.Height), viewer.Location);
			using(CameraViewer viewer = Ui.Start(saved => saved.WindowSize = new Size(screen.Width + 100, screen.Height + 100)))
				Assert.Equal(screen, viewer.Size);
		}
	}
}
