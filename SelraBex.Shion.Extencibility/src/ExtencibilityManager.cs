using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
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
		private Dictionary<string, OnCommand> _OnNotice = new Dictionary<string, OnCommand>();
		private Dictionary<string, OnCommand> _OnAction = new Dictionary<string, OnCommand>();
		private Dictionary<string, OnRaw> _OnRaw = new Dictionary<string, OnRaw>();
		private Dictionary<string, PluginData> _Plugins = new Dictionary<string, PluginData>();
		private string _activeServer;
		private string _activeChannel;
		private ContextMenuStrip _NickMenu;
		private ListView _NickListView;
		private WhoIsData _WhoIsData = new WhoIsData();

		public delegate void WhoIsEventHandler(object sender);
		/// <summary>
		/// Raised by RaiseWhoIs when the end of a whois reply has filled WhoIsData.
		/// </summary>
		public event WhoIsEventHandler WhoIsHandler;

		public delegate void ConsoleWriteEventHandler(string server, string message);
		/// <summary>
		/// The main window shows what ConsoleWrite is given in that server's console.
		/// </summary>
		public event ConsoleWriteEventHandler ConsoleWriting;

		/// <summary>
		/// A plug-in's display details, as it registers them in Plugins.
		/// </summary>
		public class PluginData
		{
			public string Name;
			public string Copyright;
			public string Author;
			public string Description;
			public Version Version;

			public PluginData(string name, string copyright, string author, string description, Version version)
			{
				this.Name = name;
				this.Copyright = copyright;
				this.Author = author;
				this.Description = description;
				this.Version = version;
			}
		}

		public ExtencibilityManager(Dictionary<string, IrcClient> clients)
		{
			this.Clients = clients; 
		}

		public Dictionary<string, OnCommand> OnMessage
		{
			get { return this._OnMessage; }
			set { this._OnMessage = value; }
		}
		public Dictionary<string, OnCommand> OnNotice
		{
			get { return this._OnNotice; }
			set { this._OnNotice = value; }
		}
		public Dictionary<string, OnCommand> OnAction
		{
			get { return this._OnAction; }
			set { this._OnAction = value; }
		}
		public Dictionary<string, OnRaw> OnRaw
		{
			get { return this._OnRaw; }
			set { this._OnRaw = value; }
		}
		public Dictionary<string, PluginData> Plugins
		{
			get { return this._Plugins; }
			set { this._Plugins = value; }
		}
		/// <summary>
		/// The key into Clients of the server whose window is active.
		/// </summary>
		public string activeServer
		{
			get { return this._activeServer; }
			set { this._activeServer = value; }
		}
		public string activeChannel
		{
			get { return this._activeChannel; }
			set { this._activeChannel = value; }
		}
		/// <summary>
		/// The nick list's context menu, handed in by the main window; plug-ins add their entries.
		/// </summary>
		public ContextMenuStrip NickMenu
		{
			get { return this._NickMenu; }
			set { this._NickMenu = value; }
		}
		/// <summary>
		/// The active channel's users, one item a nick, handed in by the main window.
		/// </summary>
		public ListView NickListView
		{
			get { return this._NickListView; }
			set { this._NickListView = value; }
		}
		public WhoIsData WhoIsData
		{
			get { return this._WhoIsData; }
			set { this._WhoIsData = value; }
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


		public void ConsoleWrite(string server, string message)
		{
			if (ConsoleWriting != null)
				ConsoleWriting(server, message);
		}

		public void RaiseWhoIs()
		{
			if (WhoIsHandler != null)
				WhoIsHandler(this);
		}

		/// <summary>
		/// The ban mask of a nick from the ident and host the server's client has seen for it: type
		/// 1 is *!*user@host, type 2 is *!*@host. A nick with no host seen gives nick!*@*.
		/// </summary>
		public string Address(string server, string nick, int type)
		{
			IrcUser user = Clients[server].GetIrcUser(nick);
			if (user == null)
				return nick + "!*@*";
			switch (type)
			{
				case 1:
					return "*!*" + user.Ident.TrimStart('~') + "@" + user.Host;
				case 2:
					return "*!*@" + user.Host;
				default:
					throw new NotSupportedException("Mask type " + type + " is not supported.");
			}
		}

		public Theme GetTheme(string name)
		{
			try
			{
				// An unknown name falls back to a new default Theme; that fallback is not added to
				// Themes.
				return Themes[name];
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
			// Assembly.LoadFrom throws if the file is missing or is not a .NET assembly; nothing
			// here catches it.
			Assembly assemblyInstance = Assembly.LoadFrom(AssemblyName);
			foreach (Type type in assemblyInstance.GetTypes())
			{
				if (type.IsClass)
				{
					// The first class found whose full name ends in "." plus ClassName is used, so
					// a class in the global namespace never matches.
					if (type.FullName.EndsWith("." + ClassName))
					{
						object instance = Activator.CreateInstance(type);
						return type.InvokeMember(MethodName, BindingFlags.InvokeMethod, null,
						instance, args);
					}
				}

			}
			// Reached when no class matches; a failure inside the invoked method surfaces as a
			// TargetInvocationException instead.
			throw (new Exception("could not invoke method"));
		}
	}
}
