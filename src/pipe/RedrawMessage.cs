/*
 * Redraw request carrying only the REDRAW opcode in a 16-byte buffer.
 */
namespace Trading_Simulator.pipe
{
    public class RedrawMessage : PipeMessage
    {
        public RedrawMessage() : base(4*4)
        {
            Add((int)OP.REDRAW);
        }
    }
}
