/*
 * Exception with a fixed message reporting an invalid entry price.
 */
namespace Trading_Simulator.exception
{
    using System;

    public class InvalidEntryPriceException : Exception
    {
        public InvalidEntryPriceException() : base("Invalid entry price.")
        {
        }
    }
}
