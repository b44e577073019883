/*
 * GDAL part: OGR vector loading, spatial references and GDAL image tiles, with data the tests write.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.GDAL;
using Xunit;
using Color = System.Drawing.Color;

namespace Tests
{
    public class GdalTests
    {
        static ISpatialReference Epsg(int code, double shift = 0)
        {
            // The factory is constructed only for its registration, as the loaders are, before the
            // registry is asked for a system.
            new OGRSpatialReferenceFactory();
            return SpatialReferenceFactoryRegistry.CreateFromEPSG(code, shift, shift == 0 ? 0 : 73.7, shift == 0 ? 0 : 418.2);
        }

        [Fact]
        public void LoadsTypedCsvThroughRegistry()
        {
            string dir = TestUtil.NewDir(), csv = Path.Combine(dir, "d.csv");
            // There is one row per geometry kind: a 3D point with every typed column filled, a
            // line, a polygon with a hole, a polygon without one, and a two-part multipolygon.
            File.WriteAllText(csv, "WKT,id,big,val,day,stamp,code\n" +
                "\"POINT Z (3500000 5400000 12.5)\",1,10000000000,2.5,2010/05/03,2010/05/03 12:30:45,007\n" +
                "\"LINESTRING (0 0,1 1)\",2,,,,,\n" +
                "\"POLYGON ((0 0,10 0,10 10,0 10,0 0),(2 2,4 2,4 4,2 2))\",3,,,,,\n" +
                "\"POLYGON ((0 0,10 0,10 10,0 0))\",4,,,,,\n" +
                "\"MULTIPOLYGON (((0 0,1 0,1 1,0 0)),((5 5,6 5,6 6,5 5)))\",5,,,,,\n");
            // The .csvt sidecar types the columns. The test expects an int, a long, a double, date
            // and date-time as ISO-style strings, and "007" kept as text with its leading zeros.
            File.WriteAllText(Path.ChangeExtension(csv, ".csvt"), "WKT,Integer,Integer64,Real,Date,DateTime,String");
            // The .prj gives the layer the same system that is passed to Transform later, which is
            // why Transform returns the layer itself.
            File.WriteAllText(Path.ChangeExtension(csv, ".prj"), Epsg(31467).WKT);
            new OGRVectorDataSetLoader();
            ILayer layer = VectorDataSetLoaderRegistry.Load(csv).Layers[0];
            IFeature[] f = layer.Features;

            Assert.Equal(new Vector3D(3500000, 5400000, 12.5), ((IPoint)f[0].Geometry).Coordinates);
            IAttributes a = f[0].Attributes;
            Assert.Equal(new object[] { 1, 10000000000L, 2.5, "2010-05-03", "2010-05-03T12:30:45", "007" },
                new[] { a["id"], a["big"], a["val"], a["day"], a["stamp"], a["code"] });
            // Empty fields are left out of the attributes.
            Assert.False(f[1].Attributes.ContainsKey("val"));
            Assert.IsType<LineString>(f[1].Geometry);
            // Polygon rings come back as LineString instances, and the triangle in row 4 has no
            // interior rings.
            Assert.IsType<LineString>(((IPolygon)f[2].Geometry).InteriorRings[0]);
            Assert.Empty(((IPolygon)f[3].Geometry).InteriorRings);
            Assert.Equal(2, ((IMultiPolygon)f[4].Geometry).MultiPolygons.Length);
            // the same system: Layer.Transform keeps the layer
            Assert.Same(layer, layer.Transform(Epsg(31467)));

            string txt = Path.Combine(dir, "p.txt");
            // A semicolon-separated .txt with RW and HW columns loads as points; with no height
            // given, Z is 0.
            File.WriteAllText(txt, "RW;HW;name\n3500000;5400000;b\n");
            IFeature p = VectorDataSetLoaderRegistry.Load(txt).Layers[0].Features[0];
            Assert.Equal(new Vector3D(3500000, 5400000, 0), ((IPoint)p.Geometry).Coordinates);

            string other = Path.Combine(dir, "x.ptf");
            File.WriteAllText(other, "no vector data\n");
            // For a file without vector data, the loader returns null instead of throwing.
            Assert.Null(new OGRVectorDataSetLoader().Load(other));
        }

        [Fact]
        public void TransformsGaussKruegerToWgs84()
        {
            ISpatialReference wgs84 = Epsg(4326);
            // Vector3D is copied by value here, so q keeps the untransformed point while p is
            // transformed in place. Bad has latitude 95.
            Vector3D p = new Vector3D(3500000, 5400000, 123), q = p, bad = new Vector3D(0, 95, 0);
            Epsg(31467).Transformation(wgs84).Transform(ref p);
            Assert.Equal(8.99897548, p.X, 6);
            Assert.Equal(48.73753487, p.Y, 6);
            // The height passes through the transformation unchanged.
            Assert.Equal(123, p.Z);
            // The shifted system moves the result slightly east compared with the unshifted one.
            Epsg(31467, 598.1).Transformation(wgs84).Transform(ref q);
            Assert.Equal(8.99971762, q.X, 6);
            // Both a negative and an unassigned code give null.
            Assert.Null(Epsg(-1));
            Assert.Null(Epsg(999999));
            // Latitude 95 cannot be brought into the projected system, so Transform throws its own
            // exception type.
            Assert.Throws<SpatialReferenceTransformationException>(() => wgs84.Transformation(Epsg(31467)).Transform(ref bad));
            // a transformed layer keeps its name and height unit
            Layer layer = new Layer(new IFeature[0]) { Name = "L", SpatialReference = Epsg(31467), HeightUnit = new HeightUnit("m", 1) };
            ILayer moved = layer.Transform(wgs84);
            Assert.Equal("L", moved.Name);
            Assert.Same(layer.HeightUnit, moved.HeightUnit);
        }

        [Fact]
        public void ImageTilesFromPngWithWorldFile()
        {
            string dir = TestUtil.NewDir(), png = Path.Combine(dir, "i.png"), plain = Path.Combine(dir, "plain.png");
            Color[] quadrants = { Color.Red, Color.Lime, Color.Blue, Color.White };
            using (Bitmap bmp = new Bitmap(8, 8))
            {
                // The quadrant index is x/4 + 2*(y/4): top left red, top right lime, bottom left
                // blue and bottom right white.
                for (int y = 0; y < 8; y++)
                    for (int x = 0; x < 8; x++)
                        bmp.SetPixel(x, y, quadrants[x / 4 + y / 4 * 2]);
                bmp.Save(png, ImageFormat.Png);
                bmp.Save(plain, ImageFormat.Png);
            }
            // The world file gives 10 m cells, north up, with the top-left pixel centre at
            // (3500005, 5400075). Moving back half a cell gives the corner (3500000, 5400080),
            // which is the GeoOrigin asserted next.
            File.WriteAllText(Path.Combine(dir, "i.pgw"), "10\n0\n0\n-10\n3500005\n5400075\n");
            new GDALGeoImageLoader();

            IGeoImage image = GeoImageLoaderRegistry.Load(png, null);
            Assert.Equal(new Vector3D(3500000, 5400080, 0), image.GeoOrigin);
            // A 160 by 80 m box drawn into 16 by 8 pixels keeps 10 m per pixel. The 80 m wide
            // image fills only columns 0-7, so pixel (12,4) must be transparent.
            Bitmap tile = (Bitmap)image.GetTile(new BoundingBox3D(new Vector3D(3500000, 5400000, 0), new Vector3D(3500160, 5400080, 0)), 16, 8).Image;
            Assert.Equal(PixelFormat.Format32bppArgb, tile.PixelFormat);
            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb(), Color.Blue.ToArgb(), Color.White.ToArgb(), 0 },
                new[] { tile.GetPixel(1, 1).ToArgb(), tile.GetPixel(6, 1).ToArgb(), tile.GetPixel(1, 6).ToArgb(), tile.GetPixel(6, 6).ToArgb(), tile.GetPixel(12, 4).A });
            // A box that misses the image gives null.
            Assert.Null(image.GetTile(new BoundingBox3D(new Vector3D(0, 0, 0), new Vector3D(10, 10, 0)), 4, 4));

            // presented in WGS84 when given a transformation
            IGeoImage wgs = GeoImageLoaderRegistry.Load(png, Epsg(31467).Transformation(Epsg(4326)));
            // With a transformation, the image reports WGS84 bounds; its west edge is the
            // transformed corner longitude.
            Assert.Equal(8.99897, wgs.BoundingBox.Minimum.X, 4);
            // The centre of a tile over the whole transformed box is opaque.
            Assert.Equal(255, ((Bitmap)wgs.GetTile(wgs.BoundingBox, 8, 8).Image).GetPixel(4, 4).A);

            // Without a world file, loading throws rather than returning null.
            Assert.Throws<GeoImageNotGeoreferencedException>(() => GeoImageLoaderRegistry.Load(plain, null));
        }

        [Fact]
        public void FolderOfImagesIsOneMultiSourceImage()
        {
            string dir = TestUtil.NewDir();
            int i = 0;
            foreach (Color color in new[] { Color.Red, Color.Blue })
            {
                using (Bitmap bmp = new Bitmap(4, 4))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                        g.Clear(color);
                    bmp.Save(Path.Combine(dir, i + ".png"), ImageFormat.Png);
                }
                // Image i has its top-left pixel centre at (5 + 40i, 35). Four 10 m pixels place
                // the images at x 0..40 and 40..80, both at y 0..40.
                File.WriteAllText(Path.Combine(dir, i + ".pgw"), "10\n0\n0\n-10\n" + (5 + 40 * i++) + "\n35\n");
            }
            new GDALGeoImageLoader();
            // Given a folder, the registry builds one composite when all the images share a cell
            // size.
            IGeoImage image = GeoImageLoaderRegistry.Load(dir, null);
            Assert.IsType<MultiSourceGeoImage>(image);
            // Two 4 px images side by side give 8 px of width.
            Assert.Equal(8, image.PixelsX);
            // At native resolution, columns 0-3 come from the red image and columns 4-7 from the
            // blue one.
            Bitmap tile = (Bitmap)image.GetTile(image.BoundingBox, 8, 4).Image;
            Assert.Equal(Color.Red.ToArgb(), tile.GetPixel(1, 1).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), tile.GetPixel(6, 2).ToArgb());

            // a third image with another cell size: no composite
            File.Copy(Path.Combine(dir, "0.png"), Path.Combine(dir, "2.png"));
            // This world file has 5 m cells, unlike the 10 m of the other two.
            File.WriteAllText(Path.Combine(dir, "2.pgw"), "5\n0\n0\n-5\n0\n0\n");
            Assert.Null(GeoImageLoaderRegistry.Load(dir, null));
        }
    }
}
