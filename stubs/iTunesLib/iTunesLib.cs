// Stand-in for iTunesLib, the COM interface of the iTunes player, which no registry serves.
// Only the members the now playing plug-in calls. The track it "plays" is read from the file
// nowplaying.txt in the working directory, five lines: name, artist, album, time as the player
// shows it, play count. With no such file nothing plays.
using System.IO;

namespace iTunesLib
{
    public class iTunesApp
    {
        public const string TrackFile = "nowplaying.txt";

        /// <summary>
        /// The track playing, or null when nothing plays.
        /// </summary>
        public IITTrack CurrentTrack
        {
            get
            {
                if (!File.Exists(TrackFile))
                    return null;
                string[] lines = File.ReadAllLines(TrackFile);
                return new IITTrack(lines[0], lines[1], lines[2], lines[3], int.Parse(lines[4]));
            }
        }
    }

    public class IITTrack
    {
        public string Name { get; private set; }
        public string Artist { get; private set; }
        public string Album { get; private set; }
        public string Time { get; private set; }
        public int PlayedCount { get; private set; }

        public IITTrack(string name, string artist, string album, string time, int playedCount)
        {
            Name = name;
            Artist = artist;
            Album = album;
            Time = time;
            PlayedCount = playedCount;
        }
    }
}
