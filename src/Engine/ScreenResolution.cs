/*
 * Sets the back-buffer size from a text such as 1024x768 and applies it at once, returning the
 * same GraphicsDeviceManager it was given.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MMORPGEngine
{
    class ScreenResolution
    {
        public static GraphicsDeviceManager ToggleScreenResolution(string ScreenResolutionText, GraphicsDeviceManager graphics)
        {
            // Matching is exact and case-sensitive: only the five listed sizes are known, and any
            // other text falls to the default, including the empty string returned when no
            // resolution argument was passed.
            switch (ScreenResolutionText)
            {
                case "800x600":
                {
                    graphics.PreferredBackBufferWidth  = 800;
                    graphics.PreferredBackBufferHeight = 600;
                    graphics.ApplyChanges();
                    break;
                }
                case "1024x768":
                {
                    graphics.PreferredBackBufferWidth  = 1024;
                    graphics.PreferredBackBufferHeight = 768;
                    graphics.ApplyChanges();
                    break;
                }
                case "1280x800":
                {
                    graphics.PreferredBackBufferWidth  = 1280;
                    graphics.PreferredBackBufferHeight = 800;
                    graphics.ApplyChanges();
                    break;
                }
                case "1280x1024":
                {
                    graphics.PreferredBackBufferWidth  = 1280;
                    graphics.PreferredBackBufferHeight = 1024;
                    graphics.ApplyChanges();
                    break;
                }
                case "1600x1200":
                {
                    graphics.PreferredBackBufferWidth  = 1600;
                    graphics.PreferredBackBufferHeight = 1200;
                    graphics.ApplyChanges();
                    break;
                }
                // The default equals the 800x600 case, so an unknown or missing resolution starts
                // the game at 800 by 600.
                default:
                {
                    graphics.PreferredBackBufferWidth  = 800;
                    graphics.PreferredBackBufferHeight = 600;
                    graphics.ApplyChanges();
                    break;
                }
            }
            // Callers assign the result back to their field; it is the same object, now with the
            // new size applied.
            return graphics;
        }
    }
}
