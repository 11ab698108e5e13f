// Stand-in for the camera maker's imaging library (TIS.Imaging): the enums, sink and exception
// that the viewer names. Settings here are kept but change nothing in the simulation.
using System;

namespace TIS.Imaging
{
	public enum EventExecutionMode { MultiThreaded }

	public enum DeBayerModes { EdgeSensing }

	public enum DeBayerStartPatterns { BG }

	/// <summary>Where the overlay joins the image: Device burns it into every frame.</summary>
	public enum PathPositions { Device }

	[Flags]
	public enum OverlayColorModes
	{
		UseChromaKeyDropOut = 1,
		UseRGBValues = 2,
	}

	public class FrameHandlerSink
	{
		public int BufferCount { get; set; }
		public bool SinkModeRunning { get; set; }
		public bool SnapMode { get; set; }
	}

	public class ICException : Exception
	{
		public enum ErrorCodes
		{
			DeviceInvalidVideoFormat,
			DeviceInvalidFrameRate,
			NoDriverDialog,
		}

		public ICException(ErrorCodes errorCode, string message) : base(message)
		{
			this.ErrorCode = errorCode;
		}

		public ErrorCodes ErrorCode { get; private set; }
	}
}
