/*
 * Internal exception type that adds nothing to what Exception provides.
 */
namespace Trading_Simulator.exception
{
    using System;

    internal class WrongServerResponseException : Exception
    {
    }
}
