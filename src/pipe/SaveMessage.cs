/*
 * Save request carrying only the SAVE opcode.
 */
namespace Trading_Simulator.pipe
{
    public class SaveMessage : PipeMessage
    {
	    public SaveMessage() : base(4*4)
	    {
	        Add((int)OP.SAVE);
	    }
    }
}
