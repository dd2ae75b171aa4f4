/*
 * Checks that the server end of a named pipe reads what an MT4 client writes. A client connects to
 * a uniquely named pipe and sends a settings reply and then a refresh reply, and each response
 * object decodes them, in order, into its fields. Integers go over the wire as four raw bytes.
 * Strings go as a byte-count prefix followed by UTF-16 text that ends in a null char.
 */
using System;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Trading_Simulator.model;
using Trading_Simulator.pipe;
using Xunit;

namespace Trading_Simulator.Tests
{
    public class PipeTests
    {
        static void WriteInt(PipeStream pipe, int value)
        {
            // Sends the four bytes from BitConverter in the machine's byte order, with no length
            // or marker around them.
            pipe.Write(BitConverter.GetBytes(value), 0, 4);
        }

        static void WriteString(PipeStream pipe, string value)
        {
            // The prefix counts bytes, terminator included: "/mt4/history" is 12 chars plus the
            // null, 26 bytes, so 26 is written before the text.
            byte[] bytes = Encoding.Unicode.GetBytes(value + "\0");
            WriteInt(pipe, bytes.Length);
            pipe.Write(bytes, 0, bytes.Length);
        }

        [Fact]
        public void RepliesWrittenByMt4AreReadByTheServer()
        {
            // A fresh name on each run, so this pipe does not collide with one left open by
            // another run.
            string pipeName = "simtest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Simulation.Instance.globalSettings.pipeName = pipeName;
            StartingWindow window = new StartingWindow();
            IntPtr handle = window.Handle;
            bool connected = false;
            MT4Server server = new MT4Server(window);
            server.SetDelegates(c => connected = c, () => { });
            server.AsyncConnect();
            using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut))
            {
                Task connecting = Task.Run(() => client.Connect(5000));
                // Pumps window messages until the server's connect callback sets the flag. A
                // failed client connect also ends the loop, and Wait then rethrows its error.
                while (!connected && !connecting.IsFaulted)
                {
                    Application.DoEvents();
                }
                connecting.Wait();
                Assert.True(server.IsConnected());

                WriteInt(client, 0);
                WriteString(client, "/mt4/history");
                WriteString(client, "/mt4/templates");
                SettingsResponse settings = new SettingsResponse(server);
                settings.Receive();
                // The paths compare equal to the text without the null, so the reader drops the
                // terminator.
                Assert.Equal(0, settings.rootHwnd);
                Assert.Equal("/mt4/history", settings.historyPath);
                Assert.Equal("/mt4/templates", settings.templatesPath);

                // Seven ints in the order RefreshResponse reads them: slPrice, tpPrice, apPrice,
                // numOfCharts, the chart ids to skip back and forward, and activeChartId.
                foreach (int value in new[] { 110200, 110500, 110300, 2, -1, 1, 1 })
                {
                    WriteInt(client, value);
                }
                RefreshResponse refresh = new RefreshResponse(server);
                refresh.Receive();
                Assert.Equal(new[] { 110200, 110500, 110300, 2, -1, 1, 1 },
                    new[] { refresh.slPrice, refresh.tpPrice, refresh.apPrice, refresh.numOfCharts, refresh.skipBarBackOnThisChartId, refresh.skipBarForwardOnThisChartId, refresh.activeChartId });
            }
            server.Dispose();
            window.Dispose();
        }
    }
}
