/*
 * Wraps one XACT audio engine with its wave bank and sound bank in static fields. Initialize must
 * run before Play, Game1 calls Update each frame, and Shutdown disposes the banks before the
 * engine they were created from.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace MMORPGEngine
    {
    public static class Sound
        {
        static AudioEngine engine;
        static WaveBank wavebank;
        static SoundBank soundbank;

        /// <summary>
        /// Returns the cue so the caller can later pass it to Stop, which halts it immediately.
        /// </summary>
        public static Cue Play(string name)
            {
            Cue cue = soundbank.GetCue(name);
            cue.Play();
            return cue;
            }

        public static void Stop(Cue cue)
            {
            cue.Stop(AudioStopOptions.Immediate);
            }

        public static void Initialize()
            {
            engine = new AudioEngine("Content//Sounds//SoundBank.xgs");
            wavebank = new WaveBank(engine, "Content//Sounds//Wave Bank.xwb");
            soundbank = new SoundBank(engine, "Content//Sounds//Sound Bank.xsb");
            }

        public static void Update()
            {
            engine.Update();
            }

        public static void Shutdown()
            {
            soundbank.Dispose();
            wavebank.Dispose();
            engine.Dispose();
            }

        }

    }
