/*
 * An empty menu screen that only runs the base MenuScreen constructor.
 */
using Microsoft.Xna.Framework.Input;
namespace welsalor
{
    class ControlSelectScreen : MenuScreen
    {
        public ControlSelectScreen()
            : base()
        {

        }
    }
}
