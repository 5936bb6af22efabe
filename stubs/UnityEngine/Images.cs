// Stand-in for the Unity engine: textures, sprites, render textures, cameras and sprite renderers (sizes and bytes, no drawing).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5, RGB24 = 3, RGBA32 = 4 }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        // The encoded image last loaded; null when the pixels are blank (new, or read from the blank screen).
        byte[] encoded;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        // Keeps the bytes and takes the size from the PNG/JPEG header; other data gives the engine's 8x8 error image.
        public bool LoadImage(byte[] data)
        {
            if (data != null && ImageCodec.TryReadSize(data, out int w, out int h))
            {
                width = w;
                height = h;
                encoded = (byte[])data.Clone();
                return true;
            }
            width = height = 8;
            encoded = null;
            return false;
        }

        public byte[] EncodeToPNG()
        {
            if (encoded != null && ImageCodec.IsPng(encoded)) return (byte[])encoded.Clone();
            return ImageCodec.EncodeBlankPng(width, height);
        }

        // The screen and render targets are never drawn, so what is read is blank.
        public void ReadPixels(Rect source, int destX, int destY) { encoded = null; }

        public void Apply() { }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        // The first enabled camera; a scene that has none gets one, as a new scene does.
        public static Camera main
        {
            get
            {
                Camera found = GameObject.AllLive().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
                return found ?? new GameObject("Main Camera").AddComponent<Camera>();
            }
        }

        public void Render() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // PNG/JPEG header reading and a plain PNG writer.
    internal static class ImageCodec
    {
        static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        // A small blank image (2x2, transparent): the stand-in for art that is not in src/Resources.
        internal static readonly byte[] BlankPng = EncodeBlankPng(2, 2);

        internal static bool IsPng(byte[] data) { return data.Length >= 24 && data.Take(8).SequenceEqual(PngSignature); }

        static int BigEndian(byte[] d, int at, int count)
        {
            int v = 0;
            for (int i = 0; i < count; i++) v = (v << 8) | d[at + i];
            return v;
        }

        internal static bool TryReadSize(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (IsPng(data))
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return width > 0 && height > 0;
            }
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return false;
            // JPEG: walk the segments to the first start-of-frame marker (C0-CF, except C4, C8, CC).
            int at = 2;
            while (at + 9 < data.Length)
            {
                if (data[at] != 0xFF) return false;
                byte marker = data[at + 1];
                if (marker == 0xFF) { at++; continue; }
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { at += 2; continue; }
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = BigEndian(data, at + 5, 2);
                    width = BigEndian(data, at + 7, 2);
                    return width > 0 && height > 0;
                }
                at += 2 + BigEndian(data, at + 2, 2);
            }
            return false;
        }

        // An 8-bit RGBA PNG of the given size with every pixel transparent black.
        internal static byte[] EncodeBlankPng(int width, int height)
        {
            var raw = new byte[(width * 4 + 1) * height];
            var idat = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(PngSignature, 0, PngSignature.Length);
            var header = new byte[13];
            WriteBigEndian(header, 0, width);
            WriteBigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", idat.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteBigEndian(byte[] d, int at, int v)
        {
            for (int i = 0; i < 4; i++) d[at + i] = (byte)(v >> (24 - 8 * i));
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            WriteBigEndian(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            var crc = new byte[4];
            WriteBigEndian(crc, 0, (int)Crc32(head.Skip(4).Concat(data)));
            s.Write(crc, 0, 4);
        }

        static uint Crc32(System.Collections.Generic.IEnumerable<byte> bytes)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }
    }
}
