/*
 * Exception with a fixed message reporting too little free margin for an operation.
 */
namespace Trading_Simulator.exception
{
    using System;

    public class NotEnoughMarginException : Exception
    {
        public NotEnoughMarginException() : base("Not enough free margin to complete this operation.")
        {
        }
    }
}
