/*
 * The KML writer: a whole document as the program builds one, its KMZ form, and one test per rule
 * of the property walker.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using DrariMex.GalmeLio.KML;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests of the KML writer; each test builds objects, writes them through Write and checks
    /// element names, order and text with XPath.
    /// </summary>
    public class KmlTests
    {
        /// <summary>
        /// XPath 1.0 has no default namespace, so the elements written in the KML namespace can
        /// only be matched through a prefix; every query here uses "k:" from this manager.
        /// </summary>
        static XmlNamespaceManager Ns = new XmlNamespaceManager(new NameTable());

        /// <summary>
        /// Registers the prefix once, before the first test touches Ns.
        /// </summary>
        static KmlTests()
        {
            Ns.AddNamespace("k", "http://earth.google.com/kml/2.1");
        }

        // The one child of <kml>.
        static XmlElement Write(Object o)
        {
            // Create(false) gives the plain XML bytes; the KMZ test shows Create(true) wraps the
            // same bytes in a zip.
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(o.Create(false)));
            Assert.Equal("kml", doc.DocumentElement.LocalName);
            // Exactly one child under the root; XmlDocument drops whitespace-only text by default,
            // so indentation does not count as a child.
            Assert.Single(doc.DocumentElement.ChildNodes);
            // Returns that child as the root of all further queries, so tests can write any
            // object, not only whole documents.
            return (XmlElement)doc.DocumentElement.SelectSingleNode("k:*", Ns);
        }

        /// <summary>
        /// Joins the local names of the element children in document order, so one string checks
        /// both which elements were written and their order; no children give "".
        /// </summary>
        static string Names(XmlNode e)
        {
            return string.Join(" ", e.SelectNodes("k:*", Ns).Cast<XmlNode>().Select(n => n.LocalName));
        }

        static string Text(XmlNode e, string path)
        {
            // Throws when path matches nothing, which fails the test if an expected element was
            // not written.
            return e.SelectSingleNode(path, Ns).InnerText;
        }

        /// <summary>
        /// One tree used by two tests, so the KMZ test compares the zipped and plain form of the
        /// same content.
        /// </summary>
        static Document BuildDocument()
        {
            Style style = new Style();
            style.IconStyle = new IconStyle(new Icon("data/icon.png"));
            style.LabelStyle = new LabelStyle { Scale = 2 };
            style.LineStyle = new LineStyle(new Color(255, 0, 0), 3);
            style.PolyStyle = new PolyStyle { Outline = false, ColorMode = ColorMode.Random };
            Placemark point = new Placemark { Name = "P", StyleSelector = style };
            // Coordinates are longitude, latitude, altitude: this point is expected as
            // "8.5,47.25,100".
            point.Geometry = new Point(new Coordinates(8.5, 47.25, 100)) { AltitudeMode = AltitudeMode.Absolute, Extrude = true };

            // Both rings end on their first point; the coordinate strings below expect all four
            // tuples, the repeated one included.
            LinearRing outer = new LinearRing(), hole = new LinearRing();
            outer.Coordinates.AddRange(new[] { new Coordinates(0, 0, 0), new Coordinates(4, 0, 0), new Coordinates(4, 4, 0), new Coordinates(0, 0, 0) });
            hole.Coordinates.AddRange(new[] { new Coordinates(1, 1, 0), new Coordinates(2, 1, 0), new Coordinates(2, 2, 0), new Coordinates(1, 1, 0) });
            Polygon polygon = new Polygon { OuterBoundary = outer, Tessellate = true };
            polygon.InnerBoundaries.Add(hole);
            // An empty name and false visibility; the test expects an empty name element and "0",
            // so neither is left out.
            Folder folder = new Folder { Name = "", Visibility = false };
            folder.Features.Add(point);
            folder.Features.Add(new Placemark { Geometry = polygon });

            // One box serves the region and the ground overlay: north 48, west 8, maxAltitude 50.
            LatLonAltBox box = new LatLonAltBox(new BoundingBox(new Coordinates(8, 47, 0), new Coordinates(9, 48, 50)));
            Region region = new Region(box) { Lod = new Lod { MinLodPixels = 128 } };
            NetworkLink link = new NetworkLink(new Link("data/a.kmz")) { Region = region, Copyright = "(c) X" };
            GroundOverlay ground = new GroundOverlay(new Icon("data/t.png")) { DrawOrder = 3 };
            ground.LatLonBox = box;
            // The three positions are set size, screen, overlay, yet the test expects overlayXY,
            // screenXY, size: the written order does not follow assignment order.
            ScreenOverlay screen = new ScreenOverlay { Icon = new Icon("w.png") };
            screen.SizeXY = new SizeXY(0.5, 0.5);
            screen.ScreenXY = new ScreenXY(10, 20, UnitsType.Pixels, UnitsType.Pixels);
            screen.OverlayXY = new OverlayXY(0, 1);

            Document document = new Document { Name = "Doc", OpenOnLoad = true };
            document.Features.Add(folder);
            document.Features.Add(link);
            document.Features.Add(ground);
            document.Features.Add(screen);
            return document;
        }

        [Fact]
        public void WritesDocumentAsKml()
        {
            XmlElement doc = Write(BuildDocument());
            // Features are written straight under the document, with no list element around them.
            Assert.Equal("name open Folder NetworkLink GroundOverlay ScreenOverlay", Names(doc));
            XmlNode folder = doc.SelectSingleNode("k:Folder", Ns);
            Assert.Equal("name visibility Placemark Placemark", Names(folder));
            Assert.Equal("", Text(folder, "k:name"));
            Assert.Equal("0", Text(folder, "k:visibility"));

            XmlNode point = folder.SelectSingleNode("k:Placemark[1]", Ns);
            // The style selector is written inline as a Style element, before the geometry.
            Assert.Equal("name Style Point", Names(point));
            Assert.Equal("extrude altitudeMode coordinates", Names(point.SelectSingleNode("k:Point", Ns)));
            Assert.Equal("absolute", Text(point, "k:Point/k:altitudeMode"));
            Assert.Equal("8.5,47.25,100", Text(point, "k:Point/k:coordinates"));
            XmlNode style = point.SelectSingleNode("k:Style", Ns);
            Assert.Equal("IconStyle LabelStyle LineStyle PolyStyle", Names(style));
            // Only Scale was set on the label style, but a color element is still expected, with
            // the value FFFFFFFF.
            Assert.Equal("color scale", Names(style.SelectSingleNode("k:LabelStyle", Ns)));
            Assert.Equal("FFFFFFFF", Text(style, "k:LabelStyle/k:color"));
            // KML colors read alpha, blue, green, red: Color(255, 0, 0) with full alpha gives FF,
            // 00, 00, FF.
            Assert.Equal("FF0000FF", Text(style, "k:LineStyle/k:color"));
            Assert.Equal("3", Text(style, "k:LineStyle/k:width"));
            // Outline false is written as an element; colorMode Random is expected as "random".
            Assert.Equal("color colorMode outline", Names(style.SelectSingleNode("k:PolyStyle", Ns)));
            Assert.Equal("random", Text(style, "k:PolyStyle/k:colorMode"));
            Assert.Equal("data/icon.png", Text(style, "k:IconStyle/k:Icon/k:href"));

            XmlNode polygon = folder.SelectSingleNode("k:Placemark[2]/k:Polygon", Ns);
            Assert.Equal("tessellate outerBoundaryIs innerBoundaryIs", Names(polygon));
            // Tuples are separated by spaces and parts by commas, and whole numbers carry no
            // decimal point: (4, 0, 0) becomes "4,0,0".
            Assert.Equal("0,0,0 4,0,0 4,4,0 0,0,0", Text(polygon, "k:outerBoundaryIs/k:LinearRing/k:coordinates"));
            Assert.Equal("1,1,0 2,1,0 2,2,0 1,1,0", Text(polygon, "k:innerBoundaryIs/k:LinearRing/k:coordinates"));

            XmlNode link = doc.SelectSingleNode("k:NetworkLink", Ns);
            Assert.Equal("Region ExtendedData Link", Names(link));
            Assert.Equal("(c) X", Text(link, "k:ExtendedData/k:Data[@name='copyright']/k:value"));
            // The box's minimum altitude of 0 is not written, while maxAltitude 50 is.
            Assert.Equal("north south east west maxAltitude", Names(link.SelectSingleNode("k:Region/k:LatLonAltBox", Ns)));
            Assert.Equal("48", Text(link, "k:Region/k:LatLonAltBox/k:north"));
            Assert.Equal("128", Text(link, "k:Region/k:Lod/k:minLodPixels"));
            Assert.Equal("data/a.kmz", Text(link, "k:Link/k:href"));

            XmlNode ground = doc.SelectSingleNode("k:GroundOverlay", Ns);
            Assert.Equal("color drawOrder Icon LatLonBox", Names(ground));
            // The ground overlay's LatLonBox holds only the four edges, without altitudes, though
            // it reuses the altitude box.
            Assert.Equal("north south east west", Names(ground.SelectSingleNode("k:LatLonBox", Ns)));
            Assert.Equal("8", Text(ground, "k:LatLonBox/k:west"));

            XmlNode screen = doc.SelectSingleNode("k:ScreenOverlay", Ns);
            Assert.Equal("color Icon overlayXY screenXY size", Names(screen));
            // Units are attributes of screenXY; both were set to Pixels here.
            Assert.Equal("pixels", ((XmlElement)screen.SelectSingleNode("k:screenXY", Ns)).GetAttribute("yunits"));
        }

        [Fact]
        public void KmzHoldsTheDocumentAsDocKml()
        {
            Document document = BuildDocument();
            using (ZipInputStream zip = new ZipInputStream(new MemoryStream(document.Create(true))))
            {
                // The KMZ's first entry is named doc.kml; GetNextEntry leaves the stream at that
                // entry's data.
                Assert.Equal("doc.kml", zip.GetNextEntry().Name);
                MemoryStream kml = new MemoryStream();
                // Reading a ZipInputStream stops at the end of the current entry, so kml gets just
                // doc.kml's bytes.
                zip.CopyTo(kml);
                // Create is called twice, so both calls must produce identical bytes.
                Assert.Equal(document.Create(false), kml.ToArray());
            }
        }

        [Fact]
        public void OmitValueComparesInThePropertysTypeAndNumbersAreInvariant()
        {
            // de-DE writes 2.5 as "2,5"; running under it shows whether numbers are formatted with
            // the invariant culture.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // LineStyle.Width carries OmitValue = 1, an int, on a double.
                Assert.Equal("color", Names(Write(new LineStyle(new Color(0), 1.0))));
                // 2.5 differs from the omitted value 1, so width is written, with a dot.
                Assert.Equal("2.5", Text(Write(new LineStyle(new Color(0), 2.5)), "k:width"));
                // Latitude is the second part of Coordinates, so 47.25 is expected here.
                Assert.Equal("47.25", Text(Write(new Location(new Coordinates(8.5, 47.25, 0.5))), "k:latitude"));
            }
            finally
            {
                // The thread's culture outlives the test, so it is put back even when an assertion
                // fails.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void IsAttribWritesAttributesUnderTheClassLevelName()
        {
            // Fraction x units are expected to be left out while insetPixels y units are written.
            XmlElement e = Write(new OverlayXY(0.5, 20, UnitsType.Fraction, UnitsType.InsetPixels));
            // The element takes the lower-case name overlayXY, not the class name.
            Assert.Equal("overlayXY", e.LocalName);
            Assert.Equal("x=0.5 y=20 yunits=insetPixels", string.Join(" ", e.Attributes.Cast<XmlAttribute>().Select(a => a.Name + "=" + a.Value)));
            // Every value is an attribute, so the element stays empty.
            Assert.False(e.HasChildNodes);
        }

        [Fact]
        public void WriteFalseLeavesThePropertyToTheOverride()
        {
            // With no altitude mode or extrude set only coordinates remain; compare the point in
            // BuildDocument, where both appear once set.
            Assert.Equal("coordinates", Names(Write(new Point(new Coordinates(1, 2, 3)))));
        }

        [Fact]
        public void EnumsAreWrittenWithALowerCaseFirstLetter()
        {
            // Only the first letter is lowered: CheckHideChildren becomes checkHideChildren.
            Assert.Equal("checkHideChildren", Text(Write(new ListStyle(ListItemType.CheckHideChildren)), "k:listItemType"));
        }

        [Fact]
        public void ListsWriteEachItemWithoutAWrapper()
        {
            MultiGeometry geometries = new MultiGeometry();
            geometries.Geometries.Add(new Point(new Coordinates(1, 2, 3)));
            // The null entry is expected to be skipped, and the empty LineString still to be
            // written, so two elements remain.
            geometries.Geometries.Add(null);
            geometries.Geometries.Add(new LineString());
            Assert.Equal("Point LineString", Names(Write(geometries)));
        }
    }
}
