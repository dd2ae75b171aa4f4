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
        
        protected int ReadInt()
        {
            server.Receive(bytes, 4);
            return BitConverter.ToInt32(bytes, 0);
        }
        
        protected double ReadDouble()
        {
            server.Receive(bytes, 8);
            return BitConverter.ToDouble(bytes, 0);
        }
        
        /// <summary>
        /// A string arrives as a length message followed by UTF-16 bytes. The size includes a
        /// two-byte terminator, which is dropped; for example, size 10 yields 4 characters.
        /// </summary>
        protected string ReadString()
        {
            int size = ReadInt();
            server.Receive(bytes, size);
            return Encoding.Unicode.GetString(bytes, 0, size-2);
        }
    }
}
