using System;

namespace Trading_Simulator.pipe
{
    /// <summary>
    /// Opcode sent as the first int of every message to MT4.
    /// </summary>
    public enum OP { SETTINGS = 1, REFRESH = 2, UPDATE_ORDERS = 3, CHART = 4, QUIT = 5, EVENTS = 6, PING = 7, REDRAW = 8, SAVE = 9, LOAD = 10, GET_SYMBOLS = 11 };

    public enum VISUAL_MODE { NONE, ADD, MODIFY, NEW_ORDER, ADD_DONT_MOVE, SL, TP, NO_MOVE_SL, HIDDEN, TRACK, LINE };

    /// <summary>
    /// Numbering starts at 1, so the default value 0 matches neither mode.
    /// </summary>
    public enum REGISTRATION_MODE { REGISTER = 1, UNREGISTER = 2 };

    public delegate void ConnectedDelegate(Boolean connected);    
    
    public delegate void PipeBrokenDelegate(); //Γεγονός
}
