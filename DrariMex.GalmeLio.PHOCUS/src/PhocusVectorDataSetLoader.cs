/*
 * Reads vertex data from text files that open with a fixed header line, and builds one vector data
 * set holding a single layer of polygon features. Load decides where the text comes from: a plain
 * file, the file entries of a zip archive when the plain read fails, or every .ptf file below a
 * folder. Each stream goes through LoadFeatures, which checks the header and skips comment lines,
 * then ReadFeatures, which walks the records. Load relies on the thread culture it sets so that
 * vertex numbers parse with a '.' decimal separator.
 */
namespace DrariMex.GalmeLio.PHOCUS
{
    using Core;
    using Data;
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Exception = System.Exception;

    public class PhocusVectorDataSetLoader : IVectorDataSetLoader
    {
        /// <summary>
        /// Registers one shared instance with the registry the first time this type is used.
        /// </summary>
        static PhocusVectorDataSetLoader()
        {
            VectorDataSetLoaderRegistry.Register(new PhocusVectorDataSetLoader());
        }

        public virtual string Name { get { return "PHOCUS Data Loader"; } }
        public virtual string[] FileExtensions { get { return new string[] { ".ptf", ".fag" }; } }

        /// <summary>
        /// Returns null when no features were found in any source, including a path that is neither
        /// a file nor a folder.
        /// </summary>
        public virtual IVectorDataSet Load(string url)
        {
            // The invariant culture makes TryParse read "1.5" as one and a half; the calling
            // thread's own culture is set back once the files are read.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("", false);

            List<IFeature> features = new List<IFeature>();

            if (File.Exists(url))
            {
                // A null result means the header did not match or reading failed, so the same file
                // is then tried as a zip archive.
                var items = LoadFeatures(new FileStream(url, FileMode.Open, FileAccess.Read));

                if (items != null)
                {
                    features.AddRange(items);
                }
                else
                {
                    // Exceptions from opening or reading the archive are swallowed, so a file that
                    // is neither format yields no features.
                    try
                    {
                        ZipFile file = new ZipFile(url);

                        // Count is the number of entries, and IsFile below skips folder entries.
                        for (var i = 0; i < file.Count; i++)
                        {
                            var zipEntry = file[i];

                            if (zipEntry.IsFile)
                            {
                                items = LoadFeatures(file.GetInputStream(zipEntry));

                                if (items != null)
                                {
                                    features.AddRange(items);
                                }
                            }
                        }
                        file.Close();
                    }
                    catch (Exception)
                    { }
                }

            }
            else if (Directory.Exists(url))
            {
                // Only .ptf files are searched here, in all subfolders, and nothing is tried as a
                // zip.
                var paths = Directory.GetFiles(url, "*.ptf", SearchOption.AllDirectories);

                foreach (var path in paths)
                {
                    var items = LoadFeatures(new FileStream(path, FileMode.Open, FileAccess.Read));

                    if (items != null)
                    {
                        features.AddRange(items);
                    }
                }
            }

            Thread.CurrentThread.CurrentCulture = culture;

            if (features.Count == 0)
            {
                return null;
            }

            var layer = new Layer
            {
                Name = url,
                Features = features.ToArray(),
            };

            return new VectorDataSet
            {
                Name = url,
                Layers = new ILayer[] { layer },
            };
        }

        /// <summary>
        /// The using block disposes the reader and with it the given stream on every exit,
        /// including the header mismatch. An empty stream makes ReadLine return null, which throws
        /// and ends in the catch, so it also yields null.
        /// </summary>
        public virtual IFeature[] LoadFeatures(Stream stream)
        {
            try
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    // The header is compared after trimming and upper-casing, so case and outer
                    // spaces do not matter.
                    var line = reader.ReadLine().Trim().ToUpper();

                    if (line != "*     P H O C U S     INPUT FILE")
                    {
                        return null;
                    }

                    // skip the comment lines
                    while (reader.Peek() == '*')
                    {
                        reader.ReadLine();
                    }

                    return ReadFeatures(reader);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine("Exception: {0}", exception.Message);
            }

