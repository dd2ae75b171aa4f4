using System;
using System.Text;

namespace Trading_Simulator.pipe
{
    /// <summary>
    /// Base for replies from the terminal. Each value arrives as its own pipe message and is read
    /// into one shared buffer of fixed size.
    /// </summary>
    public class PipeResponse
    {
        private MT4Server server;
        private byte[] bytes;
        
        public PipeResponse(MT4Server srv, int size)
        {
            bytes = new byte[size];
            server = srv;
        }
        
        /// <summary>
        /// A short read, when the pipe is closed or broken, gives 0 (an empty string below), not
        /// the old bytes of the buffer.
        /// </summary>
        protected int ReadInt()
        {
            return server.Receive(bytes, 4) == 4 ? BitConverter.ToInt32(bytes, 0) : 0;
        }
        
        protected double ReadDouble()
        {
            return server.Receive(bytes, 8) == 8 ? BitConverter.ToDouble(bytes, 0) : 0.0;
        }
        
        /// <summary>
        /// A string arrives as a length message followed by UTF-16 bytes. The size includes a
        /// two-byte terminator, which is dropped; for example, size 10 yields 4 characters.
        /// </summary>
        protected string ReadString()
        {
            int size = ReadInt();
            return size >= 2 && server.Receive(bytes, size) == size ? Encoding.Unicode.GetString(bytes, 0, size-2) : "";
        }
    }
}
