/*
 * CadToColladaConverter: a hand-made CityGML building read through GDAL, and an unsupported format.
 */
using System.Collections.Generic;
using System.IO;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.GDAL;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.LDX;
using Xunit;
using Model = DrariMex.GalmeLio.KML.Collada.Model;

namespace Tests
{
    public class LdxTests
    {
        [Fact]
        public void CityGmlBuildingBecomesOneRotatedScaledModel()
        {
            // two walls and a concave L-shaped roof, each counter-clockwise seen from outside
            string file = Path.Combine(TestUtil.NewDir(), "house.gml");
            TestUtil.CityGml(file, "srsName=\"EPSG:25832\" srsDimension=\"3\"",
                "1000 2000 100 1010 2000 100 1010 2000 110 1000 2000 110 1000 2000 100",
                "1010 2000 100 1010 2006 100 1010 2006 110 1010 2000 110 1010 2000 100",
                "1000 2000 110 1010 2000 110 1010 2006 110 1005 2006 110 1005 2003 110 1000 2003 110 1000 2000 110");
            new OGRVectorDataSetLoader();   // registers the GDAL loader, as the program does at start

            List<Model> models = CadToColladaConverter.Convert(file, 90, 2, 512);

            Model model = Assert.Single(models);
            Assert.Equal(new[] { 1005.0, 2003.0, 105.0 }, new[] { model.Origin.X, model.Origin.Y, model.Origin.Z });
            var mesh = Assert.Single(model.Meshes);
            Assert.Equal(3 * (2 + 2 + 4), mesh.Indices.Count);
            BoundingBox box = model.BoundingBox;
            Near(new[] { -6.0, -10.0, -10.0, 6.0, 10.0, 10.0 },
                new[] { box.Minimum.X, box.Minimum.Y, box.Minimum.Z, box.Maximum.X, box.Maximum.Y, box.Maximum.Z });
            // sum of the triangles' cross products = 2 x scale^2 x area along each face's outward
            // normal, turned 90 degrees: south wall (100 m2) to +X, east wall (60) to +Y, roof (45) up
            Vector3D sum = new Vector3D();
            for (int i = 0; i < mesh.Indices.Count; i += 3)
            {
                Vector3D a = V(mesh.Vertices[mesh.Indices[i]]);
                sum += Vector3D.CrossProduct(V(mesh.Vertices[mesh.Indices[i + 1]]) - a, V(mesh.Vertices[mesh.Indices[i + 2]]) - a);
            }
            Assert.Equal(0.0, (sum - new Vector3D(800, 480, 360)).Abs, 6);
        }

        static Vector3D V(Coordinates c) { return new Vector3D(c.X, c.Y, c.Z); }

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
            var ex = Assert.Throws<DrariMex.GalmeLio.Core.Exception>(() => CadToColladaConverter.Convert("models/house.3DS", 0, 1, 512));
            Assert.Contains(".3ds", ex.Message);
        }
    }
}
