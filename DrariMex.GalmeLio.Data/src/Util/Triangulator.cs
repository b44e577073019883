/*
 * Triangulates simple polygons by ear clipping on the X and Y coordinates only. The index-based
 * Polygon tests whether the first three remaining vertices make a clockwise turn with no other
 * remaining vertex inside. If so it emits that triangle and drops the middle vertex, otherwise it
 * rotates the list. The vertex-array overloads build identity indices and map the result back to
 * vertices.
 */
using System;
using System.Collections.Generic;
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.Data.Util
{
    /// <summary>
    /// Decomposition of polygonal geometries in triangles. This class implements simple functionality and does not handle arbitrary polygons.
    /// Please use this class with care and report bugs to us.
    /// </summary>
    public static class Triangulator
    {
        /// <summary>
        /// Decomposition of one outer polygon boundary in multiple triangle strips.
        /// </summary>
        /// <param name="polygonVertices">All vertices.</param>
        /// <param name="polygonIndices">Indices of vertices defining the clockwise oriented polygon boundary.</param>
        /// <returns>The indices of the triangles.</returns>
        public static int[] Polygon(Vector3D[] polygonVertices, int[] polygonIndices)
        {
            // convert to list
            List<int> indices = new List<int>(polygonIndices);

            // result
            List<int> triangleIndices = new List<int>(3 * (indices.Count - 2));

            // remove ears from polygon until only a triangle is left
            int errorCount = 0;
            // Needs at least three indices: with fewer than two, the negative capacity above makes
            // the List constructor throw, and with exactly two nothing is emitted.
            while (indices.Count > 3)
            {
                Vector3D p0 = polygonVertices[indices[0]];
                Vector3D p1 = polygonVertices[indices[1]];
                Vector3D p2 = polygonVertices[indices[2]];

                // Take the clockwise square (0,0), (0,1), (1,1), (1,0): the first three turn right
                // and (1,0) lies outside them, so they form an ear.
                bool isEar = IsRightTurn(p0, p1, p2);
                for (int i = 3; isEar && i < indices.Count; i++)
                {
                    isEar = IsOutside(p0, p1, p2, polygonVertices[indices[i]]);
                }

                if (isEar)
                {
                    // Triangles are written as 0, 2, 1, which turns the clockwise input into
                    // counter-clockwise triangles; the square yields 0, 2, 1 and then 0, 3, 2.
                    triangleIndices.Add(indices[0]);
                    triangleIndices.Add(indices[2]);
                    triangleIndices.Add(indices[1]);

                    // remove vertex of ear
                    indices.RemoveAt(1);

                    errorCount = 0;
                }
                else
                {
                    // Not an ear: rotate the list by one so the next vertex becomes the candidate
                    // tip.
                    indices.Add(indices[0]);
                    indices.RemoveAt(0);
                }

                // Counts the passes since the last ear. After more failures than there are
                // remaining vertices, no rotation found an ear, so the last vertex is dropped to
                // let the loop end.
                if (errorCount++ > indices.Count)
                {
                    Console.WriteLine("WARNING: degenerate polygon found => removing one vertex");
                    indices.RemoveAt(indices.Count - 1);
                    errorCount = 0;
                }
            }

            // add the remaining triangle
            if (indices.Count == 3)
            {
                // Uses the same winding as the ears; skipped only when the input had fewer than
                // three indices.
                triangleIndices.Add(indices[0]);
                triangleIndices.Add(indices[2]);
                triangleIndices.Add(indices[1]);
            }

            return triangleIndices.ToArray();
        }

        /// <summary>
        /// Decomposition of a polygon in triangle strips.
        /// </summary>
        /// <param name="polygon">All vertices.</param>
        /// <returns>The vertices assembled in triangles.</returns>
        public static Vector3D[] Polygon(Vector3D[] polygon)
        {
            // Identity indices: vertex i of the ring is index i.
            int[] polygonIndices = new int[polygon.Length];
            for (int i = 0; i < polygon.Length; i++)
            {
                polygonIndices[i] = i;
            }

            int[] triangleIndices = Polygon(polygon, polygonIndices);

            Vector3D[] triangles = new Vector3D[triangleIndices.Length];
            for (int i = 0; i < triangleIndices.Length; i++)
            {
                // Every three consecutive output vertices form one triangle.
                triangles[i] = polygon[triangleIndices[i]];
            }

            return triangles;
        }

        /// <summary>
        /// Decomposition of a polygon with holes in triangle strips. Only the outer boundary is used.
        /// </summary>
        /// <param name="polygonWithHoles">Outer polygon boundary (first entry) and holes (other entries).</param>
        /// <returns>The vertices assembled in triangles.</returns>
        public static Vector3D[] Polygon(Vector3D[][] polygonWithHoles)
        {
            return Polygon(polygonWithHoles[0]);
        }

        /// <summary>
        /// Checks orientation of triangle edges.
        /// </summary>
        /// <param name="p0">Triangle vertex</param>
        /// <param name="p1">Triangle vertex</param>
        /// <param name="p2">Triangle vertex</param>
        /// <returns>True if edges point to the right and false if not</returns>
        private static bool IsRightTurn(Vector3D p0, Vector3D p1, Vector3D p2)
        {
            // cross is the z component of the cross product of (p1 - p0) and (p2 - p0); a negative
            // value means a clockwise turn when X points right and Y points up. Collinear points
            // give 0, which is not a right turn.
            double dx1 = p1.X - p0.X;
            double dx2 = p2.X - p0.X;
            double dy1 = p1.Y - p0.Y;
            double dy2 = p2.Y - p0.Y;

            double cross = dx1 * dy2 - dy1 * dx2;

            return cross < 0.0;
        }


        /// <summary>
        /// Checks if a point is located outside a given triangle.
        /// </summary>
        /// <param name="t0">Triangle vertices</param>
        /// <param name="t1">Triangle vertices</param>
        /// <param name="t2">Triangle vertices</param>
        /// <param name="p">The point that is tested</param>
        /// <returns>True if the point is outside the triangle and false if not</returns>
        private static bool IsOutside(Vector3D t0, Vector3D t1, Vector3D t2, Vector3D p)
        {
            // A point outside the triangle fails at least one edge test; a point exactly on an
            // edge also counts as outside, since a zero cross product is not a right turn.
            return
                !IsRightTurn(t0, t1, p) ||
                !IsRightTurn(t1, t2, p) ||
                !IsRightTurn(t2, t0, p);
        }
    }
}
