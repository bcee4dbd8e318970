namespace welsalor
{
    /// <summary>
    /// The elf arena: no animation, only its offset and its music.
    /// </summary>
    class ElfMapAnimation : BattleMapAnimation
    {
        public ElfMapAnimation()
        {
            YOffset = 800;
        }

        #region Music
        public override void PlayMapMusic()
        {
            // Starts the ElfLevel music through AudioManager.
            AudioManager.PlayMusic("ElfLevel");
        }
        #endregion
    }
}
