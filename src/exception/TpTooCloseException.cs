/*
 * Exception with a fixed message saying the Take Profit is invalid or too near market.
 */
namespace Trading_Simulator.exception
{
    using System;

    public class TpTooCloseException : Exception
    {
        public TpTooCloseException() : base("Take Profit is invalid or too close to current market price.")
        {
        }
    }
}
