using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Trading_Simulator.model;

namespace Trading_Simulator.io
{
    // Is used to write candles into MT4's history files.
    public class HstWriter : IDisposable
    {
        /// <summary>
        /// Owned by this instance and released in Dispose.
        /// </summary>
        BinaryWriter writer;

        static readonly int headerLength = 148;
        /// <summary>
        /// One candle record is a 4-byte time followed by five 8-byte doubles: 4 + 5 * 8 = 44. This
        /// assumes Candle.time is a 32-bit value, as the record size requires.
        /// </summary>
        static readonly int chunkLength = 44;

        int chartPeriod;
        /// <summary>
        /// Fixed-width fields, zero-padded after the text. A text longer than its buffer makes
        /// CopyTo throw in the constructor.
        /// </summary>
        byte[] copyrightBuf = new byte[64];
        byte[] symbolBuf = new byte[12];
        byte[] unusedBuf = new byte[52];

        // Creates HstWriter instance that will write into the file @file.
        public HstWriter(string file, string chartSymbol, int chartPeriod)
        {
            // FileMode.Create truncates any existing history file. FileShare.ReadWrite lets
            // another process read the file while it is being written.
            writer = new BinaryWriter(File.Open(file, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite));
            this.chartPeriod = chartPeriod;

            Array.Clear(copyrightBuf, 0, 64);
            Array.Clear(symbolBuf, 0, 12);
            Array.Clear(unusedBuf, 0, 13);

            Encoding.ASCII.GetBytes("(C)opyright 2003, MetaQuotes Software Corp.").CopyTo(copyrightBuf, 0);
            Encoding.ASCII.GetBytes(chartSymbol).CopyTo(symbolBuf, 0);
        }

        // Writes header to head of the file.
        public void WriteHeader()
        {
            // Local values for the header fields that are always written as constants.
            int version = 400; // Latest history version, MetaTrader 4 is checking it.
            int gmtOffset = 0;
            int synch = 0;

            // Truncating first discards every candle already written, so call this before
            // WriteCandle, not after it.
            writer.BaseStream.SetLength(0);
            writer.Seek(0, SeekOrigin.Begin);

            writer.Write(version);
            writer.Write(copyrightBuf);
            writer.Write(symbolBuf);
            writer.Write(chartPeriod);
            // Digits come from the running simulation's settings, not from a constructor argument,
            // so Simulation.Instance must be set up before the header is written.
            writer.Write(Simulation.Instance.settings.digits);
            writer.Write(gmtOffset);
            writer.Write(synch);
            writer.Write(unusedBuf);
        }

        // Sets the position of the stream to the specified candle's place
        // If the position is invalid then the stream will be positioned to the end.
        // Candle numerating is started with 0.
        public void SeekCandle(int num)
        {
            // Position example: num = 2 gives 148 + 2 * 44 = 236. Any position past the current
            // length is clamped to the end, so the next candle is appended rather than leaving a
            // gap.
            long streamSize = writer.BaseStream.Length;
            int pos = headerLength + num * chunkLength;
            if (pos > streamSize)
                pos = (int)streamSize;

            writer.Seek(pos, SeekOrigin.Begin);
        }

        // Writes candle into the file.
        public void WriteCandle(Candle c)
        {
            // Field order is time, open, low, high, close, volume. Low comes before high, and the
            // reader depends on this order.
            writer.Write(c.time);
            writer.Write(Utils.PriceAsDouble(c.open));
            writer.Write(Utils.PriceAsDouble(c.low));
            writer.Write(Utils.PriceAsDouble(c.high));
            writer.Write(Utils.PriceAsDouble(c.close));
            // Volume is stored as a double to keep the record 44 bytes long.
            writer.Write((double)c.volume);
        }

        // Flushes the buffer.
        public void Flush()
        {
            writer.Flush();
        }

        public void Dispose()
        {
            if (writer != null)
                writer.Dispose();
        }
    }
}
