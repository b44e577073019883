/*
 * Generation jobs AerialImages and NetworkLinks and the project settings (output name, hosting,
 * zip archives, watermark, height cache, thread pool), run through Project.Create on data the
 * tests write.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using DrariMex.GalmeLio.KMLCreator;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests
{
    public class JobsLinkTests
    {
        /// <summary>A red PNG with a north-up world file.</summary>
        static void GeoPng(string path, int px, int py, double x0, double y0, double cell)
        {
            // The whole image is red. The world file's negative cell height makes rows run south,
            // and x0,y0 is the centre of the top-left pixel.
            using (Bitmap bmp = new Bitmap(px, py))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.Red);
                bmp.Save(path, ImageFormat.Png);
            }
            // InvariantCulture keeps a decimal point in the world file whatever the machine's
            // locale.
            File.WriteAllText(Path.ChangeExtension(path, ".pgw"), string.Format(CultureInfo.InvariantCulture, "{0}\n0\n0\n{1}\n{2}\n{3}\n", cell, -cell, x0, y0));
        }

        static XmlNodeList Overlays(XmlDocument doc, XmlNamespaceManager ns, string folder)
        {
            // Matches overlays at any depth under the named folder, so nested child tiles are
            // counted along with the top tile.
            return doc.SelectNodes("//k:Folder[k:name='" + folder + "']//k:GroundOverlay", ns);
        }

        static double Num(XmlNode n, string path, XmlNamespaceManager ns)
        {
            // Parses with InvariantCulture because KML numbers always use a decimal point.
            return double.Parse(n.SelectSingleNode(path, ns).InnerText, CultureInfo.InvariantCulture);
        }

        static Bitmap Tile(string output, XmlNode overlay, XmlNamespaceManager ns)
        {
            // Overlay hrefs are relative to the output folder.
            return new Bitmap(Path.Combine(output, overlay.SelectSingleNode("k:Icon/k:href", ns).InnerText));
        }

        [Fact]
        public void AerialImagesMakeTilePyramids()
        {
            string dir = TestUtil.NewDir();
            Directory.CreateDirectory(Path.Combine(dir, "imgs"));
            GeoPng(Path.Combine(dir, "a.png"), 1000, 1000, 8.5, 47.4, 0.001);
            GeoPng(Path.Combine(dir, "imgs", "b.png"), 300, 200, 9.5, 47.4, 0.001);
            // b.png is reached twice: by scanning the imgs folder and through the PATH column of
            // imgs.csv. a.png stands alone.
            File.WriteAllText(Path.Combine(dir, "imgs.csv"), "NAME,PATH\nb,imgs/b.png\n");
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out" };
            foreach (string url in new[] { "a.png", "imgs", "imgs.csv" })
                p.AerialImages.Add(new AerialImages { DataUrl = url, EpsgCode = 4326, FormatFolder = url, FormatImageUrl = "[PATH]" });
            string output = JobUtil.Run(dir, p);

            XmlNamespaceManager ns;
            XmlDocument doc = JobUtil.Kml(Path.Combine(output, "out.kml"), out ns);
            // 1000 px > 512 - 8: level 1, a top tile over 1024 source pixels and its 4 children
            XmlNodeList a = Overlays(doc, ns, "a.png");
            // Sorted as strings: one top tile at 1023 and four children at 1024, so the finer
            // tiles draw over their parent.
            Assert.Equal(new[] { "1023", "1024", "1024", "1024", "1024" }, a.Cast<XmlNode>().Select(o => o.SelectSingleNode("k:drawOrder", ns).InnerText).OrderBy(s => s));
            XmlNode top = doc.SelectSingleNode("//k:GroundOverlay[k:drawOrder=1023]", ns);
            // The top tile's LatLonBox must equal the Region box of the element two levels above
            // it.
            Assert.Equal(top.SelectSingleNode("k:LatLonBox", ns).InnerXml, top.SelectSingleNode("../../k:Region/k:LatLonAltBox", ns).InnerXml);
            // 1024 source pixels of 0.001 degrees span 1.024 degrees.
            Assert.Equal(1.024, Num(top, "k:LatLonBox/k:north", ns) - Num(top, "k:LatLonBox/k:south", ns), 6);
            // The image's bottom edge is 47.4 + 0.0005 - 1.0 = 46.4005, and the tile is anchored
            // there, so its south edge matches to 2 decimals.
            Assert.Equal(46.4, Num(top, "k:LatLonBox/k:south", ns), 2);
            foreach (XmlNode o in a)
                using (Bitmap tile = Tile(output, o, ns))
                    Assert.Equal(new Size(512, 512), tile.Size);
            using (Bitmap tile = Tile(output, top, ns))
            {
                // north up, anchored south-west: the image fills the lower left 500 px
                Assert.Equal(Color.Red.ToArgb(), tile.GetPixel(250, 300).ToArgb());
                Assert.Equal(0, tile.GetPixel(250, 5).A);
            }
            // a folder and a CSV of paths: 300 px fit into one tile
            foreach (string folder in new[] { "imgs", "imgs.csv" })
                Assert.Equal("1024", Overlays(doc, ns, folder).Cast<XmlNode>().Single().SelectSingleNode("k:drawOrder", ns).InnerText);
            // Seven PNGs: five tiles for a.png plus one each for the folder job and the CSV job.
            Assert.Equal(7, Directory.GetFiles(Path.Combine(output, "data"), "*.png").Length);
        }

        [Fact]
        public void TileLevelStartsAboveMaxPixelsLessOverlapAndNativeCornersAreTransformed()
        {
            string dir = TestUtil.NewDir();
            // 504 px is exactly the limit the test name describes, so this image stays in one
            // tile. The 505 px image below starts at level 1.
            GeoPng(Path.Combine(dir, "fits.png"), 504, 10, 465000, 5247010, 1);
            GeoPng(Path.Combine(dir, "over.png"), 505, 10, 465000, 5247010, 1);
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out" };
            foreach (string url in new[] { "fits.png", "over.png" })
                p.AerialImages.Add(new AerialImages { DataUrl = url, EpsgCode = 32632, ReprojectImage = false, FormatFolder = url });
            string output = JobUtil.Run(dir, p);

            XmlNamespaceManager ns;
            XmlDocument doc = JobUtil.Kml(Path.Combine(output, "out.kml"), out ns);
            Assert.Equal(1, Overlays(doc, ns, "fits.png").Count);
            // level 1: the top tile and the 2 southern children; the northern ones miss the image
            Assert.Equal(3, Overlays(doc, ns, "over.png").Count);
            XmlNode box = Overlays(doc, ns, "fits.png")[0].SelectSingleNode("k:LatLonBox", ns);
            // The expected west and south come from transforming the image's south-west corner,
            // which lies near UTM 465000, 5247000.
            Assert.Equal(8.5363, Num(box, "k:west", ns), 3);
            Assert.Equal(47.3760, Num(box, "k:south", ns), 3);
        }

        static string Kml(string name, string body, string version = "2.1")
        {
            // Version 2.1 is the namespace JobUtil.Kml reads; another version makes a file the
            // link jobs do not take a name or Region from.
            return "<kml xmlns=\"http://earth.google.com/kml/" + version + "\"><Document><name>" + name + "</name>" + body + "</Document></kml>";
        }

        static string Points(string a, string b)
        {
            // Two point placemarks give the document a box spanning the two lon,lat,alt positions.
            return "<Placemark><Point><coordinates>" + a + "</coordinates></Point></Placemark><Placemark><Point><coordinates>" + b + "</coordinates></Point></Placemark>";
        }

        static void Kmz(string path, string kml)
        {
            // Writes a KMZ with one KML entry named after the archive.
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(path)))
            {
                zip.PutNextEntry(new ZipEntry(Path.GetFileNameWithoutExtension(path) + ".kml"));
                byte[] b = Encoding.UTF8.GetBytes(kml);
                zip.Write(b, 0, b.Length);
            }
        }

        /// <summary>name href west,east,south,north,minAltitude,maxAltitude of each NetworkLink in the folder.</summary>
        static string[] Links(XmlDocument doc, XmlNamespaceManager ns, string folder)
        {
            // Each link is described as name, href, then the Region's west, east, south, north,
            // minAltitude and maxAltitude. The null-conditional reads let a missing name or Region
            // element show up as empty text.
            return doc.SelectNodes("//k:Folder[k:name='" + folder + "']/k:NetworkLink", ns).Cast<XmlNode>().Select(n =>
                n.SelectSingleNode("k:name", ns)?.InnerText + " " + n.SelectSingleNode("k:Link/k:href", ns).InnerText + " " +
                string.Join(",", new[] { "west", "east", "south", "north", "minAltitude", "maxAltitude" }.Select(e => n.SelectSingleNode("k:Region/k:LatLonAltBox/k:" + e, ns)?.InnerText))).ToArray();
        }

        [Fact]
        public void NetworkLinksTakeRegionAndNameOfLinkedFile()
        {
            string dir = TestUtil.NewDir(), links = Path.Combine(dir, "links");
            Directory.CreateDirectory(links);
            // Both points of linked.kml are at altitude 0, so its Region should carry no
            // altitudes. The zipped points at 10 and 20 give min 10 and max 20.
            File.WriteAllText(Path.Combine(dir, "linked.kml"), Kml("Linked", Points("8.5,47.3,0", "8.6,47.4,0")));
            Kmz(Path.Combine(dir, "linked.kmz"), Kml("Zipped", Points("9.5,46.3,10", "9.6,46.4,20")));
            // Locations and boxes count; a box is at altitude 0; equal positive altitudes reach down to 0
            File.WriteAllText(Path.Combine(links, "a.kml"), Kml("A", "<Placemark><Model><Location><longitude>8</longitude><latitude>47</latitude><altitude>30</altitude></Location></Model></Placemark>" +
                "<GroundOverlay><LatLonBox><north>48</north><south>46.5</south><east>9</east><west>7.5</west></LatLonBox></GroundOverlay>"));
            // Both points are at 100, so the expected Region has maxAltitude 100 and no
            // minAltitude.
            Kmz(Path.Combine(links, "b.kmz"), Kml("B", Points("5,6,100", "7,8,100")));
            // other KML namespaces give neither Region nor name
            File.WriteAllText(Path.Combine(links, "c.kml"), Kml("C", Points("1,2,0", "3,4,0"), "2.2"));
            // a spatial reference on the CSV must not create the links twice; each KMZ is read
            // apart from those extracted before it
            File.WriteAllText(Path.Combine(dir, "links.csv"), "WKT,PATH\n\"POINT (1 2)\",links/a.kml\n\"POINT (1 2)\",links/b.kmz\n" +
                "\"POINT (1 2)\",linked.kmz\n\"POINT (1 2)\",links/b.kmz\n");
            File.WriteAllText(Path.Combine(dir, "links.prj"), "GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]");

            // Port 0 lets the operating system choose a free port, which is read back from
            // LocalEndpoint to build the URL.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            byte[] body = Encoding.UTF8.GetBytes(Kml("Web", Points("10,20,0", "11,21,0")));
            // A minimal HTTP/1.0 responder: it answers every connection with the same KML body and
            // a Content-Length header.
            Thread serving = new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient c = server.AcceptTcpClient())
                            try
                            {
                                NetworkStream s = c.GetStream();
                                StreamReader r = new StreamReader(s);
                                while (!string.IsNullOrEmpty(r.ReadLine())) ;
                                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + body.Length + "\r\n\r\n");
                                s.Write(head, 0, head.Length);
                                s.Write(body, 0, body.Length);
                            }
                            catch (IOException) { }
                }
                catch (Exception) { } // Stop ends AcceptTcpClient
            }) { IsBackground = true };
            serving.Start();
            // output is declared here so it can be assigned inside the try and read after the
            // finally.
            string url = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/web.kml", output;
            try
            {
                Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out" };
                // Five jobs: a single KML, a single KMZ, a folder, a CSV of paths and a web URL.
                p.NetworkLinks.Add(new NetworkLinks { DataUrl = "linked.kml" });
                p.NetworkLinks.Add(new NetworkLinks { DataUrl = "linked.kmz" });
                p.NetworkLinks.Add(new NetworkLinks { DataUrl = "links", FormatFolder = "dir" });
                p.NetworkLinks.Add(new NetworkLinks { DataUrl = "links.csv", FormatFolder = "csv", FormatPathToLink = "[PATH]" });
                p.NetworkLinks.Add(new NetworkLinks { DataUrl = url });
                output = JobUtil.Run(dir, p);
            }
            finally
            {
                // Stopping in finally ends the accept loop even if Run throws, and Join waits at
                // most 5 seconds.
                server.Stop();
                serving.Join(5000);
            }

            XmlNamespaceManager ns;
            XmlDocument doc = JobUtil.Kml(Path.Combine(output, "out.kml"), out ns);
            // local links go into a folder named after the data's directory, web links after themselves
            Assert.Equal(new[] { "Linked ../linked.kml 8.5,8.6,47.3,47.4,,", "Zipped ../linked.kmz 9.5,9.6,46.3,46.4,10,20" }, Links(doc, ns, Path.GetFileName(dir)));
            string[] a = { "A ../links/a.kml 7.5,9,46.5,48,,30", "B ../links/b.kmz 5,7,6,8,,100" };
            // c.kml gives no name, so its leading space sorts it first.
            Assert.Equal(new[] { " ../links/c.kml ,,,,," }.Concat(a), Links(doc, ns, "dir").OrderBy(s => s));
            // The CSV job keeps row order and duplicates: b.kmz appears twice and still carries
            // its own Region after linked.kmz was read between them.
            Assert.Equal(a.Concat(new[] { "Zipped ../linked.kmz 9.5,9.6,46.3,46.4,10,20", a[1] }), Links(doc, ns, "csv"));
            // A web link keeps its absolute URL as href, and its folder is named after the name in
            // the served KML.
            Assert.Equal(new[] { "Web " + url + " 10,11,20,21,," }, Links(doc, ns, "Web"));
            // Links are written with open set to 1.
            Assert.Equal("1", doc.SelectSingleNode("//k:NetworkLink/k:open", ns).InnerText);
        }

        [Fact]
        public void KmzHostingZipWatermarkAndThreadPoolSettingsShapeOutput()
        {
            string dir = TestUtil.NewDir();
            GeoPng(Path.Combine(dir, "a.png"), 50, 50, 8.5, 47.4, 0.001);
            using (Bitmap wm = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(wm))
                    g.Clear(Color.Blue);
                wm.Save(Path.Combine(dir, "wm.png"), ImageFormat.Png);
            }
            // An .kmz file name, an http BaseUrl, zip archives, a watermark image and
            // multithreading are all switched on at once.
            Project p = new Project { Name = "T", FileName = "out.kmz", OutputDir = "out", BaseUrl = "http://example.com/x", CreateZipArchives = true, WatermarkImage = "wm.png", UseMultiThreading = true };
            // FormatMaxImagePixels 64 lets the 50 px image fit in a single tile.
            p.AerialImages.Add(new AerialImages { DataUrl = "a.png", EpsgCode = 4326, FormatMaxImagePixels = "64" });
            // a placemark gives the document a box, hence the Region of the hosted file
            File.WriteAllText(Path.Combine(dir, "p.csv"), "WKT,NAME\n\"POINT (8.5 47.3)\",P\n");
            p.POIs.Add(new PointsOfInterest { DataUrl = "p.csv", EpsgCode = 4326 });
            string output = JobUtil.Run(dir, p);

            XmlNamespaceManager ns;
            XmlDocument doc = JobUtil.Kml(Path.Combine(output, "out.kmz"), out ns);
            // The document Region expects a minLodPixels of 128.
            Assert.Equal("128", doc.SelectSingleNode("/k:kml/k:Document/k:Region/k:Lod/k:minLodPixels", ns).InnerText);
            XmlDocument start = JobUtil.Kml(Path.Combine(output, "start_out.kmz"), out ns);
            // The start file links to BaseUrl joined with FileName.
            Assert.Equal("http://example.com/x/out.kmz", start.SelectSingleNode("//k:NetworkLink/k:Link/k:href", ns).InnerText);
            // The .htaccess rule matches requests for the start file.
            Assert.Contains("RewriteCond %{REQUEST_URI} ^.*/start_out\\.kmz$\n", File.ReadAllText(Path.Combine(output, ".htaccess")));
            string tile = Directory.GetFiles(Path.Combine(output, "data"))[0];
            // every written file also went into the archive, except the log
            using (ZipFile zip = new ZipFile(output + "_00.zip"))
                Assert.Equal(new[] { ".htaccess", "data/" + Path.GetFileName(tile), "out.kmz", "start_out.kmz" }, zip.Cast<ZipEntry>().Select(e => e.Name).OrderBy(s => s, StringComparer.Ordinal));
            // the watermark is stamped on the tile's top left, where the tile has no image data
            using (Bitmap bmp = new Bitmap(tile))
            {
                // The 50 px image is anchored south-west in a 64 px tile, leaving the top 14 rows
                // empty; pixel (3,3) lies there, under the watermark.
                Color c = bmp.GetPixel(3, 3);
                Assert.True(c.A > 0 && c.B > c.R, c.ToString());
            }
            // the job ran on a pool thread, not on the one that started the generation
            string[] log = File.ReadAllLines(Path.Combine(output, "_log.txt"));
            // Takes the three characters after "Thread #" on the first log line that contains the
            // message.
            Func<string, string> thread = s => log.First(l => l.Contains(s)).Split(new[] { "Thread #" }, StringSplitOptions.None)[1].Substring(0, 3);
            Assert.NotEqual(thread("Generation started"), thread("Analysing features"));
        }

        [Fact]
        public void HeightCacheFileIsLoadedAndSavedAndHttpsBaseUrlWritesPlainFile()
        {
            string dir = TestUtil.NewDir(), cache = Path.Combine(dir, "h.bin");
            using (Bitmap t = new Bitmap(8, 16))
                t.Save(Path.Combine(dir, "tree.png"), ImageFormat.Png);
            File.WriteAllText(Path.Combine(dir, "trees.csv"), "WKT,ID\n\"POINT (465000 5247000)\",1\n\"POINT (465010 5247005)\",2\n");
            // the first tree's height is cached, the second comes from GEWrapper
            using (BinaryWriter w = new BinaryWriter(File.Create(cache)))
            {
                // The cache file holds an Int32 entry count, then x, y and height as doubles per
                // entry, in the data's own coordinates.
                w.Write(1);
                w.Write(465000.0);
                w.Write(5247000.0);
                w.Write(123.0);
            }
            // With an https BaseUrl, no start file or .htaccess is expected, only the log, the
            // data and out.kml.
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out", BaseUrl = "https://example.com/x", HeightCacheFilename = "h.bin" };
            p.Trees.Add(new Trees { DataUrl = "trees.csv", EpsgCode = 32632, FormatBillboardImage = "tree.png", FormatFolder = "Trees" });
            string output = JobUtil.Run(dir, p);

            Assert.Equal(new[] { "_log.txt", "data", "out.kml" }, Directory.GetFileSystemEntries(output).Select(Path.GetFileName).OrderBy(s => s));
            XmlNamespaceManager ns;
            XmlDocument doc = JobUtil.Kml(Path.Combine(output, "out.kml"), out ns);
            // The cached 123 becomes the Region's minAltitude.
            Assert.Equal("123", doc.SelectSingleNode("//k:NetworkLink/k:Region/k:LatLonAltBox/k:minAltitude", ns).InnerText);
            using (BinaryReader r = new BinaryReader(File.OpenRead(cache)))
            {
                // Saving writes both entries. Their order is not assumed, and the height GEWrapper
                // supplied for the second tree is not checked.
                Assert.Equal(2, r.ReadInt32());
                double[][] entries = { new[] { r.ReadDouble(), r.ReadDouble(), r.ReadDouble() }, new[] { r.ReadDouble(), r.ReadDouble(), r.ReadDouble() } };
                Assert.Contains(entries, e => e[0] == 465000 && e[1] == 5247000 && e[2] == 123);
                Assert.Contains(entries, e => e[0] == 465010 && e[1] == 5247005);
            }
        }
    }
}