            return null;
        }

        /// <summary>
        /// Records start with an OC= line and end at CLO or the next OC=. Lines before the first
        /// OC= are skipped, and text after CLO is skipped until the next OC=.
        /// </summary>
        private static Feature[] ReadFeatures(StreamReader reader)
        {
            var features = new List<Feature>();

            var line = reader.ReadLine().Trim().ToUpper();

            // find the OC line
            while (!reader.EndOfStream && !line.StartsWith("OC="))
            {
                line = reader.ReadLine().Trim().ToUpper();
            }

            while (!reader.EndOfStream)
            {
                // Takes everything after "OC=", already trimmed and upper-cased, as the object
                // code.
                var objectCode = line.Substring(3);

                line = reader.ReadLine().Trim().ToUpper();

                var feature = new Feature { Attributes = new Attributes() };

                feature.Attributes.Add("ObjectCode", objectCode);

                var polygons = new List<Polygon>();

                // Within a record, IM= and ON= keep only their first value, and each VE line
                // starts one polygon.
                while (!line.StartsWith("CLO") && !line.StartsWith("OC="))
                {
                    if (line.StartsWith("IM="))
                    {
                        var value = line.Substring(3);

                        if (!feature.Attributes.ContainsKey("Item"))
                        {
                            feature.Attributes.Add("Item", value);
                        }
                    }
                    else if (line.StartsWith("ON="))
                    {
                        var value = line.Substring(3);

                        if (!feature.Attributes.ContainsKey("ObjectName"))
                        {
                            feature.Attributes.Add("ObjectName", value);
                        }
                    }
                    else if (line == "VE")
                    {
                        var vertices = new List<Vector3D>();

                        // read the vertex lines
                        while (reader.Peek() == '#')
                        {
                            // Drops the leading '#'; for "#1.5,2,3" the commas sit at 3 and 5,
                            // giving x "1.5", y "2" and z "3".
                            line = reader.ReadLine().Trim().Substring(1);

                            int firstCommaIndex = line.IndexOf(',');

                            int secondCommaIndex = line.IndexOf(',', firstCommaIndex + 1);

                            double x = 0, y = 0, z = 0;

                            // x,y,z
                            if (
                                double.TryParse(line.Substring(0, firstCommaIndex), out x) &&
                                double.TryParse(line.Substring(firstCommaIndex + 1, secondCommaIndex - firstCommaIndex - 1), out y) &&
                                double.TryParse(line.Substring(secondCommaIndex + 1), out z))
                            {
                                vertices.Add(new Vector3D(x, y, z));
                            }
                        }

                        // Fewer than three vertices cannot form a ring, so such a list adds no
                        // polygon.
                        if (vertices.Count >= 3)
                        {
                            // close the ring
                            vertices.Add(vertices[0]);

                            polygons.Add(new Polygon
                            {
                                ExteriorRing = new LineString
                                {
                                    Vertices = vertices.ToArray(),
                                }
                            });
                        }
                    }

                    // Reading stops once the stream is exhausted, which also ends the outer loop.
                    line = reader.ReadLine().Trim().ToUpper();

                    // end of file
                    if (reader.EndOfStream)
                    {
                        break;
                    }
                }

                // A record without any polygon adds no feature, and two or more polygons become
                // one multipolygon.
                if (polygons.Count > 0)
                {
                    if (polygons.Count == 1)
                    {
                        feature.Geometry = polygons[0];
                    }
                    else
                    {
                        feature.Geometry = new MultiPolygon(polygons.ToArray());
                    }

                    features.Add(feature);
                }

                while (!reader.EndOfStream && !line.StartsWith("OC="))
                {
                    line = reader.ReadLine().Trim().ToUpper();
                }
            }

            return features.ToArray();
        }
    }
}
