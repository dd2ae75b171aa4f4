using System;
using System.IO;

namespace Trading_Simulator.io
{
    /// <summary>
    /// Start of a tick file: firstDay, lastDay and digits as Int32 at offsets 0, 4 and 8, the rest
    /// of the 64 bytes zero; then a table of MAX_DAYS Int64 offsets, where entry d is where day d
    /// starts (an empty day's entry equals the next day's); day blocks follow from DATA_START.
    /// </summary>
    public class TickFileHeader
    {
        public const int HEADER_SIZE = 64;
        public const int MAX_DAYS = 30000;
        public const long DATA_START = HEADER_SIZE + MAX_DAYS * 8L;

        public int firstDay;
        public int lastDay;
        public int digits;

        public static TickFileHeader ReadHeader(BinaryReader reader)
        {
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            TickFileHeader header = new TickFileHeader();
            header.firstDay = reader.ReadInt32();
            header.lastDay = reader.ReadInt32();
            header.digits = reader.ReadInt32();
            return header;
        }

        public static TickFileHeader ReadHeader(byte[] bytes)
        {
            return ReadHeader(new BinaryReader(new MemoryStream(bytes)));
        }

        /// <summary>
        /// Indexed by absolute day number.
        /// </summary>
        public static long[] ReadDayTable(BinaryReader reader)
        {
            reader.BaseStream.Seek(HEADER_SIZE, SeekOrigin.Begin);
            byte[] bytes = reader.ReadBytes(MAX_DAYS * 8);
            if (bytes.Length < MAX_DAYS * 8)
            {
                throw new EndOfStreamException("The tick file's day table is incomplete.");
            }
            long[] table = new long[MAX_DAYS];
            Buffer.BlockCopy(bytes, 0, table, 0, bytes.Length);
            return table;
        }

        public static long[] ReadDayTable(byte[] bytes)
        {
            return ReadDayTable(new BinaryReader(new MemoryStream(bytes)));
        }

        public void Write(BinaryWriter writer)
        {
            writer.Seek(0, SeekOrigin.Begin);
            writer.Write(firstDay);
            writer.Write(lastDay);
            writer.Write(digits);
        }
    }
}
