#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

#endregion

namespace MMORPGEngine
{
    /// <summary>
    /// Ray intersection tests against triangles and models.
    /// </summary>
    public static class Intersection
    {
        /// <summary>
        /// Determines if a ray intersects a polygon defined by 3 vertices
        /// </summary>
        /// <param name="r">The ray</param>
        /// <param name="vert0">Vertex 0 of thr polygon</param>
        /// <param name="vert1">Vertex 1 of thr polygon</param>
        /// <param name="vert2">Vertex 2 of thr polygon</param>
        /// <param name="t">The distance on the ray that the collision occured</param>
        /// <returns>True if the ray hits the polygon</returns>
        public static bool RayTriangleIntersect(Ray r,
                    Vector3 vert0, Vector3 vert1, Vector3 vert2, out float t)
        {
            // Only the determinant is held against EPSILON. The u and v bounds below use their own
            // margin of 0.001.
            const float EPSILON = 0.00001f;
            t = 0;

            Vector3 edge1 = vert1 - vert0;
            Vector3 edge2 = vert2 - vert0;

            // begin calculating determinant - also used to calculate U parameter
            Vector3 pvec = Vector3.Cross(r.Direction, edge2);

            // if determinant is near zero, ray lies in plane of triangle
            float det = Vector3.Dot(edge1, pvec);

            // det equals -(Direction · (edge1 × edge2)), so only a ray running along edge1 × edge2
            // passes. A ray from the other side, or one parallel to the plane, is rejected. With
            // the triangle A, B, C a downward ray hits; with A, C, B it does not.
            if (det > -EPSILON)
                return false;

            float inv_det = 1.0f / det;

            // calculate distance from vert0 to ray origin
            Vector3 tvec = r.Position - vert0;

            // calculate U parameter and test bound
            float u = Vector3.Dot(tvec, pvec) * inv_det;
            // The 0.001 margin lets a ray through a shared edge count as a hit on both
            // neighbouring triangles.
            if ((u < -0.001f) || (u > 1.001f))
                return false;

            // prepare to test V parameter
            Vector3 qvec = Vector3.Cross(tvec, edge1);

            // calculate V parameter and test bound
            float v = Vector3.Dot(r.Direction, qvec) * inv_det;
            if ((v < -0.001f) || ((u + v) > 1.001f))
                return false;

            // calculate t, ray intersects triangle
            t = Vector3.Dot(edge2, qvec) * inv_det;

            // Hits behind the ray origin are refused. t is measured in lengths of Direction, which
            // equal world units only when Direction has length 1.
            if (t <= 0)
                return false;

            return true;
        }


        /// <summary>
        /// Tests for intersection against every polygon in the specified model
        /// </summary>
        /// <param name="m">The model to test against</param>
        /// <param name="transform">The transform of the model</param>
        /// <param name="clickRay">The ray to test</param>
        /// <param name="meshIndex">The mesh the intersect occured against</param>
        /// <param name="polyIndex">The polygon in the mesh that was hit</param>
        /// <returns>True if the ray hit any polygons</returns>
        public static bool SelectPolyFromModel(Model m, Matrix transform, Ray clickRay, out int meshIndex, out int polyIndex)
        {
            // -1 in both outputs means nothing was hit, and the return value is derived from them.
            meshIndex = -1;
            polyIndex = -1;
            float closest = float.MaxValue;

            Matrix[] bones = new Matrix[m.Bones.Count];
            m.CopyAbsoluteBoneTransformsTo(bones);

            // The ray is taken into model space once. TransformNormal leaves out the translation,
            // which only the position must get, and the direction is not normalised again.
            Matrix invTransform = Matrix.Invert(transform);
            clickRay.Position = Vector3.Transform(clickRay.Position, invTransform);
            clickRay.Direction = Vector3.TransformNormal(clickRay.Direction, invTransform);

            for (int meshCount = 0; meshCount < m.Meshes.Count; meshCount++)
            {
                VertexPositionNormal[] verts;
                ModelMesh mesh = m.Meshes[meshCount];
                // Each mesh sits under its bone's absolute transform, so undoing that transform
                // puts the ray in the space of the vertex buffer.
                Matrix meshTransform = Matrix.Invert(bones[mesh.ParentBone.Index]);
                Ray meshRay = new Ray(Vector3.Transform(clickRay.Position, meshTransform), Vector3.TransformNormal(clickRay.Direction, meshTransform));   // Strahl im Raum des Meshes

                // Only the first mesh part of each mesh is read and tested.
                verts = new VertexPositionNormal[mesh.MeshParts[0].VertexBuffer.VertexCount];
                mesh.MeshParts[0].VertexBuffer.GetData<VertexPositionNormal>(0, verts, 0, verts.Length,
                    mesh.MeshParts[0].VertexBuffer.VertexDeclaration.VertexStride);

                //Test agains tri lists only right now
                if (mesh.MeshParts[0].IndexBuffer.IndexElementSize == IndexElementSize.SixteenBits)
                {
                    short[] index = new short[mesh.MeshParts[0].IndexBuffer.IndexCount];
                    mesh.MeshParts[0].IndexBuffer.GetData<short>(index);

                    for (int count = 0; count < index.Length; count += 3)
                    {
                        float dist;
                        if (RayTriangleIntersect(meshRay,
                                verts[index[count]].Position,
                                verts[index[count + 1]].Position,
                                verts[index[count + 2]].Position,
                                out dist))
                        {
                            // Comparing t across meshes holds because affine transforms of
                            // position and direction keep the parameter along the ray. The
                            // smallest t is therefore the nearest hit.
                            if (dist < closest)
                            {
                                meshIndex = meshCount;
                                // This is the triangle number within that part: indices 6, 7 and 8
                                // give polygon 2.
                                polyIndex = count / 3;
                                closest = dist;
                            }
                        }
                    }
                }
                else if (mesh.MeshParts[0].IndexBuffer.IndexElementSize == IndexElementSize.ThirtyTwoBits)
                {
                    int[] index = new int[mesh.MeshParts[0].IndexBuffer.IndexCount];
                    mesh.MeshParts[0].IndexBuffer.GetData<int>(index);

                    for (int count = 0; count < index.Length; count += 3)
                    {
                        float dist;
                        if (RayTriangleIntersect(meshRay,
                                verts[index[count]].Position,
                                verts[index[count + 1]].Position,
                                verts[index[count + 2]].Position,
                                out dist))
                        {
                            if (dist < closest)
                            {
                                meshIndex = meshCount;
                                polyIndex = count / 3;
                                closest = dist;
                            }
                        }
                    }
                }
            }
            return (meshIndex != -1 && polyIndex != -1);
        }


        /// <summary>
        /// GetData fills this with the first 24 bytes of each vertex at the buffer's stride, so the
        /// vertex format must start with its position.
        /// </summary>
        private struct VertexPositionNormal
        {
            public Vector3 Position;
            public Vector3 Normal;
        }

        public struct Camera
        {
            public float NearPlane;
            public float FarPlane;
            public float AspectRatio;
            public Matrix Projection;
            public Matrix View;
        }
    }
}
