/*
 * Turns each selected feature into a KML network link to a KML or KMZ file, local or fetched over
 * http. The link's Region is sized to the linked content. CreateData takes the path from an
 * attribute for CSV data, or otherwise from the data URL. Web files are downloaded into a per-run
 * temp directory, and KMZ archives are extracted there by DecompressKMZFile before the KML is
 * loaded. analyzeKMLBoundary scans the document's locations, coordinate lists and boxes, and
 * widens a LatLonAltBox through redefineLatLonAltBox. A Region with Lod is attached only when
 * every edge of that box was set. The temp directory is removed in a finally block.
 */
using System;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.Data;
using System.ComponentModel;
using DrariMex.GalmeLio.Core;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Exception = System.Exception; using DateTime = System.DateTime;
using System.IO;
using System.Net;
using System.Globalization;

namespace DrariMex.GalmeLio.KMLCreator {
    public class NetworkLinks : Features {
        private uint m_minLodPixels;
        /// <summary>
        /// -1 is passed unchanged to Lod.MaxLodPixels; the other uint level-of-detail settings are
        /// cast to int when the Lod is built.
        /// </summary>
        private int m_maxLodPixels = -1;
        private uint m_fadeIn;
        private uint m_fadeOut;
        private string m_formatPathToLink;
        private RefreshMode m_refreshMode;
        /// <summary>
        /// Defaults to 20, and a stored 0 also reads back as 20 through the property.
        /// </summary>
        private uint m_refreshInterval = 20;

        [Category("Level of detail")]
        public uint MinLodPixels {
            get { return m_minLodPixels; }
            set { m_minLodPixels = value; }
        }

        [Category("Level of detail")]
        public int MaxLodPixels {
            get { return m_maxLodPixels; }
            set { m_maxLodPixels = value; }
        }

        [Category("Level of detail")]
        public uint FadeIn {
            get { return m_fadeIn; }
            set { m_fadeIn = value; }
        }

        [Category("Level of detail")]
        public uint FadeOut {
            get { return m_fadeOut; }
            set { m_fadeOut = value; }
        }
        
        [Category("Networklink")]
        public string FormatPathToLink {
            get { return m_formatPathToLink; }
            set { m_formatPathToLink = value; }
        }

        [Category("Data refresh")]
        public RefreshMode RefreshMode {
            get { return m_refreshMode; }
            set { m_refreshMode = value; }
        }

        /// <summary>
        /// Reading returns 20 when the stored value is 0, so the link never gets a zero refresh
        /// interval.
        /// </summary>
        [Category("Data refresh")]
        public uint RefreshInterval {
            get { 
                if (m_refreshInterval == 0) {
                    return 20;
                }
                return m_refreshInterval; 
            }
            set { m_refreshInterval = value; }
        }

        /// <summary>
        /// Every check runs even after one fails. It returns false if any failed, covering the
        /// inherited formats plus FormatPathToLink.
        /// </summary>
        protected override bool validateInputData(CreationContext context, ILayer layer) {
            bool error = false;

            if (!validateFormatableString(context, layer, "FormatDescription"))
                error = true;

            if (!validateFormatableString(context, layer, "FormatFolder"))
                error = true;

            if (!validateFormatableString(context, layer, "FormatName"))
                error = true;

            if (!validateFormatableString(context, layer, "FormatSnippet"))
                error = true;

            if (!validateFormatableBool(context, layer, "FormatVisibleOnLoad"))
                error = true;

            if (!validateFormatableBool(context, layer, "FormatSelected"))
                error = true;

            if (!validateFormatableString(context, layer, "FormatPathToLink"))
                error = true;

            if (!validateFormatableTime(context, layer, "FormatTimeFrom"))
                error = true;

            if (!validateFormatableTime(context, layer, "FormatTimeTo"))
                error = true;

            if (!validateFormatableTime(context, layer, "FormatTimeWhen"))
                error = true;

            return !error;
        }

