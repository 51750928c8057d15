/*
 * Checks whether a chat message counts as a private message, judged by a regular expression.
 */
using System.Text.RegularExpressions;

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
    class Networking
    {
        public static bool ChatMsgPrivCheck(string Chatmessage)
        {
            //Das hier ist der Standard für einen Privaten Nachrichtenblock.
            Regex rx = new Regex(@"(/w)+");
            // IsMatch searches the whole text, so "/w" anywhere counts: "hello /world" also
            // returns true.
            if(rx.IsMatch(Chatmessage))
                return true;
            return false;
        }
    }
}
