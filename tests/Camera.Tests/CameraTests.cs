/*
 * Both tests reach private members by reflection. One raises the camera's DeviceLost event by
 * hand, because the simulated camera never raises it, and expects one caption and no valid device
 * afterwards. The other fires the viewer's timer1 tick at once instead of waiting 3600000 ms (60 ×
 * 60 × 1000, one hour). It expects the tick to restart the stream, to leave it stopped while
 * paused, and to leave the picture alone while recording.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using TIS.Imaging;
using Xunit;

namespace Talrelor.Camera.Tests
{
	public class CameraTests
	{
		[Fact]
		public void ALostCameraIsReportedAndCleared()
		{
			using(CameraViewer viewer = Ui.Start())
			{
				ICImagingControl camera = Ui.Camera(viewer);
				var captions = Ui.Answer(Ui.Press("OK"));
				// An event declared without accessors keeps its handlers in a private delegate
				// field of the same name; DynamicInvoke runs them as raising the event would.
				var deviceLost = (Delegate)typeof(ICImagingControl).GetField("DeviceLost", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(camera);
				deviceLost.DynamicInvoke(camera, new ICImagingControl.DeviceLostEventArgs());
				Assert.Single(captions);
				Assert.False(camera.DeviceValid);
			}
		}

		[Fact]
		public void TheHourlyTickRestartsTheStreamUnlessPausedOrRecording()
		{
			using(CameraViewer viewer = Ui.Start(saved => saved.AviCompressorName = "Uncompressed"))
			{
				ICImagingControl camera = Ui.Camera(viewer);
				Timer timer = (Timer)typeof(CameraViewer).GetField("timer1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(viewer);
				MethodInfo tick = typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance);
				Assert.Equal(3600000, timer.Interval);
				string before = Ui.Picture(camera);
				tick.Invoke(timer, new object[] { EventArgs.Empty });
				Assert.True(camera.LiveVideoRunning);
				Assert.NotEqual(before, Ui.Picture(camera));
				Ui.Click(viewer, "pauseToolStripButton");
				tick.Invoke(timer, new object[] { EventArgs.Empty });
				Assert.False(camera.LiveVideoRunning);
				Ui.Click(viewer, "liveToolStripButton");

				Ui.Answer(Ui.SaveAs(Ui.TempFile(".avi")));
				Ui.Click(viewer, "startRecordingToolStripButton");
				before = Ui.Picture(camera);
				tick.Invoke(timer, new object[] { EventArgs.Empty });
				Assert.Equal(before, Ui.Picture(camera));
				Ui.Click(viewer, "stopRecordingToolStripButton");
			}
		}
	}
}
