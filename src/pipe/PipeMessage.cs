/*
 * Builds pipe messages in a byte buffer. Subclasses append ints, doubles and length-prefixed ASCII
 * strings in order, and Length reports how many bytes have been written so far.
 */
using System;
using System.Text;

namespace Trading_Simulator.pipe
{
    public class PipeMessage
    {
        /// <summary>
        /// Defaults to 128000 bytes; the constructor only replaces the buffer when the requested
        /// size is larger.
        /// </summary>
        private byte[] bytes = new byte[64 * 2000];
        private int offset = 0;

        public PipeMessage(int size)
        {
            if (size > bytes.Length) bytes = new byte[size];
        }

        /// <summary>
        /// Returns the whole buffer; only the first Length bytes belong to the message.
        /// </summary>
        public byte[] Bytes { get { return bytes; } }
        public int Length { get { return offset; } }

        protected void Add(int x)
        {
            // BitConverter writes in the machine's byte order.
            Byte[] z = BitConverter.GetBytes(x);
            z.CopyTo(bytes, offset);
            offset += z.Length;
        }

        protected void Add(double x)
        {
            Byte[] z = BitConverter.GetBytes(x);
            z.CopyTo(bytes, offset);
            offset += z.Length;
        }

        protected void Add(string x)
        {
            // The length prefix counts encoded bytes; ASCII encoding turns characters outside
            // ASCII into '?'.
            Byte[] y = Encoding.ASCII.GetBytes(x);
            Add(y.Length);
            y.CopyTo(bytes, offset);
            offset += y.Length;
        }
    }
}
