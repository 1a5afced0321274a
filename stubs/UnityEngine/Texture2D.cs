// Stand-in for Unity's UnityEngine.Texture and Texture2D (engine not available here): sizes from
// the PNG header, PNG bytes kept as loaded; EncodeToPNG writes the kept bytes or an RGBA image.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        byte[] png;
        Color32[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        internal Texture2D(byte[] pngData, string name) { m_name = name; LoadImage(pngData); }

        public bool LoadImage(byte[] data)
        {
            // Only the PNG signature is checked and the size is read from the IHDR header; pixels
            // are not decoded, whereas Unity's LoadImage also takes JPG and decodes the image.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            png = data; pixels = null;
            return true;
        }
        Color32[] Pixels() => pixels ??= new Color32[Math.Max(0, width * height)];

        public byte[] EncodeToPNG()
        {
            // Loaded PNG bytes are returned as they are, not re-encoded.
            if (png != null) return (byte[])png.Clone();
            var px = Pixels();
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { var c = px[y * width + x]; raw.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var o = new MemoryStream();
            o.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(o, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width,
                (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 });
            Chunk(o, "IDAT", z.ToArray());
            Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }
        static void Chunk(Stream o, string type, byte[] data)
        {
            void U32(uint v) { o.WriteByte((byte)(v >> 24)); o.WriteByte((byte)(v >> 16)); o.WriteByte((byte)(v >> 8)); o.WriteByte((byte)v); }
            U32((uint)data.Length);
            var td = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) td[i] = (byte)type[i];
            data.CopyTo(td, 4);
            o.Write(td, 0, td.Length);
            uint crc = 0xFFFFFFFF;
            foreach (var b in td) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
            U32(~crc);
        }
    }
}