        /// <summary>
        /// Works feature by feature. For a file or URL every selected feature links to the same data
        /// URL, so each one reloads and re-analyzes that file; a directory gives each its File.
        /// </summary>
        protected override void CreateData(CreationContext context, ILayer layer, ISpatialReferenceTransformation transform) {
            context.Log(MSGTYPE.INFO, "Analysing features: {0}", layer.Features.Length);
            validateInputData(context, layer);

            string tempDir = null;

            // Uses TMP, or TEMP when TMP is unset or empty, plus 'galmelio_' and the current UTC
            // file time.
            // Each call gets its own directory, which the finally block deletes with all of its
            // contents.
            tempDir = Environment.GetEnvironmentVariable("TMP");
            if (String.IsNullOrEmpty(tempDir)) {
                tempDir = Environment.GetEnvironmentVariable("TEMP");
            }
            tempDir = tempDir + "\\galmelio_" + DateTime.Now.ToFileTimeUtc().ToString();
            Directory.CreateDirectory(tempDir);

            ThreadPool threadPool = new ThreadPool(context.UseMultiThreading);
            
            // Any exception inside the loop is caught below and logged with its message, and it
            // stops processing of the remaining features.
            try {
                using (Progress progress = new Progress("analysing features", layer.Features.Length)) {

                    for (int i = 0; i < layer.Features.Length; i++) {
                        progress.Update(i);
                        bool webRes = false;
                        IFeature feature = layer.Features[i];

                        if (!feature.Attributes.FormatAsBool(this.FormatSelected, true))
                            continue;

                        // A local file that is neither CSV nor KML/KMZ keeps its own name, which the
                        // check below reports as no valid kmz/kml file.
                        string path = DataUrl;
                        // For CSV data each feature names its own target through FormatPathToLink.
                        // A null result logs an error and ends the whole run, not just this
                        // feature, though the finally block still cleans up.
                        if (FileValidator.isValidCSV(DataUrl, true)) {
                            path = feature.Attributes.Format(FormatPathToLink);
                            if (path == null) {
                                context.Log(MSGTYPE.ERROR, "Can't get networklinks from csv {0}. The attribute FormatPathToLink {1} is propably not set.", DataUrl, FormatPathToLink);
                                return;
                            }
                        }
                        else if (DataUrl.ToLower().StartsWith("http") || new FileInfo(DataUrl).Extension.EndsWith(".kml") || new FileInfo(DataUrl).Extension.EndsWith(".kmz")) {
                            path = DataUrl;
                        }
                        else if (Directory.Exists(DataUrl)) {
                            path = DataUrl + "/" + feature.Attributes["File"];
                        }
                            
                        // Only an http prefix, checked case-insensitively, marks a web resource.
                        // That choice decides between downloading and reading in place, and it
                        // also decides the form of the link URL below.
                        if (path.ToLower().StartsWith("http")) {
                            webRes = true;
                        }

                        // Each edge starts at the opposite infinity so that the first point seen
                        // sets it. An edge still infinite after analysis means the file gave no
                        // extent on that side.
                        LatLonAltBox latLonAltBox = new LatLonAltBox();
                        latLonAltBox.West = double.PositiveInfinity;
                        latLonAltBox.East = double.NegativeInfinity;
                        latLonAltBox.South = double.PositiveInfinity;
                        latLonAltBox.North = double.NegativeInfinity;
                        latLonAltBox.MinAltitude = double.PositiveInfinity;
                        latLonAltBox.MaxAltitude = double.NegativeInfinity;

                        string kmlPath = null;
                                               
                        // A remote KMZ is saved in the temp directory under a file-time name,
                        // while a local one is read in place. Its KML entries are then extracted
                        // into a folder of the temp directory named after the feature's index.
                        if (path.ToLower().EndsWith("kmz")) {
                            
                            string tempKmzPath = "";
                            if (webRes){
                                WebClient client = new WebClient();
                                string tempKmzName = tempDir + "\\" + DateTime.Now.ToFileTimeUtc().ToString() + ".kmz";
                                client.DownloadFile(path, tempKmzName);
                                tempKmzPath = tempKmzName;
                            }
                            else {
                                tempKmzPath = path;
                            }
                            string kmzDir = tempDir + "\\" + i.ToString();
                            DecompressKMZFile(tempKmzPath, kmzDir);

                            // Directory.GetFiles without a search option looks only at the top
                            // level, so this takes the first .kml lying directly in that folder.
                            kmlPath = Directory.GetFiles(kmzDir, "*.kml")[0];
                        }
                        else if (path.ToLower().EndsWith("kml")) {
                            
                            if (webRes) {
                                WebClient client = new WebClient();
                                string dest = tempDir + "\\" + DateTime.Now.ToFileTimeUtc().ToString() + ".kml";
                                client.DownloadFile(path, dest);
                                kmlPath = dest;
                            }
                            else {
                                kmlPath = path;
                            }
                        }

                        // A path ending in neither kml nor kmz leaves kmlPath empty, so an error
                        // is logged and the run ends.
                        if (String.IsNullOrEmpty(kmlPath)) {
                            context.Log(MSGTYPE.ERROR, "{0} is no valid kmz/kml file", path);
                            return;
                        }
                        
                        XmlDocument doc = new XmlDocument();
                        // With no resolver, Load does not fetch external resources such as DTDs
                        // that the document references.
                        doc.XmlResolver = null;
                        doc.Load(kmlPath);

                        analyzeKMLBoundary(doc, ref latLonAltBox);
                            
                        DrariMex.GalmeLio.KML.NetworkLink nl = new DrariMex.GalmeLio.KML.NetworkLink();

                        CreateFeatureProperties(context, nl, feature.Attributes);
                        // When the feature's name format gives no name, the name element read from
                        // the loaded document is used instead.
                        if (nl.Name == null) {
                            nl.Name = getGEDocumentName(doc);
                        }
                        nl.OpenOnLoad = true;

                        //handle Region for networklinks
                        if (latLonAltBox.MinAltitude != System.Double.PositiveInfinity && 
                            latLonAltBox.MaxAltitude != System.Double.NegativeInfinity &&
                            latLonAltBox.North != System.Double.NegativeInfinity &&
                            latLonAltBox.South != System.Double.PositiveInfinity &&
                            latLonAltBox.West != System.Double.PositiveInfinity &&
                            latLonAltBox.East != System.Double.NegativeInfinity) {
                            
                            // Reached only when all six edges are finite. A file with no parsed
                            // coordinates or boxes gets a link with no Region or Lod.
                            Region networkRegion = new Region();
                            networkRegion.LatLonAltBox = latLonAltBox;
                            Lod networklod = new Lod();
                            // FadeOut becomes the maximum fade extent and FadeIn the minimum, both
                            // cast from uint to int.
                            networklod.MaxFadeExtent = (int)FadeOut;
                            networklod.MinFadeExtent = (int)FadeIn;
                            networklod.MaxLodPixels = MaxLodPixels;
                            networklod.MinLodPixels = (int)MinLodPixels;
                            networkRegion.Lod = networklod;
                            nl.Region = networkRegion;
                        }

                        Link link = new DrariMex.GalmeLio.KML.Link();
                        // Web paths and rooted data URLs are used as given. Any other path gets a
                        // '../' prefix, so 'data/a.kml' becomes '../data/a.kml'.
                        link.Url = (webRes || Path.IsPathRooted(DataUrl)) ? path : "../" + path;
                        link.RefreshMode = RefreshMode;
                        link.RefreshInterval = (int)RefreshInterval;
                        nl.Link = link;


                        Folder fol;
                        
                        // With no folder format, a local link goes into a folder named after the
                        // data file's parent directory, so C:\maps\a.kml gives 'maps'. A web link
                        // goes into a folder named after the link itself.
                        if (FormatFolder == null) {
                            if (!webRes) {
                                fol = context.CreateFolder(System.IO.Directory.GetParent(DataUrl).Name);
                            }
                            else {
                                fol = context.CreateFolder(nl.Name);
                            }
                        }
                        else {
                            fol = context.CreateFolder(feature.Attributes.Format(FormatFolder));
                        }

                        context.AddToFolder(fol, nl);

                        doc = null;
                        
                    }//end for each feature
                }
            }
            catch (Exception e) {
                context.Log(MSGTYPE.ERROR, "Unknown error while creating network links: {0}", e.Message.ToString());
            }
            finally {
                // Cleanup errors are swallowed so they never replace the outcome of the run.
                try {
                    Directory.Delete(tempDir, true);
                }
                catch (Exception) { }
            }
                    
            }

