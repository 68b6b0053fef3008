// Stand-in for the Unity engine's textures (UnityEngine.CoreModule, ImageConversionModule): textures keep their size, settings and pixels in memory; PNG encoding and decoding are real (8-bit RGB/RGBA).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>
    /// Texture types imitate Unity's, keeping sizes, settings and, for Texture2D and Cubemap,
    /// pixels in managed memory. GPU-side calls such as Apply, Create, Dispatch and keyword
    /// switches only keep flags or do nothing. A Texture2D stores one mip level of Color values,
    /// and every mip argument reads or writes that level. ImageConversion writes and reads real PNG
    /// bytes through those pixels, flipping rows because the texture's row 0 is the bottom.
    /// RenderTexture holds no pixels, and its temporary pool is a shared list guarded by a lock.
    /// </summary>
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20, BC6H = 24, BC7 = 25, BC4 = 26, BC5 = 27, R8 = 63, RG16 = 62 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7, ARGB2101010 = 8, DefaultHDR = 9, ARGB64 = 10, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15, R8 = 16, ARGBInt = 17, RGInt = 18, RInt = 19, BGRA32 = 20, RGB111110Float = 22, RG32 = 23, RGBAUShort = 24, RG16 = 25, R16 = 28 }
    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
    public enum RenderTextureMemoryless { None = 0, Color = 1, Depth = 2, MSAA = 4 }
    public enum CubemapFace { Unknown = -1, PositiveX, NegativeX, PositiveY, NegativeY, PositiveZ, NegativeZ }

    /// <summary>Base of every texture: size and sampling settings.</summary>
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        /// <summary>
        /// wrapModeU, wrapModeV and wrapModeW all read and write the single wrapMode, so setting
        /// one axis changes all three, unlike Unity, where each axis keeps its own mode.
        /// </summary>
        public TextureWrapMode wrapModeU { get => wrapMode; set => wrapMode = value; }
        public TextureWrapMode wrapModeV { get => wrapMode; set => wrapMode = value; }
        public TextureWrapMode wrapModeW { get => wrapMode; set => wrapMode = value; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public virtual int mipmapCount => 1;
        public virtual TextureDimension dimension { get; set; } = TextureDimension.Tex2D;
        public virtual GraphicsFormat graphicsFormat { get; set; } = GraphicsFormat.R8G8B8A8_UNorm;
        /// <summary>
        /// Always true here, while Unity gives false for a texture that is not marked readable.
        /// </summary>
        public bool isReadable => true;
        public Vector2 texelSize => new Vector2(width > 0 ? 1f / width : 0f, height > 0 ? 1f / height : 0f);
        public Hash128 imageContentsHash { get; set; }
        /// <summary>
        /// Always IntPtr.Zero here; Unity returns the graphics API's native handle.
        /// </summary>
        public IntPtr GetNativeTexturePtr() => IntPtr.Zero;
        public void IncrementUpdateCount() => updateCount++;
        public uint updateCount { get; private set; }
    }

    /// <summary>A 2D texture with its pixels kept in memory.</summary>
    public class Texture2D : Texture
    {
        private Color[] _pixels;
        private int _w;
        private int _h;
        private static Texture2D _white;
        private static Texture2D _black;
        private static Texture2D _gray;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            format = textureFormat;
            this.mipChain = mipChain;
            Resize(width, height);
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, int mipCount, bool linear) : this(width, height, textureFormat, mipCount > 1, linear)
        {
        }

        public Texture2D(int width, int height, GraphicsFormat format, TextureCreationFlags flags) : this(width, height)
        {
            graphicsFormat = format;
        }

        private bool mipChain;
        public TextureFormat format { get; private set; }
        public override int width { get => _w; set => Resize(value, _h); }
        public override int height { get => _h; set => Resize(_w, value); }
        public override int mipmapCount => mipChain ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(_w, _h)), 2)) : 1;
        public bool alphaIsTransparency { get; set; }

        public static Texture2D whiteTexture => _white ?? (_white = Filled(Color.white, "UnityWhite"));
        public static Texture2D blackTexture => _black ?? (_black = Filled(new Color(0f, 0f, 0f, 1f), "UnityBlack"));
        public static Texture2D grayTexture => _gray ?? (_gray = Filled(new Color(0.5f, 0.5f, 0.5f, 1f), "UnityGrey"));
        public static Texture2D normalTexture => Filled(new Color(0.5f, 0.5f, 1f, 1f), "UnityNormalMap");

        private static Texture2D Filled(Color c, string name)
        {
            var t = new Texture2D(4, 4) { name = name };
            for (int i = 0; i < t._pixels.Length; i++) t._pixels[i] = c;
            return t;
        }

        private void Resize(int w, int h)
        {
            var old = _pixels;
            int ow = _w, oh = _h;
            _w = Math.Max(0, w);
            _h = Math.Max(0, h);
            _pixels = new Color[_w * _h];
            if (old != null)
            {
                for (int y = 0; y < Math.Min(oh, _h); y++)
                    for (int x = 0; x < Math.Min(ow, _w); x++)
                        _pixels[y * _w + x] = old[y * ow + x];
            }
        }

        public bool Reinitialize(int width, int height)
        {
            _w = 0;
            _h = 0;
            _pixels = null;
            Resize(width, height);
            return true;
        }

        public bool Reinitialize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.format = format;
            mipChain = hasMipMap;
            return Reinitialize(width, height);
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) => Reinitialize(width, height, format, hasMipMap);

        private int Index(int x, int y)
        {
            if (_w == 0 || _h == 0) return -1;
            x = wrapMode == TextureWrapMode.Repeat ? ((x % _w) + _w) % _w : Math.Min(Math.Max(x, 0), _w - 1);
            y = wrapMode == TextureWrapMode.Repeat ? ((y % _h) + _h) % _h : Math.Min(Math.Max(y, 0), _h - 1);
            return y * _w + x;
        }

        public Color GetPixel(int x, int y)
        {
            int i = Index(x, y);
            return i < 0 ? default : _pixels[i];
        }

        /// <summary>
        /// The mip level is ignored in this and the other mip overloads of GetPixel, SetPixel,
        /// GetPixels, GetPixels32, SetPixels and SetPixels32, so they all use level 0; Unity uses
        /// the given level.
        /// </summary>
        public Color GetPixel(int x, int y, int mipLevel) => GetPixel(x, y);

        public Color GetPixelBilinear(float u, float v)
        {
            if (_w == 0 || _h == 0) return default;
            float fx = u * _w - 0.5f, fy = v * _h - 0.5f;
            int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
            float tx = fx - x0, ty = fy - y0;
            Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            Color b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(a, b, ty);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= _w || y >= _h) return;
            _pixels[y * _w + x] = color;
        }

        public void SetPixel(int x, int y, Color color, int mipLevel) => SetPixel(x, y, color);

        public Color[] GetPixels() => (Color[])_pixels.Clone();
        public Color[] GetPixels(int mipLevel) => GetPixels();

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }

        public Color32[] GetPixels32() => Array.ConvertAll(_pixels, c => (Color32)c);
        public Color32[] GetPixels32(int mipLevel) => GetPixels32();

        public void SetPixels(Color[] colors)
        {
            Array.Copy(colors, _pixels, Math.Min(colors.Length, _pixels.Length));
        }

        public void SetPixels(Color[] colors, int miplevel) => SetPixels(colors);

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        public void SetPixels32(Color32[] colors) => SetPixels(Array.ConvertAll(colors, c => (Color)c));
        public void SetPixels32(Color32[] colors, int miplevel) => SetPixels32(colors);

        /// <summary>
        /// Always four bytes per pixel, in RGBA order, for the one stored level, whatever format
        /// says; Unity returns the data in the texture's own format, mip levels included.
        /// </summary>
        public byte[] GetRawTextureData()
        {
            var bytes = new byte[_pixels.Length * 4];
            for (int i = 0; i < _pixels.Length; i++)
            {
                Color32 c = _pixels[i];
                bytes[i * 4] = c.r;
                bytes[i * 4 + 1] = c.g;
                bytes[i * 4 + 2] = c.b;
                bytes[i * 4 + 3] = c.a;
            }
            return bytes;
        }

        public void LoadRawTextureData(byte[] data)
        {
            for (int i = 0; i < _pixels.Length && i * 4 + 3 < data.Length; i++)
            {
                _pixels[i] = new Color32(data[i * 4], data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3]);
            }
        }

        /// <summary>
        /// Apply does nothing here because reads come straight from the managed pixels; Unity
        /// uploads the pixels to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable = false) { }
        /// <summary>
        /// Compress leaves both the pixels and format unchanged here; Unity compresses the texture
        /// into a DXT format.
        /// </summary>
        public void Compress(bool highQuality) { }

        /// <summary>Copies from the active render texture; render textures hold no pixels here, so the area turns clear.</summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    SetPixel(destX + x, destY + y, default);
        }

        internal void SetAll(int w, int h, Color[] pixels)
        {
            _w = w;
            _h = h;
            _pixels = pixels;
        }
    }

    /// <summary>PNG encoding and decoding of textures (8-bit RGB and RGBA, non-interlaced).</summary>
    public static class ImageConversion
    {
        private static readonly uint[] CrcTable = MakeCrcTable();

        private static uint[] MakeCrcTable()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[n] = c;
            }
            return t;
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            WriteBE(s, (uint)data.Length);
            var head = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(head, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            foreach (var b in head) crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            foreach (var b in data) crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            WriteBE(s, crc ^ 0xFFFFFFFFu);
        }

        private static void WriteBE(Stream s, uint v)
        {
            s.WriteByte((byte)(v >> 24));
            s.WriteByte((byte)(v >> 16));
            s.WriteByte((byte)(v >> 8));
            s.WriteByte((byte)v);
        }

        private static uint ReadBE(byte[] b, int o) => (uint)(b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3]);

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            int w = tex.width, h = tex.height;
            var raw = new MemoryStream();
            var px = tex.GetPixels32();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++)
                {
                    var c = px[y * w + x];
                    raw.WriteByte(c.r);
                    raw.WriteByte(c.g);
                    raw.WriteByte(c.b);
                    raw.WriteByte(c.a);
                }
            }
            byte[] rawBytes = raw.ToArray();
            var z = new MemoryStream();
            z.WriteByte(0x78);
            z.WriteByte(0x9C);
            using (var d = new DeflateStream(z, CompressionLevel.Optimal, true)) d.Write(rawBytes, 0, rawBytes.Length);
            uint a = 1, b2 = 0;
            foreach (var by in rawBytes)
            {
                a = (a + by) % 65521;
                b2 = (b2 + a) % 65521;
            }
            WriteBE(z, (b2 << 16) | a);

            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new MemoryStream();
            WriteBE(ihdr, (uint)w);
            WriteBE(ihdr, (uint)h);
            ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray());
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// quality is ignored, and the bytes returned are PNG, unlike Unity, which encodes a JPEG.
        /// </summary>
        public static byte[] EncodeToJPG(this Texture2D tex, int quality = 75) => EncodeToPNG(tex);

        /// <summary>Loads a PNG into the texture, resizing it; other data leaves the texture as it was and answers false.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable = false)
        {
            // Only PNG is decoded, so JPEG data, which Unity loads, returns false here;
            // markNonReadable is ignored, while Unity would make the texture unreadable.
            if (data == null || data.Length < 33 || data[0] != 137 || data[1] != 80 || data[2] != 78 || data[3] != 71)
            {
                return false;
            }
            int w = 0, h = 0, depth = 0, colorType = 0, interlace = 0;
            var idat = new MemoryStream();
            int o = 8;
            while (o + 8 <= data.Length)
            {
                int len = (int)ReadBE(data, o);
                string type = System.Text.Encoding.ASCII.GetString(data, o + 4, 4);
                int start = o + 8;
                if (type == "IHDR")
                {
                    w = (int)ReadBE(data, start);
                    h = (int)ReadBE(data, start + 4);
                    depth = data[start + 8];
                    colorType = data[start + 9];
                    interlace = data[start + 12];
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, start, len);
                }
                else if (type == "IEND")
                {
                    break;
                }
                o = start + len + 4;
            }
            int channels = colorType == 6 ? 4 : colorType == 2 ? 3 : colorType == 0 ? 1 : colorType == 4 ? 2 : 0;
            if (w <= 0 || h <= 0 || depth != 8 || channels == 0 || interlace != 0)
            {
                return false;
            }
            var comp = idat.ToArray();
            var raw = new MemoryStream();
            using (var d = new DeflateStream(new MemoryStream(comp, 2, comp.Length - 2), CompressionMode.Decompress)) d.CopyTo(raw);
            var bytes = raw.ToArray();
            int stride = w * channels;
            var prev = new byte[stride];
            var cur = new byte[stride];
            var pixels = new Color[w * h];
            for (int y = 0; y < h; y++)
            {
                int row = y * (stride + 1);
                if (row + stride >= bytes.Length + 0 && row + stride > bytes.Length - 1) return false;
                int filter = bytes[row];
                for (int i = 0; i < stride; i++)
                {
                    int x = bytes[row + 1 + i];
                    int left = i >= channels ? cur[i - channels] : 0;
                    int up = prev[i];
                    int ul = i >= channels ? prev[i - channels] : 0;
                    switch (filter)
                    {
                        case 1: x += left; break;
                        case 2: x += up; break;
                        case 3: x += (left + up) / 2; break;
                        case 4:
                            int p = left + up - ul, pa = Math.Abs(p - left), pb = Math.Abs(p - up), pc = Math.Abs(p - ul);
                            x += pa <= pb && pa <= pc ? left : (pb <= pc ? up : ul);
                            break;
                    }
                    cur[i] = (byte)x;
                }
                for (int xx = 0; xx < w; xx++)
                {
                    int i = xx * channels;
                    byte r = cur[i], g = channels >= 3 ? cur[i + 1] : cur[i], b = channels >= 3 ? cur[i + 2] : cur[i];
                    byte a = channels == 4 ? cur[i + 3] : channels == 2 ? cur[i + 1] : (byte)255;
                    pixels[(h - 1 - y) * w + xx] = new Color32(r, g, b, a);
                }
                var t = prev;
                prev = cur;
                cur = t;
            }
            tex.SetAll(w, h, pixels);
            return true;
        }
    }

    public class Texture2DArray : Texture
    {
        public Texture2DArray(int width, int height, int depth, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            dimension = TextureDimension.Tex2DArray;
        }

        public int depth { get; }
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
        /// <summary>
        /// The colors are dropped here, whereas Unity stores them in the given array element.
        /// </summary>
        public void SetPixels(Color[] colors, int arrayElement, int miplevel = 0) { }
    }

    public class Texture3D : Texture
    {
        public Texture3D(int width, int height, int depth, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            dimension = TextureDimension.Tex3D;
        }

        public int depth { get; }
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
        /// <summary>
        /// The colors are dropped here, whereas Unity stores them in the volume.
        /// </summary>
        public void SetPixels(Color[] colors, int miplevel = 0) { }
    }

    /// <summary>A cube map: six faces of pixels kept in memory.</summary>
    public class Cubemap : Texture
    {
        private readonly Dictionary<CubemapFace, Color[]> _faces = new Dictionary<CubemapFace, Color[]>();

        public Cubemap(int width, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            height = width;
            format = textureFormat;
            dimension = TextureDimension.Cube;
        }

        public Cubemap(int width, GraphicsFormat format, TextureCreationFlags flags)
        {
            this.width = width;
            height = width;
            graphicsFormat = format;
            dimension = TextureDimension.Cube;
        }

        public TextureFormat format { get; }

        private Color[] Face(CubemapFace face)
        {
            if (!_faces.TryGetValue(face, out var p))
            {
                p = new Color[width * width];
                _faces[face] = p;
            }
            return p;
        }

        public Color GetPixel(CubemapFace face, int x, int y) => x >= 0 && y >= 0 && x < width && y < width ? Face(face)[y * width + x] : default;

        public void SetPixel(CubemapFace face, int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < width) Face(face)[y * width + x] = color;
        }

        public Color[] GetPixels(CubemapFace face, int miplevel = 0) => (Color[])Face(face).Clone();
        public void SetPixels(Color[] colors, CubemapFace face, int miplevel = 0) => Array.Copy(colors, Face(face), Math.Min(colors.Length, width * width));
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
    }

    /// <summary>What a render texture is made with.</summary>
    public struct RenderTextureDescriptor
    {
        public RenderTextureDescriptor(int width, int height) : this(width, height, RenderTextureFormat.Default, 0)
        {
        }

        public RenderTextureDescriptor(int width, int height, RenderTextureFormat colorFormat, int depthBufferBits) : this()
        {
            this.width = width;
            this.height = height;
            this.colorFormat = colorFormat;
            this.depthBufferBits = depthBufferBits;
            msaaSamples = 1;
            volumeDepth = 1;
            dimension = TextureDimension.Tex2D;
            graphicsFormat = GraphicsFormat.R8G8B8A8_UNorm;
        }

        public RenderTextureDescriptor(int width, int height, GraphicsFormat colorFormat, int depthBufferBits) : this(width, height, RenderTextureFormat.Default, depthBufferBits)
        {
            graphicsFormat = colorFormat;
        }

        public int width { get; set; }
        public int height { get; set; }
        public int msaaSamples { get; set; }
        public int volumeDepth { get; set; }
        public int mipCount { get; set; }
        public RenderTextureFormat colorFormat { get; set; }
        public GraphicsFormat graphicsFormat { get; set; }
        public int depthBufferBits { get; set; }
        public TextureDimension dimension { get; set; }
        public bool sRGB { get; set; }
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; }
        public bool enableRandomWrite { get; set; }
        public bool bindMS { get; set; }
        public bool useDynamicScale { get; set; }
        public RenderTextureMemoryless memoryless { get; set; }
    }

    /// <summary>A render target: size and format kept; it holds no pixels.</summary>
    public class RenderTexture : Texture
    {
        private static readonly List<RenderTexture> Pool = new List<RenderTexture>();
        private bool _created;

        public RenderTexture(RenderTextureDescriptor desc)
        {
            descriptor = desc;
        }

        public RenderTexture(RenderTexture textureToCopy) : this(textureToCopy.descriptor)
        {
        }

        public RenderTexture(int width, int height, int depth) : this(new RenderTextureDescriptor(width, height, RenderTextureFormat.Default, depth))
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(new RenderTextureDescriptor(width, height, format, depth))
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth, format)
        {
            sRGB = readWrite == RenderTextureReadWrite.sRGB;
        }

        public RenderTexture(int width, int height, int depth, GraphicsFormat format) : this(new RenderTextureDescriptor(width, height, format, depth))
        {
        }

        public static RenderTexture active { get; set; }

        public RenderTextureDescriptor descriptor
        {
            get => new RenderTextureDescriptor(width, height, format, depth)
            {
                graphicsFormat = graphicsFormat,
                dimension = dimension,
                msaaSamples = antiAliasing,
                volumeDepth = volumeDepth,
                useMipMap = useMipMap,
                autoGenerateMips = autoGenerateMips,
                enableRandomWrite = enableRandomWrite,
                sRGB = sRGB,
                useDynamicScale = useDynamicScale,
            };
            set
            {
                width = value.width;
                height = value.height;
                format = value.colorFormat;
                graphicsFormat = value.graphicsFormat;
                depth = value.depthBufferBits;
                dimension = value.dimension;
                antiAliasing = Math.Max(1, value.msaaSamples);
                volumeDepth = Math.Max(1, value.volumeDepth);
                useMipMap = value.useMipMap;
                autoGenerateMips = value.autoGenerateMips;
                enableRandomWrite = value.enableRandomWrite;
                sRGB = value.sRGB;
                useDynamicScale = value.useDynamicScale;
            }
        }

        public RenderTextureFormat format { get; set; }
        public int depth { get; set; }
        public int antiAliasing { get; set; } = 1;
        public int volumeDepth { get; set; } = 1;
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; } = true;
        public bool enableRandomWrite { get; set; }
        public bool sRGB { get; private set; }
        public bool useDynamicScale { get; set; }
        public bool bindTextureMS { get; set; }
        public bool isPowerOfTwo { get; set; }
        public RenderTextureMemoryless memorylessMode { get; set; }

        public bool Create()
        {
            _created = true;
            return true;
        }

        public void Release() => _created = false;
        public bool IsCreated() => _created;
        public void DiscardContents() { }
        public void DiscardContents(bool discardColor, bool discardDepth) { }
        public void GenerateMips() { }
        public void ResolveAntiAliasedSurface() { }
        public void MarkRestoreExpected() { }

        public static RenderTexture GetTemporary(RenderTextureDescriptor desc)
        {
            lock (Pool)
            {
                for (int i = 0; i < Pool.Count; i++)
                {
                    var rt = Pool[i];
                    // A pooled texture is reused when width, height, colour format, depth bits and
                    // dimension match; MSAA samples, sRGB and the other descriptor fields are not
                    // compared, unlike Unity, which matches the whole descriptor.
                    if (rt.width == desc.width && rt.height == desc.height && rt.format == desc.colorFormat && rt.depth == desc.depthBufferBits && rt.dimension == desc.dimension)
                    {
                        Pool.RemoveAt(i);
                        return rt;
                    }
                }
            }
            var created = new RenderTexture(desc) { name = "TempBuffer" };
            created.Create();
            return created;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default, int antiAliasing = 1)
            => GetTemporary(new RenderTextureDescriptor(width, height, format, depthBuffer) { msaaSamples = antiAliasing, sRGB = readWrite == RenderTextureReadWrite.sRGB });

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, GraphicsFormat format)
            => GetTemporary(new RenderTextureDescriptor(width, height, format, depthBuffer));

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp == null) return;
            lock (Pool)
            {
                if (!Pool.Contains(temp)) Pool.Add(temp);
            }
        }
    }

    public class CustomRenderTexture : RenderTexture
    {
        public CustomRenderTexture(int width, int height) : base(width, height, 0)
        {
        }

        public Material material { get; set; }
        public void Update(int count = 1) { }
        public void Initialize() { }
    }

    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    /// <summary>A sprite: a rectangle of a texture with its pivot.</summary>
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 textureRectOffset => Vector2.zero;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        public Bounds bounds => new Bounds(new Vector3((rect.width * 0.5f - pivot.x) / pixelsPerUnit, (rect.height * 0.5f - pivot.y) / pixelsPerUnit, 0f), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
        public bool packed => false;
        /// <summary>
        /// uv, vertices and triangles are always empty here; Unity gives the sprite's mesh data.
        /// </summary>
        public Vector2[] uv => new Vector2[0];
        public Vector2[] vertices => new Vector2[0];
        public ushort[] triangles => new ushort[0];

        /// <summary>
        /// A sprite set as an element's background image. Declared here rather than on StyleBackground so
        /// that `backgroundImage = null` still finds the Texture2D conversion alone.
        /// </summary>
        public static implicit operator UIElements.StyleBackground(Sprite sprite) => new UIElements.StyleBackground(sprite);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude) => Create(texture, rect, pivot, pixelsPerUnit, extrude, SpriteMeshType.Tight, Vector4.zero);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType) => Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            return new Sprite
            {
                texture = texture,
                rect = rect,
                pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
                pixelsPerUnit = pixelsPerUnit,
                border = border,
                name = texture != null ? texture.name : string.Empty,
            };
        }
    }

    public enum ComputeBufferType { Default = 0, Raw = 1, Append = 2, Counter = 4, Constant = 8, Structured = 16, IndirectArguments = 256 }
    public enum ComputeBufferMode { Immutable = 0, Dynamic = 1, SubUpdates = 3 }

    /// <summary>A GPU buffer: its data is kept in memory.</summary>
    public sealed class ComputeBuffer : IDisposable
    {
        private Array _data;

        public ComputeBuffer(int count, int stride) : this(count, stride, ComputeBufferType.Default)
        {
        }

        public ComputeBuffer(int count, int stride, ComputeBufferType type) : this(count, stride, type, ComputeBufferMode.Immutable)
        {
        }

        public ComputeBuffer(int count, int stride, ComputeBufferType type, ComputeBufferMode usage)
        {
            this.count = count;
            this.stride = stride;
            this.type = type;
            mode = usage;
            IsValidFlag = true;
        }

        private bool IsValidFlag;
        public int count { get; }
        public int stride { get; }
        public ComputeBufferType type { get; }
        public ComputeBufferMode mode { get; }
        public string name { get; set; }
        public bool IsValid() => IsValidFlag;
        public void Release() => IsValidFlag = false;
        public void Dispose() => Release();
        public void SetData(Array data) => _data = (Array)data.Clone();
        public void SetData<T>(List<T> data) where T : struct => _data = data.ToArray();
        public void SetData(Array data, int managedBufferStartIndex, int computeBufferStartIndex, int count)
        {
            if (_data == null) _data = Array.CreateInstance(data.GetType().GetElementType(), this.count);
            Array.Copy(data, managedBufferStartIndex, _data, computeBufferStartIndex, count);
        }

        public void GetData(Array data)
        {
            if (_data != null) Array.Copy(_data, data, Math.Min(_data.Length, data.Length));
        }

        /// <summary>
        /// SetCounterValue and CopyCount do nothing here; Unity sets the counter of an append or
        /// counter buffer, or copies it into another buffer.
        /// </summary>
        public void SetCounterValue(uint counterValue) { }
        public static void CopyCount(ComputeBuffer src, ComputeBuffer dst, int dstOffsetBytes) { }
    }

    /// <summary>A compute shader: kernels by name and parameters kept; Dispatch runs nothing.</summary>
    public sealed class ComputeShader : Object
    {
        private readonly List<string> _kernels = new List<string>();
        internal readonly PropertySheet Sheet = new PropertySheet();

        public int FindKernel(string name)
        {
            // An unknown name is added and given the next index, so HasKernel is true only for
            // names passed here first; Unity's FindKernel throws for a kernel the shader does not
            // have.
            int i = _kernels.IndexOf(name);
            if (i < 0)
            {
                _kernels.Add(name);
                i = _kernels.Count - 1;
            }
            return i;
        }

        public bool HasKernel(string name) => _kernels.Contains(name);
        public void GetKernelThreadGroupSizes(int kernelIndex, out uint x, out uint y, out uint z)
        {
            // Always 8, 8, 1 here; Unity returns the thread group size that the kernel declares.
            x = 8;
            y = 8;
            z = 1;
        }

        public void SetFloat(string name, float val) => Sheet.Floats[Shader.PropertyToID(name)] = val;
        public void SetFloat(int id, float val) => Sheet.Floats[id] = val;
        public void SetInt(string name, int val) => Sheet.Ints[Shader.PropertyToID(name)] = val;
        public void SetInt(int id, int val) => Sheet.Ints[id] = val;
        public void SetBool(string name, bool val) => SetInt(name, val ? 1 : 0);
        public void SetVector(string name, Vector4 val) => Sheet.Vectors[Shader.PropertyToID(name)] = val;
        public void SetVector(int id, Vector4 val) => Sheet.Vectors[id] = val;
        public void SetMatrix(string name, Matrix4x4 val) => Sheet.Matrices[Shader.PropertyToID(name)] = val;
        public void SetMatrix(int id, Matrix4x4 val) => Sheet.Matrices[id] = val;
        public void SetTexture(int kernelIndex, string name, Texture texture) => Sheet.Textures[Shader.PropertyToID(name)] = texture;
        public void SetTexture(int kernelIndex, int nameID, Texture texture) => Sheet.Textures[nameID] = texture;
        public void SetBuffer(int kernelIndex, string name, ComputeBuffer buffer) => Sheet.Buffers[Shader.PropertyToID(name)] = buffer;
        public void SetBuffer(int kernelIndex, int nameID, ComputeBuffer buffer) => Sheet.Buffers[nameID] = buffer;
        public void Dispatch(int kernelIndex, int threadGroupsX, int threadGroupsY, int threadGroupsZ) { }
        public void EnableKeyword(string keyword) { }
        public void DisableKeyword(string keyword) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum TextureDimension { Unknown = -1, None = 0, Any = 1, Tex2D = 2, Tex3D = 3, Cube = 4, Tex2DArray = 5, CubeArray = 6 }
}

