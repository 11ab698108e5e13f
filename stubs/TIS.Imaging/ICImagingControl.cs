// Stand-in for the camera maker's imaging control (TIS.Imaging), which can't be had here. It
// simulates cameras: each frame is a test picture computed from the frame's number, shown
// scaled in the control, snapped, saved and recorded into AVI files, with the overlay in it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TIS.Imaging
{
	public class ICImagingControl : Control, ISupportInitialize
	{
		private static readonly string[] VideoFormats = { "RGB32 (640x480)", "RGB32 (320x240)", "RGB32 (800x600)", "RGB32 (1024x768)" };
		private readonly Timer liveTimer = new Timer();
		private readonly OverlayBitmap overlayBitmap;
		private string device = String.Empty;
		private string videoFormat = VideoFormats[0];
		private float deviceFrameRate;
		private int liveDisplayWidth;
		private int liveDisplayHeight;
		private int frameNumber;
		private int[] rawFrame;
		private Bitmap shownFrame;
		private bool isOverlayChanged;
		private AviWriter aviWriter;

		public ICImagingControl()
		{
			this.DoubleBuffered = true;
			this.LiveDisplayDefault = true;
			this.VideoNorm = "NTSC_M";
			this.DeviceFrameRate = 15;
			this.liveTimer.Tick += delegate { this.NextFrame(); };
			this.overlayBitmap = new OverlayBitmap(this.OnOverlayChanged);
			this.overlayBitmap.Resize(this.ImageWidth, this.ImageHeight);
		}

		public class DeviceLostEventArgs : EventArgs
		{
		}

		/// <summary>Raised when a camera is unplugged; a simulated camera never is.</summary>
		public event EventHandler<DeviceLostEventArgs> DeviceLost;

		public EventExecutionMode ImageAvailableExecutionMode { get; set; }
		public DeBayerModes DeBayerMode { get; set; }
		public DeBayerStartPatterns DeBayerStartPattern { get; set; }
		public int ImageRingBufferSize { get; set; }
		public FrameHandlerSink Sink { get; set; }
		public BorderStyle BorderStyle { get; set; }
		public PathPositions OverlayBitmapPosition { get; set; }
		public string VideoNorm { get; set; }

		/// <summary>
		/// The cameras plugged in: as many simulated ones as the environment variable
		/// SIMULATED_CAMERAS says (0: no camera at all), two where it is not set.
		/// </summary>
		public string[] Devices
		{
			get
			{
				int count = Int32.Parse(Environment.GetEnvironmentVariable("SIMULATED_CAMERAS") ?? "2");
				return Enumerable.Range(1, count).Select(number => "Simulated Camera " + number).ToArray();
			}
		}

		/// <summary>The camera in use by name; a name that is not plugged in leaves none.</summary>
		public string Device
		{
			get { return this.device; }
			set
			{
				this.LiveStop();
				this.device = this.Devices.Contains(value) ? value : String.Empty;
			}
		}

		public bool DeviceValid
		{
			get { return this.device.Length > 0; }
		}

		public string VideoFormat
		{
			get { return this.videoFormat; }
			set
			{
				if(!VideoFormats.Contains(value))
					throw new ICException(ICException.ErrorCodes.DeviceInvalidVideoFormat, "The camera has no video format " + value + ".");
				this.LiveStop();
				this.videoFormat = value;
				this.rawFrame = null;
				this.overlayBitmap.Resize(this.ImageWidth, this.ImageHeight);
			}
		}

		public int ImageWidth
		{
			get { return Int32.Parse(Regex.Match(this.videoFormat, @"(\d+)x(\d+)").Groups[1].Value); }
		}

		public int ImageHeight
		{
			get { return Int32.Parse(Regex.Match(this.videoFormat, @"(\d+)x(\d+)").Groups[2].Value); }
		}

		public float DeviceFrameRate
		{
			get { return this.deviceFrameRate; }
			set
			{
				if(!(value >= 1 && value <= 60))
					throw new ICException(ICException.ErrorCodes.DeviceInvalidFrameRate, "The camera has no frame rate " + value + ".");
				this.deviceFrameRate = value;
				this.liveTimer.Interval = (int)(1000 / value);
			}
		}

		public bool LiveVideoRunning { get; private set; }
		public bool LiveDisplayDefault { get; set; }
		public bool LiveShowLastBuffer { get; set; }
		public Point LiveDisplayPosition { get; set; }

		/// <summary>The shown picture's width: the image's while LiveDisplayDefault is set.</summary>
		public int LiveDisplayWidth
		{
			get { return this.LiveDisplayDefault ? this.ImageWidth : this.liveDisplayWidth; }
			set { this.liveDisplayWidth = value; this.Invalidate(); }
		}

		public int LiveDisplayHeight
		{
			get { return this.LiveDisplayDefault ? this.ImageHeight : this.liveDisplayHeight; }
			set { this.liveDisplayHeight = value; this.Invalidate(); }
		}

		public OverlayBitmap OverlayBitmap
		{
			get { return this.overlayBitmap; }
		}

		public ImageBuffer ImageActiveBuffer { get; private set; }

		public AviCompressor[] AviCompressors
		{
			get { return (AviCompressor[])AviCompressor.All.Clone(); }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>Makes a frame at once, then one at each tick of the frame rate.</summary>
		public void LiveStart()
		{
			if(this.LiveVideoRunning || !this.DeviceValid)
				return;
			this.LiveVideoRunning = true;
			this.NextFrame();
			this.liveTimer.Start();
		}

		public void LiveStop()
		{
			this.liveTimer.Stop();
			this.LiveVideoRunning = false;
			this.Invalidate();
		}

		/// <summary>Copies the current frame, with the overlay, into ImageActiveBuffer.</summary>
		public void MemorySnapImage()
		{
			if(this.rawFrame == null)
				this.NextFrame();
			this.ImageActiveBuffer = new ImageBuffer(this.ToBitmap(this.Compose()));
		}

		public void MemorySaveImage(string fileName)
		{
			this.ImageActiveBuffer.Bitmap.Save(fileName, ImageFormat.Bmp);
		}

		/// <summary>Runs the stream and writes each frame into the file until AviStopCapture.</summary>
		public void AviStartCapture(string fileName, string compressorName)
		{
			AviCompressor compressor = AviCompressor.All.First(c => String.Equals(c.Name, compressorName, StringComparison.OrdinalIgnoreCase));
			this.LiveStop();
			this.aviWriter = new AviWriter(fileName, compressor, this.ImageWidth, this.ImageHeight, this.deviceFrameRate);
			this.LiveStart();
		}

		public void AviStopCapture()
		{
			if(this.aviWriter == null)
				return;
			this.aviWriter.Dispose();
			this.aviWriter = null;
		}

		/// <summary>Lets the user pick a camera and a video format: OK applies them, Cancel changes nothing.</summary>
		public void ShowDeviceSettingsDialog()
		{
			using(DeviceSettingsDialog dialog = new DeviceSettingsDialog(this.Devices, VideoFormats, this.device, this.videoFormat))
			{
				if(dialog.ShowDialog() != DialogResult.OK)
					return;
				this.Device = dialog.Device;
				this.VideoFormat = dialog.VideoFormat;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if(this.isOverlayChanged && this.rawFrame != null)
				this.ShowFrame(this.Compose());
			if(this.shownFrame != null && (this.LiveVideoRunning || this.LiveShowLastBuffer))
				e.Graphics.DrawImage(this.shownFrame, new Rectangle(this.LiveDisplayPosition, new Size(this.LiveDisplayWidth, this.LiveDisplayHeight)));
			if(this.BorderStyle == BorderStyle.FixedSingle)
				ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && !this.IsDisposed)
			{
				this.LiveStop();
				this.AviStopCapture();
				this.liveTimer.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The test picture: red rises to the right, green downwards, and blue bands run across
		/// diagonally; red and blue move with the frame number, so no two frames in a row match.
		/// </summary>
		private void NextFrame()
		{
			int width = this.ImageWidth;
			int height = this.ImageHeight;
			int shift = this.frameNumber++ * 4;
			int[] frame = new int[width * height];
			for(int y = 0; y < height; y++)
			{
				for(int x = 0; x < width; x++)
					frame[y * width + x] = unchecked((int)0xFF000000) | ((x + shift) & 0xFF) << 16 | (y * 255 / height) << 8 | ((x + y - shift) >> 1 & 0xFF);
			}
			this.rawFrame = frame;
			int[] composed = this.Compose();
			this.ShowFrame(composed);
			this.Invalidate();
			if(this.aviWriter != null)
				this.aviWriter.WriteFrame(composed, this.shownFrame);
		}

		private int[] Compose()
		{
			int[] frame = (int[])this.rawFrame.Clone();
			this.overlayBitmap.DrawOn(frame);
			return frame;
		}

		private void ShowFrame(int[] frame)
		{
			if(this.shownFrame != null)
				this.shownFrame.Dispose();
			this.shownFrame = this.ToBitmap(frame);
			this.isOverlayChanged = false;
		}

		private Bitmap ToBitmap(int[] frame)
		{
			Bitmap bitmap = new Bitmap(this.ImageWidth, this.ImageHeight, PixelFormat.Format32bppRgb);
			BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
			Marshal.Copy(frame, 0, data.Scan0, frame.Length);
			bitmap.UnlockBits(data);
			return bitmap;
		}

		private void OnOverlayChanged()
		{
			this.isOverlayChanged = true;
			this.Invalidate();
		}
	}
}
