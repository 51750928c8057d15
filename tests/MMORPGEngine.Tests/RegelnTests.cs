/*
 * Checks helper rules that need no window: launch parameter lookup, player movement, chat key
 * mapping, private message detection and ray–triangle hits. Each test calls the static helpers
 * directly and compares their results with fixed numbers, so a changed convention in a helper
 * shows up as a changed expected value here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using MMORPGEngine;
using Xunit;

namespace MMORPGEngine.Tests
{
    //--- Regeln, die kein Fenster brauchen
    public class RegelnTests
    {
        [Fact]
        public void LaunchParameterAusZusammengefuegterKommandozeile()
        {
            // Game1 fügt die Argumente mit Leerzeichen zusammen, auch hinter dem letzten
            string Kommandozeile = "-name=Hans -pass=geheim -resolution=1024x768 ";

            Assert.Equal("Hans",      LaunchParameters.GetLaunchParameter("name", Kommandozeile));
            // The value runs to the end of the string, so the trailing space after the last
            // argument stays part of it.
            Assert.Equal("1024x768 ", LaunchParameters.GetLaunchParameter("resolution", Kommandozeile));
            // A parameter that is absent comes back as an empty string, not null.
            Assert.Equal("",          LaunchParameters.GetLaunchParameter("fullscreen", Kommandozeile));
        }

        [Fact]
        public void PlayerPositionVorUndSeitwaertsNachDrehung()
        {
            Vector3 Vor      = PlayerMovement.PlayerPosition(Vector3.Zero,  0, 5, 0);
            Vector3 Seite    = PlayerMovement.PlayerPosition(Vector3.Zero,  0, 0, 5);
            Vector3 Gedreht  = PlayerMovement.PlayerPosition(new Vector3(1, 2, 3), 90, 5, 5);

            AssertNahe(new Vector3(5, 0, 0), Vor);
            AssertNahe(new Vector3(0, 0, 5), Seite);
            // At angle 90 from (1,2,3), forward 5 lands on -z (3-5=-2) and sideways 5 on +x
            // (1+5=6), while y stays 2.
            AssertNahe(new Vector3(6, 2, -2), Gedreht);
        }

        [Fact]
        public void ChatTastenNachDeutschemLayout()
        {
            Assert.Equal("a", Chatfunktionen.CheckForPressedChatKeys(new KeyboardState(Keys.A)));
            Assert.Equal("A", Chatfunktionen.CheckForPressedChatKeys(new KeyboardState(Keys.LeftShift, Keys.A)));
            // Shift with 7 gives a slash, as on a German keyboard.
            Assert.Equal("/", Chatfunktionen.CheckForPressedChatKeys(new KeyboardState(Keys.RightShift, Keys.D7)));
            Assert.Equal("",  Chatfunktionen.CheckForPressedChatKeys(new KeyboardState()));
        }

        [Fact]
        public void PrivateNachrichtNurMitW()
        {
            Assert.True(Networking.ChatMsgPrivCheck("/w Hans hallo"));
            Assert.False(Networking.ChatMsgPrivCheck("hallo Hans"));
        }

        [Fact]
        public void StrahlTrifftDreieckNurVonVorn()
        {
            // The triangle lies in the plane y=0 around the origin, so a ray straight down from
            // y=10 meets it at distance 10.
            Vector3 A = new Vector3(-1, 0, -1),
                    B = new Vector3( 1, 0, -1),
                    C = new Vector3( 0, 0,  1);
            Ray Runter = new Ray(new Vector3(0, 10, 0), Vector3.Down);
            float t;

            Assert.True(Intersection.RayTriangleIntersect(Runter, A, B, C, out t));
            Assert.Equal(10, t, 3);
            Assert.False(Intersection.RayTriangleIntersect(new Ray(new Vector3(5, 10, 0), Vector3.Down), A, B, C, out t));
            // A ray starting below the plane and pointing away from it gives no hit, so
            // intersections behind the ray origin are rejected.
            Assert.False(Intersection.RayTriangleIntersect(new Ray(new Vector3(0, -10, 0), Vector3.Down), A, B, C, out t));
            // Swapping B and C reverses the winding, and the same ray that hit before no longer
            // counts as a hit.
            Assert.False(Intersection.RayTriangleIntersect(Runter, A, C, B, out t));
        }

        static void AssertNahe(Vector3 Erwartet, Vector3 Ist)
        {
            Assert.True(Vector3.Distance(Erwartet, Ist) < 0.001f, Erwartet + " != " + Ist);
        }
    }
}
