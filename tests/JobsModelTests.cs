/*
 * Generation jobs that write models: BlockBuildings (plain and textured), Trees and CadModels,
 * each run through Project.Create as the program runs it; then the rules they rest on.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KMLCreator;
using EARTHLib;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests
{
    public class JobsModelTests
    {
        /// <summary>
        /// Shared by every helper here and overwritten by each call to Nodes, Text and Unzip, so a
        /// query that reuses it must come right after the helper call that set it for the same
        /// document.
        /// </summary>
        static XmlNamespaceManager ns;

        /// <summary>
        /// Loads the KML through JobUtil.Kml, which also returns the namespace manager for the k
        /// prefix, and keeps that manager in ns so the caller can run further XPath on the returned
        /// nodes.
        /// </summary>
        static XmlNodeList Nodes(string kml, string xpath)
        {
            return JobUtil.Kml(kml, out ns).SelectNodes(xpath, ns);
        }

        static string Text(string kml, string xpath)
        {
            // SelectSingleNode returns null when nothing matches, so a missing node ends the test
            // with a NullReferenceException instead of an assertion message.
            return JobUtil.Kml(kml, out ns).SelectSingleNode(xpath, ns).InnerText;
        }

        /// <summary>The KMZ a NetworkLink of out.kml links, by its position among all NetworkLinks.</summary>
        static string LinkedKmz(string output, int link)
        {
            // The index counts NetworkLinks in document order across all folders of out.kml; an
            // index past the end yields null, and reading InnerText on it throws.
            string href = Nodes(Path.Combine(output, "out.kml"), "//k:NetworkLink/k:Link/k:href")[link].InnerText;
            // The href must be relative, under data/, with a 16-character lowercase name, so it
            // can be joined to the output directory to reach the KMZ.
            Assert.Matches("^data/[a-z0-9]{16}\\.kmz$", href);
            return Path.Combine(output, href);
        }

        /// <summary>The entries of a KMZ, with model.dae parsed (prefix c) and the texture image's size.</summary>
        static string[] Unzip(string kmz, out XmlDocument dae, out Size texture)
        {
            dae = new XmlDocument();
            texture = Size.Empty;
            using (ZipFile zip = new ZipFile(kmz))
            {
                foreach (ZipEntry e in zip)
                {
                    // Each entry is copied into memory first, so it can be rewound and read by
                    // XmlDocument or Image.
                    MemoryStream m = new MemoryStream();
                    zip.GetInputStream(e).CopyTo(m);
                    // CopyTo leaves the stream at its end; without the rewind, Load and FromStream
                    // would start reading at the end of the data.
                    m.Position = 0;
                    // Only model.dae is parsed and any entry whose name starts with texture sets
                    // the size, the last one winning; with no such entries dae stays empty and
                    // texture stays Size.Empty.
                    if (e.Name == "model.dae")
                        dae.Load(m);
                    else if (e.Name.StartsWith("texture"))
                        texture = Image.FromStream(m).Size;
                }
                // ns is replaced by a manager that knows only the COLLADA prefix c, so later
                // k-prefixed queries need a fresh Nodes or Text call first.
                ns = new XmlNamespaceManager(dae.NameTable);
                ns.AddNamespace("c", "http://www.collada.org/2005/11/COLLADASchema");
                // The names of every entry in archive order, including entries that were not read
                // above.
                return zip.Cast<ZipEntry>().Select(e => e.Name).ToArray();
            }
        }

        static double[] Altitudes(string output)
        {
            // Reads the region of the first NetworkLink in out.kml; double.Parse uses the current
            // culture.
            XmlNode box = Nodes(Path.Combine(output, "out.kml"), "//k:NetworkLink/k:Region/k:LatLonAltBox")[0];
            return new[] { double.Parse(box["minAltitude"].InnerText), double.Parse(box["maxAltitude"].InnerText) };
        }

        static void Png(string file, int w, int h, System.Drawing.Color c)
        {
            // Fills a w by h bitmap with one colour; the Graphics object is released before the
            // bitmap is saved as PNG.
            using (Bitmap b = new Bitmap(w, h))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(c);
                b.Save(file, ImageFormat.Png);
            }
        }

        [Fact]
        public void PlainBlockBuildingsWriteKmzTilesBehindRegions()
        {
            string dir = TestUtil.NewDir();
            // One object named House with a single four-corner ring in longitude, latitude and
            // height.
            File.WriteAllText(Path.Combine(dir, "b.ptf"), "*     P H O C U S     INPUT FILE\nOC=BLD\nON=House\nVE\n" +
                "#8.5400,47.3700,0\n#8.5410,47.3700,0\n#8.5410,47.3710,0\n#8.5400,47.3710,0\nCLO\n");
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out" };
            p.BlockBuildings.Add(new BlockBuildings { DataUrl = "b.ptf", EpsgCode = 4326, RoofColor = "FFFFFFFF", FormatHeight = "10", FormatName = "[ObjectName]", FormatVisibleOnLoad = "true" });
            string output = JobUtil.Run(dir, p), kml = Path.Combine(output, "out.kml");

            // The object name House comes back upper-cased as the folder name.
            Assert.Equal("HOUSE", Text(kml, "/k:kml/k:Document/k:Folder/k:name"));
            // The buildings sit in a folder named by their style key, and its NetworkLink points
            // at the tile.
            XmlNode link = Nodes(kml, "//k:Folder[k:name='---ffffffff-false-2.0-ff808080']/k:NetworkLink")[0];
            XmlNode box = link.SelectSingleNode("k:Region/k:LatLonAltBox", ns);
            // The region is the ring's extent: north 47.371, south 47.37, east 8.541, west 8.54,
            // written without trailing zeros.
            Assert.Equal(new[] { "47.371", "47.37", "8.541", "8.54" }, new[] { box["north"].InnerText, box["south"].InnerText, box["east"].InnerText, box["west"].InnerText });
            Assert.Equal("128", link.SelectSingleNode("k:Region/k:Lod/k:minLodPixels", ns).InnerText);
            string kmz = LinkedKmz(output, 0);
            Assert.Equal("FFFFFFFF", Text(kmz, "//k:PolyStyle/k:color"));
            XmlNode polygon = Nodes(kmz, "//k:Placemark/k:MultiGeometry/k:Polygon").Cast<XmlNode>().Single();
            Assert.Equal("1", polygon["extrude"].InnerText);
            // The ring comes back in reverse order (8.54,47.37, then 8.54,47.371, 8.541,47.371,
            // 8.541,47.37), every vertex at FormatHeight 10, closed, and with the start point
            // repeated once more.
            Assert.Equal("8.54,47.37,10 8.54,47.371,10 8.541,47.371,10 8.541,47.37,10 8.54,47.37,10 8.54,47.37,10",
                polygon.SelectSingleNode(".//k:coordinates", ns).InnerText);
        }

        [Fact]
        public void TexturedBlockBuildingsStandOnCachedHeightsWithFacadeAtlas()
        {
            string dir = TestUtil.NewDir();
            // rings clockwise (as the roof triangulator wants); the second building's facade is missing
            File.WriteAllText(Path.Combine(dir, "b.csv"), "WKT,IMG\n" +
                "\"POLYGON ((465000 5247000,465000 5247010,465020 5247010,465020 5247000,465000 5247000))\",facade.png\n" +
                "\"POLYGON ((465030 5247000,465030 5247010,465040 5247010,465040 5247000,465030 5247000))\",missing.png\n");
            Png(Path.Combine(dir, "facade.png"), 64, 32, System.Drawing.Color.Red);
            // terrain far from the stand-in's, so a height from GEWrapper would show
            double[] xyh = { 465000, 5247000, 395, 465000, 5247010, 400, 465020, 5247010, 400, 465020, 5247000, 400,
                             465030, 5247000, 400, 465030, 5247010, 400, 465040, 5247010, 400, 465040, 5247000, 400 };
            using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(dir, "_HeightCache.bin"))))
            {
                // 24 values / 3 = 8 points, one per ring corner, written as an int count ahead of
                // the x, y, height doubles.
                w.Write(xyh.Length / 3);
                foreach (double d in xyh)
                    w.Write(d);
            }
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out" };
            // EPSG 32632 matches the metre coordinates of the rings; the facade file name is taken
            // from the IMG column.
            p.BlockBuildings.Add(new BlockBuildings { DataUrl = "b.csv", EpsgCode = 32632, UseFacadeImages = true, FormatFacadeImage = "[IMG]", FormatHeight = "10", FormatFolder = "Blocks", FormatVisibleOnLoad = "true" });
            string output = JobUtil.Run(dir, p);

            // one tile; each building's walls rise from the lowest cached height under its ring
            Assert.Equal(1, Nodes(Path.Combine(output, "out.kml"), "//k:NetworkLink").Count);
            // The first building rises from 395 to 405 and the second from 400 to 410, so the tile
            // spans 395 to 410.
            Assert.Equal(new[] { 395.0, 410.0 }, Altitudes(output));
            // A missing facade image is only logged; the run still writes the tile.
            Assert.Contains("Facade image not found: missing.png", File.ReadAllText(Path.Combine(output, "_log.txt")));
            string kmz = LinkedKmz(output, 0);
            Assert.Equal("absolute", Text(kmz, "//k:Model/k:altitudeMode"));
            XmlDocument dae;
            Size texture;
            // Three archive entries: the model, the texture and one more.
            Assert.Equal(3, Unzip(kmz, out dae, out texture).Length);
            // facade mesh and roof mesh; the facade (scaled to 128x64, its own proportions) and the
            // white 128x16 stand-in share one power-of-two atlas
            Assert.Equal(2, dae.SelectNodes("//c:geometry", ns).Count);
            Assert.Equal(new Size(128, 128), texture);
        }

        [Fact]
        public void TreesStandOnTerrainFromGEWrapper()
        {
            string dir = TestUtil.NewDir();
            File.WriteAllText(Path.Combine(dir, "t.csv"), "WKT,ID\n\"POINT (465000 5247000)\",1\n\"POINT (465010 5247005)\",2\n");
            // A transparent 16x32 billboard image.
            Png(Path.Combine(dir, "tree.png"), 16, 32, System.Drawing.Color.Transparent);
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out" };
            // No FormatVisibleOnLoad is set, so the group below is checked for visibility 0.
            p.Trees.Add(new Trees { DataUrl = "t.csv", EpsgCode = 32632, FormatBillboardImage = "tree.png", FormatFolder = "Trees" });
            string output = JobUtil.Run(dir, p), kml = Path.Combine(output, "out.kml");

            // The Trees folder, then two more folder levels; the first group is checked.
            XmlNode group = Nodes(kml, "/k:kml/k:Document/k:Folder[k:name='Trees']/k:Folder/k:Folder")[0];
            Assert.Equal("--", group["name"].InnerText);
            Assert.Equal("0", group["visibility"].InnerText);
            Assert.Equal("checkHideChildren", group.SelectSingleNode("k:Style/k:ListStyle/k:listItemType", ns).InnerText);
            Assert.Single(group.SelectNodes("k:NetworkLink", ns).Cast<XmlNode>());
            // the trees (10 m high) stand on the stand-in's terrain at their WGS84 positions
            ISpatialReferenceTransformation toWgs84 = SpatialReferenceFactoryRegistry.CreateFromEPSG(32632)
                .Transformation(SpatialReferenceFactoryRegistry.CreateFromEPSG(4326));
            // The expected heights are computed the same way the job places the trees: each metre
            // point is projected to WGS84 and sampled with Terrain(latitude, longitude), so Y goes
            // first.
            double[] terrain = new[] { new Vector3D(465000, 5247000, 0), new Vector3D(465010, 5247005, 0) }.Select(v =>
            {
                toWgs84.Transform(ref v);
                return ApplicationGEClass.Terrain(v.Y, v.X);
            }).ToArray();
            double[] altitudes = Altitudes(output);
            // Region bottom is the lowest terrain height and region top is the highest terrain
            // height plus the 10 m tree, to 6 decimals.
            Assert.Equal(terrain.Min(), altitudes[0], 6);
            Assert.Equal(terrain.Max() + 10, altitudes[1], 6);
            XmlDocument dae;
            Size texture;
            Assert.Equal(new[] { "doc.kml", "model.dae", "texture0.png" }, Unzip(LinkedKmz(output, 0), out dae, out texture));
            // The texture keeps the 16x32 size of the source image.
            Assert.Equal(new Size(16, 32), texture);
            // one double-sided mesh: 2 trees x 2 quads de-indexed (24) + 21 watermark vertices
            Assert.Equal("45", dae.SelectSingleNode("//c:geometry//c:accessor", ns).Attributes["count"].Value);
            Assert.Equal("1", dae.SelectSingleNode("//c:double_sided", ns).InnerText);
        }

        [Fact]
        public void TreePoisMarkPointsAndMultiPoints()
        {
            string dir = TestUtil.NewDir();
            // One multipoint with two points and one single point, so three trees from two
            // features.
            File.WriteAllText(Path.Combine(dir, "t.csv"), "WKT,ID\n\"MULTIPOINT ((465000 5247000),(465010 5247005))\",1\n\"POINT (465020 5247000)\",2\n");
            Png(Path.Combine(dir, "tree.png"), 16, 32, System.Drawing.Color.Transparent);
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out" };
            p.Trees.Add(new Trees { DataUrl = "t.csv", EpsgCode = 32632, FormatBillboardImage = "tree.png", FormatFolder = "Trees", FormatName = "[ID]", FormatVisibleOnLoad = "true" });
            string output = JobUtil.Run(dir, p), kml = Path.Combine(output, "out.kml");

            // a placemark per feature, the multipoint's at its first point; billboards for all three trees
            XmlNodeList placemarks = Nodes(kml, "//k:Folder[k:name='Trees']/k:Placemark");
            Assert.Equal(new[] { "1", "2" }, placemarks.Cast<XmlNode>().Select(n => n["name"].InnerText));
            // The first placemark sits at the multipoint's first point, 465000 5247000, projected
            // to WGS84.
            Assert.StartsWith("8.53636979", placemarks[0].SelectSingleNode("k:Point/k:coordinates", ns).InnerText);
            // The POI icon href uses a backslash, and the icon image is written under data.
            Assert.Equal("data\\treePOI.png", placemarks[1].SelectSingleNode("k:Style/k:IconStyle/k:Icon/k:href", ns).InnerText);
            Assert.True(File.Exists(Path.Combine(output, "data", "treePOI.png")));
            // The tree models sit in the subfolder Mod, behind a single link.
            Assert.Single(Nodes(kml, "//k:Folder[k:name='Trees']/k:Folder[k:name='Mod']/k:NetworkLink").Cast<XmlNode>());
            XmlDocument dae;
            Size texture;
            Unzip(LinkedKmz(output, 0), out dae, out texture);
            // 3 trees x 12 de-indexed vertices + 21 = 57.
            Assert.Equal("57", dae.SelectSingleNode("//c:geometry//c:accessor", ns).Attributes["count"].Value);
        }

        [Fact]
        public void CadModelsPlaceCityGmlModelsAndLogOtherFormats()
        {
            string dir = TestUtil.NewDir();
            // A wall from x 465000 to 465010 at y 5247000, z 500 to 510, and a roof at z 510 over
            // y 5247000 to 5247006.
            TestUtil.CityGml(Path.Combine(dir, "house.gml"),
                TestUtil.Bounded("WallSurface", TestUtil.Members("465000 5247000 500 465010 5247000 500 465010 5247000 510 465000 5247000 510 465000 5247000 500")) +
                TestUtil.Bounded("RoofSurface", TestUtil.Members("465000 5247000 510 465010 5247000 510 465010 5247006 510 465000 5247006 510 465000 5247000 510")));
            // The file holds one character; only its .3ds extension matters here.
            File.WriteAllText(Path.Combine(dir, "m.3ds"), "x");
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out", CreateScrambledModels = true };
            p.CadModels.Add(new CadModels { DataUrl = "house.gml", EpsgCode = 32632, FormatOffsetZ = "2", FormatVisibleOnLoad = "true" });
            p.CadModels.Add(new CadModels { DataUrl = "m.3ds", EpsgCode = 32632 });
            string output = JobUtil.Run(dir, p), kml = Path.Combine(output, "out.kml");

            // Only the GML model yields a link; Single would fail if the .3ds entry did too.
            XmlNode link = Nodes(kml, "//k:Folder[k:name='--']/k:NetworkLink").Cast<XmlNode>().Single();
            Assert.Equal("128", link.SelectSingleNode("k:Region/k:Lod/k:minLodPixels", ns).InnerText);
            string kmz = LinkedKmz(output, 0);
            // the model sits at its box centre (465005, 5247003, 505) raised by FormatOffsetZ
            XmlNode location = Nodes(kmz, "//k:Model/k:Location")[0];
            // The box centre (465005, 5247003) projected to WGS84, checked to 5 decimals.
            Assert.Equal(8.536436, double.Parse(location["longitude"].InnerText), 5);
            Assert.Equal(47.375549, double.Parse(location["latitude"].InnerText), 5);
            // Box centre z 505 + FormatOffsetZ 2 = 507, written as an integer.
            Assert.Equal("507", location["altitude"].InnerText);
            Assert.Contains("model.dae", Unzip(kmz, out _, out _));
            // With CreateScrambledModels, a second archive named after the KMZ plus .scrambled
            // holds exactly one entry.
            using (ZipFile scrambled = new ZipFile(kmz + ".scrambled"))
                Assert.Equal("scrambled.wrl", scrambled.Cast<ZipEntry>().Single().Name);
            // Exactly one ERROR line, the one for the .3ds model.
            string[] errors = File.ReadAllLines(Path.Combine(output, "_log.txt")).Where(l => l.Contains("ERROR")).ToArray();
            Assert.Contains("unsupported CAD format '.3ds'", Assert.Single(errors));
        }

        [Fact]
        public void PlainBlockBuildingsGroupByStyleAndTakeAttributeOrVertexHeights()
        {
            string dir = TestUtil.NewDir();
            // The first row has height 10 in H; the second leaves H empty and gives Z 3 or 4 at
            // each vertex.
            File.WriteAllText(Path.Combine(dir, "b.csv"), "WKT,COLOR,H\n" +
                "\"POLYGON ((8.54 47.37,8.54 47.371,8.541 47.371,8.54 47.37))\",ff0000ff,10\n" +
                "\"POLYGON Z ((8.55 47.37 3,8.55 47.371 3,8.551 47.371 4,8.55 47.37 3))\",ff00ff00,\n");
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out" };
            p.BlockBuildings.Add(new BlockBuildings { DataUrl = "b.csv", EpsgCode = 4326, RoofColor = "FFFFFFFF", FormatColor = "[COLOR]", FormatHeight = "[H]", HeightScale = 2 });
            string output = JobUtil.Run(dir, p), kml = Path.Combine(output, "out.kml");

            // a group folder and a tile per colour; the attribute height, else each vertex's Z, times HeightScale
            foreach (string[] c in new[] { new[] { "ff0000ff", ",20 " }, new[] { "ff00ff00", ",6 8.551,47.371,8 " } })
            {
                // Each colour has its own folder, and that folder's link leads to its own KMZ,
                // joined to the output directory.
                string href = Text(kml, "//k:Folder[k:name='---" + c[0] + "-false-2.0-ff808080']/k:NetworkLink/k:Link/k:href");
                string kmz = Path.Combine(output, href);
                // The colour from the COLOR column is written in upper case.
                Assert.Equal(c[0].ToUpper(), Text(kmz, "//k:PolyStyle/k:color"));
                // A space is appended so the last coordinate also ends in a space and ",20 " can
                // match it.
                Assert.Contains(c[1], Text(kmz, "//k:coordinates") + " ");
            }
        }

        [Fact]
        public void PartitionerHalvesByCountUntilLengthAndCountFit()
        {
            // Each x becomes a box from x to x+1 (x to x+50 from 100 up); groups are joined with |
            // and their values with commas.
            Func<double[], double, int, string> run = (xs, maxLength, maxObjects) => string.Join("|",
                BoundingBoxPartitioner<double>.Partition(xs, maxLength, x => new DrariMex.GalmeLio.KML.BoundingBox(
                    new DrariMex.GalmeLio.KML.Coordinates(x, 0, 0), new DrariMex.GalmeLio.KML.Coordinates(x + (x >= 100 ? 50 : 1), 1, 0)), maxObjects)
                .Select(g => string.Join(",", g)));
            // maxObjects 0 with every box inside length 10 gives one group, sorted ascending.
            Assert.Equal("0,1,2,3", run(new double[] { 3, 1, 0, 2 }, 10, 0));
            // With maxObjects 2, the four values split into two halves by count.
            Assert.Equal("0,1|2,3", run(new double[] { 3, 1, 0, 2 }, 10, 2));
            // Sorted 0,1,10,11,20 splits 2+3; {0,1} spans 2 and fits; {10,11,20} spans 11 and
            // splits 1+2; {11,20} spans 10 and splits again, so 10 and 11 end apart although
            // together they would fit.
            Assert.Equal("0,1|10|11|20", run(new double[] { 20, 10, 0, 11, 1 }, 5, 0));
            // A single 50-long box cannot be split and stays one group even though it exceeds 10.
            Assert.Equal("100", run(new double[] { 100 }, 10, 1));
        }
    }
}
