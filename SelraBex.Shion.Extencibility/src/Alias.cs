using System.Collections.Generic;
using SelraBex.Shion.Agent;

namespace SelraBex.Shion.Extencibility
{
	public interface Alias
	{
		/// <summary>
		/// Receives the split arguments, a table of named variables, and the manager so the handler
		/// can reach clients and registries.
		/// </summary>
		void Execute(string[] args, Dictionary<string, string> vars, ExtencibilityManager ex);
	}

	public interface OnCommand
	{
		/// <summary>
		/// Receives the message's words, its variables (server, channel, nick, message), the manager
		/// and the line itself.
		/// </summary>
		void Execute(string[] args, Dictionary<string, string> vars, ExtencibilityManager ex, IrcEventArgs e);
	}

	public interface IPlugin
	{
		void Load(ExtencibilityManager e);
	}
}
