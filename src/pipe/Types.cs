using System;

namespace Trading_Simulator.pipe
{
    public enum VISUAL_MODE { NONE, ADD, MODIFY, NEW_ORDER, ADD_DONT_MOVE };

    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches neither mode.
    /// </summary>
    public enum REGISTRATION_MODE { REGISTER = 1, UNREGISTER = 2 };

    public delegate void ConnectedDelegate(Boolean connected);    
    
    public delegate void PipeBrokenDelegate(); //Γεγονός
}
