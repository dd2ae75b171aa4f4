/*
 * Builds a request that carries only its opcode.
 */
namespace Trading_Simulator.pipe
{
    public class GetSymbolsMessage : PipeMessage
    {
        public GetSymbolsMessage() : base(4 * 4)
        {
            Add((int)OP.GET_SYMBOLS);
        }
    }
}
