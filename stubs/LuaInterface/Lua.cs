// Stand-in for LuaInterface, the .NET binding of the Lua interpreter, which no registry here
// serves. Only the members the Lua plug-in calls; MoonSharp (a Lua interpreter in managed code)
// does the work.
using System.Reflection;
using MoonSharp.Interpreter;

namespace LuaInterface
{
    public class Lua : System.IDisposable
    {
        private readonly Script script = new Script();

        /// <summary>
        /// Sets the Lua global of that name.
        /// </summary>
        public object this[string name]
        {
            set { script.Globals[name] = value; }
        }

        /// <summary>
        /// Makes a Lua global function that calls the method on the target, each Lua argument
        /// converted to the type of its parameter (a missing one is nil).
        /// </summary>
        public void RegisterFunction(string name, object target, MethodBase function)
        {
            ParameterInfo[] parameters = function.GetParameters();
            script.Globals[name] = new CallbackFunction((context, args) =>
            {
                object[] values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    values[i] = args[i].ToObject(parameters[i].ParameterType);
                return DynValue.FromObject(script, function.Invoke(target, values));
            }, name);
        }

        /// <summary>
        /// Runs a chunk of Lua; a Lua error throws.
        /// </summary>
        public void DoString(string chunk)
        {
            script.DoString(chunk);
        }

        /// <summary>
        /// Closes the interpreter, as the binding's Lua does; MoonSharp's holds nothing native.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
