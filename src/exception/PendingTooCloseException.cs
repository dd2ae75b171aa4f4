/*
 * Exception with a fixed message saying a pending order's entry price is invalid or too near
 * market.
 */
namespace Trading_Simulator.exception
{
    using System;

    public class PendingTooCloseException : Exception
    {
        public PendingTooCloseException() : base("Pending order entry price is invalid or too close to current market price.")
        {
        }
    }
}
