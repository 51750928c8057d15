/*
 * Runs one real Game1 against a TcpListener owned by the test, so drawing, content, sound and the
 * messages the game sends can be checked together. The fixture points serverconnect.cfg at the
 * listener just long enough for the first frame, then restores the file and accepts the game's
 * connection. All tests share that game and stream; only the network test reads the stream, so the
 * hash is still its first 16 bytes whatever order the tests run in.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MMORPGEngine;
using Xunit;

namespace MMORPGEngine.Tests
{
    //--- Ein Game1 für alle Tests, wie in Program (MonoGame schließt OpenAL mit Game.Dispose),
    //--- verbunden mit einem TcpListener des Tests über serverconnect.cfg
    public class SpielFixture : IDisposable
    {
        public Game1         Spiel;
        /// <summary>
        /// Port 0 lets the system pick a free port, which is read back from LocalEndpoint when the
        /// config is written.
        /// </summary>
        public TcpListener   Server      = new TcpListener(IPAddress.Loopback, 0);
        public NetworkStream Verbindung;

        public SpielFixture()
        {
            Server.Start();
            // The previous config is kept and written back in the finally block, even when
            // creating or running the game throws.
            string Config = File.ReadAllText("serverconnect.cfg");
            File.WriteAllText("serverconnect.cfg", "127.0.0.1\n" + ((IPEndPoint)Server.LocalEndpoint).Port + "\n");
            try
            {
                Spiel = new Game1();
                Spiel.RunOneFrame();
            }
            finally
            {
                File.WriteAllText("serverconnect.cfg", Config);
            }
            // Accept blocks until the game has connected; a connection made during the first frame
            // waits in the listener's queue until here.
            Verbindung             = Server.AcceptTcpClient().GetStream();
            // With a five-second timeout, a missing message makes Read throw instead of hanging
            // the run.
            Verbindung.ReadTimeout = 5000;
        }

        public void Dispose()
        {
            Spiel.Dispose();
            Server.Stop();
        }
    }

    //--- Alles, was ein Fenster, Content oder Sound braucht (unter xvfb-run, ALSOFT_DRIVERS=null)
    public class SpielTests : IClassFixture<SpielFixture>
    {
        Game1         Spiel;
        NetworkStream Verbindung;

        public SpielTests(SpielFixture Fixture)
        {
            Spiel      = Fixture.Spiel;
            Verbindung = Fixture.Verbindung;
        }

        [Fact]
        public void ServerBekommtHashBewegungUndChat()
        {
            byte[] Hash = new byte[16];
            // The first 16 bytes must be the MD5 hash of the UTF-8 password, followed by a message
            // beginning with move.
            Verbindung.ReadExactly(Hash);
            Assert.Equal(MD5.HashData(Encoding.UTF8.GetBytes("<password>")), Hash);
            LiesBis("move ");

            Spiel.SendPlayerMessage("hallo");
            // A plain line goes out as msg chat, and a line starting with /w as msg priv with the
            // name and text.
            LiesBis("msg chat hallo");
            Spiel.SendPlayerMessage("/w Hans hallo");
            LiesBis("msg priv Hans hallo");
        }

        //--- Liest, bis der Text angekommen ist (sonst Zeitüberschreitung)
        void LiesBis(string Erwartet)
        {
            string Empfangen = "";
            byte[] Puffer    = new byte[256];
            // Text is accumulated because one message may be split over reads or arrive together
            // with others.
            while (!Empfangen.Contains(Erwartet))
            {
                int Anzahl = Verbindung.Read(Puffer, 0, Puffer.Length);
                // Read returns 0 only when the peer has closed, which would otherwise loop
                // forever.
                Assert.True(Anzahl > 0, "Verbindung geschlossen, erwartet: " + Erwartet);
                Empfangen += Encoding.ASCII.GetString(Puffer, 0, Anzahl);
            }
        }

        [Fact]
        public void SpielLaeuftUndZeichnet()
        {
            for (int count = 0; count < 3; count++)
            {
                Spiel.RunOneFrame();
            }
        }

        //--- Game1.Initialize hat Sound.Initialize() aufgerufen
        [Fact]
        public void SchritteSpielenUnbekannterCueWirft()
        {
            Cue cue = Sound.Play("Schritte");
            Assert.True(cue.IsPlaying);
            // An unknown cue name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => Sound.Play("Gibtsnicht"));
        }

        [Fact]
        public void AufloesungAusListeSonst800x600()
        {
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)Spiel.Services.GetService(typeof(IGraphicsDeviceManager));

            ScreenResolution.ToggleScreenResolution("1280x800", graphics);
            Assert.Equal(1280, graphics.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(800,  graphics.GraphicsDevice.PresentationParameters.BackBufferHeight);

            // Die Projektion folgt dem Seitenverhältnis der Auflösung (1280x800 = 1,6)
            Model Boden = new ContentManager(Spiel.Services).Load<Model>("Content/Models/Boden");
            DrawWorld.DrawModel(Boden, Vector3.Zero, 0, new Vector3(0, 100, 400), Vector3.Zero);
            Matrix Projektion = ((BasicEffect)Boden.Meshes[0].Effects[0]).Projection;
            // In a perspective projection M11 is the y scale divided by the aspect ratio and M22
            // the y scale, so M22/M11 gives 1280/800 = 1.6.
            Assert.Equal(1.6f, Projektion.M22 / Projektion.M11, 3);

            ScreenResolution.ToggleScreenResolution("640x480", graphics);
            // 640x480 is not accepted, so the back buffer falls back to 800x600.
            Assert.Equal(800,  graphics.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(600,  graphics.GraphicsDevice.PresentationParameters.BackBufferHeight);
        }

        [Fact]
        public void StrahlAufBodenTrifftPolygon()
        {
            // A fresh ContentManager loads its own copy of the model, so changing its bone below
            // stays inside this test.
            Model  Boden    = new ContentManager(Spiel.Services).Load<Model>("Content/Models/Boden");
            Matrix Position = Matrix.CreateTranslation(0, -4, 0);
            int meshIndex, polyIndex;

            Assert.True(Intersection.SelectPolyFromModel(Boden, Position, new Ray(new Vector3(10, 100, 20), Vector3.Down), out meshIndex, out polyIndex));
            Assert.Equal(0, meshIndex);
            Assert.True(polyIndex >= 0);

            Assert.False(Intersection.SelectPolyFromModel(Boden, Position, new Ray(new Vector3(5000, 100, 0), Vector3.Down), out meshIndex, out polyIndex));
            Assert.Equal(-1, meshIndex);

            // Der Knochen des Meshes verschiebt den Boden um 1500 in x: Strahl und Zeichnen folgen ihm
            Boden.Meshes[0].ParentBone.Transform = Matrix.CreateTranslation(1500, 0, 0);
            Assert.True(Intersection.SelectPolyFromModel(Boden, Position, new Ray(new Vector3(1500, 100, 0), Vector3.Down), out meshIndex, out polyIndex));
            DrawWorld.DrawModel(Boden, Vector3.Zero, 0, new Vector3(0, 100, 400), Vector3.Zero);
            // Although drawn at position zero, the world matrix carries the bone's x offset of
            // 1500.
            Assert.Equal(1500, ((BasicEffect)Boden.Meshes[0].Effects[0]).World.Translation.X);
        }
    }
}
