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
        //Schleife die über das Model geht
            foreach (var mesh in DrawModel.Meshes)                              
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    
                    effect.EnableDefaultLighting();

                    effect.World = Matrix.CreateRotationY(DrawModelDrehung) * 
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
                        4.0f/3.0f,          //Aspect Ratio. 1.333=4/3
                        1.0f,                 //NearPlaneDistance
                        10000.0f               //FarPlaneDistance
                       );
                }
                mesh.Draw();
            }
        }
    }
}
