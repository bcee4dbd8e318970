using System.Collections.Generic;

namespace welsalor
{
    /// <summary>
    /// A screen holding a list of menu entries: the cursor moves up and
    /// down over them, Ok selects one and Back cancels.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        #region Fields

        List<MenuEntry> menuEntries = new List<MenuEntry>();
        protected int selectedEntry = 0;

        #endregion

        #region Properties

        protected List<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Moves the cursor, wrapping at either end, and selects or cancels.
        /// </summary>
        public override void HandleInput()
        {
            // Both ends wrap: Up from 0 goes to the last entry. With no entries, Up leaves -1, so
            // the list is expected to hold at least one entry.
            if (InputManager.IsActionTriggered(InputManager.Action.CursorUp))
            {
                selectedEntry--;
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;
            }

            if (InputManager.IsActionTriggered(InputManager.Action.CursorDown))
            {
                selectedEntry++;
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;
            }

            // Up and Down pressed together cancel out. Ok takes precedence over Back in the same
            // frame.
            if (InputManager.IsActionTriggered(InputManager.Action.Ok))
                OnSelectEntry(selectedEntry);
            else if (InputManager.IsActionTriggered(InputManager.Action.Back))
                OnCancel();
        }

        protected virtual void OnSelectEntry(int entryIndex)
        {
            menuEntries[entryIndex].OnSelectEntry();
        }

        /// <summary>
        /// By default Back closes the screen. Subclasses may override this, as MainMenuScreen does.
        /// </summary>
        protected virtual void OnCancel()
        {
            ExitScreen();
        }

        #endregion
    }
}
