/*
 * Starts the viewer against simulated cameras and checks three cases. A saved camera gives live
 * video with the status bar set. A missing saved camera brings a camera choice dialog, whose
 * Cancel leaves the window hidden. No camera at all shows one error dialog.
 */
using System;
using Xunit;

namespace Talrelor.Camera.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartsLiveOnTheSavedCamera()
		{
			using(CameraViewer viewer = Ui.Start())
			{
				Assert.True(viewer.Visible);
				Assert.True(Ui.Camera(viewer).LiveVideoRunning);
				Assert.Equal("Simulated Camera 1", Ui.Camera(viewer).Device);
				Assert.Equal("Display: Live", Ui.Item(viewer, "displayToolStripStatusLabel").Text);
				Assert.Equal("Recording: Off", Ui.Item(viewer, "recordingToolStripStatusLabel").Text);
				Assert.False(Ui.Item(viewer, "stopRecordingToolStripButton").Enabled);
			}
		}

		[Fact]
		public void FirstStartAsksForACameraAndCancelCloses()
		{
			// The answer is set up before Start because the camera dialog opens while the viewer
			// is being shown.
			Ui.Answer(Ui.Press("OK"));
			using(CameraViewer viewer = Ui.Start(saved => saved.DeviceName = ""))
			{
				Assert.True(Ui.Camera(viewer).LiveVideoRunning);
				Assert.Equal("Simulated Camera 1", Ui.Camera(viewer).Device);
			}
			Ui.Answer(Ui.Press("Cancel"));
			using(CameraViewer viewer = Ui.Start(saved => saved.DeviceName = ""))
				Assert.False(viewer.Visible);
		}

		[Fact]
		public void NoCameraAtAllShowsAnErrorAndCloses()
		{
			Environment.SetEnvironmentVariable("SIMULATED_CAMERAS", "0");
			try
			{
				var captions = Ui.Answer(Ui.Press("OK"));
				using(CameraViewer viewer = Ui.Start(saved => saved.DeviceName = ""))
					Assert.False(viewer.Visible);
				Assert.Single(captions);
			}
			finally
			{
				// Removing the variable again lets later tests see the simulated cameras.
				Environment.SetEnvironmentVariable("SIMULATED_CAMERAS", null);
			}
		}
	}
}
