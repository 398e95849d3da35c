// Stand-in for Microsoft.ClearScript.Windows (the VBScript engine of Windows Script): the engine
// runs on the interpreter of ScriptEngine.cs.
using System;

namespace Microsoft.ClearScript.Windows
{
    [Flags]
    public enum WindowsScriptEngineFlags
    {
        None = 0,
        EnableDebugging = 1
    }

    public interface IHostWindow
    {
        IntPtr OwnerHandle { get; }
    }

    public class VBScriptEngine : ScriptEngine
    {
        public VBScriptEngine(WindowsScriptEngineFlags flags)
        {
        }

        public IHostWindow HostWindow { get; set; }
    }
}
