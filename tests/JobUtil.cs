/*
 * Runs a project as the program does (loaders constructed as Main constructs them, the working
 * directory set to the project folder) and reads what it wrote.
 */
using System;
using System.IO;
using System.Xml;
using DrariMex.GalmeLio.KMLCreator;
using ICSharpCode.SharpZipLib.Zip;

namespace Tests
{
    static class JobUtil
    {
        public static void RegisterLoaders()
        {
            new DrariMex.GalmeLio.GDAL.OGRVectorDataSetLoader();
            new DrariMex.GalmeLio.GDAL.GDALGeoImageLoader();
            new DrariMex.GalmeLio.GDAL.OGRSpatialReferenceFactory();
            new DrariMex.GalmeLio.PHOCUS.PhocusVectorDataSetLoader();
        }

        /// <summary>Writes the project to dir, reads it back, creates it there and returns the output folder.</summary>
        public static string Run(string dir, Project project)
        {
            RegisterLoaders();
            string file = Path.Combine(dir, "p.galmelio");
            project.Write(file);
            string old = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                Project.Read(file).Create(null);
            }
            finally
            {
                Environment.CurrentDirectory = old;
            }
            return Directory.GetDirectories(dir, Path.GetFileName(project.OutputDir) + "_*")[0];
        }

        /// <summary>A KML or KMZ file as a document whose namespace has the prefix k.</summary>
        public static XmlDocument Kml(string path, out XmlNamespaceManager ns)
        {
            XmlDocument doc = new XmlDocument();
            if (path.EndsWith(".kmz"))
            {
                using (ZipFile zip = new ZipFile(path))
                    doc.Load(zip.GetInputStream(zip.GetEntry("doc.kml")));
            }
            else
            {
                doc.Load(path);
            }
            ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("k", "http://earth.google.com/kml/2.1");
            return doc;
        }
    }
}
