// Stand-in for the COM Microsoft Script Control (MSScriptControl.ScriptControlClass): Eval runs the
// expression on a VBScript engine of the ClearScript stand-in.
using Microsoft.ClearScript.Windows;

namespace MSScriptControl
{
    public class ScriptControlClass
    {
        readonly VBScriptEngine engine = new VBScriptEngine(WindowsScriptEngineFlags.None);

        public string Language { get; set; }

        public bool AllowUI { get; set; }

        public int Timeout { get; set; }

        public object Eval(string Expression)
        {
            return engine.Evaluate(Expression);
        }
    }
}
