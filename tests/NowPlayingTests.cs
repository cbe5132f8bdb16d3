/*
 * Loads the now-playing plug-in and writes a five-line nowplaying.txt into the current directory.
 * It runs /exe np and expects one CTCP ACTION to the active channel built from title, artist,
 * album, length and play count in that order. The file is removed in finally even when the
 * assertion fails.
 */
using System.IO;
using SelraBex.Shion.Extencibility;
using Xunit;

namespace Shion.Tests
{
    public class NowPlayingTests
    {
        [Fact]
        public void NpSendsTheCurrentTrackAsAnActionToTheActiveChannel()
        {
            using (IrcPeer peer = new IrcPeer())
            {
                ExtencibilityManager em = peer.Connect("#shion");
                IrcPeer.LoadPlugin(em, "Shion.iTunesNowPlayingPlugin");
                File.WriteAllLines("nowplaying.txt", new[] { "Song", "Band", "Record", "3:45", "7" });
                try
                {
                    Executer.Execute(em, "/exe np", em.activeServer);
                    Assert.Equal("PRIVMSG #shion :\x01" + "ACTION is listening to \"Song\" by Band, from the album Record. [3:45 mins] [played 7 times]\x01", peer.ReadLine());
                }
                finally
                {
                    File.Delete("nowplaying.txt");
                }
            }
        }
    }
}
