/*
 * Lets Lua scripts react to IRC events inside the host's extensibility system. Plugin.Load builds
 * one static LuaEngine, registers a HookLuaToOns handler for four event kinds and adds two aliases
 * to load and unload scripts. LuaEngine keeps each script's full text by name, plus one hook table
 * shared by all scripts that maps "KIND:pattern" keys to Lua function names. No interpreter is
 * kept alive: each load, unload and matching event gets a new interpreter from LuaHook, re-runs
 * the whole script text, then calls on_load, on_unload or the hooked function. Lua code calls back
 * into C# through the Shion_ functions, which edit the hook table or write to a server, and all of
 * them reach state through Plugin.engine, so Load must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LuaInterface;
using System.IO;
using System.Windows.Forms;
using SelraBex.Shion.Agent;
using SelraBex.Shion.Extencibility;
using System.Text.RegularExpressions;
namespace Shion.Lua
{
    public class Plugin : IPlugin
    {
        /// <summary>
        /// Set only by Load; the aliases, the event handlers and the LuaHook callbacks all read it,
        /// so using any of them before Load throws a NullReferenceException.
        /// </summary>
        public static LuaEngine engine = null;
        // IPlugin Interface
        public void Load(SelraBex.Shion.Extencibility.ExtencibilityManager e)
        {
            // Initialize LuaEngine
            engine = new LuaEngine(e);
            // Setup On Hooks
            e.OnMessage.Add("LuaEngine", new HookLuaToOns());
            e.OnNotice.Add("LuaEngine", new HookLuaToOns());
            e.OnAction.Add("LuaEngine", new HookLuaToOns());
            e.OnRaw.Add("LuaEngine", new HookLuaToOns());
            // Setup Aliases
            e.Aliases.Add("loadluascript", new LuaEngine.ALoadScript());
            e.Aliases.Add("unloadluascript", new LuaEngine.AUnloadScript());
        }
    }
    public class LuaEngine
    {
        public LuaHook TheLuaHook;
        /// <summary>
        /// Script name to full source text, re-run on every load, unload and hook call.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> LuaScripts = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// Hook key "KIND:pattern" to a Lua global function name; the handlers check RAW, TEXT and
        /// NOTICE kinds, and any key is tried against every loaded script.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> On = new System.Collections.Generic.Dictionary<string, string>();
        private ExtencibilityManager ex;
        public LuaEngine(SelraBex.Shion.Extencibility.ExtencibilityManager e)
        {
            // Initialize Variables
            ex = e;
            TheLuaHook = new LuaHook(ex);
        }
        /// <summary>
        /// File.ReadAllText runs before the add, so an unreadable file throws with nothing changed.
        /// </summary>
        public void LoadScript(string fileName, string name)
        {
            if (name == null || name == "")
                throw new Exception("Missing Name Attribute");

            // Adding is done before the script runs, so a duplicate name throws and leaves the
            // first entry in place. If on_load fails, the name is taken out again and the hooks
            // are as they were before.
            LuaScripts.Add(name, File.ReadAllText(fileName));
            // A copy, not a reference, because on_load changes On in place through Shion_OnHook.
            Dictionary<string, string> hooks = new Dictionary<string, string>(On);
            try
            {
                using (LuaInterface.Lua lua = TheLuaHook.GetLuaEngine(null))
                    lua.DoString(LuaScripts[name] + Environment.NewLine + "on_load()");
            }
            catch
            {
                LuaScripts.Remove(name);
                On = hooks;
                throw;
            }
        }
        /// <summary>
        /// An unknown name throws KeyNotFoundException; if the script or on_unload fails, the name
        /// stays loaded. Hooks it added stay in On unless on_unload calls Shion_DeHook.
        /// </summary>
        public void UnloadScript(string name)
        {
            using (LuaInterface.Lua lua = TheLuaHook.GetLuaEngine(null))
                lua.DoString(LuaScripts[name] + Environment.NewLine + "on_unload()");
            LuaScripts.Remove(name);
        }
        // Aliases
        public class ALoadScript : Alias
        {
            public void Execute(string[] args, Dictionary<string, string> vars, ExtencibilityManager ex)
            {
                // Only the total removed matters: the first three words plus three spaces, leaving
                // the rest, spaces included, as the path. With args "a","b","x","My","File.lua",
                // 1+1+1+3 = 6 characters go from "a b x My File.lua", giving "My File.lua". Fewer
                // than three args throws.
                Plugin.engine.LoadScript(String.Join(" ", args).Remove(0, args[0].Length).Remove(0, args[1].Length).Remove(0, args[2].Length).Remove(0, 3), args[2]);
            }
        }
        public class AUnloadScript : Alias
        {
            public void Execute(string[] args, Dictionary<string, string> vars, ExtencibilityManager ex)
            {
                // Same position for the script name as in the load alias.
                Plugin.engine.UnloadScript(args[2]);
            }
        }
    }

    public class LuaHook
    {
        ExtencibilityManager ex;
        public LuaHook(ExtencibilityManager e)
        {
            ex = e;
        }
        /// <summary>
        /// Each dict entry becomes a Lua global string before the callbacks are registered; null
        /// adds none. The caller owns and must dispose the interpreter.
        /// </summary>
        public LuaInterface.Lua GetLuaEngine(Dictionary<string, string> dict)
        {
            LuaInterface.Lua engine = new LuaInterface.Lua();
            if (dict != null)
            {
                foreach (KeyValuePair<string, string> p in dict)
                {
                    engine[p.Key] = p.Value;
                }
            }
            engine.RegisterFunction("Shion_MessageBox", this, this.GetType().GetMethod("Shion_MessageBox"));
            engine.RegisterFunction("Shion_OnHook", this, this.GetType().GetMethod("Shion_OnHook"));
            engine.RegisterFunction("Shion_DeHook", this, this.GetType().GetMethod("Shion_DeHook"));
            engine.RegisterFunction("Shion_SendMessage", this, this.GetType().GetMethod("Shion_SendMessage"));
            engine.RegisterFunction("Shion_Echo", this, this.GetType().GetMethod("Shion_Echo"));
            engine.RegisterFunction("Shion_SendRaw", this, this.GetType().GetMethod("Shion_SendRaw"));
            return engine;
        }
        public void Shion_MessageBox(string message)
        {
            MessageBox.Show(message, "Shion 6 Lua Engine", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Dictionary.Add, so hooking a key already present raises an error inside the running Lua
        /// code.
        /// </summary>
        public void Shion_OnHook(string onString, string function)
        {
            Plugin.engine.On.Add(onString, function);
        }
        public void Shion_DeHook(string onString)
        {
            // Removing a key that is not there does nothing.
            Plugin.engine.On.Remove(onString);
        }
        public void Shion_SendMessage(string server, string channel, string message)
        {
            // server indexes ex.Clients, so an unknown server name throws back into Lua.
            ex.Clients[server].SendMessage(SendType.Message, channel, message);
        }
        public void Shion_Echo(string server, string message)
        {
            ex.ConsoleWrite(server, message);
        }
        public void Shion_SendRaw(string server, string raw)
        {
            ex.Clients[server].WriteLine(raw);
        }
    }
    // OnCommands
    public class HookLuaToOns : OnRaw, OnCommand
    {
        /// <summary>
        /// Raw events pass no variables, so hook functions see only the registered callbacks.
        /// </summary>
        public void Execute(IrcEventArgs e, ExtencibilityManager em)
        {
            foreach (KeyValuePair<string, string> script in Plugin.engine.LuaScripts)
            {

                // ToList snapshots the table, so a hook function that calls Shion_OnHook or
                // Shion_DeHook cannot break this loop.
                foreach (KeyValuePair<string, string> hook in Plugin.engine.On.ToList())
                {
                    string[] parts = hook.Key.Split(':');
                    // A hook key has the form "KIND:pattern", for example "RAW:^37[256]$". A key
                    // without a colon makes parts[1] throw.
                    if (parts[0] == "RAW")
                    {
                        // The reply code is matched as its decimal text, so "^37[256]$" matches
                        // 372, 375 and 376.
                        if (Regex.IsMatch(Convert.ToInt32(e.Data.ReplyCode).ToString(), parts[1]))
                        {
                            // Every hook runs once per loaded script, in a fresh interpreter: the
                            // whole script text is re-run, then the hook function is called where
                            // that script defines it. Code at a script's top level runs again
                            // each time.
                            using (LuaInterface.Lua lua = Plugin.engine.TheLuaHook.GetLuaEngine(null))
                                lua.DoString(script.Value + Environment.NewLine + "if " + hook.Value + " then " + hook.Value + "() end");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The raw command word picks the hook kind: PRIVMSG runs TEXT hooks, NOTICE runs NOTICE
        /// hooks, any other command runs none.
        /// </summary>
        public void Execute(string[] args, Dictionary<string, string> vars, ExtencibilityManager ex, IrcEventArgs ea)
        {
            // In ":nick!user@host PRIVMSG #chan :hi" the word at index 1 is "PRIVMSG".
            if (ea.Data.RawMessageArray[1] == "PRIVMSG")
            {
                foreach (KeyValuePair<string, string> script in Plugin.engine.LuaScripts)
                {

                    foreach (KeyValuePair<string, string> hook in Plugin.engine.On.ToList())
                    {
                        // Split cuts at every colon, so a pattern containing a colon is matched
                        // only up to it.
                        string[] parts = hook.Key.Split(':');
                        if (parts[0] == "TEXT")
                        {
                            if (Regex.IsMatch(ea.Data.Message, parts[1]))
                            {
                                // The command variables become Lua globals, so hook functions read
                                // them by name.
                                using (LuaInterface.Lua lua = Plugin.engine.TheLuaHook.GetLuaEngine(vars))
                                    lua.DoString(script.Value + Environment.NewLine + "if " + hook.Value + " then " + hook.Value + "() end");
                            }
                        }
                    }
                }
            }
            else if (ea.Data.RawMessageArray[1] == "NOTICE")
            {
                // Same loop as the PRIVMSG branch, for NOTICE keys.
                foreach (KeyValuePair<string, string> script in Plugin.engine.LuaScripts)
                {

                    foreach (KeyValuePair<string, string> hook in Plugin.engine.On.ToList())
                    {
                        string[] parts = hook.Key.Split(':');
                        if (parts[0] == "NOTICE")
                        {
                            if (Regex.IsMatch(ea.Data.Message, parts[1]))
                            {
                                using (LuaInterface.Lua lua = Plugin.engine.TheLuaHook.GetLuaEngine(vars))
                                    lua.DoString(script.Value + Environment.NewLine + "if " + hook.Value + " then " + hook.Value + "() end");
                            }
                        }
                    }
                }
            }
        }
    }
}
