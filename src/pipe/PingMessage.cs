/*
 * Builds a request that carries only its opcode.
 */
namespace Trading_Simulator.pipe
{
    public class PingMessage : PipeMessage
    {
        public PingMessage() : base(4 * 4)
        {
            Add((int)OP.PING);
        }
    }
}
