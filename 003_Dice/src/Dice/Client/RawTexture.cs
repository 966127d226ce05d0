/*
 * Holds a texture as a flat float array, four RGBA floats per pixel, and converts it to and from
 * Unity Color arrays, Texture2D objects and a binary form. The binary layout is a length-prefixed
 * marker string, width, height, a byte count, then the raw float bytes copied with
 * Buffer.BlockCopy, so Create reads exactly what ToBytes writes.
 */
using System.IO;
using UnityEngine;


namespace Dice.Client
{
    public class RawTexture
    {
        public RawTexture() { }

        public RawTexture(Texture2D texture)
        {
            // GetPixels returns width times height colors, so Init fills four times that many
            // floats.
            Init(texture.width, texture.height, texture.GetPixels());
        }

        public RawTexture(int width, int height, Color[] colors)
        {
            Init(width, height, colors);
        }

        public static RawTexture Create(byte[] data)
        {
            RawTexture result = null;

            using (var stream = new MemoryStream(data))
            {
                using (var reader = new BinaryReader(stream))
                {
                    // When the marker string does not match, the method returns null instead of a
                    // texture.
                    var magic = reader.ReadString();
                    if (magic == "RawTexture")
                    {
                        result = new RawTexture();
                        result.Width = reader.ReadInt32();
                        result.Height = reader.ReadInt32();
                        // This value is a byte count, not a pixel count. Each float takes 4 bytes,
                        // hence the division by 4: a 2x2 texture stores 16 floats as 64 bytes.
                        var pixelCount = reader.ReadInt32();
                        var pixelBytes = reader.ReadBytes(pixelCount);
                        result.Pixels = new float[pixelCount / 4];
                        System.Buffer.BlockCopy(pixelBytes, 0, result.Pixels, 0, pixelBytes.Length);
                    }
                }
            }

            return result;
        }

        void Init(int width, int height, Color[] colors)
        {
            Width = width;
            Height = height;
            // Pixel p occupies floats 4p to 4p+3 in r, g, b, a order.
            Pixels = new float[colors.Length * 4];

            int c = 0;
            for (int p = 0; p < colors.Length; p++)
            {
                Pixels[c+0] = colors[p].r;
                Pixels[c+1] = colors[p].g;
                Pixels[c+2] = colors[p].b;
                Pixels[c+3] = colors[p].a;
                c += 4;
            }
        }

        public Color[] Colors
        {
            get
            {
                // Width and Height decide how many colors are read, not Pixels.Length, so Pixels
                // must hold at least Width*Height*4 floats.
                var result = new Color[Width * Height];
                int c = 0;
                for (int p = 0; p < Width * Height; p++)
                {
                    result[p] = new Color(Pixels[c+0], Pixels[c+1], Pixels[c+2], Pixels[c+3]);
                    c += 4;
                }
                return result;
            }
        }

        public Texture2D ToTexture()
        {
            // The result is 8 bits per channel without mipmaps, so float values are quantized when
            // uploaded.
            var result = new Texture2D(Width, Height, TextureFormat.ARGB32, false);
            result.SetPixels(Colors);
            // Passing true for the second argument makes the texture non-readable afterwards, so
            // GetPixels on it will fail.
            result.Apply(true, true); // free memory
            return result;
        }

        public byte[] ToBytes()
        {
            byte[] bytes = null;
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                {
                    // Written length-prefixed, which is the form ReadString in Create expects.
                    writer.Write("RawTexture");
                    writer.Write(Width);
                    writer.Write(Height);

                    var pixelBytes = new byte[Pixels.Length * 4];
                    System.Buffer.BlockCopy(Pixels, 0, pixelBytes, 0, pixelBytes.Length);
                    writer.Write(pixelBytes.Length);
                    writer.Write(pixelBytes);
                }

                bytes = stream.ToArray();
            }

            return bytes;
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public float[] Pixels { get; set; }
    }
}
