// Stand-in for IronPython 1's IronPython.Hosting.PythonEngine, which no registry serves. It holds
// only the members the engine calls and hands the work on to IronPython 3.4.2: one script engine
// and one scope, whose variables are the globals.
using Microsoft.Scripting.Hosting;

namespace IronPython.Hosting
{
    public class PythonEngine
    {
        private readonly ScriptEngine engine;
        private readonly PythonGlobals globals;

        public PythonEngine()
        {
            engine = Python.CreateEngine();
            globals = new PythonGlobals(engine.CreateScope());
        }

        public PythonGlobals Globals
        {
            get { return globals; }
        }

        public void Execute(string code)
        {
            engine.Execute(code, globals.Scope);
        }

        public void ExecuteFile(string path)
        {
            engine.ExecuteFile(path, globals.Scope);
        }
    }

    /// <summary>
    /// The variables of the engine's scope, by name.
    /// </summary>
    public class PythonGlobals
    {
        internal readonly ScriptScope Scope;

        internal PythonGlobals(ScriptScope scope)
        {
            Scope = scope;
        }

        public void Add(string name, object value)
        {
            Scope.SetVariable(name, value);
        }

        public object this[string name]
        {
            get { return Scope.GetVariable(name); }
            set { Scope.SetVariable(name, value); }
        }
    }
}
