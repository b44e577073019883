/*
 * Tests the project model behind KML creation. The first test round-trips a project through its
 * file format. The second runs a job through JobUtil and then inspects the KML and log it writes.
 * The round-trip test compares the text of two writes rather than individual fields, so any
 * property that is not read back shows up as a difference.
 */
using System.IO;
using System.Xml;
using DrariMex.GalmeLio.KMLCreator;
using Xunit;

namespace Tests
{
    public class ProjectTests
    {
        [Fact]
        public void WriteThenReadGivesEqualProject()
        {
            // One entry is added to each layer collection, so the round trip covers the read and
            // write code of every kind.
            Project p = new Project();
            p.Name = "T";
            p.POIs.Add(new PointsOfInterest { DataUrl = "a.csv", EpsgCode = 4326 });
            p.Lines.Add(new Lines { DataUrl = "b.shp" });
            p.Polygons.Add(new Polygons { DataUrl = "c.shp" });
            p.BlockBuildings.Add(new BlockBuildings { DataUrl = "d.ptf" });
            p.Trees.Add(new Trees { DataUrl = "e.csv" });
            p.CadModels.Add(new CadModels { DataUrl = "f.gml" });
            p.Watermarks.Add(new Watermarks { DataUrl = "g.png" });
            p.AerialImages.Add(new AerialImages { DataUrl = "h.tif" });
            p.NetworkLinks.Add(new NetworkLinks { DataUrl = "i.kml", Enabled = false });
            string file = Path.Combine(TestUtil.NewDir(), "p.galmelio");
            p.Write(file);
            Project q = Project.Read(file);
            // Writing the project that was read back and comparing it with the first file catches
            // fields that the reader drops or alters.
            string again = file + "2";
            q.Write(again);
            Assert.Equal(File.ReadAllText(file), File.ReadAllText(again));
            Assert.Equal("i.kml", q.NetworkLinks[0].DataUrl);
            // A false flag must survive the round trip, not fall back to a default.
            Assert.False(q.NetworkLinks[0].Enabled);
            Assert.Equal(4326, q.POIs[0].EpsgCode);
        }

        [Fact]
        public void CreateWritesPoiPlacemarksAndLog()
        {
            string dir = TestUtil.NewDir();
            File.WriteAllText(Path.Combine(dir, "pois.csv"),
                "WKT,NAME,HEIGHT\n\"POINT (8.5417 47.3769)\",Zurich,100\n\"POINT (7.4474 46.9480)\",Bern,50\n");
            // an empty CSV is no valid CSV; an output folder given as an absolute path
            File.WriteAllText(Path.Combine(dir, "empty.csv"), "");
            Project p = new Project { Name = "T", FileName = "out.kml", OutputDir = Path.Combine(dir, "out") };
            // The bracketed formats name CSV columns and are filled in for each row.
            p.POIs.Add(new PointsOfInterest { DataUrl = "pois.csv", EpsgCode = 4326, FormatName = "[NAME]", FormatHeight = "[HEIGHT]", FormatVisibleOnLoad = "true" });
            p.POIs.Add(new PointsOfInterest { DataUrl = "empty.csv", EpsgCode = 4326 });
            // Run returns the folder into which the KML and the log were written.
            string output = JobUtil.Run(dir, p);

            XmlNamespaceManager ns;
            XmlDocument doc = JobUtil.Kml(Path.Combine(output, "out.kml"), out ns);
            XmlNodeList placemarks = doc.SelectNodes("//k:Placemark", ns);
            // Only the two rows of pois.csv give placemarks; empty.csv adds none.
            Assert.Equal(2, placemarks.Count);
            Assert.Equal("Zurich", placemarks[0].SelectSingleNode("k:name", ns).InnerText);
            // The coordinates are written as longitude,latitude,height, with the height of 100
            // taken from the HEIGHT column.
            Assert.Equal("8.5417,47.3769,100", placemarks[0].SelectSingleNode("k:Point/k:coordinates", ns).InnerText);
            Assert.Equal("relativeToGround", placemarks[1].SelectSingleNode("k:Point/k:altitudeMode", ns).InnerText);
            // The log counts the features it analysed; here that is 2, from the two rows of
            // pois.csv.
            Assert.Contains("Analysing features: 2", File.ReadAllText(Path.Combine(output, "_log.txt")));
        }
    }
}
