using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using MMORPGEngine;
using Xunit;

namespace MMORPGEngine.Tests
{
    //--- Ein Game1 für alle Tests, wie in Program (MonoGame schließt OpenAL mit Game.Dispose)
    public class SpielFixture : IDisposable
    {
        public Game1 Spiel;

        public SpielFixture()
        {
            Spiel = new Game1();
            Spiel.RunOneFrame();
        }

        public void Dispose()
        {
            Spiel.Dispose();
        }
    }

    //--- Alles, was ein Fenster, Content oder Sound braucht (unter xvfb-run, ALSOFT_DRIVERS=null)
    public class SpielTests : IClassFixture<SpielFixture>
    {
        Game1 Spiel;

        public SpielTests(SpielFixture Fixture)
        {
            Spiel = Fixture.Spiel;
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
            Assert.Throws<ArgumentException>(() => Sound.Play("Gibtsnicht"));
        }

        [Fact]
        public void AufloesungAusListeSonst800x600()
        {
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)Spiel.Services.GetService(typeof(IGraphicsDeviceManager));

            ScreenResolution.ToggleScreenResolution("1280x800", graphics);
            Assert.Equal(1280, graphics.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(800,  graphics.GraphicsDevice.PresentationParameters.BackBufferHeight);

            ScreenResolution.ToggleScreenResolution("640x480", graphics);
            Assert.Equal(800,  graphics.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(600,  graphics.GraphicsDevice.PresentationParameters.BackBufferHeight);
        }

        [Fact]
        public void StrahlAufBodenTrifftPolygon()
        {
            Model  Boden    = new ContentManager(Spiel.Services).Load<Model>("Content/Models/Boden");
            Matrix Position = Matrix.CreateTranslation(0, -4, 0);
            int meshIndex, polyIndex;

            Assert.True(Intersection.SelectPolyFromModel(Boden, Position, new Ray(new Vector3(10, 100, 20), Vector3.Down), out meshIndex, out polyIndex));
            Assert.Equal(0, meshIndex);
            Assert.True(polyIndex >= 0);

            Assert.False(Intersection.SelectPolyFromModel(Boden, Position, new Ray(new Vector3(5000, 100, 0), Vector3.Down), out meshIndex, out polyIndex));
            Assert.Equal(-1, meshIndex);
        }
    }
}
