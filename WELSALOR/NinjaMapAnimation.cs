namespace welsalor
{
    /// <summary>
    /// The ninja arena: no animation, only its offset and its music.
    /// </summary>
    class NinjaMapAnimation : BattleMapAnimation
    {
        public NinjaMapAnimation()
        {
            YOffset = 800;
        }

        #region Music
        /// <summary>
        /// The cue name must match a music entry known to AudioManager.
        /// </summary>
        public override void PlayMapMusic()
        {
            AudioManager.PlayMusic("NinjaLevel");
        }
        #endregion
    }
}
