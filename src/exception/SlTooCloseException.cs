/*
 * Exception with a fixed message saying the Stop Loss is invalid or too near market.
 */
namespace Trading_Simulator.exception
{
    using System;

    public class SlTooCloseException : Exception
    {
        public SlTooCloseException() : base("Stop Loss is invalid or too close to current market price.")
        {
        }
    }
}
