using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace welsalor
{
    /// <summary>
    /// Plays the sound effects and the music by their names in Content\Audio,
    /// as the options allow. Music loops, one track at a time.
    /// </summary>
    public static class AudioManager
    {
        #region Fields

        static ContentManager content;
        static SoundEffectInstance music;
        static string musicName;

        #endregion

        #region Initialization

        /// <summary>
        /// Gives the sounds a content manager of their own.
        /// </summary>
        public static void Initialize(Game game)
        {
            // A ContentManager caches each asset by name, so repeated cues reuse one loaded
            // SoundEffect.
            content = new ContentManager(game.Services, game.Content.RootDirectory);
        }

        #endregion

        #region Sound Effects and Music

        public static void PlayCue(string cueName)
        {
            // With sound effects off the cue is not loaded at all.
            if (GameProperties.soundFX)
                content.Load<SoundEffect>("Audio\\" + cueName).Play();
        }

        /// <summary>
        /// Loops a track in place of the one before; the track already
        /// playing goes on.
        /// </summary>
        public static void PlayMusic(string name)
        {
            if (name == musicName)
                return;

            if (music != null)
            {
                music.Stop();
                music.Dispose();
            }

            musicName = name;
            // musicName is stored even when the music option is off. A later call with the same
            // name then returns early and does not start playback.
            music = content.Load<SoundEffect>("Audio\\" + name).CreateInstance();
            music.IsLooped = true;

            if (GameProperties.music)
                music.Play();
        }

        public static void PauseMusic()
        {
            // music stays null until PlayMusic has run, so pausing or resuming needs that call
            // first.
            music.Pause();
        }

        public static void UnpauseMusic()
        {
            music.Resume();
        }

        #endregion
    }
}
