/*
 * Helpers shared by the tests: a fresh temporary folder per test.
 */
using System;
using System.IO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class TestUtil
    {
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "galmelio-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A gml:surfaceMember polygon per posList.</summary>
        public static string Members(params string[] posLists)
        {
            string members = "";
            foreach (string posList in posLists)
                members += "<gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList>" + posList +
                    "</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember>";
            return members;
        }

        /// <summary>A bldg:boundedBy surface of the given kind whose lod2MultiSurface holds the members.</summary>
        public static string Bounded(string kind, string members)
        {
            return "<bldg:boundedBy><bldg:" + kind + "><bldg:lod2MultiSurface><gml:MultiSurface>" + members +
                "</gml:MultiSurface></bldg:lod2MultiSurface></bldg:" + kind + "></bldg:boundedBy>";
        }

        /// <summary>Writes a CityGML 2.0 file of one bldg:Building holding the given XML.</summary>
        public static void CityGml(string file, string building)
        {
            File.WriteAllText(file, "<?xml version=\"1.0\"?><core:CityModel xmlns:core=\"http://www.opengis.net/citygml/2.0\" " +
                "xmlns:bldg=\"http://www.opengis.net/citygml/building/2.0\" xmlns:gml=\"http://www.opengis.net/gml\"><core:cityObjectMember>" +
                "<bldg:Building gml:id=\"B1\">" + building + "</bldg:Building></core:cityObjectMember></core:CityModel>");
        }
    }
}
