using System;
using System.Collections.Generic;
using System.Reflection;
using SelraBex.Shion.Agent;

namespace SelraBex.Shion.Extencibility
{
	/// <summary>
	/// Holds the plugin-facing registries; every dictionary is exposed with a setter, so a caller
	/// can swap one out wholesale.
	/// </summary>
	public class ExtencibilityManager
	{
		private Dictionary<string, Alias> _Aliases = new Dictionary<string, Alias>();
		private Dictionary<string, OnCommand> _OnMessage = new Dictionary<string, OnCommand>();
		private Dictionary<string, IrcClient> _Clients = new Dictionary<string, IrcClient>();
		private Dictionary<string, Theme> _Themes = new Dictionary<string, Theme>();

		public ExtencibilityManager(Dictionary<string, IrcClient> clients)
		{
			this.Clients = clients; 
		}

		public Dictionary<string, OnCommand> OnMessage
		{
			get { return this._OnMessage; }
			set { this._OnMessage = value; }
		}
		public Dictionary<string, Alias> Aliases
		{
			get { return this._Aliases; }
			set { this._Aliases = value; }
		}
		public Dictionary<string, IrcClient> Clients
		{
			get { return this._Clients; }
			set { this._Clients = value; }
		}

		public Dictionary<string, Theme> Themes
		{
			get { return this._Themes; }
			set { this._Themes = value; }
		}

		public void RegisterNewPlugin(string fileName)
		{
			// The plugin class must be public with a parameterless constructor; Load is called
			// with this manager as its only argument.
			InvokeMethod(fileName, "Plugin", "Load", new[] { (object)this });
		}


		public Theme GetTheme(string p)
		{
			try
			{
				// An unknown name falls back to a new default Theme; that fallback is not added to
				// Themes.
				return Themes[p];
			}
			catch(KeyNotFoundException)
			{
				return new Theme();
			}
		}

		private object InvokeMethod(string AssemblyName,
			string ClassName,
			string MethodName, object[] args)
		{
			Assembly assemblyInstance;
			object returnValue;

			// Assembly.LoadFrom throws if the file is missing or is not a .NET assembly; nothing
			// here catches it.
			assemblyInstance = Assembly.LoadFrom(AssemblyName);
			foreach (Type tpe in assemblyInstance.GetTypes())
			{
				if (tpe.IsClass)
				{
					// The first class found whose full name ends in "." plus ClassName is used, so
					// a class in the global namespace never matches.
					if (tpe.FullName.EndsWith("." + ClassName))
					{
						object TypeInstance = Activator.CreateInstance(tpe);
						returnValue = tpe.InvokeMember(MethodName, BindingFlags.InvokeMethod, null,
						TypeInstance, args);
						return returnValue;
					}
				}

			}
			// Reached when no class matches; a failure inside the invoked method surfaces as a
			// TargetInvocationException instead.
			throw (new Exception("could not invoke method"));
		}
	}
}
