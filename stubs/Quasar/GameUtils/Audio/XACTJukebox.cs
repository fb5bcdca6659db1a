// Stand-in for the game layer's music player: silent; keeps its volume and the song list it plays.
namespace Quasar.GameUtils.Audio
{
    public class XACTJukebox
    {
        private static readonly XACTJukebox instance = new XACTJukebox();

        public static XACTJukebox Instance
        {
            get { return instance; }
        }

        public float Volume { get; set; } = 1f;

        /// <summary>The song list playing, or null.</summary>
        internal string Songlist { get; private set; }

        public void StartSonglist(string name)
        {
            Songlist = name;
        }

        public void Stop()
        {
            Songlist = null;
        }

        /// <summary>Would apply Audio.MusicVolume; the music is silent.</summary>
        public void UpdateVolume()
        {
        }
    }
}
