/*
 * Exception with a fixed message saying equity cannot cover the commission cost.
 */
namespace Trading_Simulator.exception
{
    using System;

    public class NotEnoughMoneyForCommissionException : Exception
    {
        public NotEnoughMoneyForCommissionException() : base("Not enough equity to cover the commission cost.")
        {
        }
    }
}