        /// <summary>
        /// Feeds every Location, coordinates, LatLonBox and LatLonAltBox element into one box. Only
        /// elements in the KML 2.1 namespace URI given here are matched; documents in any other
        /// namespace produce no nodes and leave the box unchanged.
        /// </summary>
        private void analyzeKMLBoundary(XmlDocument doc, ref LatLonAltBox latLonAltBox) { 
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("kml", "http://earth.google.com/kml/2.1");
            // A fixed '.' separator makes number parsing independent of the machine's culture.
            NumberFormatInfo formatInfo = new NumberFormatInfo();
            formatInfo.NumberDecimalSeparator = ".";
            XmlNodeList nodes = doc.SelectNodes("//kml:Location|//kml:coordinates|//kml:LatLonBox|//kml:LatLonAltBox", nsmgr);
            foreach (XmlNode node in nodes) {
                XmlElement curElement = (XmlElement)node;
                switch (curElement.Name) {
                // A Location that lacks longitude, latitude or altitude, or holds text that cannot
                // be parsed, is skipped by the empty catch.
                case "Location":
                    Vector3D[] coordLocation = new Vector3D[1];
                    try {
                        coordLocation[0].X = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:longitude", nsmgr)).InnerText, formatInfo);
                        coordLocation[0].Y = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:latitude", nsmgr)).InnerText, formatInfo);
                        coordLocation[0].Z = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:altitude", nsmgr)).InnerText, formatInfo);
                        redefineLatLonAltBox(coordLocation, ref latLonAltBox);
                    }catch(Exception){}
                    break;
                        
                case "coordinates":
                    // After normalizing, tuples are split on spaces and then on commas as
                    // lon,lat[,alt]. Z stays 0 for two-value tuples, so '8.5,47.3' adds (8.5,
                    // 47.3, 0). Unlike Location, a bad tuple here throws up to CreateData's catch.
                    string[] coords = Formater.normalizeCoordinateString(curElement.InnerText).Split(' ');
                    Vector3D[] coordKoordinates = new Vector3D[coords.Length];
                    for (int i = 0; i < coords.Length; i++) {
                        string[] coordinates = coords[i].Split(',');
                        coordKoordinates[i].X = double.Parse(coordinates[0], formatInfo);
                        coordKoordinates[i].Y = double.Parse(coordinates[1], formatInfo);
                        if(coordinates.Length == 3)
                            coordKoordinates[i].Z = double.Parse(coordinates[2], formatInfo);
                    }
                    redefineLatLonAltBox(coordKoordinates, ref latLonAltBox);
                    break;

                case "LatLonBox":
                    // The two corners are added at altitude 0, so a LatLonBox can pull MinAltitude
                    // down to 0.
                    Vector3D[] coordLatLonBox = new Vector3D[2];
                    double latNorth = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:north", nsmgr)).InnerText, formatInfo);
                    double latSouth = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:south", nsmgr)).InnerText, formatInfo);
                    double lonEast = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:east", nsmgr)).InnerText, formatInfo);
                    double lonWest = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:west", nsmgr)).InnerText, formatInfo);
                    coordLatLonBox[0] = new Vector3D(lonWest, latSouth, 0.0);
                    coordLatLonBox[1] = new Vector3D(lonEast, latNorth, 0.0);
                    redefineLatLonAltBox(coordLatLonBox, ref latLonAltBox);
                    break;
                        
                case "LatLonAltBox":
                    Vector3D[] coordLatLonAltBox = new Vector3D[2];
                    latNorth = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:north", nsmgr)).InnerText, formatInfo);
                    latSouth = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:south", nsmgr)).InnerText, formatInfo);
                    lonEast = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:east", nsmgr)).InnerText, formatInfo);
                    lonWest = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:west", nsmgr)).InnerText, formatInfo);
                    // A missing or unparsable minAltitude or maxAltitude counts as 0.
                    double minHeight;
                    try {
                        minHeight = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:minAltitude", nsmgr)).InnerText, formatInfo);
                    }
                    catch (Exception) {
                        minHeight = 0;
                    }

                    double maxHeight;
                    try {
                        maxHeight = double.Parse(((XmlElement)curElement.SelectSingleNode("kml:maxAltitude", nsmgr)).InnerText, formatInfo);
                    }
                    catch (Exception) {
                        maxHeight = 0;
                    }
                        

                    coordLatLonAltBox[0] = new Vector3D(lonWest, latSouth, minHeight);
                    coordLatLonAltBox[1] = new Vector3D(lonEast, latNorth, maxHeight);
                    redefineLatLonAltBox(coordLatLonAltBox, ref latLonAltBox);
                    break;
                }
            }

            // When every altitude was equal and positive, for example all 100, MinAltitude becomes
            // 0. The box then reaches from the ground up to that height instead of having zero
            // thickness.
            if (latLonAltBox.MaxAltitude == latLonAltBox.MinAltitude && latLonAltBox.MaxAltitude > 0) { //simulate boundingbox with min alt. zero
                latLonAltBox.MinAltitude = 0;
            }

        }

