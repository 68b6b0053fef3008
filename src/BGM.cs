/// <summary>
/// Background music: the playlist and which of its tracks plays now.
/// </summary>
public static class BGM
{
    /// <summary>
    /// The background music playlist; MusicIndex is the track that plays now.
    /// </summary>
    public class MusicPlaylist
    {
        public int MusicIndex { get; private set; }

        public void Play(int index)
        {
            MusicIndex = index;
        }

        public void Next()
        {
            MusicIndex++;
        }
    }

    public static readonly MusicPlaylist Playlist = new MusicPlaylist();
}
