using Xunit;

// The simulation is a process-wide singleton, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Trading_Simulator.Tests
{
    static class Program
    {
        /// <summary>
        /// Run once by the harness so that the tests' exe is the entry assembly, as the
        /// simulator's exe is when MT4 starts it.
        /// </summary>
        static void Main()
        {
        }
    }
}
