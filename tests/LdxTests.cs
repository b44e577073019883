/*
 * CadToColladaConverter: hand-made CityGML buildings in their usual forms, and an unsupported format.
 */
using System.Collections.Generic;
using System.IO;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.LDX;
using Xunit;
using Model = DrariMex.GalmeLio.KML.Collada.Model;

namespace Tests
{
    /// <summary>
    /// Tests converting CityGML files into models, checking origin, triangle count, bounding box
    /// and face orientation.
    /// </summary>
    public class LdxTests
    {
        [Fact]
        public void CityGmlBuildingBecomesOneRotatedScaledModel()
        {
            // two walls and a concave L-shaped roof, each counter-clockwise seen from outside
            string file = Path.Combine(TestUtil.NewDir(), "house.gml");
            // Extents: x 1000..1010, y 2000..2006, z 100..110; the roof is 10 x 6 minus a 5 x 3
            // notch, 45 m2.
            TestUtil.CityGml(file, "<bldg:lod2MultiSurface><gml:MultiSurface srsName=\"EPSG:25832\" srsDimension=\"3\">" + TestUtil.Members(
                "1000 2000 100 1010 2000 100 1010 2000 110 1000 2000 110 1000 2000 100",
                "1010 2000 100 1010 2006 100 1010 2006 110 1010 2000 110 1010 2000 100",
                "1000 2000 110 1010 2000 110 1010 2006 110 1005 2006 110 1005 2003 110 1000 2003 110 1000 2000 110") +
                "</gml:MultiSurface></bldg:lod2MultiSurface>");

            // Arguments read as 90 degrees of turn and a scale of 2, as the checks below confirm.
            List<Model> models = CadToColladaConverter.Convert(file, 90, 2, 512);

            Model model = Assert.Single(models);
            // The origin is the centre of the extents: (1000 + 1010) / 2, (2000 + 2006) / 2, (100
            // + 110) / 2.
            Assert.Equal(new[] { 1005.0, 2003.0, 105.0 }, new[] { model.Origin.X, model.Origin.Y, model.Origin.Z });
            var mesh = Assert.Single(model.Meshes);
            // The closing point of each ring is not a vertex: each wall quad gives 2 triangles,
            // the six-cornered roof 6 - 2 = 4, 8 triangles of 3 indices.
            Assert.Equal(3 * (2 + 2 + 4), mesh.Indices.Count);
            BoundingBox box = model.BoundingBox;
            // Half extents 5, 3, 5 doubled give 10, 6, 10; the quarter turn swaps x and y to 6,
            // 10, 10.
            Near(new[] { -6.0, -10.0, -10.0, 6.0, 10.0, 10.0 },
                new[] { box.Minimum.X, box.Minimum.Y, box.Minimum.Z, box.Maximum.X, box.Maximum.Y, box.Maximum.Z });
            // sum of the triangles' cross products = 2 x scale^2 x area along each face's outward
            // normal, turned 90 degrees: south wall (100 m2) to +X, east wall (60) to +Y, roof (45) up
            Vector3D sum = new Vector3D();
            // Each triangle's cross product is twice its area along its normal, so the sum checks
            // winding and total area together.
            for (int i = 0; i < mesh.Indices.Count; i += 3)
            {
                Vector3D a = V(mesh.Vertices[mesh.Indices[i]]);
                sum += Vector3D.CrossProduct(V(mesh.Vertices[mesh.Indices[i + 1]]) - a, V(mesh.Vertices[mesh.Indices[i + 2]]) - a);
            }
            // 2 x 4 x 100 = 800, 2 x 4 x 60 = 480, 2 x 4 x 45 = 360; the length of the difference
            // is compared to six decimals.
            Assert.Equal(0.0, (sum - new Vector3D(800, 480, 360)).Abs, 6);
        }

        [Fact]
        public void CityGmlSurfacesAreFoundWhereverTheyStandAndOnlyTheHighestLevelOfDetailIsKept()
        {
            // LoD2: a 10 x 5 wall, and a 10 x 6 flat roof at 5 as gml:pos in a building part
            string lod2 = TestUtil.Bounded("WallSurface", TestUtil.Members("0 0 0 10 0 0 10 0 5 0 0 5 0 0 0")) +
                "<bldg:consistsOfBuildingPart><bldg:BuildingPart>" + TestUtil.Bounded("RoofSurface", "<gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing>" +
                "<gml:pos>0 0 5</gml:pos><gml:pos>10 0 5</gml:pos><gml:pos>10 6 5</gml:pos><gml:pos>0 6 5</gml:pos><gml:pos>0 0 5</gml:pos>" +
                "</gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember>") + "</bldg:BuildingPart></bldg:consistsOfBuildingPart>";
            // LoD1: a tetrahedron 10 x 6 x 8 as a solid
            string lod1 = "<bldg:lod1Solid><gml:Solid><gml:exterior><gml:CompositeSurface>" + TestUtil.Members("0 0 0 0 6 0 10 0 0 0 0 0",
                "0 0 0 10 0 0 0 0 8 0 0 0", "0 0 0 0 0 8 0 6 0 0 0 0", "10 0 0 0 6 0 0 0 8 10 0 0") + "</gml:CompositeSurface></gml:exterior></gml:Solid></bldg:lod1Solid>";
            string file = Path.Combine(TestUtil.NewDir(), "b.gml");
            // The same file is rewritten for each case; with both levels of detail present, the
            // height of 5 shows the LoD2 surfaces were kept.
            foreach (var building in new[] { new { xml = lod2, height = 5.0 }, new { xml = lod1, height = 8.0 }, new { xml = lod1 + lod2, height = 5.0 } })
            {
                TestUtil.CityGml(file, building.xml);
                // No turn and scale 1, so the model's height equals the source's.
                Model model = Assert.Single(CadToColladaConverter.Convert(file, 0, 1, 512));
                // 12 indices are 4 triangles in every case: two quads, or the four tetrahedron
                // faces; keeping both levels would give 24.
                Assert.Equal(3 * 4, Assert.Single(model.Meshes).Indices.Count);
                Assert.Equal(building.height, model.BoundingBox.Maximum.Z - model.BoundingBox.Minimum.Z, 9);
            }
        }

        static Vector3D V(Coordinates c) { return new Vector3D(c.X, c.Y, c.Z); }

        /// <summary>
        /// Compares element by element to nine decimals, over the length of expected.
        /// </summary>
        static void Near(double[] expected, double[] actual)
        {
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.Equal(expected[i], actual[i], 9);
            }
        }

        [Fact]
        public void SceneGraphFormatsThrowNamingTheFormat()
        {
            // The file is named with an upper-case extension; the message is expected to name it
            // in lower case.
            var ex = Assert.Throws<DrariMex.GalmeLio.Core.Exception>(() => CadToColladaConverter.Convert("models/house.3DS", 0, 1, 512));
            Assert.Contains(".3ds", ex.Message);
        }
    }
}