        /// <summary>
        /// Widens the box to take in each point: X moves West and East, Y moves South and North,
        /// and Z moves the altitudes.
        /// </summary>
        private void redefineLatLonAltBox(Vector3D[] coords, ref LatLonAltBox latLonAltBox) {
            for(int j=0;j<coords.Length;j++){
                if (coords[j].X < latLonAltBox.West) {
                    latLonAltBox.West = coords[j].X;
                }
                if (coords[j].X > latLonAltBox.East) {
                    latLonAltBox.East = coords[j].X;
                }

                if (coords[j].Y < latLonAltBox.South) {
                    latLonAltBox.South = coords[j].Y;
                }
                if (coords[j].Y > latLonAltBox.North) {
                    latLonAltBox.North = coords[j].Y;
                }

                if (coords[j].Z < latLonAltBox.MinAltitude) {
                    latLonAltBox.MinAltitude = coords[j].Z;
                }
                if (coords[j].Z > latLonAltBox.MaxAltitude) {
                    latLonAltBox.MaxAltitude = coords[j].Z;
                }
            }
        
        }

        private string getGEDocumentName(XmlDocument doc) {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("kml", "http://earth.google.com/kml/2.1");
            // Returns the text of the first kml:name element directly under a child of the root
            // kml element, or null when none is found.
            XmlElement nameElement = ((XmlElement)doc.SelectSingleNode("kml:kml/child::*/kml:name", nsmgr));
            if (nameElement != null) {
                return nameElement.InnerText;
            }
            return null;
        
        }

