/*
 * Issue 9 jobs POIs, Lines, Polygons and Watermarks run through Project.Create on small data, and
 * the rules they rest on: CreationContext.CreateFolder's markers and the template rules of Features.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.KMLCreator;
using Xunit;
using Attributes = DrariMex.GalmeLio.Data.Attributes;
using KmlTimeSpan = DrariMex.GalmeLio.KML.TimeSpan;

namespace Tests
{
    /// <summary>
    /// Each test builds a Project with one kind of job through Run and checks the written out.kml;
    /// the last two call CreationContext and the Features members directly.
    /// </summary>
    public class JobsShapeTests
    {
        /// <summary>
        /// Name, FileName and OutputDir are fixed; add puts the jobs under test into the project.
        /// </summary>
        static string Run(string dir, Action<Project> add)
        {
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = "out" };
            add(p);
            return JobUtil.Run(dir, p);
        }

        static XmlNodeList Nodes(string output, string xpath, out XmlNamespaceManager ns)
        {
            // The namespace manager comes back through the out parameter instead of a shared
            // field.
            return JobUtil.Kml(Path.Combine(output, "out.kml"), out ns).SelectNodes(xpath, ns);
        }

        static string Text(XmlNode n, string xpath, XmlNamespaceManager ns)
        {
            XmlNode c = n.SelectSingleNode(xpath, ns);
            // A missing node gives null, so its absence can be checked with Assert.Null.
            return c == null ? null : c.InnerText;
        }

        [Fact]
        public void PoisGetLabelIconStyleAndDropNegativeHeights()
        {
            string dir = TestUtil.NewDir();
            // Zurich has height 100, Bern -5, and the Pair multipoint 0.
            File.WriteAllText(Path.Combine(dir, "pois.csv"), "WKT,NAME,HEIGHT,ICON\n\"POINT (8.5417 47.3769)\",Zurich,100,pin.png\n" +
                "\"POINT (7.4474 46.9480)\",Bern,-5,\n\"MULTIPOINT ((7 46),(7.1 46.1))\",Pair,0,\n");
            string output = Run(dir, p => p.POIs.Add(new PointsOfInterest { DataUrl = "pois.csv", EpsgCode = 4326, FormatFolder = "P",
                FormatName = "[NAME]", FormatHeight = "[HEIGHT]", HeightScale = 2, IsAbsoluteHeight = true, FormatLabelIcon = "[ICON]",
                FormatLabelSize = "2", LabelSizeScale = 1.5, FormatAddress = "[NAME] St" }));

            XmlNamespaceManager ns;
            XmlNodeList pm = Nodes(output, "/k:kml/k:Document/k:Folder[k:name='P']/k:Placemark", out ns);
            // Bern is dropped for its negative height; the multipoint yields one placemark per
            // point, both named Pair.
            Assert.Equal(new[] { "Zurich", "Pair", "Pair" }, pm.Cast<XmlNode>().Select(n => Text(n, "k:name", ns)));
            // 100 x HeightScale 2 = 200.
            Assert.Equal("8.5417,47.3769,200", Text(pm[0], "k:Point/k:coordinates", ns));
            Assert.Equal("absolute", Text(pm[0], "k:Point/k:altitudeMode", ns));
            Assert.Equal("pin.png", Text(pm[0], "k:Style/k:IconStyle/k:Icon/k:href", ns));
            // FormatLabelSize 2 x LabelSizeScale 1.5 = 3.
            Assert.Equal("3", Text(pm[0], "k:Style/k:LabelStyle/k:scale", ns));
            Assert.Equal("Zurich St", Text(pm[0], "k:address", ns));
            // The second point of the multipoint, at 0 x 2 = 0.
            Assert.Equal("7.1,46.1,0", Text(pm[2], "k:Point/k:coordinates", ns));
            // An empty ICON column gives no IconStyle.
            Assert.Null(pm[2].SelectSingleNode("k:Style/k:IconStyle", ns));
        }

        [Fact]
        public void LinesGroupPartsByStyleKey()
        {
            string dir = TestUtil.NewDir();
            // Rows: a line at height 5, a two-part multiline at -3, and the first line again with
            // OUT false.
            File.WriteAllText(Path.Combine(dir, "lines.csv"), "WKT,NAME,H,OUT\n\"LINESTRING (8.5 47.36, 8.55 47.38)\",Road1,5,\n" +
                "\"MULTILINESTRING ((8.5 47.3, 8.55 47.3001, 8.6 47.3),(8.6 47.4, 8.7 47.5))\",Road1,-3,\n" +
                "\"LINESTRING (8.5 47.36, 8.55 47.38)\",Road1,5,false\n");
            // An empty OUT takes the value after the bar, true.
            string output = Run(dir, p => p.Lines.Add(new Lines { DataUrl = "lines.csv", EpsgCode = 4326, FormatName = "[NAME]",
                FormatHeight = "[H]", HeightScale = 2, FormatOutline = "[OUT|true]", GeneralizationThreshold = 0.001, FormatVisibleOnLoad = "true" }));

            XmlNamespaceManager ns;
            XmlNodeList keys = Nodes(output, "/k:kml/k:Document/k:Folder[k:name='Road1']/k:Folder", out ns);
            // Two style-key folders: the rows with outline true and the row with false.
            Assert.Equal(new[] { "---ffffffff-false-true-ff808080-false-2.0", "---ffffffff-false-false-ff808080-false-2.0" },
                keys.Cast<XmlNode>().Select(n => Text(n, "k:name", ns)));
            XmlNode pm = keys[0].SelectSingleNode("k:Placemark", ns);
            Assert.Equal("Road1", Text(pm, "k:name", ns));
            Assert.Equal("FF808080", Text(pm, "k:Style/k:LineStyle/k:color", ns));
            Assert.Equal("2", Text(pm, "k:Style/k:LineStyle/k:width", ns));
            XmlNodeList ls = pm.SelectNodes("k:MultiGeometry/k:LineString", ns);
            // Three line strings: the first row's line plus the two parts of the multiline.
            Assert.Equal(3, ls.Count);
            // 5 x HeightScale 2 = 10.
            Assert.Equal("8.5,47.36,10 8.55,47.38,10", Text(ls[0], "k:coordinates", ns));
            // The height -3 becomes 0, and with threshold 0.001 the middle vertex 8.55,47.3001,
            // 0.0001 off the line, is dropped.
            Assert.Equal("8.5,47.3,0 8.6,47.3,0", Text(ls[1], "k:coordinates", ns));
            Assert.Equal("1", Text(ls[2], "k:tessellate", ns));
            // The outline-false group gets no LineStyle.
            Assert.Null(keys[1].SelectSingleNode("k:Placemark/k:Style/k:LineStyle", ns));
        }

        [Fact]
        public void PolygonsWithHolesAndFromPhocus()
        {
            string dir = TestUtil.NewDir();
            // Both rows are named Block; the second has a triangular hole.
            File.WriteAllText(Path.Combine(dir, "polys.csv"), "WKT,NAME\n" +
                "\"POLYGON ((8.54 47.37,8.541 47.37,8.541 47.371,8.54 47.371,8.54 47.37))\",Block\n" +
                "\"POLYGON ((8.5 47.3,8.6 47.3,8.6 47.4,8.5 47.4,8.5 47.3),(8.52 47.32,8.53 47.32,8.53 47.33,8.52 47.32))\",Block\n");
            File.WriteAllText(Path.Combine(dir, "b.ptf"), "*     P H O C U S     INPUT FILE\nOC=BLD\nON=House\n" +
                "VE\n#8.54,47.37,5\n#8.541,47.37,5\n#8.541,47.371,5\nVE\n#8.55,47.37,5\n#8.551,47.37,5\n#8.551,47.371,5\nCLO\n");
            string output = Run(dir, p =>
            {
                p.Polygons.Add(new Polygons { DataUrl = "polys.csv", EpsgCode = 4326, FormatName = "[NAME]", FormatHeight = "10", FormatVisibleOnLoad = "true" });
                // Extrusion is off and each vertex Z is scaled by 2.
                p.Polygons.Add(new Polygons { DataUrl = "b.ptf", EpsgCode = 4326, FormatName = "[ObjectName]", FormatFolder = "Ph",
                    FormatExtrude = "false", HeightScale = 2, FormatVisibleOnLoad = "true" });
            });

            XmlNamespaceManager ns;
            // Both CSV polygons end up under the Block folder.
            XmlNodeList polys = Nodes(output, "//k:Folder[k:name='Block']/k:Folder/k:Placemark/k:MultiGeometry/k:Polygon", out ns);
            Assert.Equal(2, polys.Count);
            // Constant height 10 at every vertex, in the input order.
            Assert.Equal("8.54,47.37,10 8.541,47.37,10 8.541,47.371,10 8.54,47.371,10 8.54,47.37,10",
                Text(polys[0], "k:outerBoundaryIs/k:LinearRing/k:coordinates", ns));
            // A WKT polygon without a hole writes no innerBoundaryIs.
            Assert.Null(polys[0].SelectSingleNode("k:innerBoundaryIs", ns));
            Assert.Equal("relativeToGround", Text(polys[0], "k:altitudeMode", ns));
            Assert.Equal("1", Text(polys[0], "k:extrude", ns));
            Assert.Equal(1, polys[1].SelectNodes("k:innerBoundaryIs/k:LinearRing", ns).Count);

            // PHOCUS leaves InteriorRings null; two VE blocks make a MultiPolygon; vertex Z 5 x HeightScale 2
            polys = Nodes(output, "//k:Folder[k:name='Ph']/k:Folder[k:name='HOUSE']/k:Folder/k:Placemark/k:MultiGeometry/k:Polygon", out ns);
            Assert.Equal(2, polys.Count);
            Assert.StartsWith("8.55,47.37,10 ", Text(polys[1], "k:outerBoundaryIs/k:LinearRing/k:coordinates", ns));
            // With FormatExtrude false, neither extrude nor altitudeMode is written.
            Assert.Null(polys[1].SelectSingleNode("k:extrude", ns));
            Assert.Null(polys[1].SelectSingleNode("k:altitudeMode", ns));
        }

        [Fact]
        public void WatermarksCopyImageAndCsvIcons()
        {
            string dir = TestUtil.NewDir();
            using (Bitmap b = new Bitmap(4, 3))
            {
                b.Save(Path.Combine(dir, "logo.png"));
                b.Save(Path.Combine(dir, "mark.PNG"));
                b.Save(Path.Combine(dir, "b.gif"));
            }
            // One overlay per row, with the image named in ICON.
            File.WriteAllText(Path.Combine(dir, "icons.csv"), "ICON,N\nlogo.png,A\nb.gif,B\n");
            string output = Run(dir, p =>
            {
                p.Watermarks.Add(new Watermarks { DataUrl = "logo.png", FormatName = "Logo", FormatScreenPositionX = "0.02", FormatScreenPositionY = "0.02" });
                p.Watermarks.Add(new Watermarks { DataUrl = "icons.csv", FormatName = "[N]", FormatIconUrl = "[ICON]", FormatFolder = "W",
                    FormatSizeX = "120", FormatImageAnchorY = "1" });
                p.Watermarks.Add(new Watermarks { DataUrl = "mark.PNG" });
            });

            XmlNamespaceManager ns;
            // The logo is the only overlay at document level; mark.PNG adds none.
            XmlNode logo = Nodes(output, "/k:kml/k:Document/k:ScreenOverlay", out ns).Cast<XmlNode>().Single();
            string href = Text(logo, "k:Icon/k:href", ns);
            Assert.Matches("^data/[a-z0-9]{16}\\.png$", href);
            // The image is copied byte for byte under a generated 16-character name.
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "logo.png")), File.ReadAllBytes(Path.Combine(output, href)));
            Assert.Equal("0.02", logo.SelectSingleNode("k:screenXY/@x", ns).Value);

            XmlNodeList w = Nodes(output, "/k:kml/k:Document/k:Folder[k:name='W']/k:ScreenOverlay", out ns);
            Assert.Equal(new[] { "A", "B" }, w.Cast<XmlNode>().Select(n => Text(n, "k:name", ns)));
            Assert.EndsWith(".gif", Text(w[1], "k:Icon/k:href", ns));
            XmlElement size = (XmlElement)w[1].SelectSingleNode("k:size", ns);
            // FormatSizeX 120 is given in pixels.
            Assert.Equal("120 pixels", size.GetAttribute("x") + " " + size.GetAttribute("xunits"));
            XmlElement anchor = (XmlElement)w[1].SelectSingleNode("k:overlayXY", ns);
            Assert.Equal("1", anchor.GetAttribute("y"));
            // FormatImageAnchorY 1 sets y alone, with no yunits attribute.
            Assert.False(anchor.HasAttribute("yunits"));
            // the single-image extensions are case-sensitive
            Assert.Contains("Can't get valid IconUrl", File.ReadAllText(Path.Combine(output, "_log.txt")));
        }

        [Fact]
        public void CreateFolderMarkers()
        {
            // No message handlers are attached.
            CreationContext c = new CreationContext { RootFolder = new Folder() };
            // a context without message handlers still logs and counts
            c.Log(MSGTYPE.WARNING, "no handler");
            Assert.Equal(1, c.WarningCount);
            // A null or empty path returns the root folder itself.
            Assert.Same(c.RootFolder, c.CreateFolder(null));
            Assert.Same(c.RootFolder, c.CreateFolder(""));
            // The leading and doubled separators add no level, so the levels are A, B and C; the
            // asserts below show <...> giving checkOffOnly, ! hiding the folder, and * giving
            // check.
            Folder star = c.CreateFolder("~A~~<!B>~*C");
            Folder a = (Folder)c.RootFolder.Features.Single();
            Folder b = (Folder)a.Features.Single();
            Assert.Equal("A B C", a.Name + " " + b.Name + " " + star.Name);
            // A folder without markers gets no style.
            Assert.Null(a.StyleSelector);
            Assert.False(b.Visibility);
            Assert.Equal(ListItemType.CheckOffOnly, ((Style)b.StyleSelector).ListStyle.ListItemType);
            Assert.True(star.Visibility);
            Assert.Equal(ListItemType.Check, ((Style)star.StyleSelector).ListStyle.ListItemType);
            // markers act only when a folder is created
            Assert.Same(star, c.CreateFolder("A~B~!C"));
            Assert.True(star.Visibility);
            // "!" is stripped after "*": "!*X" is a hidden plain folder named "*X"; "<*Y>" gives checkOffOnly
            Folder x = c.CreateFolder("!*X");
            Assert.Equal("*X", x.Name);
            Assert.False(x.Visibility);
            Assert.Null(x.StyleSelector);
            Assert.Equal(ListItemType.CheckOffOnly, ((Style)c.CreateFolder("<*Y>").StyleSelector).ListStyle.ListItemType);
            // a trailing "~" keeps an empty last level
            Folder empty = c.CreateFolder("A~");
            Assert.Equal("", empty.Name);
            Assert.Contains(empty, a.Features);
        }

        /// <summary>
        /// A subclass through which the tests call CreateNodeLookupName and CreateFeatureProperties
        /// of PointsOfInterest directly.
        /// </summary>
        class Probe : PointsOfInterest
        {
            public string Key(Attributes a)
            {
                // Wraps the attributes in a Feature whose second argument is null.
                return CreateNodeLookupName(new DrariMex.GalmeLio.Data.Feature(a, null));
            }

            public Placemark Props(Attributes a)
            {
                Placemark p = new Placemark();
                // The first argument is null; only the template fields of the probe and the
                // attributes are used.
                CreateFeatureProperties(null, p, a);
                return p;
            }
        }

        [Fact]
        public void FeaturePropertiesAndLookupKey()
        {
            Attributes a = new Attributes();
            a["N"] = "A1";
            a["T"] = "2010-05-03T14:30:00";
            a["BAD"] = "03.05.2010";
            Probe p = new Probe { FormatName = "[N]", FormatFolder = "Roads" };
            // hidden by default, in the feature and in the key
            Assert.False(p.Props(a).Visibility);
            // The key holds the folder, the name inside <!...> while hidden, and -- when there are
            // no times.
            Assert.Equal("Roads~<!A1>~--", p.Key(a));
            Assert.Null(p.Props(a).TimePrimitive);
            // an unreadable flag: the feature falls back to hidden, the key to visible
            p.FormatVisibleOnLoad = "maybe";
            Assert.False(p.Props(a).Visibility);
            Assert.Equal("Roads~<A1>~--", p.Key(a));
            p.FormatVisibleOnLoad = "true";
            Assert.True(p.Props(a).Visibility);

            // When wins over From and keeps only the date unless UseOnlyDate is off
            p.FormatTimeWhen = "[T]";
            p.FormatTimeFrom = "2009-01-01";
            // When comes from T and keeps only its date while UseOnlyDate is left at its default.
            Assert.Equal("2010-05-03", ((TimeStamp)p.Props(a).TimePrimitive).When.ToString());
            p.UseOnlyDate = false;
            Assert.Equal("2010-05-03T14:30:00Z", ((TimeStamp)p.Props(a).TimePrimitive).When.ToString());
            // The key shows both times, From before When, even though the feature uses only When.
            Assert.Equal("Roads~<A1>~2009-01-01--2010-05-03T14:30:00", p.Key(a));
            // an unreadable When gives way to an open span
            p.FormatTimeWhen = "[BAD]";
            KmlTimeSpan span = (KmlTimeSpan)p.Props(a).TimePrimitive;
            // The span's start comes from FormatTimeFrom 2009-01-01 at midnight UTC.
            Assert.Equal("2009-01-01T00:00:00Z", span.Begin.ToString());
            Assert.Null(span.End);
        }
    }
}
