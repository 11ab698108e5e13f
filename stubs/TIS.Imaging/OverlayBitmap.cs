// Stand-in for the camera maker's imaging library (TIS.Imaging): an image-sized bitmap drawn
// over the simulated camera's frames. Pixels of the drop-out colour stay transparent.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace TIS.Imaging
{
	public class OverlayBitmap
	{
		private readonly Action changed;
		private Bitmap bitmap;
		private bool enable;

		internal OverlayBitmap(Action changed)
		{
			this.changed = changed;
			this.DropOutColor = Color.Magenta;
		}

		public OverlayColorModes ColorMode { get; set; }

		public Color DropOutColor { get; set; }

		public bool Enable
		{
			get { return this.enable; }
			set { this.enable = value; this.changed(); }
		}

		public void Fill(Color color)
		{
			using(Graphics graphics = Graphics.FromImage(this.bitmap))
				graphics.Clear(color);
			this.changed();
		}

		public void DrawLine(Color color, int x1, int y1, int x2, int y2)
		{
			using(Graphics graphics = Graphics.FromImage(this.bitmap))
			using(Pen pen = new Pen(color))
				graphics.DrawLine(pen, x1, y1, x2, y2);
			this.changed();
		}

		internal void Resize(int width, int height)
		{
			if(this.bitmap != null)
				this.bitmap.Dispose();
			this.bitmap = new Bitmap(width, height, PixelFormat.Format32bppRgb);
			this.Fill(this.DropOutColor);
		}

		/// <summary>Copies every pixel that is not the drop-out colour onto the frame.</summary>
		internal void DrawOn(int[] frame)
		{
			if(!this.enable)
				return;
			Rectangle all = new Rectangle(Point.Empty, this.bitmap.Size);
			BitmapData data = this.bitmap.LockBits(all, ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
			int[] pixels = new int[frame.Length];
			Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
			this.bitmap.UnlockBits(data);
			int dropOut = this.DropOutColor.ToArgb() & 0xFFFFFF;
			for(int i = 0; i < pixels.Length; i++)
			{
				if((pixels[i] & 0xFFFFFF) != dropOut)
					frame[i] = pixels[i] | unchecked((int)0xFF000000);
			}
		}
	}
}