        /// <summary>
        /// Extracts only entries whose names end in kml into OutputDir, keeping their subfolders;
        /// other entries are read past and not written.
        /// </summary>
        private void DecompressKMZFile(string FileName, string OutputDir) {
            FileStream file_stream = new FileStream(FileName, FileMode.Open);
            ZipInputStream zip_stream = new ZipInputStream(file_stream);
            ZipEntry new_entry = null;
            byte[] data = new byte[4096 + 1];
            int size = 0;
            FileStream output_stream = null;
            string kmlDir = null;
            string kmlName = null;
            string kmlPath = null;

            while ((new_entry = zip_stream.GetNextEntry()) != null) {
                if (new_entry.Name.ToLower().EndsWith("kml")) {
                    // GetDirectoryName returns an empty string for an entry at the archive root,
                    // so kmlDir becomes '\' here and is reset to an empty string below before the
                    // output path is built.
                    kmlDir = System.IO.Path.GetDirectoryName(new_entry.Name) + "\\";
                    kmlName = Path.GetFileName(new_entry.Name);

                    // An entry whose combined path resolves outside OutputDir, such as one named
                    // '..\x.kml', is skipped.
                    if (!IsInsideDirectory(OutputDir, OutputDir + "\\" + kmlDir + kmlName)) {
                        continue;
                    }

                    if (!System.IO.Directory.Exists(OutputDir + "\\" + kmlDir)) {
                        System.IO.Directory.CreateDirectory(OutputDir + "\\" + kmlDir);
                    }
                    if (kmlDir == "\\") {
                        kmlDir = "";
                    }
                    kmlPath = OutputDir + "\\" + kmlDir + kmlName;
                    output_stream = new FileStream(kmlPath, FileMode.Create);

                    // Copies the current entry in 4097-byte chunks until Read returns 0; the last
                    // Write then writes zero bytes.
                    do {
                        size = zip_stream.Read(data, 0, data.Length);
                        output_stream.Write(data, 0, size);
                    }
                    while (size > 0);
                    output_stream.Close();
                }
            }
            zip_stream.Close();
            file_stream.Close();
        }

        /// <summary>
        /// Both paths are made absolute, and the base gets exactly one trailing separator. This way
        /// 'C:\tmp\g1' does not accept 'C:\tmp\g10\a.kml'. The comparison ignores case.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string path) {
            string basePath = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
    }

}
