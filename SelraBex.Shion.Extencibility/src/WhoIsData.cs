namespace SelraBex.Shion.Extencibility
{
	/// <summary>
	/// The last whois reply, filled by the main window. While Handled is set, the reply stays out
	/// of the console.
	/// </summary>
	public class WhoIsData
	{
		public bool Handled;
		public string WhoIsUser;
		public string WhoIsServer;
		public string WhoIsIdle;
		public string WhoIsChannels;

		public void CleanUpWhoIsData()
		{
			WhoIsUser = null;
			WhoIsServer = null;
			WhoIsIdle = null;
			WhoIsChannels = null;
		}
	}
}
