/*
 * The tests drive the viewer's menu items, toolbar buttons and status label by control name and
 * check how the camera control responds. They cover pausing, refreshing and resuming the stream,
 * saving snapped images as BMP and JPEG while refusing other extensions, copying to the clipboard,
 * and placing the crosshair by clicking the paused picture. Each test starts its own viewer inside
 * a using block, so the viewer is disposed even when an assertion fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TIS.Imaging;
using Xunit;

namespace Talrelor.Camera.Tests
{
	public class ImageTests
	{
		[Fact]
		public void PauseFreezesRefreshShowsOneFrameAndLiveResumes()
		{
			using(CameraViewer viewer = Ui.Start())
			{
				ICImagingControl camera = Ui.Camera(viewer);
				Ui.Click(viewer, "pauseToolStripMenuItem");
				Assert.False(camera.LiveVideoRunning);
				Assert.Equal("Display: Paused", Ui.Item(viewer, "displayToolStripStatusLabel").Text);
				string paused = Ui.Picture(camera);
				Ui.Pump(300);
				// The picture is the same after the wait, so no frame arrived while the stream was
				// paused.
				Assert.Equal(paused, Ui.Picture(camera));

				// Refresh makes exactly one new frame: the picture changes, yet the stream stays
				// stopped.
				Ui.Click(viewer, "refreshNowToolStripButton");
				Assert.False(camera.LiveVideoRunning);
				Assert.NotEqual(paused, Ui.Picture(camera));

				// Clicking the status label is one more way back to live, beside the menu item
				// used further down.
				Ui.Click(viewer, "displayToolStripStatusLabel");
				Assert.True(camera.LiveVideoRunning);
				Ui.Click(viewer, "pauseToolStripButton");
				Assert.False(camera.LiveVideoRunning);
				Ui.Click(viewer, "liveToolStripMenuItem");
				Assert.True(camera.LiveVideoRunning);
				Assert.Equal("Display: Live", Ui.Item(viewer, "displayToolStripStatusLabel").Text);
			}
		}

		[Fact]
		public void SavesBmpAndJpgOffersTheLastExtensionFirstAndRefusesOthers()
		{
			string bmp = Ui.TempFile(".bmp");
			string jpg = Ui.TempFile(".jpg");
			string png = Ui.TempFile(".png");
			// Stays null unless the dialog handler below runs, and then the check after the using
			// block fails.
			string offered = null;
			using(CameraViewer viewer = Ui.Start())
			{
				Ui.Answer(Ui.SaveAs(bmp));
				Ui.Click(viewer, "saveToolStripButton");
				Ui.Answer(Ui.SaveAs(jpg));
				Ui.Click(viewer, "saveImageToolStripMenuItem");
				var captions = Ui.Answer(dialog =>
				{
					// Takes the first drop-down-list combo box in the dialog as the file-type box
					// and reads which filter is selected before the .png name is entered.
					offered = dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDownList).Text;
					Ui.SaveAs(png)(dialog);
				}, Ui.Press("OK"));
				Ui.Click(viewer, "saveToolStripButton");

				Assert.Equal(2, captions.Count);
				Assert.True(Ui.Camera(viewer).LiveVideoRunning);
			}
			// After a .jpg save, the JPG filter comes first, so the last extension used is offered
			// again.
			Assert.Equal("JPG Images (*.jpg)", offered);
			// The refused .png name must leave no file behind.
			Assert.False(File.Exists(png));
			using(Image image = Image.FromFile(bmp))
				Assert.Equal(new Size(640, 480), image.Size);
			// The files must start with the BMP signature "BM" and the JPEG start-of-image marker
			// FF D8.
			Assert.Equal(new byte[] { 0x42, 0x4D }, File.ReadAllBytes(bmp).Take(2));
			Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(jpg).Take(2));
		}

		[Fact]
		public void CopiesTheImageToTheClipboard()
		{
			using(CameraViewer viewer = Ui.Start())
			{
				Clipboard.Clear();
				Ui.Click(viewer, "copyToolStripButton");
				// Mono's clipboard does not hand an image back to the process that put it there.
				Assert.True(Clipboard.ContainsImage());
				// Copying snaps a frame into ImageActiveBuffer at the full image size, and live
				// video keeps running afterwards.
				Assert.Equal(new Size(640, 480), Ui.Camera(viewer).ImageActiveBuffer.Bitmap.Size);
				Assert.True(Ui.Camera(viewer).LiveVideoRunning);
			}
		}

		[Fact]
		public void ClickOnThePausedPicturePlacesTheCrosshairAtItsImagePosition()
		{
			using(CameraViewer viewer = Ui.Start(saved => saved.CursorColor = Color.Red))
			{
				ICImagingControl camera = Ui.Camera(viewer);
				Ui.Click(viewer, "cursorToolStripMenuItem");
				Assert.True(viewer.IsCursorVisible);
				Ui.MouseDown(camera, camera.Width / 4, camera.Height / 4);
				// While live, the click does not move the crosshair: it stays at the
				// CursorPosition default, 320, 240.
				Assert.Equal(new Point(320, 240), viewer.CursorPosition);

				Ui.Click(viewer, "pauseToolStripMenuItem");
				Ui.MouseDown(camera, camera.Width / 4, camera.Height / 4);
				// A quarter of the control's width and height gives a quarter of the 640x480
				// image, 160, 120, when the picture is stretched over the control; the range of
				// one pixel either way absorbs rounding in that scaling.
				Assert.InRange(viewer.CursorPosition.X, 159, 161);
				Assert.InRange(viewer.CursorPosition.Y, 119, 121);
				Assert.Equal(String.Format("Cursor: {0}, {1}", viewer.CursorPosition.X, viewer.CursorPosition.Y),
				             Ui.Item(viewer, "cursortoolStripStatusLabel").Text);
				Ui.Click(viewer, "copyToolStripMenuItem");
				// The snap composes the overlay into the frame, so the crosshair is burned into
				// the copied bitmap.
				Bitmap copied = camera.ImageActiveBuffer.Bitmap;
				// Twenty pixels right on the cursor's row lies on the red horizontal arm; twenty
				// right and twenty down lies off both arms.
				Assert.Equal(Color.Red.ToArgb(), copied.GetPixel(viewer.CursorPosition.X + 20, viewer.CursorPosition.Y).ToArgb());
				Assert.NotEqual(Color.Red.ToArgb(), copied.GetPixel(viewer.CursorPosition.X + 20, viewer.CursorPosition.Y + 20).ToArgb());
			}
		}
	}
}
