// Stand-in for the camera maker's imaging library (TIS.Imaging): one snapped frame.
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace TIS.Imaging
{
	public class ImageBuffer
	{
		internal ImageBuffer(Bitmap bitmap)
		{
			this.Bitmap = bitmap;
		}

		public Bitmap Bitmap { get; private set; }

		public void SaveAsJpeg(string fileName, int quality)
		{
			ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);
			using(EncoderParameters parameters = new EncoderParameters(1))
			{
				parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
				this.Bitmap.Save(fileName, jpeg, parameters);
			}
		}
	}
}
