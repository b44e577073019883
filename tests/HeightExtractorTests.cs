/*
 * HeightExtractor and HeightCache: heights through the real pipe and a GEWrapper.exe process
 * (started from the runner's folder) over the EARTHLib stand-in, cached and saved for a later run.
 */
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.GDAL;
using DrariMex.GalmeLio.KMLCreator;
using EARTHLib;
using Xunit;

namespace Tests
{
    public class HeightExtractorTests
    {
        [Fact]
        public void HeightsComeFromTerrainAndLandInCache()
        {
            new OGRSpatialReferenceFactory();
            ISpatialReferenceTransformation toWgs84 = SpatialReferenceFactoryRegistry.CreateFromEPSG(32632, 0, 0, 0)
                .Transformation(SpatialReferenceFactoryRegistry.CreateFromEPSG(4326, 0, 0, 0));
            BoundingBox3D box = new BoundingBox3D(new Vector3D(465000, 5247000, 0), new Vector3D(465100, 5247050, 0));
            Vector3D[] points = { new Vector3D(465000, 5247000, 0), new Vector3D(465100, 5247050, 0), new Vector3D(465030, 5247020, 0) };
            HeightCache cache = new HeightCache();
            HeightExtractor extractor = new HeightExtractor(box, toWgs84, cache);
            Task<double[]> ask = Task.Run(() => System.Array.ConvertAll(points, extractor.Height));
            Assert.True(ask.Wait(60000), "no answer from GEWrapper");
            for (int i = 0; i < points.Length; i++)
            {
                Vector3D wgs84 = points[i];
                toWgs84.Transform(ref wgs84);
                Assert.Equal(ApplicationGEClass.Terrain(wgs84.Y, wgs84.X), ask.Result[i], 6);
            }

            // saved and loaded, the cache answers a new extractor without starting the helper
            string file = Path.Combine(TestUtil.NewDir(), "_HeightCache.bin");
            cache.Save(file);
            HeightCache loaded = new HeightCache();
            loaded.Load(file);
            HeightExtractor second = new HeightExtractor(box, toWgs84, loaded);
            Assert.Equal(ask.Result[2], second.Height(points[2]));
            Assert.Null(typeof(HeightExtractor).GetField("m_pipeReader", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(second));
        }
    }
}
