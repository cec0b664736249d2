// Stand-in for the Unity engine's renderer and media types (Texture, Texture2D, RenderTexture,
// Camera, Sprite, Font, Animator, WWW). Nothing is drawn: cameras leave blank pixels, but
// Texture2D keeps real pixels; EncodeToPNG and LoadImage hand on to StbImageWriteSharp and StbImageSharp.
// Animators have no controllers: Play sets the state, and a state without a clip ends at once.
// WWW is a real HTTP GET in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32, RGB24 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

        public static RenderTexture active { get; set; }
    }

    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height) { Resize(width, height); }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) { Resize(width, height); }

        void Resize(int w, int h)
        {
            width = w;
            height = h;
            pixels = new byte[w * h * 4];
        }

        /// <summary>The renderer draws nothing, so what is read is blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = destY; y < Math.Min(height, destY + (int)source.height); y++)
            {
                Array.Clear(pixels, (y * width + destX) * 4, Math.Max(0, Math.Min(width - destX, (int)source.width)) * 4);
            }
        }

        public void Apply() { }

        /// <summary>Rows are kept bottom-up, as the engine keeps them; a PNG holds them top-down.</summary>
        byte[] Flipped(byte[] rows)
        {
            byte[] flipped = new byte[width * height * 4];
            for (int y = 0; y < height; y++) Array.Copy(rows, y * width * 4, flipped, (height - 1 - y) * width * 4, width * 4);
            return flipped;
        }

        public byte[] EncodeToPNG()
        {
            var png = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(Flipped(pixels), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }

        /// <summary>Decodes a PNG or JPEG of any layout to RGBA; false for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                Resize(image.Width, image.Height);
                pixels = Flipped(image.Data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture };
        }
    }

    public class Font : Object { }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        /// <summary>The renderer is not rebuilt: nothing is drawn.</summary>
        public void Render() { }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        [SerializeField]
        private string m_State = string.Empty;

        public void Play(string stateName) { m_State = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = m_State }; }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        volatile bool done;

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    bytes = await client.GetByteArrayAsync(url);
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done = true;
            });
        }

        public bool isDone { get { return done; } }
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? null : Encoding.UTF8.GetString(bytes); } }
        public string data { get { return text; } }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                if (bytes != null) t.LoadImage(bytes);
                return t;
            }
        }
    }
}
