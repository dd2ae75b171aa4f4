/*
 * Quit request: the QUIT opcode, then 1 to exit the program or 0 otherwise.
 */
namespace Trading_Simulator.pipe
{
    public class QuitMessage : PipeMessage
    {
        public QuitMessage(bool exitProgram) : base(4*4)
        {
            Add((int)OP.QUIT);
            Add(exitProgram ? 1 : 0);
        }
    }
}
