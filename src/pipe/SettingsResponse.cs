/*
 * Reads the settings reply: a root window handle, then the history and templates paths, each
 * trimmed and empty when the read falls short.
 */
using System;

namespace Trading_Simulator.pipe
{
    public class SettingsResponse : PipeResponse
    {
        public int rootHwnd;
        public string historyPath = "";
        public string templatesPath = "";
        
        public SettingsResponse(MT4Server srv) : base(srv, 1024*2)
        {
            
        }
        
        public void Receive()
        {
            rootHwnd = ReadInt();
            historyPath = ReadString().Trim();
            templatesPath = ReadString().Trim();
        }
    }
}
