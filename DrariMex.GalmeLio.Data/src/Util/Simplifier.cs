/*
 * Reduces a polyline or polygon ring to fewer vertices with the Douglas-Peucker scheme. Simplify
 * picks two anchor vertices, and RefineSegment recursively keeps the vertex farthest from each
 * anchor-to-anchor line while that distance exceeds the threshold. Kept indices are collected in
 * path order and then mapped back to vertices. Distances are compared squared throughout, and a
 * polygon is refined on both sides of its ring.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.Data.Util
{
    using Core;


    /// <summary>
    /// Provides functions to simplify polygons and lines
    /// </summary>
    public static class Simplifier
    {
        /// <summary>
        /// Simplify a Polygon.
        /// </summary>
        /// <param name="polygon"></param>
        /// <param name="pointToSegmentThreshold"></param>
        /// <returns></returns>
        public static Vector3D[] Polygon(Vector3D[] polygon, double pointToSegmentThreshold)
        {
            // A zero or negative threshold skips all work and returns the caller's own array, not
            // a copy.
            if(pointToSegmentThreshold <= 0)
            {
                return polygon;
            }
            List<Vector3D> simplified = Simplify(polygon, pointToSegmentThreshold, true);
            // return null if the simplification "destroyed" the polygon
            if(simplified.Count < 4)
            {
                // A kept ring repeats its start vertex at the end, so four entries means three
                // distinct corners plus the closing one; fewer means the ring collapsed to a line
                // or point.
                return null;
            }
            return simplified.ToArray();
        }

        /// <summary>
        /// Simplify a Polyline
        /// </summary>
        /// <param name="polyLine"></param>
        /// <param name="pointToSegmentThreshold"></param>
        /// <returns></returns>
        public static Vector3D[] PolyLine(Vector3D[] polyLine, double pointToSegmentThreshold)
        {
            if (pointToSegmentThreshold <= 0)
            {
                return polyLine;
            }
            List<Vector3D> simplified = Simplify(polyLine, pointToSegmentThreshold, false);
            // return null if the simplification "destroyed" the polyline
            if(simplified.Count < 2)
            {
                return null;
            }
            return simplified.ToArray();
        }

        static List<Vector3D> Simplify
        (
            Vector3D[] vertices, double threshold, bool isPolygon
        )
        {
            List<int> indices = new List<int>(vertices.Length);
            int startIndex = 0;
            int endIndex = vertices.Length - 1;
            int i;
            
            // For a ring, the first and last array entries need not be far apart, so the anchors
            // become the leftmost and rightmost vertices; the comparisons are strict, so an equal
            // X never moves an anchor already found.
            if(isPolygon)
            {
                // find start and end index for polygons:
                // start and end vertex are the vertices with the smallest and largest X,
                // away from each other
                for(i = 0; i < vertices.Length; i++)
                {
                    if(vertices[i].X < vertices[startIndex].X)
                    {
                        startIndex = i;
                    }
                    if(vertices[i].X > vertices[endIndex].X)
                    {
                        endIndex = i;
                    }
                }
            }
            // Squaring once lets RefineSegment compare squared distances without square roots; a
            // threshold of 0.5 becomes 0.25.
            double threshold2 = threshold * threshold;
            indices.Add(startIndex);
            // Kept interior indices are added between the two anchor adds, so the list runs start,
            // kept vertices, end in path order.
            RefineSegment(vertices, threshold2, startIndex, endIndex, indices);
            indices.Add(endIndex);
            if(isPolygon)
            {
                // NOTE: it's imortant to refine segments in the same order, but opposite
                // direction, i.e. {start, mid, end} instead of {start, mid, last, first, end}
                // otherwise, the algorithm will only succeed if the sequence of points is wrong
                RefineSegment(vertices, threshold2, endIndex, startIndex, indices);
                indices.Add(startIndex);
            }
            // convert indices to vertices
            List<Vector3D> simplifiedPolygon = new List<Vector3D>(indices.Count);
            foreach (var index in indices)
            {
                simplifiedPolygon.Add(vertices[index]);
            }
            return simplifiedPolygon;
        }

        static void RefineSegment
        (
            Vector3D[] vertices,
            double threshold2,
            int startIndex,
            int endIndex,
            List<int> indices
        )
        {
            // Counts vertices from start to end inclusive. With 10 vertices, start 7 and end 2
            // give 2 - 7 + 1 = -4, plus 10 = 6 vertices: 7, 8, 9, 0, 1, 2.
            int segmentLength = endIndex - startIndex + 1;
            if(startIndex > endIndex)
            {
                // across the 0 vertex
                segmentLength += vertices.Length;
            }
            // Two vertices or fewer leave nothing between the anchors to test; equal start and end
            // indices also land here with a count of 1.
            if(segmentLength <= 2)
            {
                // done
                return;
            }
            Vector3D start = vertices[startIndex];
            Vector3D end = vertices[endIndex];
            // find the most outlying point
            int mostOutlyingIndex = startIndex;
            double maxDistance = 0;
            // Only interior vertices are tested. The strict comparison keeps the earliest of
            // equally distant vertices, and because maxDistance starts at 0, an interior lying
            // exactly on the line keeps nothing.
            for(int i = 1; i < segmentLength - 1; i++)
            {
                // wrap the index to make sure calculations occur correctly
                // when wrapping around, i.e. 0, ..., x, ..., n, 0
                int index = (startIndex + i) % vertices.Length;
                var v = vertices[index];
                var distance = PointToLineSegmentDistance2(v, start, end);

                if(distance > maxDistance)
                {
                    mostOutlyingIndex = index;
                    maxDistance = distance;
                }
            }
            // if the most outlying point is outside the threshold
            // re-iterate
            if(maxDistance <= threshold2)
            {
                return;
            }
            // Left half first, then the split vertex, then the right half, so indices stay in path
            // order without sorting.
            RefineSegment(vertices, threshold2, startIndex, mostOutlyingIndex, indices);
            indices.Add(mostOutlyingIndex);
            RefineSegment(vertices, threshold2, mostOutlyingIndex, endIndex, indices);
        }

        /// <summary>
        /// Returns the squared distance from the point to the infinite line through the two ends;
        /// the projection length is not clamped, so a point past an end is measured to the extended
        /// line.
        /// </summary>
        static double PointToLineSegmentDistance2
        (
            Vector3D point, Vector3D lineStart, Vector3D lineEnd
        )
        {
            var segment = lineEnd - lineStart;
            // Ends closer than 1e-5 apart give no usable direction, so the squared distance to the
            // start point is used instead.
            if(segment.Abs2 <= 1e-10)
            {
                // line described by the segment is very short
                var pointOffset = point - lineStart;
                return pointOffset.Abs2;
            }

            var pointOffset2 = point - lineStart;
            // normalized segment direction
            var dir = segment.Normalized;
            // length of the point offset vector in segment direction
            var length = Vector3D.DotProduct(pointOffset2, dir);
            // Foot of the perpendicular. Start (0,0,0), end (4,0,0) and point (1,3,0) give dir
            // (1,0,0), length 1, foot (1,0,0) and a result of 9.
            var foot = lineStart + length * dir;
            return (point - foot).Abs2;
        }
    }
}
