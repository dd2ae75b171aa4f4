/*
 * Exception with a fixed message saying risk and SL distance would size the trade at zero lots.
 */
namespace Trading_Simulator.exception
{
    using System;

    public class RiskException : Exception
    {
        public RiskException() : base("Risk is set too low or SL is set too far. Trade size would have to be 0.00 lots.")
        {
        }
    }
}
