using System.ComponentModel;

namespace SelraBex.Shion
{
    /// <summary>
    /// The settings the Config Editor's grid edits; Form1 reads them from Shion.xml at start and
    /// SaveConfig writes them back.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Not named Server: Mono's PropertyGrid loses a category that holds a property of its own name.
        /// </summary>
        [Category("Server"), Description("The IRC server to connect to.")]
        public string Host { get; set; } = "127.0.0.1";

        [Category("Server")]
        public int Port { get; set; } = 6667;

        [Category("Server")]
        public string Nick { get; set; } = "ShionUser";

        [Category("Server"), Description("The channel joined after connecting.")]
        public string Channel { get; set; } = "#shion";

        [Category("Display"), Description("Shows markup that others send as text.")]
        public bool NoHTMLRenderingOutsideClient { get; set; } = true;

        [Category("Display"), Description("The name of the theme to draw with.")]
        public string Theme { get; set; } = "";
    }
}
