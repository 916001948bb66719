using System;
using System.Diagnostics;

namespace Ixritra.GravityAndMagneticsModeling.Core
{
    /// <summary>
    /// Writes the trace of the GMS calculations to a log file.
    /// </summary>
    public class GmsTraceListener : TraceListener
    {
        public static GmsTraceListener GetGmsTraceListener()
        {
            foreach (TraceListener listener in Trace.Listeners)
            {
                if (listener is GmsTraceListener)
                {
                    return (GmsTraceListener)listener;
                }
            }
            return null;
        }

        public bool SharingRequestedFor(string key)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void Use_NGA_3CALCF_LogFile()
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void StartNewLogFile(string file)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void HandOffToOldGx(string gxGroup, string logGroup)
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public void ResetOldGxIndentString()
        {
            throw new NotImplementedException("grids and the forward calculation");
        }

        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
        }
    }
}
