// Stand-in for the host's part of CSYS.iRunGX: runs a plug-in GX ("X.dll(Namespace.Class;Method)")
// or one of the host's own GX programs, which are plain stand-ins in stubs/Gx.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace GeoEngine.Core.GXNet
{
    public static partial class CSYS
    {
        /// <summary>
        /// State of one GX run.
        /// </summary>
        private sealed class GxRun
        {
            public string AbortMessage;
            public bool Cancelled;
        }

        private static GxRun currentRun;

        /// <summary>Errors of the GX runs: text, GX name, line.</summary>
        internal static readonly List<Tuple<string, string, int>> errors = new List<Tuple<string, string, int>>();

        /// <summary>
        /// The host's GX programs, by file name; each returns the GX result code.
        /// </summary>
        private static readonly Dictionary<string, Func<int>> hostGx = new Dictionary<string, Func<int>>(StringComparer.OrdinalIgnoreCase)
        {
            { "gms3close.gx", HostGx.Gms3Close.Run },
            { "gms3mcalcf.gx", HostGx.Gms3McalcF.Run },
            { "gms3vupd.gx", HostGx.Continuation.LevelToDraped },
            { "gms3vup.gx", HostGx.Continuation.DrapedToDraped },
            { "magmap1.gx", HostGx.Continuation.InlineFilter },
            { "gms3regmap.gx", HostGx.Maps.RegisterMap },
            { "gms3rezone.gx", HostGx.Maps.Rezone },
            { "gms3erredb.gx", HostGx.Maps.ErrorDatabase },
            { "ngaglayer.gx", HostGx.NgaGlayer.Run },
            { "geogxnet.dll(Ixritra.GX.VoxUtils.VoxelSection;Run)", HostGx.VoxelSection.Run },
            { "geogxnet.dll(Ixritra.GX.MathExpressionBuilder.MathExpressionBuilder;RunGrid)", HostGx.MathExpressionBuilder.RunGrid },
        };

        /// <summary>
        /// What CSYS.Abort said in the last run of <see cref="iRunGX"/>, or null.
        /// </summary>
        public static string LastAbortMessage { get; private set; }

        /// <summary>
        /// Runs a GX: 0 done, -1 cancelled, 1 aborted or failed (the message is kept in
        /// <see cref="LastAbortMessage"/>).
        /// </summary>
        public static int iRunGX(string gx)
        {
            GxRun outer = currentRun;
            currentRun = new GxRun();
            int code;
            try
            {
                code = RunOne(gx ?? string.Empty);
            }
            catch (GxExitException)
            {
                code = 0;
            }
            catch (GxAbortException)
            {
                code = 1;
            }
            catch (ApplicationException ex) when (ex.Message.Length == 0)
            {
                code = -1;
            }
            catch (Exception ex)
            {
                if (currentRun.AbortMessage == null)
                {
                    currentRun.AbortMessage = ex.Message;
                }
                code = 1;
            }
            finally
            {
                LastAbortMessage = currentRun.AbortMessage;
                currentRun = outer;
            }

            if (LastAbortMessage != null)
            {
                errors.Add(Tuple.Create(LastAbortMessage, gx, 0));
                code = 1;
            }
            return code;
        }

        /// <summary>
        /// Whether the host has a GX program of this name (a path or a bare file name).
        /// </summary>
        private static bool HasHostGx(string gx)
        {
            return hostGx.ContainsKey(GxName(gx));
        }

        private static string GxName(string gx)
        {
            if (gx.Contains("("))
            {
                return gx.Trim();
            }
            return gx.Substring(Math.Max(gx.LastIndexOf('/'), gx.LastIndexOf('\\')) + 1).Trim();
        }

        private static int RunOne(string gx)
        {
            Func<int> program;
            if (hostGx.TryGetValue(GxName(gx), out program))
            {
                return program();
            }

            Match dll = Regex.Match(gx.Trim(), @"^(?<dll>[^(]+\.dll)\((?<type>[^;]+);(?<method>[^)]+)\)$", RegexOptions.IgnoreCase);
            if (!dll.Success)
            {
                errors.Add(Tuple.Create(string.Format("GX not found: \"{0}\"", gx), gx, 0));
                return 1;
            }

            Assembly assembly = LoadPlugIn(dll.Groups["dll"].Value);
            Type type = assembly.GetType(dll.Groups["type"].Value, true);
            MethodInfo method = type.GetMethod(dll.Groups["method"].Value, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static, null, Type.EmptyTypes, null);
            if (method == null)
            {
                throw new MissingMethodException(type.FullName, dll.Groups["method"].Value);
            }

            object instance = null;
            try
            {
                if (!method.IsStatic)
                {
                    ConstructorInfo withGeo = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(int) }, null);
                    instance = withGeo != null ? withGeo.Invoke(new object[] { 0 }) : Activator.CreateInstance(type, true);
                }
                method.Invoke(instance, null);
            }
            catch (TargetInvocationException ex)
            {
                throw Unwrap(ex);
            }
            finally
            {
                IDisposable disposable = instance as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            return 0;
        }

        private static Exception Unwrap(TargetInvocationException ex)
        {
            Exception inner = ex.InnerException ?? ex;
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(inner).Throw();
            return inner;
        }

        private static Assembly LoadPlugIn(string dll)
        {
            string name = Path.GetFileNameWithoutExtension(dll.Replace('\\', '/').Split('/').Last());
            Assembly loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => string.Equals(a.GetName().Name, name, StringComparison.OrdinalIgnoreCase));
            return loaded ?? Assembly.LoadFrom(Path.Combine(HostDirectory(), name + ".dll"));
        }
    }

    /// <summary>
    /// Thrown by CSYS.Abort: ends the GX with a message.
    /// </summary>
    internal sealed class GxAbortException : Exception
    {
        public GxAbortException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Thrown by CSYS.Exit: ends the GX normally.
    /// </summary>
    internal sealed class GxExitException : Exception
    {
        public GxExitException() : base(string.Empty)
        {
        }
    }
}
