/*
 * Checks that PHOCUS input text loads through the loader registry, first as a plain .ptf file and
 * then as the same text inside a zip archive with a .fag extension. CheckFeatures applies the same
 * expectations to both results. A third test expects a null result for a file whose text does not
 * match the PHOCUS format.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.PHOCUS;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests
{
    public class PhocusTests
    {
        /// <summary>
        /// Two objects, each opened by OC= and ended by CLO; the first holds two VE vertex blocks
        /// and the second holds one, so the first should become a multipolygon and the second a
        /// single polygon.
        /// </summary>
        const string Ptf = "*     P H O C U S     INPUT FILE\n* comment\nHEADER\n" +
            "OC=BLD1\nIM=img001\nON=House A\nVE\n#0,0,10\n#10,0,10\n#10,10,12\n#0,10,12\n" +
            "VE\n#20,20,0\n#30,20,0\n#30,30,0\nCLO\nOC=bld2\nON=second\nVE\n#1,1,1\n#2,1,1\n#2,2,1\nCLO\n";

        static IVectorDataSet Load(string path)
        {
            // The instance is created and discarded before the registry lookup, so anything its
            // construction does happens before the load.
            new PhocusVectorDataSetLoader();
            return VectorDataSetLoaderRegistry.Load(path);
        }

        static void CheckFeatures(IVectorDataSet set)
        {
            IFeature[] features = set.Layers[0].Features;
            Assert.Equal(2, features.Length);
            IMultiPolygon multi = Assert.IsAssignableFrom<IMultiPolygon>(features[0].Geometry);
            Assert.Equal(2, multi.MultiPolygons.Length);
            // Four vertex lines are expected to give five vertices, so the loader must close the
            // ring by repeating its first point.
            Assert.Equal(5, multi.MultiPolygons[0].ExteriorRing.Vertices.Length);
            Assert.Equal("BLD1", features[0].Attributes["ObjectCode"]);
            // "House A" and "img001" in the sample are expected back in upper case.
            Assert.Equal("HOUSE A", features[0].Attributes["ObjectName"]);
            Assert.Equal("IMG001", features[0].Attributes["Item"]);
            IPolygon single = Assert.IsAssignableFrom<IPolygon>(features[1].Geometry);
            Assert.Equal(2.0, single.ExteriorRing.Vertices[1].X);
            Assert.Equal("BLD2", features[1].Attributes["ObjectCode"]);
        }

        [Fact]
        public void LoadsPtfFileAndFagArchive()
        {
            string dir = TestUtil.NewDir();
            string ptf = Path.Combine(dir, "b.ptf");
            File.WriteAllText(ptf, Ptf);
            // a file another reader holds open is read, and the caller's culture stays
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // In de-DE the comma is the decimal separator, which would clash with the
            // comma-separated coordinates if the loader parsed them with the thread culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // This reader shares only read access, so the load succeeds only if the loader
                // also opens the file for reading with read sharing.
                using (new FileStream(ptf, FileMode.Open, FileAccess.Read, FileShare.Read))
                    CheckFeatures(Load(ptf));
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            finally
            {
                // The original culture is restored even when an assertion above throws.
                Thread.CurrentThread.CurrentCulture = culture;
            }

            string fag = Path.Combine(dir, "b.fag");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(fag)))
            {
                // The archive entry keeps the .ptf name so that the loader can find the PHOCUS
                // text inside the .fag file.
                zip.PutNextEntry(new ZipEntry("b.ptf"));
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(Ptf);
                zip.Write(bytes, 0, bytes.Length);
            }
            // The zip stream is disposed before this load, so the archive is complete on disk.
            CheckFeatures(Load(fag));
            // the archive is closed again
            File.Open(fag, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void OtherFileGivesNull()
        {
            string file = Path.Combine(TestUtil.NewDir(), "x.ptf");
            File.WriteAllText(file, "not a phocus file\nOC=A\n");
            // The second line looks like PHOCUS content, but the text lacks the header line, so
            // the loader is expected to return null.
            Assert.Null(Load(file));
        }
    }
}
