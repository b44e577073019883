/*
 * Turns the polygon features of a layer into extruded building blocks for KML output, along two
 * paths. CreateData filters and simplifies each feature, caches any facade image it needs, and
 * sorts the feature into a textured or an untextured group keyed by CreateNodeLookupName.
 * Untextured groups become extruded KML polygons, written per tile into KMZ files behind
 * region-limited network links. Textured groups become COLLADA meshes: facades sample a
 * power-of-two image atlas, and roofs carry a colour or a roof image tile. Groups, tiles and both
 * paths run as thread-pool work, so shared caches and the context's random generator are guarded
 * by locks.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Collections.Generic;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.Data.Util;
using Exception = System.Exception; using Model = DrariMex.GalmeLio.KML.Collada.Model;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.KML.Collada;
using Color = DrariMex.GalmeLio.Core.Color;
using Region = DrariMex.GalmeLio.KML.Region;
using LineString = DrariMex.GalmeLio.Data.LineString;
using Polygon = DrariMex.GalmeLio.KML.Polygon;
using LinearRing = DrariMex.GalmeLio.KML.LinearRing;

#endregion

namespace DrariMex.GalmeLio.KMLCreator {
    /// <summary>
    /// Creator that converts polygons to KML polygons that represent 
    /// buildings with height </summary>
    public class BlockBuildings : Geometries {

    #region Private Members

        /// <summary>
        /// Evaluated per feature by BuildingHeight. A result of zero or less makes the geometry use
        /// each vertex's own Z instead of one building height.
        /// </summary>
        private string m_formatHeight = "";
        private string m_formatHeightOffset = "0.0";
        private bool m_isAbsoluteHeight = false;
        /// <summary>
        /// Passed to Simplifier.Polygon for every ring in SimplifyPolygon. Simplification changes
        /// the feature geometry in place.
        /// </summary>
        private double m_generalizationThreshold = 0;
        private string m_formatObjectID = "";
        private double m_heightScale = 1.0;
        private string m_formatDropToTerrain = "true";
        private bool m_invertPolygonOrientation = false;
        private bool m_createTiles = false;

        private bool m_useFacadeImages = false;
        private string m_formatColor = "ffffffff";
        private string m_formatOutline = "false";
        private string m_formatOutlineWidth = "2.0";
        private string m_formatOutlineColor = "ff808080";

        /// <summary>
        /// Upper bound on tile extent when features are split by BoundingBoxPartitioner. In the
        /// textured path the bound can shrink to fit the roof image.
        /// </summary>
        private double            m_maxTileSize = 2000d;
        private uint              m_maxObjectsPerTile = 5000;
        private uint              m_minLodPixelsPerTile = 128;
        private string            m_formatFacadeImage = "";
        private string            m_formatFacadeImageWidth = "10.0";
        private double            m_scaleFacadeImageWidth = 1.0;
        /// <summary>
        /// Every facade image is scaled to exactly this width when it is loaded. The same width is
        /// used for each atlas bitmap and for the white placeholder image, so all rows of an atlas
        /// line up.
        /// </summary>
        private uint              m_maxFacadeImageWidthPixels = 128;
        /// <summary>
        /// Caps the summed image height packed into one facade atlas. A single image taller than
        /// this still gets an atlas of its own.
        /// </summary>
        private uint              m_maxFacadeImageHeightPixels = 1024;
        private string            m_roofColor = "FF7070FF";
        private string            m_formatConvertToBlackAndWhite = "false";
        private bool              m_useRoofImage = false;
        private string            m_roofImage = "";
        private uint              m_roofImageMaxSize = 1024;
        private double            m_roofImageResolution = 1.0;
        
        /// <summary>
        /// Maximum random shift, in coordinate units, applied independently to X and Y of each
        /// footprint vertex in the textured path. Zero disables the shift and the locking of the
        /// random generator.
        /// </summary>
        private double            m_footprintVarianceM = 0.0;
        /// <summary>
        /// Evaluated per feature. BuildingHeight uses the value as a fraction, not divided by 100:
        /// 0.1 allows up to ten percent up or down.
        /// </summary>
        private string            m_formatHeightVariancePercent = "0.0";

        /// <summary>
        /// Cache shared by all tiles and threads. Keys are the facade file path, prefixed with
        /// "bw_" for the black-and-white version, so both versions of one file can coexist. The key
        /// "" holds the white placeholder used for buildings without a facade texture.
        /// </summary>
        [NonSerialized()]
        private Dictionary<string, Image> m_facadeName2image = new Dictionary<string, Image>();

        /// <summary>
        /// Memoizes BuildingHeight so that every part of a feature, and every later call, sees the
        /// same randomized height.
        /// </summary>
        [NonSerialized()]
        private Dictionary<IFeature, double> m_feature2height = new Dictionary<IFeature, double>();

        /// <summary>
        /// Default constructor</summary>
        public BlockBuildings() { }

       #endregion
    
    
    #region Public Properties

        /// <summary>
        /// Format expression used to create the height map property</summary>
        [Category("Height")]
        public string FormatHeight {
            get { return m_formatHeight; }
            set { m_formatHeight = value; }
        }

        /// <summary>
        /// Format expression used to create the height offset property</summary>
        [Category("Height"), DefaultValue ("0.0")]
        public string FormatHeightOffset {
            get { return m_formatHeightOffset; }
            set { m_formatHeightOffset = value; }
        }

        /// <summary>
        /// Factor used for scaling the height of the extruded polygons</summary>
        [DefaultValue(1.0), Category("Height"), 
        TypeConverter(typeof(Core.PositiveDoubleZeroExcludedConv))]
        public double HeightScale {
            get { return m_heightScale; }
            set { m_heightScale = value; }
        }

        /// <summary>
        /// Format expression that is used to determine if polygon heights 
        /// should be shifted so that the global minimum is at zero</summary>
        [Category("Height")]
        [TypeConverter(typeof(Core.FormatableBool))]
        [DefaultValue("true")]
        public string FormatDropToTerrain {
            get { return m_formatDropToTerrain; }
            set { m_formatDropToTerrain = value; }
        }

        /// <summary>
        /// Specify if output polygons should use absolute height [true] or 
        /// height relative to terrain [false]</summary>
        [Category("Height"), DefaultValue(false)]
        public bool IsAbsoluteHeight {
            get { return m_isAbsoluteHeight; }
            set { m_isAbsoluteHeight = value; }
        }

        /// <summary>
        /// Threshold for filtering polygon vertices that are approximately 
        /// on the same line. 0.0 = no filtering or point removal</summary>
        [Category("Misc"), DefaultValue(0.0),
        TypeConverter(typeof(PositiveDoubleConv))]
        public double GeneralizationThreshold {
            get { return m_generalizationThreshold; }
            set { m_generalizationThreshold = value; }
        }

        /// <summary>
        /// Format expression used to create unique objectIDs</summary>
        [Category("Misc")]
        public string FormatObjectID {
            get { return m_formatObjectID; }
            set { m_formatObjectID = value; }
        }

        /// <summary>
        /// If set the polygon orientation will be inverted. This is necessary
        /// if the feature geometry has polygons ordered in the opposite direction
        /// that Google expects for city building layouts.</summary>
        [Category("Misc"), DefaultValue(false)]
        public bool InvertPolygonOrientation {
            get { return m_invertPolygonOrientation; }
            set { m_invertPolygonOrientation = value; }
        }

        /// <summary>
        /// Format expression used to create the macem polygon color for 
        /// building without texture</summary>
        [Category("Appearance"), 
        DefaultValue("ffffffff")]
        public string FormatColor {
            get { return m_formatColor; }
            set { m_formatColor = value; }
        }

        /// <summary>
        /// Format expression used to indicate if polygon outlines should be 
        /// might be drawn [true] or not [false]</summary>
        [Category("Appearance"), DefaultValue("false"),
        TypeConverter(typeof(Core.FormatableBool))]
        public string FormatOutline {
            get { return m_formatOutline; }
            set { m_formatOutline = value; }
        }

        /// <summary>
        /// Format expression used to set the outline width</summary>
        [Category("Appearance"), DefaultValue("2.0")]
        public string FormatOutlineWidth {
            get { return m_formatOutlineWidth; }
            set { m_formatOutlineWidth = value; }
        }

        /// <summary>
        /// Format expression used to create the outline color</summary>
        [Category("Appearance"), DefaultValue("ff808080")]
        public string FormatOutlineColor {
            get { return m_formatOutlineColor; }
            set { m_formatOutlineColor = value; }
        }

        /// <summary>
        /// Account for lod and bins disregarding individual color attribute
        /// as a bin feature</summary>
        [Category("Streaming"), DefaultValue(false)]
        public bool CreateTiles {
            get { return m_createTiles; }
            set { m_createTiles = value; }
        }

        /// <summary>
        /// Maximum size of one tile</summary>
        [Category("Streaming"),
        TypeConverter(typeof(PositiveDoubleZeroExcludedConv)), 
        DefaultValue(2000d)]
        public double MaxTileSize {
            get { return m_maxTileSize; }
            set { m_maxTileSize = value; }
        }

        /// <summary>
        /// Maximum number of features that are stored per tile</summary>
        [DefaultValue (5000), Category("Streaming"),
        TypeConverter(typeof(UIntZeroExcludedConv))]
        public uint MaxObjectsPerTile {
            // A stored zero falls back to 5000, so the partitioner never receives a zero object
            // limit.
            get { return m_maxObjectsPerTile > 0 ? m_maxObjectsPerTile : 5000; }
            set { m_maxObjectsPerTile = value; }
        }

        /// <summary>
        /// Every tile is shown at lod, where it spans at least the specified 
        /// number of pixels on the screen</summary>
        [Category("Streaming"), 
        DefaultValue(128)]
        public uint MinLodPixelsPerTile {
            get { return m_minLodPixelsPerTile; }
            set { m_minLodPixelsPerTile = value; }
        }

        /// <summary>
        /// Specifies if image should be mapped over the building facades</summary>
        [Category("Facade Texturing"), DefaultValue(false)]
        public bool UseFacadeImages {
            get { return m_useFacadeImages; }
            set { m_useFacadeImages = value; }
        }

        /// <summary>
        /// Format expression used to create the facade image</summary>
        [Category("Facade Texturing"), DefaultValue("")]
        public string FormatFacadeImage {
            get { return m_formatFacadeImage; }
            set { m_formatFacadeImage = value; }
        }

       /// <summary>
       /// Format expression used to create the width for the facade image</summary>
        [Category("Facade Texturing"), 
        DefaultValue("10.0")]
        public string FormatFacadeImageWidth {
            get { return m_formatFacadeImageWidth; }
            set { m_formatFacadeImageWidth = value; }
        }

        /// <summary>
        /// Additional scale for the width of the facade image</summary>
        [Category("Facade Texturing"),
        TypeConverter(typeof(PositiveDoubleZeroExcludedConv)), 
        DefaultValue(1.0)]
        public double ScaleFacadeImageWidth {
            get { return m_scaleFacadeImageWidth; }
            set { m_scaleFacadeImageWidth = value; }
        }

        /// <summary>
        /// Maximum width of the facade image in pixels</summary>
        [Category("Facade Texturing"),
        TypeConverter(typeof(UIntZeroExcludedConv)),
        DefaultValue(128)]
        public uint MaxFacadeImageWidthPixels {
            get { return m_maxFacadeImageWidthPixels; }
            set { m_maxFacadeImageWidthPixels = value; }
        }

        /// <summary>
        /// Maximum height of the facade image in pixels. 
        /// This value is used during the streaming of the objects.</summary>
        [Category("Facade Texturing"),
        TypeConverter(typeof(UIntZeroExcludedConv)), 
        DefaultValue(1024)]
        public uint MaxFacadeImageHeightPixels {
            get { return m_maxFacadeImageHeightPixels; }
            set { m_maxFacadeImageHeightPixels = value; }
        }

        /// <summary>
        /// Base color for roof polygons</summary>
        [Category("Facade Texturing"), 
        DefaultValue("FF7070FF"), 
        TypeConverter(typeof(ABGRColorConv))]
        public string RoofColor {
            get { return m_roofColor; }
            set { m_roofColor = value; }
        }

        /// <summary>
        /// Format expression for converting facade images to black and white</summary>
        [Category ("Facade Texturing"),
        DefaultValue("false"),
        TypeConverter(typeof(FormatableBool))]
        public string FormatConvertToBlackAndWhite {
            get { return m_formatConvertToBlackAndWhite; }
            set { m_formatConvertToBlackAndWhite = value; }
        }

        /// <summary>
        /// Specifies the roof image</summary>
        [Category("Roof Texturing"), DefaultValue("")]
        public string RoofImage {
            get { return m_roofImage; }
            set { m_roofImage = value; }
        }

        /// <summary>
        /// Defines the maximum pixel size of the roof image</summary>
        [Category("Roof Texturing"), DefaultValue(1024)]
        public uint RoofImageMaxSize {
            get { return m_roofImageMaxSize; }
            set { m_roofImageMaxSize = value; }
        }

        /// <summary>
        /// Defines the resolution of the roof image</summary>
        [Category("Roof Texturing"), DefaultValue(1.0), 
        TypeConverter(typeof(PositiveDoubleZeroExcludedConv))]
        public double RoofImageResolution {
            get { return m_roofImageResolution; }
            set { m_roofImageResolution = value; }
        }

        /// <summary>
        /// Flag that determines if roof image exults roof color</summary>
        [DefaultValue(false), Category("Roof Texturing")]
        public bool UseRoofImage {
            get { return m_useRoofImage; }
            set { m_useRoofImage = value; }
        }

        /// <summary>
        /// Defines the variance of foot print shape in displayed building,
        /// this might be necessary for confidentiality reasons</summary>
        [Category("Security"), 
        TypeConverter (typeof(PositiveDoubleConv)),
        DefaultValue(0.0)]
        public double FootprintVarianceM {
            get { return m_footprintVarianceM; }
            set { m_footprintVarianceM = value; }
        }

        /// <summary>
        /// Defines the variance of height of the displayed building,
        /// this might be necessary for confidentiality reasons</summary>
        [Category("Security"), DefaultValue("0.0")]
        public string FormatHeightVariancePercent {
            get { return m_formatHeightVariancePercent; }
            set { m_formatHeightVariancePercent = value; }
        }


 #endregion

       
    #region Protected Methods

        /// <summary>
        /// Validates if the input data is ok and initialize some member 
        /// variables</summary>
        /// <param name="context">Context in which KML file will be created</param>
        /// <param name="layer">Instance of an layer implementation</param>
        /// <returns>True if input is valid otherwise false.</returns>
        protected override bool validateInputData(CreationContext context, ILayer layer) {
            // hasError is set to true when any check fails, so the final negation returns true only
            // if all checks pass. Every check runs even after an earlier one has failed.
            bool hasError = false;
            if (!validateFormatableColor(context, layer, "FormatColor")) hasError = true;
            if (!validateFormatableBool(context, layer, "FormatOutline")) hasError = true;
            if (!validateFormatableColor(context, layer, "FormatOutlineColor")) hasError = true;
            if (!validateFormatablePositiveDouble(context, layer, "FormatOutlineWidth")) hasError = true;
            if (!validateFormatableString(context, layer, "FormatDescription")) hasError = true;
            if (!validateFormatableString(context, layer, "FormatFolder")) hasError = true;
            if (!validateFormatableString(context, layer, "FormatName")) hasError = true;
            if (!validateFormatableString(context, layer, "FormatSnippet")) hasError = true;
            if (!validateFormatableBool(context, layer, "FormatVisibleOnLoad")) hasError = true;
            if (!validateFormatableBool(context, layer, "FormatConvertToBlackAndWhite")) hasError = true;
            if (!validateFormatableString(context, layer, "FormatFacadeImage")) hasError = true;
            if (!validateFormatablePositiveDouble(context, layer, "FormatFacadeImageWidth")) hasError = true;
            if (!validateColor(context, layer, "RoofColor")) hasError = true;
            if (!validateFormatableBool(context, layer, "FormatDropToTerrain")) hasError = true;
            if (!validateFormatableDouble(context, layer, "FormatHeight")) hasError = true;
            if (!validateFormatableDouble(context, layer, "FormatHeightOffset")) hasError = true;
            if (!validateFormatableString(context, layer, "FormatObjectID")) hasError = true;
            if (!validateFormatableBool(context, layer, "FormatSelected")) hasError = true;
            if (!validatePositiveDouble(context, layer, "RoofImageResolution")) hasError = true;
            if (!validateFormatablePositiveDouble(context, layer, "FormatHeightVariancePercent")) hasError = true;
            if (!validatePositiveDouble(context, layer, "FootprintVarianceM")) hasError = true;
            if (!validatePositiveDouble(context, layer, "MaxTileSize")) hasError = true;
            if (!validateFormatableTime(context, layer, "FormatTimeFrom")) hasError = true;
            if (!validateFormatableTime(context, layer, "FormatTimeTo")) hasError = true;
            if (!validateFormatableTime(context, layer, "FormatTimeWhen")) hasError = true;
            return !hasError;
        }
        

        /// <summary>
        /// Initiates the loading and creation of the KML content</summary> 
        /// <param name="context">Context in which KML file will be created</param>
        /// <param name="layer">Instance of an layer implementation</param>
        /// <param name="wgs84Transform">Instance of a spatial reference transformation from the input CRS to WGS84</param>
        protected override void CreateData(CreationContext context, ILayer layer, 
            ISpatialReferenceTransformation wgs84Transform) {
                
            // Runs in two phases. A single-threaded pass classifies features and fills the facade
            // cache, and only then do the textured and untextured builders run in parallel. The
            // builders read m_facadeName2image without locking it, which holds because nothing
            // adds to the cache after the first phase.
            context.Log(MSGTYPE.INFO, "Analysing features: {0}", layer.Features.Length);
            // Validate features
            validateInputData(context, layer);

            // create buildings and eventually sort them into groups
            // if tiling is required
            Dictionary<string, List<IFeature>> texturedBuildingGroups 
                = new Dictionary<string,List<IFeature>>();
            // Keys come from CreateNodeLookupName. Each key later becomes one output folder, and
            // its list holds the features drawn with the same style.
            Dictionary<string, List<IFeature>> untexturedBuildingGroups 
                = new Dictionary<string, List<IFeature>>();

            // The roof image is loaded once and shared by all textured tiles. It stays null when
            // UseRoofImage is off or loading fails, and the textured path then uses only the plain
            // roof colour.
            IGeoImage roofImage = null;
            if (UseRoofImage){
                roofImage = Data.GeoImageLoaderRegistry.Load(RoofImage, null);
                if (roofImage == null && RoofImage != null)
                    context.Log(MSGTYPE.WARNING, "Loading roof image from {0} failed.", RoofImage);
            }

            // Features that are not selected, not polygonal, or whose bounding box is undefined
            // after simplification are skipped and appear in no group.
            using (Progress progress = new Progress("analysing features", layer.Features.Length)) {
                for (int index = 0; index < layer.Features.Length; index++) {
                    progress.Update(index);
                    IFeature feature = layer.Features[index];

                    // check if selected
                    if (!feature.Attributes.FormatAsBool(FormatSelected, true))
                        continue;

                    // A feature is either a polygon or a multipolygon; anything else is dropped.
                    // Simplifying here changes the feature's geometry for all later steps.
                    IPolygon gPoly = feature.Geometry as IPolygon;
                    IMultiPolygon gMultiPoly = feature.Geometry as IMultiPolygon;
                    if (gPoly == null && gMultiPoly == null) continue;
                    if (gPoly != null) SimplifyPolygon(gPoly);
                    if (gMultiPoly != null) SimplifyMultiPolygon(gMultiPoly);

                    // An undefined box means simplification removed every ring, for example all
                    // parts of a multipolygon collapsing below the threshold.
                    BoundingBox3D bbox = feature.Geometry.BoundingBox3D;
                    if (!bbox.IsDefined) continue;

                    string lookupName = CreateNodeLookupName(feature);
                    // Untextured is the default group. The facade checks below may switch to
                    // textured and fall back to untextured on any failure, so a bad facade entry
                    // never stops the run.
                    Dictionary<string, List<IFeature>> buildingGroups = untexturedBuildingGroups;
                    if (UseFacadeImages) {
                        buildingGroups = texturedBuildingGroups;
                        string facadeImageFileName = feature.Attributes.Format(FormatFacadeImage);
                        // The evaluated width defaults to 10.0 and is multiplied by
                        // ScaleFacadeImageWidth. For example, 8.0 with scale 1.5 gives 12.0, the
                        // wall length covered by one copy of the image.
                        double facadeImageWidth = feature.Attributes.FormatAsDouble(FormatFacadeImageWidth, 10.0);
                        facadeImageWidth *= ScaleFacadeImageWidth;
                        bool convertToBlackAndWhite = feature.Attributes.FormatAsBool(FormatConvertToBlackAndWhite, false);

                        if (facadeImageWidth <= 0.0) {
                            context.Log(MSGTYPE.WARNING, "Facade image width <= 0.0: {0}", facadeImageWidth);
                            buildingGroups = untexturedBuildingGroups;
                        } else if (!File.Exists(facadeImageFileName)) {
                            context.Log(MSGTYPE.WARNING, "Facade image not found: {0}", facadeImageFileName);
                            buildingGroups = untexturedBuildingGroups;
                        } else {
                            // Load image and scale it to (proportionally) match upto MaxFacadeImageWidth
                            try {
                                // The cache key combines the B/W flag and the path. A file is
                                // loaded, scaled, converted and watermarked only the first time
                                // that combination appears.
                                string facadePrefix = convertToBlackAndWhite ? "bw_" : "";
                                if (!m_facadeName2image.ContainsKey(facadePrefix + facadeImageFileName)) {
                                    context.Log(MSGTYPE.INFO, "Loading facade image: {0}", facadeImageFileName);
                                    Image facadeImage = Image.FromFile(facadeImageFileName);
                                    // Scaling happens before the B/W conversion and the watermark,
                                    // so both work on the reduced bitmap.
                                    facadeImage = ImageUtils.ScaleImageToFixedWidth(facadeImage, (int)MaxFacadeImageWidthPixels);
                                    if (convertToBlackAndWhite)
                                        facadeImage = ImageUtils.ConvertToBlackAndWhite(facadeImage);
                                    // The watermark image is shared through the context, so
                                    // applying it is serialized with a lock on that image.
                                    if (context.WatermarkImage != null)
                                        lock (context.WatermarkImage) {
                                            ImageUtils.ApplyWatermarkImage(facadeImage, context.WatermarkImage, true);
                                        }
                                    m_facadeName2image.Add(facadePrefix + facadeImageFileName, facadeImage);
                                }
                            } catch (Exception e) {
                                context.Log(MSGTYPE.WARNING,
                                    "Could not load facade image: {0}\n\treason: {1}",
                                    facadeImageFileName, e.Message);
                                // Any exception while loading or processing sends the feature to
                                // the untextured group. The cache gets no entry for that key.
                                buildingGroups = untexturedBuildingGroups;
                            }
                        }
                    }

                    // check roof color (only relevant if roof image is not used)
                    Color roofColor = Formater.AsColor(RoofColor, new Color(255, 100, 100, 255));
                    // A feature that fell into the untextured group is still built as a textured
                    // model when the roof needs colouring or a roof image. It then uses the white
                    // placeholder as its facade texture.
                    if (buildingGroups == untexturedBuildingGroups) {   // If not yet looking up textured buildings
                        // Only a roof colour whose string form is FFFFFFFF, with no usable roof
                        // image, keeps the feature on the plain extruded-polygon path.
                        if (roofColor.ToString() != "FFFFFFFF" || UseRoofImage && roofImage != null){
                            buildingGroups = texturedBuildingGroups;
                            if (!m_facadeName2image.ContainsKey(""))    // Add image for one pixel white
                            {
                                // The placeholder is MaxFacadeImageWidthPixels wide and 16 pixels
                                // high, so it packs into an atlas like a real facade and takes
                                // little atlas height.
                                Image roofImg = new Bitmap(
                                    (int)MaxFacadeImageWidthPixels,     // for aesthetic reasons, this image should be same size as facade, because maxheigth triggers new image in atlas
                                    16);                                // full size is replaced with image 

                                // The placeholder is filled with white so that sampling it leaves
                                // the facade mesh's white base colour unchanged.
                                Graphics g = System.Drawing.Graphics.FromImage(roofImg);
                                g.Clear(System.Drawing.Color.White);
                                g.Dispose();

                                m_facadeName2image.Add("", roofImg);
                            }
                        }
                    }
                    
                    // Groups are created on first use. Features keep their layer order within a
                    // group.
                    if (!buildingGroups.ContainsKey(lookupName))
                        buildingGroups.Add(lookupName, new List<IFeature>());
                    buildingGroups[lookupName].Add(feature);
                }
            }  // using
            
            //--------------------------------------------------------------------------------
            // create textured and untextured buildings
            ThreadPool pool = new ThreadPool(context.UseMultiThreading);
            // The two paths are independent work items and may run at the same time. JoinAll in
            // finally waits for both before CreateData returns, even if queuing the second item
            // throws.
            try {
                pool.AddWork(new ThreadPool.Work(delegate() {
                    CreateTexturedBuildings(context, layer, texturedBuildingGroups, roofImage, wgs84Transform);
                }));
                pool.AddWork(new ThreadPool.Work(delegate() {
                    CreateUntexturedBuildings(context, layer, untexturedBuildingGroups, wgs84Transform);
                }));
            } finally {
                pool.JoinAll();
            }
        }

       
        /// <summary>
        /// Provide a unique key to identify the node to which a color belongs.</summary>
        /// <param name="feature">Feature whose format attributes will be evaluated
        /// and based on which result color will be determined</param>
        /// <returns>String that uniquely identifies the feature color</returns>
        protected override string CreateNodeLookupName(IFeature feature) {
            // Without facade images, the evaluated colour and outline expressions are added to the
            // key. Features that differ in style then land in separate groups, and one placemark
            // style per tile is correct. With facade images, only the base key is used.
            string lookupName = base.CreateNodeLookupName(feature);
            if (UseFacadeImages == false) {
                lookupName += "-" +
                    feature.Attributes.Format(FormatColor) + "-" +
                    feature.Attributes.Format(FormatOutline.ToString()) + "-" +
                    feature.Attributes.Format(FormatOutlineWidth) + "-" +
                    feature.Attributes.Format(FormatOutlineColor);
            }
            return lookupName;
        }

        
        /// <summary>
        /// Simplify polygons and filter and polygons that are too small
        /// after simplification</summary>
        /// <param name="gMultiPoly">Instance of an IMultiPolygon</param>
        private void SimplifyMultiPolygon(IMultiPolygon gMultiPoly) {
            // Each part is simplified in place. Parts whose bounding box becomes undefined are
            // dropped, and the array is replaced by the survivors.
            List<IPolygon> polys = new List<IPolygon>(gMultiPoly.MultiPolygons.Length);
            foreach (IPolygon poly in gMultiPoly.MultiPolygons) {
                SimplifyPolygon(poly);
                if (poly.BoundingBox3D.IsDefined)
                 polys.Add(poly);
            }   
            gMultiPoly.MultiPolygons = polys.ToArray();
        }


        /// <summary>
        /// Simplify polygons and filter and polygons that are too small
        /// after simplification</summary>
        /// <param name="gPoly">Instance of an IPolygon</param>
        private void SimplifyPolygon(IPolygon gPoly) {
            // Orientation is inverted before simplification, for the exterior ring and each
            // interior ring alike, so the simplifier sees the final winding.
            if (InvertPolygonOrientation) {
                gPoly.ExteriorRing.Vertices = DrariMex.GalmeLio.Data.Util.OrientationInverter.Polygon(gPoly.ExteriorRing.Vertices);
            }
            // simplify
            gPoly.ExteriorRing.Vertices = Simplifier.Polygon(gPoly.ExteriorRing.Vertices, GeneralizationThreshold);
            // remove too small inner polygons
            List<LineString> interiorRings = new List<LineString>();
            // If the simplified exterior ring is null, no interior ring is kept. The interior ring
            // array is then always replaced with an empty one.
            if (gPoly.ExteriorRing.Vertices != null && gPoly.InteriorRings != null) {
                foreach (ILineString ringI in gPoly.InteriorRings) {
                    // The cast requires the interior rings to be LineString instances, because
                    // their Vertices are reassigned.
                    LineString ring = (LineString)ringI;
                    if (InvertPolygonOrientation) {
                        ring.Vertices = DrariMex.GalmeLio.Data.Util.OrientationInverter.Polygon(ring.Vertices);
                    }
                    ring.Vertices = Simplifier.Polygon(ring.Vertices, GeneralizationThreshold);
                    // Interior rings that simplify to null are dropped. This is the too-small-ring
                    // filter the method summary refers to.
                    if (ring.Vertices != null)
                        interiorRings.Add(ring);
                }
            }
            gPoly.InteriorRings = interiorRings.ToArray();
        }


        /// <summary>
        /// Create texture coordinates for given ring</summary>
        /// <param name="gPoly">Polygon whose rings get texture coordinates</param>
        /// <returns>Texture coordinates</returns>
        private float[][] CreateTextureCoordinates(IPolygon gPoly, double facadeImageWidth) {
            // Index 0 holds the exterior ring and index i+1 holds interior ring i, matching the
            // order AddToMesh expects. The 0.75 factor lets a run of wall end once at least three
            // quarters of a facade width is covered.
            float[][] texCoords = new float[1 + gPoly.InteriorRings.Length][];
            texCoords[0] = CreateTextureCoordinates(gPoly.ExteriorRing.Vertices, facadeImageWidth, 0.75);
            for (int i = 0; i < gPoly.InteriorRings.Length; i++) {
                texCoords[i + 1] = CreateTextureCoordinates(gPoly.InteriorRings[i].Vertices, facadeImageWidth, 0.75);
            }
            return texCoords;
        }


        /// <summary>
        /// Create texture coordinates for given ring</summary>
        /// <param name="vertices">Coordinates of a linear ring</param>
        /// <returns>Texture coordinates</returns>
        private float[] CreateTextureCoordinates(Vector3D[] vertices, double facadeWidth, double maxShrinkFactor) {
            // Produces one horizontal texture coordinate per vertex. Consecutive wall segments are
            // combined into runs, and each run gets a whole number of facade repeats so no image
            // is cut off at a run boundary. Segment lengths are measured in the XY plane only.
            int numVerts = vertices.Length;
            // calculate length of the linestring
            double[] segLens = new double[numVerts];
            double totalLen = 0.0;
            // segLens[0] stays 0. segLens[i] is the length of the segment from vertex i-1 to
            // vertex i.
            for (int i = 1; i < numVerts; i++) {
                Vector3D v1 = vertices[i];
                if (v1.Z != 0.0)
                    v1 = new Vector3D(v1.X, v1.Y, 0.0);
                Vector3D v2 = vertices[i - 1];
                if (v2.Z != 0.0)
                    v2 = new Vector3D(v2.X, v2.Y, 0.0);
                double len = (v1 - v2).Abs;
                segLens[i] = len;
                totalLen += len;
            }
            // calculate texture coordinates
            double[] segLens2 = new double[numVerts];
            float[] texCoordsT = new float[numVerts];
            double sumLenP = 0.0;
            double sumFacadesP = 0.0;
            // sumLenP is the length of the current run, and totalLen becomes the length still left
            // after vertex i. segLens2[i] is the distance from the run's start to vertex i.
            for (int i = 1; i < numVerts; i++) {
                double len = segLens[i];
                sumLenP += len;
                totalLen -= len;
                segLens2[i] = sumLenP;

                // A run closes once both the covered and the remaining length reach
                // maxShrinkFactor times the facade width. This keeps a short leftover from forming
                // a squeezed run of its own.
                bool closeCoord = (Math.Min(sumLenP, totalLen) >= maxShrinkFactor * facadeWidth);
                // Example: a 10 by 10 square (five vertices, the last repeating the first) with
                // width 10. Every segment closes its own run with one cycle, giving coordinates 0,
                // 1, 2, 3, 4. The last segment closes only because it is the final vertex.
                if (closeCoord || i == (numVerts - 1)) {
                    // calculate number of cycles in ceiled the # of facades
                    int numCycles = (int)Math.Max(1, (sumLenP / facadeWidth) + 0.5);
                    // set tex coords
                    for (int j = i; j >= 0 && texCoordsT[j] == 0.0; j--) {
                        // The run's share is stretched to numCycles whole repeats. For example, a
                        // 25 m run with width 10 gives (int)(2.5 + 0.5) = 3 cycles, so a vertex 5
                        // m in gets 3 × 5 / 25 = 0.6 beyond the previous total.
                        double value = sumFacadesP + numCycles * (segLens2[j] / sumLenP);
                        texCoordsT[j] = (float)value;
                    }
                    // reset lengths
                    sumLenP = 0.0;
                    // The next run starts where this one ended, so the coordinates keep increasing
                    // around the ring.
                    sumFacadesP += numCycles;
                }
            }
            return texCoordsT;
        }


        /// <summary>
        /// Create untextured buildings</summary>
        /// <param name="context">Context in which the KML files will be created</param>
        /// <param name="layer">Instance of an layer implementation</param>
        /// <param name="buildingGroups">Buildings that will be converted</param>
        /// <param name="wgs84Transform">Instance of a spatial reference transformation from the input CRS to WGS84</param>
        private void CreateUntexturedBuildings(CreationContext context, ILayer layer,
            Dictionary<string, List<IFeature>> buildingGroups, ISpatialReferenceTransformation wgs84Transform)
        {
            // Runs as one thread-pool item. Groups are handled one after another here, and each
            // group's tiles are run in parallel by the overload below.
            context.Log(MSGTYPE.INFO, "Creating untextured building groups: {0}", 
                buildingGroups.Count);
            using (Progress progress = new Progress("creating untextured buildings", buildingGroups.Count)) {
                int groupIdx = 0;
                foreach (string name in buildingGroups.Keys) {
                    progress.Update(groupIdx++);
                    // One folder per group, named by the lookup key, so differently styled
                    // buildings stay in separate folders.
                    Folder folder = context.CreateFolder(name);
                    CreateUntexturedBuildings(context, buildingGroups[name].ToArray(), 
                        folder, wgs84Transform);
                }
            }
        }


        /// <summary>
        /// Create untextured buildings</summary>
        /// <param name="context">Context in which the KML files will be created</param>
        /// <param name="buildingGroup">Buildings of one group of identical style</param>
        /// <param name="folder">Folde in which the buildings are be put</param>
        /// <param name="wgs84Transform">Instance of a spatial reference transformation from the input CRS to WGS84</param>
        void CreateUntexturedBuildings(CreationContext context, IFeature[] buildingGroup, Folder folder,
            ISpatialReferenceTransformation wgs84Transform)
        {
            // separate into tiles
            List<IFeature[]> tiles = null;
            // Tiling is optional on this path. Without it the whole group becomes a single tile
            // and a single KMZ file.
            if (CreateTiles) {
                tiles = new List<IFeature[]>(BoundingBoxPartitioner<IFeature>.Partition(buildingGroup, MaxTileSize,
                    delegate(IFeature feat) {
                        // Converts each feature's 3D box into the KML bounding box type the
                        // partitioner expects. The boxes are still in the source coordinate system
                        // here, so MaxTileSize uses the same units.
                        BoundingBox3D bbox = feat.Geometry.BoundingBox3D;
                        Vector3D min = bbox.Minimum;
                        return new DrariMex.GalmeLio.KML.BoundingBox(
                            new Coordinates(min.X, bbox.Minimum.Y, bbox.Minimum.Z),
                            new Coordinates(bbox.Maximum.X, bbox.Maximum.Y, bbox.Maximum.Z));
                    }, (int)MaxObjectsPerTile));
            } else {
                tiles = new List<IFeature[]>(1);
                tiles.Add(buildingGroup);
            }
            context.Log(MSGTYPE.INFO, "Number of tile: {0}", tiles.Count);

            // create KML for each tile
            ThreadPool pool = new ThreadPool(context.UseMultiThreading);
            try {
                for (int k = 0; k < tiles.Count; k++) {
                    // Copying the tile into a local inside the loop gives each delegate its own
                    // array. Capturing k directly would let queued work see later values of k.
                    IFeature[] tile = tiles[k];
                    pool.AddWork(new ThreadPool.Work(delegate(){
                        CreateUntexturedTileData(context, tile, folder, wgs84Transform);
                    }));
                }
            } finally {
                pool.JoinAll();
            }
        }


        /// <summary>
        /// Create untextured buildings</summary>
        /// <param name="context">Context in which the KML files will be created</param>
        /// <param name="tile">Building tile</param>
        /// <param name="folder">Folder in which the tile is put</param>
        /// <param name="wgs84Transform">Instance of a spatial reference transformation from the input CRS to WGS84</param>
        private void CreateUntexturedTileData(CreationContext context, IFeature[] tile, 
                Folder folder, ISpatialReferenceTransformation wgs84Transform) {
            // initialize some data
            MultiGeometry geometries = new MultiGeometry();
            // Transforms each feature's geometry to WGS84 in place, so coordinates written to KML
            // are in latitude and longitude. Both geometry types are checked so either kind yields
            // its KML form.
            for (int i = 0; i < tile.Length; i++) {
                IFeature feat = tile[i];
                feat.Geometry.Transform(wgs84Transform);
                IPolygon gPoly = feat.Geometry as IPolygon;
                if (gPoly != null) {
                    geometries.Geometries.Add(CreatePolygon(context, feat, gPoly));
                }
                IMultiPolygon gMultiPoly = feat.Geometry as IMultiPolygon;
                if (gMultiPoly != null) {
                    geometries.Geometries.Add(CreateMultiPolygon(context, feat, gMultiPoly));
                }
            }

            // create outputs
            if (geometries.Geometries.Count > 0) { // otherwise getBB() fails
                // The region comes from the transformed geometry. The placemark and the network
                // link share it, so the tile loads and shows only when it covers at least
                // MinLodPixelsPerTile pixels.
                Region region = new Region(new LatLonAltBox(geometries.BoundingBox()));
                region.Lod = new Lod();
                // Converts the unsigned setting to the int the Lod type takes, through its text
                // form.
                region.Lod.MinLodPixels = int.Parse(MinLodPixelsPerTile.ToString());

                // create placemark representing the features
                Placemark placemark = CreateNode(context, tile[0]);
                placemark.Visibility = true;
                placemark.Geometry = geometries;
                placemark.Region = region;

                // write placemark into kmz file
                string uniqueFileID = context.CreateUniqueID();
                // Each tile gets its own KMZ file under data/, named with a unique ID from the
                // context so parallel tiles never collide.
                string fileName = "data/"+uniqueFileID+".kmz";
                context.CreateFile(fileName, placemark);

                // create network node element that has a region tag and reference to the kmz file
                Link link = new Link(fileName);
                // Never refresh: the linked file is static, and the region alone controls when it
                // loads.
                link.ViewRefreshMode = ViewRefreshMode.Never;
                NetworkLink networkLink = new NetworkLink();
                networkLink.Link = link;
                networkLink.Visibility = true;
                networkLink.Region = region;

                // add node to folder
                context.AddToFolder(folder, networkLink);
            }
        }


        /// <summary>
        /// Create textured buildings</summary>
        /// <param name="context">Context in which the KML files will be created</param>
        /// <param name="layer">Instance of an layer implementation</param>
        /// <param name="buildingGroups">Buildings that will be converted</param>
        /// <param name="roofImage">Image placed on top of roof</param>
        /// <param name="wgs84Transform">Instance of a spatial reference transformation from the input CRS to WGS84</param>
        private void CreateTexturedBuildings(CreationContext context, ILayer layer, 
            Dictionary<string, List<IFeature>> buildingGroups, IGeoImage roofImage, ISpatialReferenceTransformation wgs84Transform) 
        {
            // Mirrors the untextured path. One folder per lookup group, with the group's tiles
            // built in parallel by the overload below.
            context.Log(MSGTYPE.INFO, "Creating textured building groups: {0}", 
                buildingGroups.Count);
            using (Progress progress = new Progress("creating textured buildings", buildingGroups.Count)) {
                int groupIdx = 0;
                foreach(string name in buildingGroups.Keys) {
                    progress.Update(groupIdx++);
                    Folder folder = context.CreateFolder(name);
                    CreateTexturedBuildings(context, buildingGroups[name].ToArray(), roofImage, folder, wgs84Transform);
                }
            }
        }


        /// <summary>
        /// Create texutured buildings</summary>
        /// <param name="context">Context in which the KML files will be created</param>
        /// <param name="buildingGroup">Buildings of one group of identical style</param>
        /// <param name="roofImage">Image placed on top of roof</param>
        /// <param name="folder">Folde in which the buildings are be put</param>
        /// <param name="wgs84Transform">Instance of a spatial reference transformation from the input CRS to WGS84</param>
        void CreateTexturedBuildings(CreationContext context, IFeature[] buildingGroup, IGeoImage roofImage,
                Folder folder, ISpatialReferenceTransformation wgs84Transform) {
            // separate into tiles
            double tileSize = MaxTileSize;
            // With a roof image, a tile may be no larger than the roof image can cover at its
            // resolution. For example, 1024 pixels at 1.0 per pixel limits a 2000 tile to 1024.
            if (roofImage != null)
                tileSize = Math.Min(tileSize, RoofImageMaxSize * RoofImageResolution);
            // This path always partitions, whatever CreateTiles says, because each tile becomes
            // one COLLADA model with its own atlases.
            List<IFeature[]> tiles = new List<IFeature[]>(BoundingBoxPartitioner<IFeature>.Partition(buildingGroup, tileSize,
                    delegate(IFeature feat) {
                        BoundingBox3D bbox = feat.Geometry.BoundingBox3D;
                        Vector3D min = bbox.Minimum;
                        return new DrariMex.GalmeLio.KML.BoundingBox(
                            new Coordinates(min.X, bbox.Minimum.Y, bbox.Minimum.Z),
                            new Coordinates(bbox.Maximum.X, bbox.Maximum.Y, bbox.Maximum.Z));
                    }, (int)MaxObjectsPerTile));
            context.Log(MSGTYPE.INFO, "Number of tile: {0}", tiles.Count);

            // create KML for each tile
            ThreadPool pool = new ThreadPool(context.UseMultiThreading);
            try {
                for (int k = 0; k < tiles.Count; k++) {
                    IFeature[] tile = tiles[k];
                    pool.AddWork(new ThreadPool.Work(delegate(){
                        // tileSize is the possibly reduced value, so ColladaModelCreator gets the
                        // same extent the partitioner used.
                        CreateTexturedTileData(context, tile, tileSize, roofImage, folder, wgs84Transform);
                    }));
                }
            } finally {
                pool.JoinAll();
            }
        }                
 

        /// <summary>
        /// Create textured buildings</summary>
        /// <param name="context">Context in which the KML files will be created</param>
        /// <param name="tile">Building tile</param>
        /// <param name="tileSize">Spatial size of the tile</param>
        /// <param name="roofImage">Image placed on top of roof</param>
        /// <param name="folder">Folder in which the tile is put</param>
        /// <param name="wgs84Transform">Instance of a spatial reference transformation from the input CRS to WGS84</param>
        private void CreateTexturedTileData(CreationContext context, IFeature[] tile, double tileSize,
                IGeoImage roofImage, Folder folder, ISpatialReferenceTransformation wgs84Transform) {
            // calculate bounding box from all polygons
            BoundingBox3D localBBox = new BoundingBox3D();
            // Geometry here is still in the source coordinate system. The mesh is built relative
            // to the box centre, and ColladaModelCreator receives the WGS84 transform instead.
            for (int i = 0; i < tile.Length; i++) {
                localBBox = localBBox.Union(tile[i].Geometry.BoundingBox3D);
            }

            // calculate origin for the local coordinate system
            Vector3D localOrigin = new Vector3D(
                (localBBox.Minimum.X + localBBox.Maximum.X) / 2.0,
                (localBBox.Minimum.Y + localBBox.Maximum.Y) / 2.0, 
                0.0);

            // build the geometry container etc.
            Color roofColor = Formater.AsColor(RoofColor, new Color(255, 100, 100, 255));

            IGeoImageTile roofTile = null;
            Image roofImg = null;
            if (roofImage != null) {
                // Doubles the pixel counts until the image covers the tile's extent, so the roof
                // image size is a power of two. For example, a 300 m wide box at resolution 1.0
                // grows nx from 1 to 512, covering 512 m centred on the local origin.
                int nx = 1;
                int ny = 1;
                while (nx * RoofImageResolution < localBBox.Diagonal.X) nx *= 2;
                while (ny * RoofImageResolution < localBBox.Diagonal.Y) ny *= 2;
                Vector3D deltaBBox = new Vector3D(nx * RoofImageResolution, ny * RoofImageResolution, 0.0);
                BoundingBox3D tileBBox = new BoundingBox3D(localOrigin - 0.5 * deltaBBox, localOrigin + 0.5 * deltaBBox);
                // the Kml output uses a Collada object to achieve better results 
                roofTile = roofImage.GetTile(tileBBox, nx, ny);
                // Transparent pixels of the roof image are replaced with the roof colour, so gaps
                // in the roof image still show a coloured roof.
                if (roofTile != null)
                    roofImg = ImageUtils.ChangeTransparentColor(roofTile.Image, roofColor);
            }

            // Groups the tile's features by the exact Image object of their facade. The Image keys
            // come straight from m_facadeName2image, so features sharing a cached image share one
            // group.
            Dictionary<Image, List<IFeature>> image2polys = new Dictionary<Image, List<IFeature>>();
            foreach (IFeature feature in tile) {
                Image image = null;
                if (UseFacadeImages) {
                    string facadeImageFileName = feature.Attributes.Format(FormatFacadeImage);
                    bool convertToBlackAndWhite = feature.Attributes.FormatAsBool(FormatConvertToBlackAndWhite, false);
                    string facadePrefix = convertToBlackAndWhite ? "bw_" : "";
                    // A feature whose facade failed to load, or that was moved here only for its
                    // roof, has no cache entry under its key. It uses the white placeholder, which
                    // CreateData must have added under "".
                    if (m_facadeName2image.ContainsKey(facadePrefix + facadeImageFileName)) {
                        image = m_facadeName2image[facadePrefix + facadeImageFileName];
                    } else {
                        image = m_facadeName2image[""];
                    }
                } else {
                    image = m_facadeName2image[""];
                }
                if (!image2polys.ContainsKey(image))
                    image2polys.Add(image, new List<IFeature>());
                image2polys[image].Add(feature);
            }
            context.Log(MSGTYPE.INFO, "Number of facade images for tile: {0}", image2polys.Count);

            // All facade meshes and the one roof mesh of a tile share this model and its origin at
            // the box centre.
            Model model = new Model();
            model.Origin = new Coordinates(localOrigin.X, localOrigin.Y, localOrigin.Z);
            // The roof mesh collects roofs from every facade group of the tile. Its normals are
            // generated once, after all groups have been added.
            Mesh roofMesh = new Mesh();
            roofMesh.BaseColor = new DrariMex.GalmeLio.KML.Color(roofColor.Red, roofColor.Green, roofColor.Blue, roofColor.Alpha);
            roofMesh.TextureImage = roofImg;
            roofMesh.UseTextureImageAlpha = false;      
 
            // Create 1 texturable block, for all buildings within tile
            while (image2polys.Count > 0) {                                 // while for each facade image
                List<Image> images = new List<Image>();                     // Create a list(atlas) of images small enough to use in one block
                int height = 0;                                             // summary height of all images in list(atlas) as addition of each images height

                foreach (Image image in image2polys.Keys)                   // for each image within the tile
                {
                    // Images are shared across tiles built in parallel, so reading an image's size
                    // is serialized with a lock on that image.
                    lock (image)
                    {
                        // At least one image is always taken. For example, heights 300, 400 and
                        // 500 with a 1024 limit give one atlas of 300 and 400; 500 is left for the
                        // next pass.
                        if (images.Count > 0 && height + image.Height > MaxFacadeImageHeightPixels) break;  // has max image height been reached? 
                        images.Add(image);                                  // add unused images to atlas (images)
                        height += image.Height;                             // increase height
                    }
                }
                // 700 pixels of stacked images round up to a 1024-pixel atlas, and a lone
                // 500-pixel image to 512. The unused rows below stay blank.
                int imageAtlasHeight = NextPow2(height);                    //  use next higher power of two as height of facade
                                                                            //  because some graphics cards refuses to handle non-power-of-two textures

                //  Use width from settings and calculated height for image
                Image atlasImage = new Bitmap((int)MaxFacadeImageWidthPixels, imageAtlasHeight, System.Drawing.Imaging.PixelFormat.Format32bppRgb);

                // Create a mesh using this texture
                Mesh facadeMesh = new Mesh();                               // create the mesh
                // Reset to 0, height now tracks the row where the next image is copied.
                height = 0;                                                 // last used row

                foreach (Image image in images){                            // For each image in the current atlas, used in collada
                    int imgHeight = 0;                                      // height of the image
                    lock (image){
                        imgHeight = image.Height;
                        ImageUtils.CopyImageIntoFacadeAtlas(image, atlasImage, height);
                    }
                    // Example: an image of 400 rows placed at row 300 in a 1024 atlas spans T from
                    // 300/1024 ≈ 0.293 to 699/1024 ≈ 0.683.
                    double minTexCoordT = height / (double)(imageAtlasHeight);                  // calc. min and max coordinates
                    double maxTexCoordT = (height + imgHeight - 1) / (double)(imageAtlasHeight);

                    // The context's height cache is shared by all threads. Building the extractor,
                    // adding the geometry and saving the cache all happen under one lock.
                    lock (context.HeightCache)
                    {
                        HeightExtractor heightExtractor = new HeightExtractor(
                            localBBox, wgs84Transform, context.HeightCache);        // The heights of the buildings are all relative to 
                                                                                    //the terrain height which has to get extracted 
                        // add all polygons of view to atlas
                        AddToMesh(context, facadeMesh, roofMesh, localOrigin, image2polys[image].ToArray(),
                            heightExtractor, minTexCoordT, maxTexCoordT, roofTile);
                        context.HeightCache.Save();
                    }
                    // Removing happens while iterating the local images list, not the dictionary,
                    // so the outer loop can safely check the dictionary's count.
                    image2polys.Remove(image);                              // Remove the images that are all used in block from iterator
                    height += imgHeight;                                    // use next row
                }

                // add the mesh with atlas texture to the collada object
                facadeMesh.TextureImage = atlasImage;
                facadeMesh.UseTextureImageAlpha = false;
                // A white base colour leaves the atlas texture's colours unchanged.
                facadeMesh.BaseColor = new DrariMex.GalmeLio.KML.Color(255, 255, 255, 255);
                facadeMesh.GenerateFlatNormals();

                model.Meshes.Add(facadeMesh);
            }
            roofMesh.GenerateFlatNormals();
            model.Meshes.Add(roofMesh);

            // build the collada model (*.dae)
            NetworkLink[] networkLinks = ColladaModelCreator.Create(context, model, 1,
                new Vector3D(tileSize, tileSize, 0), wgs84Transform, false,
                (int)MinLodPixelsPerTile, true, 0.0, 0.0, true, true, true, true);
            // add network nodes to the output
            foreach (NetworkLink networkLink in networkLinks) {
                // Feature properties come from the first feature of the tile, and every network
                // link the creator returns for the tile gets them.
                CreateFeatureProperties(context, networkLink, tile[0].Attributes);
                context.AddToFolder(folder, networkLink);
            }
        }


        /// <summary>
        /// Expands each feature into wall and roof geometry. The facade width, terrain base height
        /// and texture coordinates are worked out per polygon part, while the memoized building
        /// height is shared by all parts of the feature.
        /// </summary>
        private void AddToMesh(CreationContext context, Mesh facadeMesh, Mesh roofMesh, Vector3D localOrigin, IFeature[] tile,
                    HeightExtractor heightExtractor, double minTexCoordT, double maxTexCoordT, IGeoImageTile roofImageTile)
        {
            foreach (IFeature feat in tile) {
                double buildingHeight = BuildingHeight(context, feat);
                // The evaluated facade width times ScaleFacadeImageWidth, the same calculation
                // CreateData used when checking the width.
                double facadeImageWidth = feat.Attributes.FormatAsDouble(FormatFacadeImageWidth, 10.0);
                facadeImageWidth *= ScaleFacadeImageWidth;

                IPolygon gPoly = feat.Geometry as IPolygon;
                IMultiPolygon gMultiPoly = feat.Geometry as IMultiPolygon;
                if (gPoly != null) {
                    // calculate texture coordinates
                    float[][] texCoords = CreateTextureCoordinates(gPoly, facadeImageWidth);

                    // calculate base height of polygon by finding lowest ground point
                    double baseHeight = CalculateBaseHeight(gPoly, heightExtractor);
                    // Each part gets its own base height, the lowest terrain point under its
                    // rings, so the parts of one feature may stand at different ground levels.
                    AddToMesh(context, facadeMesh, roofMesh, localOrigin, gPoly, FootprintVarianceM, buildingHeight, HeightScale, baseHeight, texCoords,
                        minTexCoordT, maxTexCoordT, roofImageTile);
                } 
                if (gMultiPoly != null) {
                    for(int i = 0; i < gMultiPoly.MultiPolygons.Length; i++) {
                        IPolygon gPoly_ = gMultiPoly.MultiPolygons[i];
                        // calculate texture coordinates
                        float[][] texCoords = CreateTextureCoordinates(gPoly_, facadeImageWidth);

                        // calculate base height of polygon by finding lowest ground point
                        double baseHeight = CalculateBaseHeight(gPoly_, heightExtractor);
                        AddToMesh(context, facadeMesh, roofMesh, localOrigin, gPoly_, FootprintVarianceM, buildingHeight, HeightScale, baseHeight, texCoords,
                            minTexCoordT, maxTexCoordT, roofImageTile);
                    }
                }
            }
        }


        /// <summary>
        /// Walls and roof are built from the exterior ring only, using texture coordinates texs[0].
        /// </summary>
        private static void AddToMesh(CreationContext context, 
            Mesh facadeMesh, Mesh roofMesh,
            Vector3D localOrigin,
            IPolygon poly, double footprintVariance, double buildingHeight, double heightScale, double baseHeight, 
            float[][] texs, double minTexT, double maxTexT, IGeoImageTile roofImageTile) {
                // add outer linear ring
                AddToMesh(context, facadeMesh, roofMesh, localOrigin, poly.ExteriorRing.Vertices, footprintVariance, buildingHeight, heightScale, baseHeight, 
                    texs[0], minTexT, maxTexT, roofImageTile);
        }

        /// <summary>
        /// Shifts the ring into local coordinates, optionally jitters it, and adds two facade
        /// vertices per ring vertex plus the triangulated roof. The ring is expected to be closed,
        /// with its last vertex repeating the first.
        /// </summary>
        private static void AddToMesh(CreationContext context, 
                    Mesh facadeMesh, Mesh roofMesh,
                    Vector3D localOrigin, Vector3D[] ring, double footprintVariance, double buildingHeight, double heightScale, double baseHeight,
                    float[] texs,
                    double minTexT, double maxTexT, IGeoImageTile roofImageTile) {
                                
            // add extra vertex if the current buidling needs to get a little bit smaller or bigger (landmark buildings)
            Vector3D[] jitteredRing = new Vector3D[ring.Length];

            // For a better cache behaviour we compute all random numbers in advance.
            if (footprintVariance > 0.0) System.Threading.Monitor.Enter(context.RandomGenerator);

            // Jitter is drawn per vertex from (2u - 1) × variance, an even spread in [-variance,
            // +variance). For example, u = 0.8 and variance 0.5 give a shift of 0.3.
            for (int i = 0; i < ring.Length; ++i) {
                Vector3D v = ring[i] - localOrigin;

                // A positive attribute height is used for every vertex. Otherwise each vertex's
                // own Z serves as the height, and both are scaled by heightScale above the terrain
                // base height.
                double height = buildingHeight > 0 ? buildingHeight : v.Z;
                double jx = footprintVariance <= 0 ? 0.0 : (2.0 * context.RandomGenerator.NextDouble() - 1.0) * footprintVariance;
                double jy = footprintVariance <= 0 ? 0.0 : (2.0 * context.RandomGenerator.NextDouble() - 1.0) * footprintVariance;
                jitteredRing[i] = new Vector3D(v.X + jx, v.Y + jy, baseHeight + height * heightScale);
            }
            // The closing vertex was jittered on its own, so it is set back to the first vertex to
            // keep the ring closed. Without this the last wall would end away from its start and
            // the roof outline would not close.
            jitteredRing[jitteredRing.Length - 1] = jitteredRing[0];
            
            // Released only when it was taken, matching the condition of the Enter above.
            if (footprintVariance > 0.0) System.Threading.Monitor.Exit(context.RandomGenerator);


            // build up the buildings
            int vertexIndexOffset = facadeMesh.Vertices.Count;
            // Vertex 2i is the bottom and 2i+1 the top of wall corner i. The two triangles join
            // corner i to corner i+1, and the final corner adds no triangles because it repeats
            // the first.
            for (int i = 0; i < jitteredRing.Length; ++i) {
                Vector3D v = jitteredRing[i];
                // bottom vertex
                facadeMesh.Vertices.Add(new Coordinates(v.X, v.Y, baseHeight));
                // upper vertex
                facadeMesh.Vertices.Add(new Coordinates(v.X, v.Y, v.Z));
                // calculate horizontal offsets from coordinate (different approach to OGC rendering)
                float texS = -texs[i];
                // Bottom vertices take the atlas row's lower T and top vertices its upper T, so
                // each wall shows exactly its facade image's band of the atlas.
                facadeMesh.TexCoords.Add(new Coordinates(texS, minTexT, 0.0));                     
                facadeMesh.TexCoords.Add(new Coordinates(texS, maxTexT, 0.0));                     
               
                if (i < jitteredRing.Length - 1) {
                    // triangle 1
                    facadeMesh.Indices.Add(vertexIndexOffset + i * 2);
                    facadeMesh.Indices.Add(vertexIndexOffset + i * 2 + 1);
                    facadeMesh.Indices.Add(vertexIndexOffset + i * 2 + 2);
                    // triangle 2
                    facadeMesh.Indices.Add(vertexIndexOffset + i * 2 + 2);
                    facadeMesh.Indices.Add(vertexIndexOffset + i * 2 + 1);
                    facadeMesh.Indices.Add(vertexIndexOffset + i * 2 + 3);
                }                    
            }
            // triangulate roof (the center of gravity might be not in the polygon)
            Vector3D[] roofVerts = Triangulator.Polygon(jitteredRing);
            // Roof vertices are added without indices, in the order the triangulator returns them.
            foreach (Vector3D vert in roofVerts)
                roofMesh.Vertices.Add(new Coordinates(vert.X, vert.Y, vert.Z));

            // Roof texture coordinates are added only with a roof image tile. Each roof vertex
            // maps to its position in the tile image, found from the offset between the local
            // origin and the tile's origin divided by the tile's size in cell units.
            if (roofImageTile != null) {
                Vector3D toLocalRoofImageOrigin = localOrigin - roofImageTile.GeoOrigin;
                Vector3D invRoofImageSize = 1.0 / (roofImageTile.CellSize *
                   new Vector3D(roofImageTile.Image.Width, roofImageTile.Image.Height, 0.0));
                foreach (Vector3D vert in roofVerts){
                    Vector3D texCoord = (vert + toLocalRoofImageOrigin) * invRoofImageSize;
                    // V is flipped so that higher Y values map to lower V values in the roof
                    // image.
                    roofMesh.TexCoords.Add(new Coordinates(texCoord.X, 1.0-texCoord.Y, 0.0));
                }
            }
        }


        /// <summary>
        /// The lowest terrain height under any vertex of any ring, so the building's foot never
        /// floats above the ground on a slope.
        /// </summary>
        private double CalculateBaseHeight(IPolygon poly, HeightExtractor heightExtractor) {
            double baseHeight = CalculateBaseHeight(poly.ExteriorRing.Vertices, heightExtractor);
            foreach (ILineString item in poly.InteriorRings) {
                LineString ring = (LineString)item;
                baseHeight = Math.Min(baseHeight,
                    CalculateBaseHeight(ring.Vertices, heightExtractor));
            }
            return baseHeight;
        }
        

        /// <summary>
        /// Calulcate base height of polygon by finding lowest ground point</summary>
        /// <param name="vertices">Vertices of the polygon</param>
        /// <param name="heightExtractor">Instance of a height extractor</param>
        /// <returns>Height at lowest ground point</returns>
        private double CalculateBaseHeight(Vector3D[] vertices, HeightExtractor heightExtractor) {
            // An empty vertex array returns double.MaxValue, which the minimum in the caller then
            // ignores for that ring.
            double baseHeight = double.MaxValue;
            foreach (Vector3D vert in vertices) {
                baseHeight = Math.Min(baseHeight, heightExtractor.Height(vert));
            }
            return baseHeight;
        }

        
        /// <summary>
        /// Create an extruded KML polygon that represents a building</summary>
        /// <param name="context">Context in which KML polygons will be created</param>
        /// <param name="feature">Instance of an feature holding the polygon outline</param>
        /// <returns>KML Polygon</returns>
        private Polygon CreatePolygon(CreationContext context, IFeature feature, IPolygon gPoly) {
            // Extrude makes the viewer draw walls from the raised outline down to the ground.
            // ConvertPolygon returns null for an exterior ring of fewer than three vertices, and
            // the null is passed on unchanged.
            double buildingHeight = BuildingHeight(context, feature);
            Polygon polygon = ConvertPolygon(gPoly, buildingHeight, 
                IsAbsoluteHeight);
            if (polygon != null)
                polygon.Extrude = true;
            return polygon;
        }


        /// <summary>
        /// Create KML polygons that represent a building consisting of several parts</summary>
        /// <param name="context">Context in which KML polygons will be created</param>
        /// <param name="feature">Instance of an feature holding the polygon outline</param>
        /// <returns>KML multi geometry</returns>
        private MultiGeometry CreateMultiPolygon(CreationContext context, IFeature feature, IMultiPolygon gMultiPoly)
        {
            double buildingHeight = BuildingHeight(context, feature);
            // Evaluated per feature, default true. It moves the parts of one feature together, not
            // each part on its own.
            bool dropToTerrain = feature.Attributes.FormatAsBool(FormatDropToTerrain, true);
            
            MultiGeometry multiPoly = new MultiGeometry();
            multiPoly.AltitudeMode = IsAbsoluteHeight ? AltitudeMode.Absolute : AltitudeMode.RelativeToGround;
            multiPoly.Extrude = false;
            multiPoly.Tessellate = true;

            // The lowest Z over all converted parts, read from each part's KML bounding box.
            double globalLowestPoint = double.MaxValue;
            foreach (IPolygon gPoly in gMultiPoly.MultiPolygons) {
                Polygon polygon = ConvertPolygon(gPoly, buildingHeight, 
                    IsAbsoluteHeight);
                if (polygon != null) {
                    multiPoly.Geometries.Add(polygon);
                    globalLowestPoint = Math.Min(globalLowestPoint, polygon.BoundingBox().Minimum.Z);
                }
            }

            // result must contain polygons
            if (multiPoly.Geometries.Count == 0) return null;

            // Every part is lowered by the same amount so the lowest part ends at zero. For
            // example, parts at 102 and 110 become 0 and 8. Nothing moves when the lowest point is
            // already 0.
            if (dropToTerrain && globalLowestPoint != 0.0) {
            // drop polygons to zero terrain height
                foreach (Polygon polygon in multiPoly.Geometries) {
                    DropPolygon(polygon, globalLowestPoint);
                }
            }
            
            return multiPoly;
        }
        

        /// <summary>
        /// Create node that represents a feature in an layer</summary>
        /// <param name="context">Context in which KML node will be created</param>
        /// <param name="feature">Instance of layer feature</param>
        /// <returns>Instance of a KML node</returns>
        private Placemark CreateNode(CreationContext context, IFeature feature) {
            // fetch and parse attributes
            Color polygonColor = feature.Attributes.FormatAsColor(FormatColor, new Color(255));
            // Each colour and width is evaluated from the feature's attributes, with the given
            // defaults used when evaluation does not produce a value.
            Color outlineColor = feature.Attributes.FormatAsColor(FormatOutlineColor, new Color(128, 255));
            double outlineWidth = feature.Attributes.FormatAsDouble(FormatOutlineWidth, 2.0);

            // The FormatOutline result controls only the outline flag. Fill is always on.
            bool outline = feature.Attributes.FormatAsBool(FormatOutline, true);
            LineStyle lineStyle = new LineStyle();
            lineStyle.Color = new DrariMex.GalmeLio.KML.Color(outlineColor.Red, outlineColor.Green,
                outlineColor.Blue, outlineColor.Alpha);
            lineStyle.Width = outlineWidth;
            PolyStyle polyStyle = new PolyStyle();
            polyStyle.Color = new DrariMex.GalmeLio.KML.Color(polygonColor.Red, polygonColor.Green,
                polygonColor.Blue, polygonColor.Alpha);
            polyStyle.Fill = true;
            polyStyle.Outline = outline;
            Style style = new Style();
            style.LineStyle = lineStyle;
            style.PolyStyle = polyStyle;

            // create node to represent the features
            Placemark placemark = new Placemark();
            placemark.Visibility = true;
            placemark.StyleSelector = style;
                
            // add feature properties
            CreateFeatureProperties(context, placemark, feature.Attributes);

            // return placemark containing node representing the geometry collection
            return placemark;
        }


        /// <summary>
        /// Drop shift coordinates of linear rings so that all the are relative
        /// to a base height of zero</summary>
        /// <param name="poly">Instance of a KML polygon object</param>
        /// <param name="lowest">Lowest point in the rings</param>
        private static void DropPolygon(Polygon poly, double lowest) {
            // Boundaries are replaced with shifted copies, not changed in place.
            poly.OuterBoundary = DropLinearRing(poly.OuterBoundary, lowest);
            for (int i = 0; i < poly.InnerBoundaries.Count; i++) {
                poly.InnerBoundaries[i] = DropLinearRing(poly.InnerBoundaries[i], lowest);
            }
        }


        /// <summary>
        /// Drop (i.e. shift) coordinates of linear ring down by value</summary>
        /// <param name="ring">Instance of a KML linear ring</param>
        /// <param name="value">Value by which coordinates will get dropped</param>
        /// <returns>Instance of a KML linear ring</returns>
        private static LinearRing DropLinearRing(LinearRing ring, double value) {
            // Builds a new ring with every Z lowered by value. X and Y are copied unchanged.
            LinearRing ring2 = new LinearRing();
            ring2.Coordinates.Capacity = ring.Coordinates.Count;
            foreach (Coordinates coord in ring.Coordinates) {
                ring2.Coordinates.Add(new Coordinates(
                    coord.X, coord.Y, coord.Z - value));
            }
            return ring2;
        }


        /// <summary>
        /// Convert feature polygon to KML polygon</summary>
        /// <param name="gPoly">Instance of a polygon geometry</param>
        /// <param name="buildingHeight">Height of building. If this parameter is less or equal zero 
        /// the geometry's height will be used.</param>
        /// <returns>KML Polygon</returns>
        private Polygon ConvertPolygon(IPolygon gPoly, double buildingHeight, bool absoluteHeight) {
            Polygon polygon = new Polygon();
            polygon.OuterBoundary = ConvertLinearRing(gPoly.ExteriorRing, buildingHeight);
            // A polygon whose exterior ring has too few vertices yields null. Interior rings with
            // too few vertices are simply left out.
            if (polygon.OuterBoundary == null) return null;
            foreach (ILineString res in gPoly.InteriorRings) {
                LineString ring = (LineString)res;
                LinearRing linearRing = ConvertLinearRing(ring, buildingHeight);
                if (linearRing != null) polygon.InnerBoundaries.Add(linearRing);
            }
            polygon.AltitudeMode = absoluteHeight ? AltitudeMode.Absolute : AltitudeMode.RelativeToGround;
            polygon.Extrude = false;
            polygon.Tessellate = true;
            return polygon;
        }


        /// <summary>
        /// Convert polygon ring to KML ring</summary>
        /// <param name="gRing">Instance of a ring</param>
        /// <param name="buildingHeight">Height of building. If this parameter is less or equal zero 
        /// the geometry's height will be used.</param>
        /// <returns>KML ring representation of the ring</returns>
        private LinearRing ConvertLinearRing(ILineString gRing, double buildingHeight) {
            // Fewer than three vertices cannot form a ring, so null is returned.
            Vector3D[] verts = gRing.Vertices;
            if (verts.Length < 3) return null;
            LinearRing linearRing = new LinearRing();
            // Vertices are read in reverse, so the KML ring winds opposite to the source ring.
            for (int i = verts.Length - 1; i >= 0; i--) {
                Vector3D v = verts[i];
                // Example: building height 10 with HeightScale 1.5 puts every vertex at 15. With
                // no positive building height, each vertex's own Z is scaled instead.
                double height = buildingHeight > 0 ? buildingHeight : v.Z;
                linearRing.Coordinates.Add(new Coordinates(
                    v.X, v.Y, height * HeightScale));
            }
            // Repeats the first coordinate so the KML ring is explicitly closed.
            linearRing.Coordinates.Add(linearRing.Coordinates[0]);
            return linearRing;
        }


        /// <summary>
        /// Calculate building height from attributes or cache</summary>
        /// <param name="context">Context</param>
        /// <param name="feature">Instance of a feature</param>
        /// <returns>Height that was determined from format expressions</returns>
        private double BuildingHeight(CreationContext context, IFeature feature)
        {
            // The whole calculation runs under one lock, so a feature's height is computed and
            // stored only once even when tiles run in parallel. Locks are always taken in the
            // order height cache, variance table, random generator.
            lock (m_feature2height)
            {
                if (m_feature2height.ContainsKey(feature))
                {
                    return m_feature2height[feature];
                }
                else
                {
                    // A missing or failed expression gives -1. A non-positive result later means
                    // the geometry's own Z values are used.
                    double height = feature.Attributes.FormatAsDouble(FormatHeight, -1.0);

                    if (FormatHeight != null && !feature.Attributes.GetFormatSuccess())
                        context.Log(MSGTYPE.WARNING, "Blockbuilding {0}: Evaluation of FormatHeight {1} failed. Reset to default value -1", this.DataUrl, FormatHeight);

                    // The offset is added before variance is applied, so the random factor scales
                    // the offset as well.
                    height += feature.Attributes.FormatAsDouble(FormatHeightOffset, 0.0);
                    double heightVariance = feature.Attributes.FormatAsDouble(FormatHeightVariancePercent, 0.0);

                    if (FormatHeightVariancePercent != null && !feature.Attributes.GetFormatSuccess())
                        context.Log(MSGTYPE.WARNING, "Blockbuilding {0}: Evaluation of FormatHeightVariancePercent {1} failed. Reset to default value 0.0", this.DataUrl, FormatHeightVariancePercent);

                    // The variance becomes a factor in [1 - v, 1 + v). For example, v = 0.1 and a
                    // random draw of 0.25 give 0.1 × (0.5 - 1) = -0.05, so a 20 m building becomes
                    // 19 m.
                    if (heightVariance > 0.0)
                    {
                        string id = feature.Attributes.Format(FormatObjectID);
                        // Features with the same non-empty object ID reuse the stored factor, so
                        // all features of one object get the same variance.
                        if (id != null && id.Length > 0)
                        {
                            lock (s_id2variance)
                            {
                                if (s_id2variance.ContainsKey(id))
                                {
                                    heightVariance = s_id2variance[id];
                                }
                                else
                                {
                                    lock (context.RandomGenerator)
                                        heightVariance *= 2.0 * context.RandomGenerator.NextDouble() - 1.0;
                                    // What is stored is the already randomized fraction, not the
                                    // configured variance, so later features with this ID skip the
                                    // draw.
                                    s_id2variance.Add(id, heightVariance);
                                }
                            }
                        }
                        else
                            lock (context.RandomGenerator)
                                heightVariance *= 2.0 * context.RandomGenerator.NextDouble() - 1.0;
                        height *= 1.0 + heightVariance;
                    }
                    // Stored whether or not variance was applied, so later calls for this feature
                    // return immediately.
                    m_feature2height.Add(feature, height);
                    return height;
                }                
            }
        }

        /// <summary>
        /// Static, so it is shared by every BlockBuildings instance in the process and keeps its
        /// entries across runs. Access is always serialized by locking the dictionary itself.
        /// </summary>
        private static Dictionary<string, double> s_id2variance = new Dictionary<string, double>();

        /// <summary>
        /// Get next power of two</summary>
        /// <param name="a">Integer</param>
        /// <returns>x|x = 2^n && x >= a</returns> 
        private static int NextPow2(int a) {
            // Returns 1 for any input of 1 or less. 700 gives 1024, and an exact power such as 512
            // is returned unchanged.
            int result = 1;
            while (result < a)
                result *= 2;
            return result;
        }



        #endregion

    }
}
