using System;
using Microsoft.Xna.Framework;

namespace MMORPGEngine
{
    class PlayerMovement
    {
        /// <summary>
        /// Berechnet für eine Drehung die neue Position für ein Modell vor/zurück und evtl. seitwärts
        /// </summary>
        /// <param name="modelPosition">Die Position des Objektes innerhalb der Welt</param>
        /// <param name="PlayerDrehung">Der Spielerwinkel zur Welt</param>
        /// <param name="PlayerMoveForward">Die Bewegung Spieler vor/zurück</param>
        /// <param name="PlayerMoveSide">Die Bewegung Spieler rechts/links</param>
        public static Vector3 PlayerPosition(Vector3 modelPosition, float PlayerDrehung, float PlayerMoveForward, float PlayerMoveSide)
        {
            //Setz einen Vector auf 0,0,0
            Vector3 modelVelocityAdd = Vector3.Zero;

            // Angles are in degrees and forward runs at heading plus 90, so heading 0 with forward
            // 1 adds about 1 to X and nearly 0 to Z.
            modelVelocityAdd.X = (float)Math.Sin((PlayerDrehung + 90) * Math.PI / 180) * PlayerMoveForward;
            modelVelocityAdd.Z = (float)Math.Cos((PlayerDrehung + 90) * Math.PI / 180) * PlayerMoveForward;
            modelPosition += modelVelocityAdd;

            // Sideways uses the heading itself, at right angles to forward; heading 0 with side 1
            // adds 1 to Z.
            modelVelocityAdd.X = (float)Math.Sin((PlayerDrehung) * Math.PI / 180) * PlayerMoveSide;
            modelVelocityAdd.Z = (float)Math.Cos((PlayerDrehung) * Math.PI / 180) * PlayerMoveSide;
            modelPosition += modelVelocityAdd;
            return modelPosition;
        }
    }
}
