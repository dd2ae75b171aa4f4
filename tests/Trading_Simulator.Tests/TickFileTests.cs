/*
 * Round-trips a tick file through TickFileBuilder and TickFileReader. The builder writes two days
 * of ticks with an empty day between them. The reader must return the same ticks in the same
 * order, the right header, and the right position after a seek.
 */
using System.Collections.Generic;
using System.IO;
using Trading_Simulator;
using Trading_Simulator.io;
using Trading_Simulator.model;
using Xunit;

namespace Trading_Simulator.Tests
{
    public class TickFileTests
    {
        [Fact]
        public void TicksWrittenByTheBuilderAreReadBackUnchanged()
        {
            string path = Path.GetTempFileName();
            Simulation sim = Simulation.Instance;
            sim.Preset(new SimulationSettings { tickDataFile = path, timeZone = TIME_ZONE.GMT });
            Utils.PrepareTimeZoneShifts();
            // Tick times are day * 86400 plus seconds into the day, so the offsets 5, 7, 60 and 62
            // place the ticks inside their days.
            int day = 19000;
            List<Tick> first = new List<Tick> { new Tick(110000, 110012, day * 86400 + 5, 1), new Tick(110002, 110013, day * 86400 + 5, 2), new Tick(109990, 110020, day * 86400 + 7, 1) };
            List<Tick> third = new List<Tick> { new Tick(110100, 110101, (day + 2) * 86400 + 60, 1), new Tick(110099, 110103, (day + 2) * 86400 + 62, 1) };

            TickFileBuilder builder = new TickFileBuilder(path, 5, false);
            builder.Create();
            builder.AddDay(first);
            builder.AddEmptyDay(day + 1);
            builder.AddDay(third);
            builder.Close();

            TickFileReader reader = new TickFileReader(path);
            reader.Open();
            Assert.Equal(day, reader.Header.firstDay);
            Assert.Equal(day + 2, reader.Header.lastDay);
            Assert.Equal(5, reader.Header.digits);
            List<Tick> read = new List<Tick>();
            // GetNext returns a null tick at the end of the file, which ends the loop, and the
            // empty day adds no ticks.
            for (Tick t = reader.GetNext(); !t.IsNull(); t = reader.GetNext())
            {
                read.Add(t);
            }
            // Seeking to the empty day lands on the next stored tick, which is the first tick of
            // day + 2.
            reader.MoveToDayStart(day + 1);
            Tick afterEmptyDay = reader.GetNext();
            reader.Close();
            File.Delete(path);

            List<Tick> written = new List<Tick>(first);
            written.AddRange(third);
            Assert.Equal(written, read);
            Assert.Equal(third[0], afterEmptyDay);
        }
    }
}
