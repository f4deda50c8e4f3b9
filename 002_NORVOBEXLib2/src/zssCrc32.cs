namespace NORVOBEXLib2
{
    /// <summary>
    /// The standard CRC-32 (polynomial 0xEDB88320, reflected, start and final XOR 0xFFFFFFFF),
    /// table-driven. Crc computes it over a whole array into crc.
    /// </summary>
    public class zssCrc32
    {
        private static readonly uint[] Table = MakeTable();

        public uint crc;

        public void Crc(byte[] data)
        {
            uint value = 0xFFFFFFFFu;
            foreach (byte b in data)
            {
                value = Table[(value ^ b) & 0xFF] ^ (value >> 8);
            }
            crc = value ^ 0xFFFFFFFFu;
        }

        private static uint[] MakeTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
