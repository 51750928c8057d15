/*
 * Declares a struct nested in PlayerListe that groups a player's name, world position and level in
 * private fields.
 */
using System.Net.Sockets;
using System.IO.Compression;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MMORPGEngine
{
    class PlayerListe
    {
        public struct PlayerEigenschaften
        {
            private string Name;
            private Vector3 Position;
            private int Level;
        }
    }
}
