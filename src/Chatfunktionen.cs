/*
 * Converts one keyboard snapshot into the text a chat input should receive. Letters, digits, a
 * fixed set of punctuation keys and Space are each tested against the given KeyboardState, and the
 * Shift state chooses between the plain and the shifted character. The single static method keeps
 * no state between calls, so the same snapshot always gives the same string, and any detection of
 * a fresh key press has to happen in the caller. Checks run in a fixed order and every match
 * overwrites the earlier result, so exactly one string is returned even when several keys are
 * held.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MMORPGEngine
{
    /// <summary>
    /// Holds only the static mapping from keys to chat text; no instance is needed and there are no
    /// fields to set up before calling it.
    /// </summary>
    class Chatfunktionen
    {
        /// <summary>
        /// The result is the string set by the last matching key in check order, or an empty string
        /// when none of the tested keys is down. For example, with Shift, A and 1 held, the letter
        /// block stores "A", then the digit block replaces it with "!", which is returned.
        /// </summary>
        public static string CheckForPressedChatKeys(KeyboardState newState)
        {
            //Bekommt den Tastaturstatus und gibt eine String zurück wenn einer der reinen (chatrelevanten) Tasten gedrückt wurden
            //Tastencodes sind nur noch Zeigercodes im weitesten Sinne
            string Textspeicher = "";
            
            // Computed once so every block below uses the same case decision. Either Shift key
            // counts, and the snapshot's Caps Lock state is not read, so case depends on Shift
            // alone.
            bool ShiftPressed = newState.IsKeyDown(Keys.LeftShift) || newState.IsKeyDown(Keys.RightShift);
            // Letters are tested from A to Z, and each match replaces whatever an earlier letter
            // stored, so with A and B held the result is "b".
            if (newState.IsKeyDown(Keys.A))
            {
                if (ShiftPressed)
                    Textspeicher = "A";
                else
                    Textspeicher = "a";
            }
            if (newState.IsKeyDown(Keys.B))
            {
                if (ShiftPressed)
                    Textspeicher = "B";
                else
                    Textspeicher = "b";
            }
            
            
            if (newState.IsKeyDown(Keys.C))
            {
                if (ShiftPressed)
                    Textspeicher = "C";
                else
                    Textspeicher = "c";
            }
            
            
            if (newState.IsKeyDown(Keys.D))
            {
                if (ShiftPressed)
                    Textspeicher = "D";
                else
                    Textspeicher = "d";
            }
            
            
            if (newState.IsKeyDown(Keys.E))
            {
                if (ShiftPressed)
                    Textspeicher = "E";
                else
                    Textspeicher = "e";
            }
            if (newState.IsKeyDown(Keys.F))
            {
                if (ShiftPressed)
                    Textspeicher = "F";
                else
                    Textspeicher = "f";
            }
            
            if (newState.IsKeyDown(Keys.G))
            {
                if (ShiftPressed)
                    Textspeicher = "G";
                else
                    Textspeicher = "g";
            }
            
            if (newState.IsKeyDown(Keys.H))
            {
                if (ShiftPressed)
                    Textspeicher = "H";
                else
                    Textspeicher = "h";
            }
            
            if (newState.IsKeyDown(Keys.I))
            {
                if (ShiftPressed)
                    Textspeicher = "I";
                else
                    Textspeicher = "i";
            }
            
            if (newState.IsKeyDown(Keys.J))
            {
                if (ShiftPressed)
                    Textspeicher = "J";
                else
                    Textspeicher = "j";
            }
            
            if (newState.IsKeyDown(Keys.K))
            {
                if (ShiftPressed)
                    Textspeicher = "K";
                else
                    Textspeicher = "k";
            }
            
            if (newState.IsKeyDown(Keys.L))
            {
                if (ShiftPressed)
                    Textspeicher = "L";
                else
                    Textspeicher = "l";
            }
            
            if (newState.IsKeyDown(Keys.M))
            {
                if (ShiftPressed)
                    Textspeicher = "M";
                else
                    Textspeicher = "m";
            }
            
            
            if (newState.IsKeyDown(Keys.N))
            {
                if (ShiftPressed)
                    Textspeicher = "N";
                else
                    Textspeicher = "n";
            }
            
            
            if (newState.IsKeyDown(Keys.O))
            {
                if (ShiftPressed)
                    Textspeicher = "O";
                else
                    Textspeicher = "o";
            }
            
            
            if (newState.IsKeyDown(Keys.P))
            {
                if (ShiftPressed)
                    Textspeicher = "P";
                else
                    Textspeicher = "p";
            }
            
            
            if (newState.IsKeyDown(Keys.Q))
            {
                if (ShiftPressed)
                    Textspeicher = "Q";
                else
                    Textspeicher = "q";
            }
            
            
            if (newState.IsKeyDown(Keys.R))
            {
                if (ShiftPressed)
                    Textspeicher = "R";
                else
                    Textspeicher = "r";
            }
            
            
            if (newState.IsKeyDown(Keys.S))
            {
                if (ShiftPressed)
                    Textspeicher = "S";
                else
                    Textspeicher = "s";
            }
            
            
            if (newState.IsKeyDown(Keys.T))
            {
                if (ShiftPressed)
                    Textspeicher = "T";
                else
                    Textspeicher = "t";
            }
            
            
            if (newState.IsKeyDown(Keys.U))
            {
                if (ShiftPressed)
                    Textspeicher = "U";
                else
                    Textspeicher = "u";
            }
            
            if (newState.IsKeyDown(Keys.V))
            {
                if (ShiftPressed)
                    Textspeicher = "V";
                else
                    Textspeicher = "v";
            }
            
            if (newState.IsKeyDown(Keys.W))
            {
                if (ShiftPressed)
                   Textspeicher = "W";
                else
                    Textspeicher = "w";
            }
            
            if (newState.IsKeyDown(Keys.X))
            {
                if (ShiftPressed)
                    Textspeicher = "X";
                else
                    Textspeicher = "x";
            }
            
            if (newState.IsKeyDown(Keys.Y))
            {
                if (ShiftPressed)
                    Textspeicher = "Y";
                else
                    Textspeicher = "y";
            }
            
            // Z is the last letter tested, so it beats every other letter held at the same time; a
            // held digit, punctuation key or Space still overrides it.
            if (newState.IsKeyDown(Keys.Z))
            {
                if (ShiftPressed)
                    Textspeicher = "Z";
                else
                    Textspeicher = "z";
            }
            
            // Digit keys map Shift to a fixed symbol table written into these blocks, for example
            // Shift+1 gives "!" and Shift+0 gives "=". Only the Keys values are read, not the
            // operating system's keyboard layout.
            if (newState.IsKeyDown(Keys.D1))
            {
                if (ShiftPressed)
                    Textspeicher = "!";
                else
                    Textspeicher = "1";
            }
            
            if (newState.IsKeyDown(Keys.D2))
            {
                // The escaped literal is one double-quote character.
                if (ShiftPressed)
                    Textspeicher = "\"";
                else
                    Textspeicher = "2";
            }
            
            if (newState.IsKeyDown(Keys.D3))
            {
                if (ShiftPressed)
                    Textspeicher = "§";
                else
                    Textspeicher = "3";
            }
            
            if (newState.IsKeyDown(Keys.D4))
            {
                if (ShiftPressed)
                    Textspeicher = "$";
                else
                    Textspeicher = "4";
            }
            
            if (newState.IsKeyDown(Keys.D5))
            {
                if (ShiftPressed)
                    Textspeicher = "%";
                else
                    Textspeicher = "5";
            }
            
            if (newState.IsKeyDown(Keys.D6))
            {
                if (ShiftPressed)
                    Textspeicher = "&";
                else
                    Textspeicher = "6";
            }
            
            if (newState.IsKeyDown(Keys.D7))
            {
                if (ShiftPressed)
                    Textspeicher = "/";
                else
                    Textspeicher = "7";
            }
            
            if (newState.IsKeyDown(Keys.D8))
            {
                if (ShiftPressed)
                    Textspeicher = "(";
                else
                    Textspeicher = "8";
            }
            
            if (newState.IsKeyDown(Keys.D9))
            {
                if (ShiftPressed)
                    Textspeicher = ")";
                else
                    Textspeicher = "9";
            }
            
            // D0 is tested after D1 to D9, so it wins among digits held together; the punctuation
            // keys below then override any digit.
            if (newState.IsKeyDown(Keys.D0))
            {
                if (ShiftPressed)
                    Textspeicher = "=";
                else
                    Textspeicher = "0";
            }
            // This and the next two blocks return two-letter strings, "oe", "ue" and "ae" or their
            // uppercase forms, so a returned value can be longer than one character; code that
            // deletes or counts input per keystroke must handle that.
            if (newState.IsKeyDown(Keys.OemTilde))
            {
                if (ShiftPressed)
                    Textspeicher = "OE";
                else
                    Textspeicher = "oe";
            }
            if (newState.IsKeyDown(Keys.OemSemicolon))
            {
                if (ShiftPressed)
                    Textspeicher = "UE";
                else
                    Textspeicher = "ue";
            }
            if (newState.IsKeyDown(Keys.OemQuotes))
            {
                if (ShiftPressed)
                    Textspeicher = "AE";
                else
                    Textspeicher = "ae";
            }
            // Unlike the letters, the shifted and plain characters here are unrelated symbols,
            // both taken from this table rather than from the system layout.
            if (newState.IsKeyDown(Keys.OemQuestion))
            {
                if (ShiftPressed)
                    Textspeicher = "'";
                else
                    Textspeicher = "#";
            }
            if (newState.IsKeyDown(Keys.OemPlus))
            {
                if (ShiftPressed)
                    Textspeicher = "*";
                else
                    Textspeicher = "+";
            }
            // With Shift held this block stores an empty string, which also discards a character
            // set by any earlier block, so the caller gets the same result as when no tested key
            // is down.
            if (newState.IsKeyDown(Keys.OemPipe))
            {
                if (ShiftPressed)
                    Textspeicher = "";
                else
                    Textspeicher = "^";
            }
            if (newState.IsKeyDown(Keys.OemPeriod))
            {
                if (ShiftPressed)
                   Textspeicher = ":";
                else
                    Textspeicher = ".";
            }
            // Here it is the unshifted case that stores an empty string, with the same effect of
            // clearing any earlier match.
            if (newState.IsKeyDown(Keys.OemOpenBrackets))
            {
                if (ShiftPressed)
                   Textspeicher = "?";
                else
                    Textspeicher = "";
            }
            if (newState.IsKeyDown(Keys.OemCloseBrackets))
            {
                if (ShiftPressed)
                    Textspeicher = "}";
                else
                    Textspeicher = "]";
            }
            if (newState.IsKeyDown(Keys.OemMinus))
            {
                if (ShiftPressed)
                    Textspeicher = "_";
                else
                    Textspeicher = "-";
            }
            // Comma is the last Shift-dependent key; only the Space test follows it.
            if (newState.IsKeyDown(Keys.OemComma))
            {
                if (ShiftPressed)
                    Textspeicher = ";";
                else
                    Textspeicher = ",";
            }
            // Space is tested last and ignores Shift, so while it is held the result is a single
            // space whatever other keys are down.
            if (newState.IsKeyDown(Keys.Space))
            {
                Textspeicher = " ";
            }
            // An empty return therefore means either that no tested key is down or that one of the
            // two empty-string mappings above was the last match.
            return Textspeicher;
        }
    }
}
