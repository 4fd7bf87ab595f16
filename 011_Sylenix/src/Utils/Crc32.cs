using System;
using System.Text;

namespace Sylenix.Utils
{
    /// <summary>
    /// CRC-32 (IEEE 802.3, polynomial 0xEDB88320) of a text's UTF-8 bytes; the programs use it to
    /// turn GUIDs into short unique names.
    /// </summary>
    public static class Crc32
    {
        private static readonly uint[] sTable = CreateTable();

        private static uint[] CreateTable()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                table[i] = c;
            }
            return table;
        }

        public static uint Crc32FromString(string text)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(text ?? string.Empty))
                crc = sTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
