// Stands in for the Unity engine: the asset types (sprites, textures, materials, text assets, scriptable objects), which hold data and render nothing.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// Ignores pivot, pixelsPerUnit, extrude, meshType and border, which Unity uses to build
        /// the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public enum SpriteMeshType
    {
        FullRect,
        Tight
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Color[] _pixels;
        private byte[] _encoded;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height)
        {
        }

        public void SetPixel(int x, int y, Color color)
        {
            _pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (var j = 0; j < blockHeight; j++)
            {
                for (var i = 0; i < blockWidth; i++)
                {
                    block[j * blockWidth + i] = GetPixel(x + i, y + j);
                }
            }
            return block;
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (var j = 0; j < blockHeight; j++)
            {
                for (var i = 0; i < blockWidth; i++)
                {
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
                }
            }
        }

        public Color[] GetPixels()
        {
            return (Color[])_pixels.Clone();
        }

        public void SetPixels(Color[] colors)
        {
            _pixels = (Color[])colors.Clone();
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
        {
        }

        // Nothing is rendered, so the screen reads as clear pixels.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (var y = 0; y < (int)source.height; y++)
            {
                for (var x = 0; x < (int)source.width; x++)
                {
                    SetPixel(destX + x, destY + y, Color.clear);
                }
            }
        }

        // Keeps the encoded image as it is; nothing is decoded.
        public bool LoadImage(byte[] data)
        {
            // Width and height stay as constructed, and any non-empty data returns true. Unity
            // instead resizes the texture to the image and returns false for data it cannot
            // decode.
            _encoded = data;
            return data != null && data.Length > 0;
        }

        public byte[] EncodeToJPG()
        {
            // Returns the bytes last given to LoadImage, not an encoding of the pixels, so
            // SetPixel changes never show here.
            return _encoded ?? new byte[0];
        }
    }

    public enum TextureFormat
    {
        ARGB32 = 5,
        RGBA32 = 4
    }

    public class RenderTexture : Texture
    {
    }

    public class TextAsset : Object
    {
        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; } = string.Empty;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)System.Activator.CreateInstance(typeof(T), true);
        }
    }
}
