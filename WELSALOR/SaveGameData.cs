/*
 * Marked [Serializable], this struct carries a single SaveGameSlot value.
 */
using System;
using Microsoft.Xna.Framework.Audio;

namespace welsalor {
    [Serializable]
    public struct SaveGameData
    {
        public SaveGameSlot saveGameSlot;
    }
}
