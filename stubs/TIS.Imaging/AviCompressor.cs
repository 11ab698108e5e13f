// Stand-in for the camera maker's imaging library (TIS.Imaging): the two codecs the simulated
// camera records with, and the writer of their AVI files (RIFF, one video stream, idx1 index).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace TIS.Imaging
{
	public class AviCompressor
	{
		/// <summary>
		/// This stub gives a fixed list of two codecs, where the real library offers the video
		/// compressors installed on the system.
		/// </summary>
		internal static readonly AviCompressor[] All =
		{
			new AviCompressor("Uncompressed", 0),
			new AviCompressor("Motion JPEG", FourCC("MJPG")),
		};

		private AviCompressor(string name, int compression)
		{
			this.Name = name;
			this.Compression = compression;
		}

		public string Name { get; private set; }

		/// <summary>The bitmap header's compression: 0 for plain 32-bit RGB rows.</summary>
		internal int Compression { get; private set; }

		internal static int FourCC(string code)
		{
			return BitConverter.ToInt32(Encoding.ASCII.GetBytes(code), 0);
		}
	}

	internal sealed class AviWriter : IDisposable
	{
		private const int HeaderSize = 224;
		private readonly BinaryWriter writer;
		private readonly AviCompressor compressor;
		private readonly int width;
		private readonly int height;
		private readonly float frameRate;
		private readonly List<int> chunkSizes = new List<int>();
		private int moviSize = 4;

		public AviWriter(string fileName, AviCompressor compressor, int width, int height, float frameRate)
		{
			this.compressor = compressor;
			this.width = width;
			this.height = height;
			this.frameRate = frameRate;
			this.writer = new BinaryWriter(File.Create(fileName));
			this.WriteHeader();
		}

		public void WriteFrame(int[] pixels, Bitmap bitmap)
		{
			byte[] data;
			if(this.compressor.Compression == 0)
			{
				// Rows bottom-up, four bytes a pixel in blue, green, red order.
				data = new byte[pixels.Length * 4];
				int row = this.width * 4;
				for(int y = 0; y < this.height; y++)
					Buffer.BlockCopy(pixels, y * row, data, (this.height - 1 - y) * row, row);
			}
			else
			{
				using(MemoryStream stream = new MemoryStream())
				{
					bitmap.Save(stream, ImageFormat.Jpeg);
					data = stream.ToArray();
				}
			}
			this.Chunk("00dc", data.Length);
			this.writer.Write(data);
			if(data.Length % 2 == 1)
				this.writer.Write((byte)0);
			this.chunkSizes.Add(data.Length);
			this.moviSize += 8 + data.Length + data.Length % 2;
		}

		public void Dispose()
		{
			this.Chunk("idx1", this.chunkSizes.Count * 16);
			int offset = 4;
			foreach(int size in this.chunkSizes)
			{
				this.writer.Write(AviCompressor.FourCC("00dc"));
				this.writer.Write(0x10);
				this.writer.Write(offset);
				this.writer.Write(size);
				offset += 8 + size + size % 2;
			}
			this.writer.Seek(0, SeekOrigin.Begin);
			this.WriteHeader();
			this.writer.Close();
		}

		private void WriteHeader()
		{
			int frames = this.chunkSizes.Count;
			int frameSize = this.width * this.height * 4;
			this.Chunk("RIFF", HeaderSize - 8 + this.moviSize - 4 + 8 + frames * 16);
			this.FourCC("AVI ");
			this.Chunk("LIST", 192);
			this.FourCC("hdrl");
			this.Chunk("avih", 56);
			this.Ints((int)(1000000 / this.frameRate), 0, 0, 0x10, frames, 0, 1, frameSize, this.width, this.height, 0, 0, 0, 0);
			this.Chunk("LIST", 116);
			this.FourCC("strl");
			this.Chunk("strh", 56);
			this.FourCC("vids");
			this.Ints(this.compressor.Compression, 0, 0, 0, 1000, (int)(this.frameRate * 1000), 0, frames, frameSize, -1, 0);
			this.writer.Write((short)0);
			this.writer.Write((short)0);
			this.writer.Write((short)this.width);
			this.writer.Write((short)this.height);
			this.Chunk("strf", 40);
			this.Ints(40, this.width, this.height);
			this.writer.Write((short)1);
			this.writer.Write((short)32);
			this.Ints(this.compressor.Compression, frameSize, 0, 0, 0, 0);
			this.Chunk("LIST", this.moviSize);
			this.FourCC("movi");
		}

		private void Chunk(string code, int size)
		{
			this.FourCC(code);
			this.writer.Write(size);
		}

		private void FourCC(string code)
		{
			this.writer.Write(AviCompressor.FourCC(code));
		}

		private void Ints(params int[] values)
		{
			foreach(int value in values)
				this.writer.Write(value);
		}
	}
}
