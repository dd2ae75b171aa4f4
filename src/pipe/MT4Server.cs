using System;
using System.IO.Pipes;
using System.Windows.Forms;
using Trading_Simulator.model;

namespace Trading_Simulator.pipe
{
    /// <summary>
    /// Server end of a single-instance named pipe, message-mode where the platform has it. Failures
    /// are logged and reported through the delegates instead of being thrown.
    /// </summary>
    public class MT4Server : IDisposable
    {
        private NamedPipeServerStream pipeServer;
        private bool connected = false;
        private bool disposed = false;
        private ConnectedDelegate connectedDelegate;
        private PipeBrokenDelegate pipeBrokenDelegate;
        private StartingWindow startingWindow;
        
        public MT4Server(StartingWindow win)
        {
            startingWindow = win;
            // Only one server instance is allowed, so a second simulator using the same pipe name
            // cannot open it. The Asynchronous option is required for BeginWaitForConnection.
            // Mono on Linux has no Message mode (the pipe is a Unix socket without message
            // boundaries), so Byte mode is used there; replies are read by exact lengths anyway.
            try
            {
                pipeServer = new NamedPipeServerStream(Simulation.Instance.globalSettings.pipeName, 
                    PipeDirection.InOut, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous);
            }
            catch (PlatformNotSupportedException)
            {
                pipeServer = new NamedPipeServerStream(Simulation.Instance.globalSettings.pipeName,
                    PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            }
        }
        
        /// <summary>
        /// Call this before AsyncConnect, Send or Receive, because the delegates are invoked
        /// without null checks.
        /// </summary>
        public void SetDelegates(ConnectedDelegate connectedDelegate, PipeBrokenDelegate pipeBrokenDelegate)
        {
            this.connectedDelegate = connectedDelegate;
            this.pipeBrokenDelegate = pipeBrokenDelegate;
        }
        
        public void AsyncConnect()
        {
            try
            {
                // The callback runs on a thread-pool thread, not the UI thread.
                pipeServer.BeginWaitForConnection(new AsyncCallback(AsyncConnectCallback), pipeServer);
            }
            catch (Exception e)
            {
                connected = false;
                Utils.AddLog(e.ToString());
                connectedDelegate(false);
                return;
            }
        }
        
        public void Disconnect()
        {
            try
            {
                connected = false;
                pipeServer.Disconnect();
            }
            catch { }
        }
        
        /// <summary>
        /// Runs off the UI thread, so the result is marshalled to the UI through Invoke on the
        /// starting window.
        /// </summary>
        private void AsyncConnectCallback(IAsyncResult iar)
        {
            try
            {
                // After Dispose the stream is gone, so a late completion is ignored.
                if (!disposed)
                {
                    pipeServer.EndWaitForConnection(iar);
                    connected = true;
                    startingWindow.Invoke(new MethodInvoker(() => connectedDelegate(true)));
                }
            }
            catch (Exception e)
            {
                connected = false;
                Utils.AddLog(e.ToString());
                startingWindow.Invoke(new MethodInvoker(() => connectedDelegate(false)));
            }
        }
        
        public void Send(PipeMessage msg)
        {
            Send(msg.Bytes, msg.Length);
        }
        
        /// <summary>
        /// Does nothing when not connected. A write failure marks the link broken and calls the
        /// broken-pipe delegate on the calling thread.
        /// </summary>
        public void Send(byte[] msg, int length)
        {
            try
            {
                if (IsConnected())
                {
                    pipeServer.Write(msg, 0, length);
                }
            }
            catch (Exception e)
            {
                connected = false;
                Utils.AddLog(e.ToString());
                pipeBrokenDelegate();
            }
        }
        
        /// <summary>
        /// Reads exactly count bytes, fewer only when the pipe closes. Returns the number of bytes
        /// read, or 0 when not connected or after a failure.
        /// </summary>
        public int Receive(byte[] msg, int count)
        {
            try
            {
                int total = 0;
                int read = 1;
                while (total < count && read > 0 && IsConnected())
                {
                    read = pipeServer.Read(msg, total, count - total);
                    total += read;
                }
                return total;
            }
            catch (Exception e)
            {
                connected = false;
                Utils.AddLog(e.ToString());
                pipeBrokenDelegate();
            }
            return 0;
        }
        
        public bool IsConnected()
        {
            // Both checks are needed: the local flag is cleared by our own errors and Disconnect,
            // and the stream flag catches the client closing.
            return connected && pipeServer.IsConnected;
        }
        
        public void Dispose()
        {
            try
            {
                Disconnect();
                
                // This is set before the stream is disposed so that a pending connect callback
                // skips EndWaitForConnection.
                disposed = true;
                
                if (pipeServer != null)
                {
                    pipeServer.Dispose();
                }
            }
            catch { }  
        }
    }
}
