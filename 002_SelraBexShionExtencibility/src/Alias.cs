using System.Collections.Generic;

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
		void Execute(string[] args, Dictionary<string, string> vars, ExtencibilityManager ex);
	}

	public interface IPlugin
	{
		void Load(ExtencibilityManager e);
	}
}
