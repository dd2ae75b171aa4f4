using System;
using System.Collections.Generic;
using System.IO;
using Trading_Simulator.model;

namespace Trading_Simulator.io
{
    /// <summary>
    /// Writes a tick file in the layout TickFileReader reads (see TickFileHeader), one whole day at
    /// a time and in day order. The header and day table are written on Close, and also after
    /// every day when commitEveryDay is set, so a stopped or killed download leaves a file of whole
    /// days.
    /// </summary>
    public class TickFileBuilder
    {
        private readonly string path;
        private readonly int digits;
        private readonly bool commitEveryDay;

        private FileStream stream;
        private BinaryWriter writer;
        private TickFileHeader header;
        private long[] dayTable;
        private bool created;
        /// <summary>
        /// End of the last whole day written; anything after it is cut off on Close.
        /// </summary>
        private long dataEnd;

        public TickFileBuilder(string path, int digits, bool commitEveryDay)
        {
            this.path = path;
            this.digits = digits;
            this.commitEveryDay = commitEveryDay;
        }

        /// <summary>
        /// Starts a new, empty file, replacing any file at the path.
        /// </summary>
        public void Create()
        {
            stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
            writer = new BinaryWriter(stream);
            created = true;
            header = new TickFileHeader();
            header.digits = digits;
            dayTable = new long[TickFileHeader.MAX_DAYS];
            dataEnd = TickFileHeader.DATA_START;
            stream.SetLength(dataEnd);
            WriteHeaderAndTable(0, TickFileHeader.MAX_DAYS - 1);
        }

        /// <summary>
        /// Opens an existing file to append the days after its last day.
        /// </summary>
        public void OpenForUpdate()
        {
            stream = new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            BinaryReader reader = new BinaryReader(stream);
            header = TickFileHeader.ReadHeader(reader);
            dayTable = TickFileHeader.ReadDayTable(reader);
            writer = new BinaryWriter(stream);
            dataEnd = stream.Length;
        }

        /// <summary>
        /// Encodes the ticks of one day; the day is that of the first tick.
        /// </summary>
        public void AddDay(List<Tick> ticks)
        {
            if (ticks.Count > 0)
            {
                AddDay(Encode(ticks), ticks[0].Time / Utils.DAY_SECONDS);
            }
        }

        /// <summary>
        /// Appends an already encoded day block.
        /// </summary>
        public void AddDay(byte[] dayBytes, int day)
        {
            int fromDay = StartDay(day);
            stream.Seek(dataEnd, SeekOrigin.Begin);
            stream.Write(dayBytes, 0, dayBytes.Length);
            dataEnd += dayBytes.Length;
            if (commitEveryDay)
            {
                WriteHeaderAndTable(fromDay, day);
            }
        }

        public void AddEmptyDay(int day)
        {
            int fromDay = StartDay(day);
            if (commitEveryDay)
            {
                WriteHeaderAndTable(fromDay, day);
            }
        }

        /// <summary>
        /// Days skipped since the last day hold no ticks, so their entries point where this day
        /// starts. A day that is not after the last day adds its bytes to the last day. Returns the
        /// first table entry set.
        /// </summary>
        private int StartDay(int day)
        {
            int fromDay = header.lastDay > 0 ? header.lastDay + 1 : day;
            for (int d = fromDay; d <= day; d++)
            {
                dayTable[d] = dataEnd;
            }
            if (header.firstDay <= 0)
            {
                header.firstDay = day;
            }
            header.lastDay = Math.Max(header.lastDay, day);
            return fromDay;
        }

        /// <summary>
        /// Each day starts from zero time and prices. A record is a flags byte (time code in the top
        /// two bits, bid and ask codes in the next three each) plus the absolute values whose code
        /// says so, in the order time, bid, ask.
        /// </summary>
        private static byte[] Encode(List<Tick> ticks)
        {
            using (MemoryStream ms = new MemoryStream(ticks.Count * 2))
            {
                BinaryWriter w = new BinaryWriter(ms);
                int lastTime = 0, lastBid = 0, lastAsk = 0;
                foreach (Tick tick in ticks)
                {
                    int timeCode = tick.Time - lastTime >= 0 && tick.Time - lastTime <= 2 ? tick.Time - lastTime : 3;
                    int bidCode = Math.Abs(tick.Bid - lastBid) <= 3 ? tick.Bid - lastBid + 3 : 7;
                    int askCode = Math.Abs(tick.Ask - lastAsk) <= 3 ? tick.Ask - lastAsk + 3 : 7;
                    w.Write((byte)((timeCode << 6) | (bidCode << 3) | askCode));
                    if (timeCode == 3) w.Write(tick.Time);
                    if (bidCode == 7) w.Write(tick.Bid);
                    if (askCode == 7) w.Write(tick.Ask);
                    lastTime = tick.Time;
                    lastBid = tick.Bid;
                    lastAsk = tick.Ask;
                }
                w.Flush();
                return ms.ToArray();
            }
        }

        private void WriteHeaderAndTable(int fromDay, int toDay)
        {
            header.Write(writer);
            writer.Seek(TickFileHeader.HEADER_SIZE + fromDay * 8, SeekOrigin.Begin);
            for (int d = fromDay; d <= toDay; d++)
            {
                writer.Write(dayTable[d]);
            }
            writer.Flush();
        }

        /// <summary>
        /// Deletes a file this builder created that holds no day. Does nothing when nothing was
        /// opened.
        /// </summary>
        public void TryRemoveBrokenFile()
        {
            if (stream != null && created && header.firstDay <= 0)
            {
                stream.Dispose();
                stream = null;
                try
                {
                    File.Delete(path);
                }
                catch (Exception e)
                {
                    Utils.AddLog(e.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the header and the day table and closes the file. Does nothing when it was never
        /// opened or is already closed.
        /// </summary>
        public void Close()
        {
            if (stream != null)
            {
                stream.SetLength(dataEnd);
                if (header.firstDay > 0)
                {
                    WriteHeaderAndTable(header.firstDay, header.lastDay);
                }
                stream.Dispose();
                stream = null;
            }
        }
    }
}
