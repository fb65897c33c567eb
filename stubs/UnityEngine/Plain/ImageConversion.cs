// Stand-in for UnityEngine.ImageConversion (Unity engine): no real image coding; a texture encodes to a small byte form holding its size, and LoadImage reads that form back (or the size from a PNG/JPEG header).
using System;
using System.Text;

namespace UnityEngine
{
    public static class ImageConversion
    {
        private static readonly byte[] sMagic = Encoding.ASCII.GetBytes("UTEX");

        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            return Encode(tex);
        }

        public static byte[] EncodeToJPG(this Texture2D tex)
        {
            return Encode(tex);
        }

        public static byte[] EncodeToJPG(this Texture2D tex, int quality)
        {
            return Encode(tex);
        }

        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            return LoadImage(tex, data, false);
        }

        // As in Unity, the texture takes the size stored in the image; data that is no image leaves it unchanged and gives false.
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            int width;
            int height;
            if (data == null || !ReadSize(data, out width, out height))
            {
                return false;
            }
            tex.Resize(width, height);
            tex.mImageBytes = (byte[])data.Clone();
            return true;
        }

        private static byte[] Encode(Texture2D tex)
        {
            if (tex.mImageBytes != null)
            {
                return (byte[])tex.mImageBytes.Clone();
            }
            byte[] bytes = new byte[12];
            Array.Copy(sMagic, bytes, 4);
            WriteInt(bytes, 4, tex.width);
            WriteInt(bytes, 8, tex.height);
            return bytes;
        }

        private static bool ReadSize(byte[] d, out int width, out int height)
        {
            width = 0;
            height = 0;
            if (d.Length >= 12 && d[0] == sMagic[0] && d[1] == sMagic[1] && d[2] == sMagic[2] && d[3] == sMagic[3])
            {
                width = ReadInt(d, 4);
                height = ReadInt(d, 8);
                return true;
            }
            // PNG: the IHDR chunk follows the 8-byte signature; width and height are big-endian.
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G')
            {
                width = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                height = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return true;
            }
            // JPEG: walk the segments to a start-of-frame marker, which holds height then width.
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        return false;
                    }
                    byte marker = d[i + 1];
                    int length = (d[i + 2] << 8) | d[i + 3];
                    bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (startOfFrame)
                    {
                        height = (d[i + 5] << 8) | d[i + 6];
                        width = (d[i + 7] << 8) | d[i + 8];
                        return true;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }

        private static void WriteInt(byte[] bytes, int at, int value)
        {
            bytes[at] = (byte)(value >> 24);
            bytes[at + 1] = (byte)(value >> 16);
            bytes[at + 2] = (byte)(value >> 8);
            bytes[at + 3] = (byte)value;
        }

        private static int ReadInt(byte[] bytes, int at)
        {
            return (bytes[at] << 24) | (bytes[at + 1] << 16) | (bytes[at + 2] << 8) | bytes[at + 3];
        }
    }
}
