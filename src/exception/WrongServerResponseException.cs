namespace Trading_Simulator.exception
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Has no custom message, only the parameterless default constructor.
    /// </summary>
    internal class WrongServerResponseException : Exception
    {
    }
}
