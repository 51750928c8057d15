/*
 * Draws one model for a given camera. Each mesh is placed by its bone's absolute transform, then
 * turned about the Y axis and moved to the given position. Every effect gets the same view and a
 * fixed 45-degree perspective before the mesh is drawn. Nothing is kept between calls, so each
 * call rebuilds all matrices.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace MMORPGEngine
{
    class DrawWorld
    {
        public static void DrawModel(Model                DrawModel,
                                     Vector3              DrawPosition, 
                                     float                DrawModelDrehung,
                                     Vector3              DrawKameraPosition, 
                                     Vector3              DrawKameraLookAt)
        {
        //Knochen-Transformationen des Models, jedes Mesh hängt an seinem Knochen
            Matrix[] bones = new Matrix[DrawModel.Bones.Count];
            // Absolute transforms include every parent bone, so nested meshes land in place; the
            // array is indexed by bone index below.
            DrawModel.CopyAbsoluteBoneTransformsTo(bones);

        //Schleife die über das Model geht
            foreach (var mesh in DrawModel.Meshes)                              
            {
                // The foreach casts each effect to BasicEffect, so a mesh with any other effect
                // type throws InvalidCastException.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    
                    effect.EnableDefaultLighting();

                    // Row-vector order: the bone transform applies first, then the Y rotation in
                    // radians about the model origin, then the move to DrawPosition.
                    effect.World = bones[mesh.ParentBone.Index] * Matrix.CreateRotationY(DrawModelDrehung) * 
                                               Matrix.CreateTranslation(DrawPosition);

                    effect.View = Matrix.CreateLookAt
                                        (
                                         DrawKameraPosition,                     //Position Point of the Cameras
                                         DrawKameraLookAt,                       //Where the camera looks
                                         Vector3.Up
                                        );

                    effect.Projection = Matrix.CreatePerspectiveFieldOfView
                       (
                        MathHelper.ToRadians(45),    //field of view
                        effect.GraphicsDevice.Viewport.AspectRatio,          //Aspect Ratio der Auflösung, z.B. 1.333=4/3
                        1.0f,                 //NearPlaneDistance
                        10000.0f               //FarPlaneDistance
                       );
                }
                mesh.Draw();
            }
        }
    }
}
