/*
 * Exception with a fixed message: risk-based position sizing needs a nonzero SL.
 */
namespace Trading_Simulator.exception
{
    using System;

    public class NoSlException : Exception
    {
        public NoSlException() : base("SL must be non-zero zero when using risk-based position sizing.")
        {
        }
    }
}
