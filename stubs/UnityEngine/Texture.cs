// Stand-ins for UnityEngine.Texture, Texture2D and TextureFormat: a blank image of a size; nothing is drawn, so
// ReadPixels reads a blank screen and EncodeToPNG gives the PNG file of a blank image.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, this TextureFormat has only two of the engine's formats.
    /// </summary>
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public Texture() { }
    }

    public class Texture2D : Texture
    {
        static uint[] crcTable;
        readonly int pixelWidth, pixelHeight;
        readonly TextureFormat textureFormat;

        public Texture2D() : this(1, 1) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// mipChain is ignored here, while Unity makes mipmap levels when it is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            pixelWidth = width;
            pixelHeight = height;
            textureFormat = format;
        }

        public void ReadPixels(Rect source, int destX, int destY) { }

        /// <summary>
        /// Empty, whereas Unity uploads changed pixels to the GPU here.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            // Unlike Unity, which encodes the texture's own pixels, every pixel byte written here
            // is zero, so RGB24 gives black and RGBA32 transparent black.
            int channels = textureFormat == TextureFormat.RGB24 ? 3 : 4;
            byte[] pixels;
            using (var packed = new MemoryStream())
            {
                using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true))
                {
                    byte[] row = new byte[1 + pixelWidth * channels];
                    for (int y = 0; y < pixelHeight; y++) z.Write(row, 0, row.Length);
                }
                pixels = packed.ToArray();
            }
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                var header = new byte[13];
                PutInt(header, 0, (uint)pixelWidth);
                PutInt(header, 4, (uint)pixelHeight);
                header[8] = 8;
                header[9] = (byte)(channels == 3 ? 2 : 6);
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", pixels);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void PutInt(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            PutInt(head, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            uint crc = Crc(0xFFFFFFFFu, head, 4, 4);
            crc = Crc(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
            var tail = new byte[4];
            PutInt(tail, 0, crc);
            s.Write(tail, 0, 4);
        }

        static uint Crc(uint crc, byte[] data, int start, int count)
        {
            if (crcTable == null)
            {
                var table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                crcTable = table;
            }
            for (int i = start; i < start + count; i++) crc = crcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }
    }
}
