namespace Trading_Simulator
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// OK is the default value, being the first member at zero.
    /// </summary>
    public enum DOWNLOAD_RESULT
    {
        OK,
        NO_NEW_DATA,
        STOPPED
    }
}
