// Stand-ins for the SDK's exceptions, GX attribute, core context and enums (only what the plug-ins use).
using System;

namespace GeoEngine.Core.GXNet
{
    /// <summary>
    /// An error raised by an SDK call.
    /// </summary>
    public class CERROR : Exception
    {
        public CERROR(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A call on an object that is not valid.
    /// </summary>
    public class CREFERENCE_ERROR : Exception
    {
        public CREFERENCE_ERROR(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// An error of the GX.NET layer.
    /// </summary>
    public class GXNetException : Exception
    {
        public GXNetException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Marks a GX entry point.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CGXAttribute : Attribute
    {
        public CGXAttribute()
        {
        }

        public CGXAttribute(string description)
        {
        }
    }

    /// <summary>
    /// The GX context of a plug-in class.
    /// </summary>
    public class CGXNETCore : IDisposable
    {
        private IntPtr geo;

        public CGXNETCore(IntPtr pGeo)
        {
            geo = pGeo;
        }

        /// <summary>
        /// The native GX context for a plug-in's native calls: the stand-in has none, but makes
        /// sure the native stand-in (stubs/native) can call back into the managed stubs.
        /// </summary>
        public static IntPtr GetGeoGXHandle()
        {
            HostNative.NgaGms3d.Register();
            return IntPtr.Zero;
        }

        /// <summary>
        /// Takes the next error off the GX error list; greater than 0 when one was returned.
        /// </summary>
        public static int sGetError(ref string text, ref string gx, ref int line)
        {
            if (CSYS.errors.Count == 0)
            {
                return 0;
            }
            Tuple<string, string, int> error = CSYS.errors[0];
            CSYS.errors.RemoveAt(0);
            text = error.Item1;
            gx = error.Item2;
            line = error.Item3;
            return 1;
        }

        public void Dispose()
        {
            geo = IntPtr.Zero;
        }
    }

    public enum eGS_TYPES
    {
        GS_STRING = -1,
        GS_DOUBLE = 5
    }

    public enum eGS_ACTIVE_PROCS
    {
        GS_ACTIVE_DISPLAY = 1
    }

    public enum eVA_FLAGS
    {
        STR_NONVARIABLE = 1024
    }
}
