// Stand-in for the Unity engine's renderer and media types (Texture, Texture2D, RenderTexture,
// Camera, Sprite, Font, Animator, WWW). Nothing is drawn: cameras leave blank pixels, but
// Texture2D keeps real pixels, EncodeToPNG writes a real PNG and LoadImage reads one back.
// Animators have no controllers: Play sets the state, and a state without a clip ends at once.
// WWW is a real HTTP GET in the background.
using System;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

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

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                raw.Write(pixels, y * width * 4, width * 4);
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new MemoryStream();
            WriteInt(header, width);
            WriteInt(header, height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", header.ToArray());
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true)) z.Write(raw.ToArray(), 0, (int)raw.Length);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads an 8-bit RGBA PNG without filters, as EncodeToPNG writes; false for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                int w = ReadInt(data, 16), h = ReadInt(data, 20);
                if (data[24] != 8 || data[25] != 6) return false;
                var idat = new MemoryStream();
                for (int at = 8; at < data.Length; at += ReadInt(data, at) + 12)
                {
                    if (Encoding.ASCII.GetString(data, at + 4, 4) == "IDAT") idat.Write(data, at + 8, ReadInt(data, at));
                }
                idat.Position = 0;
                var raw = new MemoryStream();
                using (var z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(raw);
                byte[] rows = raw.ToArray();
                Resize(w, h);
                for (int y = 0; y < h; y++)
                {
                    if (rows[y * (w * 4 + 1)] != 0) return false;
                    Array.Copy(rows, y * (w * 4 + 1) + 1, pixels, (h - 1 - y) * w * 4, w * 4);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static void WriteInt(Stream s, int v)
        {
            s.WriteByte((byte)(v >> 24));
            s.WriteByte((byte)(v >> 16));
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }

        static int ReadInt(byte[] d, int at) { return d[at] << 24 | d[at + 1] << 16 | d[at + 2] << 8 | d[at + 3]; }

        static void Chunk(Stream png, string type, byte[] body)
        {
            byte[] typed = Encoding.ASCII.GetBytes(type + "\0\0\0\0");
            WriteInt(png, body.Length);
            var crcInput = new byte[4 + body.Length];
            Array.Copy(typed, crcInput, 4);
            Array.Copy(body, 0, crcInput, 4, body.Length);
            png.Write(crcInput, 0, crcInput.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in crcInput)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteInt(png, (int)~crc);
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
