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

        /// <summary>Writes a CityGML file of one building whose lod2MultiSurface holds a polygon per posList.</summary>
        public static void CityGml(string file, string multiSurfaceAttributes, params string[] posLists)
        {
            string surfaces = "";
            foreach (string posList in posLists)
                surfaces += "<gml:surfaceMember><gml:Polygon><gml:exterior><gml:LinearRing><gml:posList>" + posList +
                    "</gml:posList></gml:LinearRing></gml:exterior></gml:Polygon></gml:surfaceMember>";
            File.WriteAllText(file, "<?xml version=\"1.0\"?><core:CityModel xmlns:core=\"http://www.opengis.net/citygml/2.0\" " +
                "xmlns:bldg=\"http://www.opengis.net/citygml/building/2.0\" xmlns:gml=\"http://www.opengis.net/gml\"><core:cityObjectMember>" +
                "<bldg:Building gml:id=\"B1\"><bldg:lod2MultiSurface><gml:MultiSurface " + multiSurfaceAttributes + ">" + surfaces +
                "</gml:MultiSurface></bldg:lod2MultiSurface></bldg:Building></core:cityObjectMember></core:CityModel>");
        }
    }
}