namespace UnityEngine.Experimental.Rendering
{
    public enum GraphicsFormat
    {
        None = 0, R8_SRGB = 1, R8G8_SRGB = 2, R8G8B8_SRGB = 3, R8G8B8A8_SRGB = 4, R8_UNorm = 5, R8G8_UNorm = 6, R8G8B8_UNorm = 7, R8G8B8A8_UNorm = 8,
        R16_SFloat = 45, R16G16_SFloat = 46, R16G16B16A16_SFloat = 48, R32_SFloat = 49, R32G32_SFloat = 50, R32G32B32A32_SFloat = 52,
        B10G11R11_UFloatPack32 = 74, D16_UNorm = 90, D24_UNorm_S8_UInt = 92, D32_SFloat = 93, RGBA_BC7_UNorm = 103, RGB_BC6H_UFloat = 106,
    }

    [Flags]
    public enum TextureCreationFlags { None = 0, MipChain = 1, DontInitializePixels = 4, Crunch = 64 }

    public enum FormatUsage { Sample = 0, Linear = 1, Sparse = 2, Render = 4, Blend = 5, GetPixels = 6, SetPixels = 7, ReadPixels = 9, LoadStore = 10, MSAA2x = 11, MSAA4x = 12, MSAA8x = 13 }
}
