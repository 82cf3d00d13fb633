// Stand-in for Unity's Texture2D: pixels in memory, rows counted from the bottom, PNG through StbImageSharp / StbImageWriteSharp.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        readonly Color[] pixels;

        public int width { get; }

        public int height { get; }

        // A new texture holds Unity's light grey (205, 205, 205, 205) until pixels are set.
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            Color grey = new Color32(205, 205, 205, 205);
            for (int i = 0; i < pixels.Length; i++) pixels[i] = grey;
        }

        /// <summary>
        /// Loaded textures are always readable here; in Unity, GetPixels and EncodeToPNG throw
        /// unless the texture's import settings allow reading.
        /// </summary>
        internal static Texture2D FromFile(string file)
        {
            ImageResult image;
            using (FileStream stream = File.OpenRead(file))
                image = ImageResult.FromStream(stream, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            var tex = new Texture2D(image.Width, image.Height) { name = Path.GetFileNameWithoutExtension(file) };
            for (int row = 0; row < image.Height; row++)
            {
                int src = (image.Height - 1 - row) * image.Width * 4;
                for (int x = 0; x < image.Width; x++, src += 4)
                    tex.pixels[row * image.Width + x] = new Color32(image.Data[src], image.Data[src + 1], image.Data[src + 2], image.Data[src + 3]);
            }
            return tex;
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors == null || colors.Length < blockWidth * blockHeight)
                throw new ArgumentException("Array size must be at least width*height");
            for (int row = 0; row < blockHeight; row++)
                Array.Copy(colors, row * blockWidth, pixels, (y + row) * width + x, blockWidth);
        }

        // Uploading to the graphics card: nothing to do here.

        public byte[] EncodeToPNG()
        {
            var data = new byte[width * height * 4];
            int dst = 0;
            for (int row = height - 1; row >= 0; row--)
            {
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[row * width + x];
                    data[dst++] = c.r; data[dst++] = c.g; data[dst++] = c.b; data[dst++] = c.a;
                }
            }
            using (var stream = new MemoryStream())
            {
                new ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
                return stream.ToArray();
            }
        }

        void CheckBlock(int x, int y, int w, int h)
        {
            if (x < 0 || y < 0 || w < 0 || h < 0 || x + w > width || y + h > height)
                throw new ArgumentException("Texture rectangle is out of bounds (" + x + " + " + w + " > " + width + " or " + y + " + " + h + " > " + height + ")");
        }
    }
}
