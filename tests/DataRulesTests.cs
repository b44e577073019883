/*
 * Checks two 2D geometry helpers. Ear-clipping triangulation must turn a clockwise ring into
 * counter-clockwise triangles that cover the ring's area. Simplification must drop points within a
 * distance tolerance and reject rings that collapse.
 */
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data.Util;
using Xunit;

namespace Tests
{
    public class DataRulesTests
    {
        static Vector3D V(double x, double y) { return new Vector3D(x, y, 0); }

        [Fact]
        public void TriangulatorClipsEarsOfClockwiseRings()
        {
            // clockwise L shape: 4 triangles, counter-clockwise output
            Vector3D[] ring = { V(0, 0), V(0, 2), V(1, 2), V(1, 1), V(2, 1), V(2, 0) };
            int[] idx = Triangulator.Polygon(ring, new[] { 0, 1, 2, 3, 4, 5 });
            // Six ring vertices give n - 2 = 4 triangles, which is 12 indices.
            Assert.Equal(12, idx.Length);
            double area = 0;
            for (int i = 0; i < idx.Length; i += 3)
            {
                Vector3D a = ring[idx[i]], b = ring[idx[i + 1]], c = ring[idx[i + 2]];
                // This is the z of the edge cross product. It must be positive for a
                // counter-clockwise triangle, and half of it is the triangle's area. The areas add
                // up to the L's 3: a 2x2 square less a 1x1 corner.
                double cross = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
                Assert.True(cross > 0);
                area += cross / 2;
            }
            Assert.Equal(3.0, area, 9);
            // the holes overload uses only the outer ring
            Assert.Equal(6, Triangulator.Polygon(new[] { new[] { V(0, 0), V(0, 1), V(1, 1), V(1, 0) }, ring }).Length);
        }

        [Fact]
        public void SimplifierDropsNearPointsAndCollapsedRings()
        {
            Vector3D[] line = { V(0, 0), V(1, 0.01), V(2, 0), V(3, 5) };
            // V(1, 0.01) lies 0.01 from the chord (0,0)-(2,0), which is under the 0.1 tolerance,
            // so it is dropped.
            Assert.Equal(new[] { V(0, 0), V(2, 0), V(3, 5) }, Simplifier.PolyLine(line, 0.1));
            // A tolerance of 0 returns the very same array.
            Assert.Same(line, Simplifier.PolyLine(line, 0));
            Vector3D[] ring = { V(0, 0), V(0, 10), V(10, 10), V(10, 0), V(0, 0) };
            Assert.Equal(5, Simplifier.Polygon(ring, 1).Length);
            Vector3D[] thin = { V(0, 0), V(5, 0.1), V(10, 0), V(5, -0.1), V(0, 0) };
            // The ring is only 0.2 wide, so under tolerance 1 it collapses and the result is null.
            Assert.Null(Simplifier.Polygon(thin, 1));
        }
    }
}
