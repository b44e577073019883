/*
 * Turns each selected line or multi-line feature of a layer into KML line strings and merges them
 * into shared placemarks by style. CreateData walks the features, generalizes and reprojects each
 * part, and builds coordinates with a scaled height that is never negative. CreateNodeLookupName
 * joins the feature's formatted style settings into a key. The first line with a new key creates a
 * folder holding one placemark with an empty MultiGeometry and the style from CreateNode. Every
 * later line with the same key is appended to that geometry.
 */
using System;
using System.Collections.Generic;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.Core;
using System.ComponentModel;
using DrariMex.GalmeLio.Data.Util;

namespace DrariMex.GalmeLio.KMLCreator {
    /// <summary>
    /// Overrides validateInputData, CreateData and CreateNodeLookupName of Geometries. Most
    /// settings are format strings evaluated against each feature's attributes, so one layer's
    /// features can differ in color, width, height and extrusion.
    /// </summary>
    public class Lines : Geometries {
        /// <summary>
        /// Multiplies every formatted height in CreateData; at 1 heights pass through unchanged.
        /// </summary>
        private double m_heightScale = 1;
        private string m_formatExtrude = "true";
        private string m_formatOutline = "true";
        private string m_formatLineWidth = "2.0";
        private string m_formatLineColor = "ff808080";
        private string m_formatFillColor = "ffffffff";
        /// <summary>
        /// Bool-like settings are kept as strings so they can be formatted from attributes and then
        /// read per feature through FormatAsBool.
        /// </summary>
        private string m_formatFillColorAsRandom = "false";
        private string m_formatLineColorAsRandom = "false";
        /// <summary>
        /// Has no default; CreateData passes the vertex's own Z as the fallback argument when
        /// formatting it.
        /// </summary>
        private string m_formatHeight;
        /// <summary>
        /// A plain bool applied to the whole layer: true selects absolute altitude, false
        /// relativeToGround, for every line string.
        /// </summary>
        private bool m_isAbsoluteHeight;
        /// <summary>
        /// Handed to Simplifier.PolyLine as the threshold for every line part; validated as a
        /// positive double.
        /// </summary>
        private double m_generalizationThreshold = 0;

        [Category("Height")]
        public string FormatHeight {
            get { return m_formatHeight; }
            set { m_formatHeight = value; }
        }

        [DefaultValue(1.0)]
        [TypeConverter(typeof(PositiveDoubleZeroExcludedConv))]
        [Category("Height")]
        public double HeightScale {
            get { return m_heightScale; }
            set { m_heightScale = value; }
        }

        [TypeConverter(typeof(FormatableBool))]
        [Category("Height")]
        [DefaultValue("true")]
        public string FormatExtrude {
            get { return m_formatExtrude; }
            set { m_formatExtrude = value; }
        }

        [DefaultValue(false)]
        [Category("Height")]
        public bool IsAbsoluteHeight {
            get { return m_isAbsoluteHeight; }
            set { m_isAbsoluteHeight = value; }
        }
                
        [Category("Input data")]
        [TypeConverter(typeof(PositiveDoubleConv))]
        [DefaultValue(0.0)]
        public double GeneralizationThreshold { 
            get { return m_generalizationThreshold; }
            set { m_generalizationThreshold = value; }
        }

        [Category("Appearance")]
        [DefaultValue("true")]
        [TypeConverter(typeof(FormatableBool))]
        public string FormatOutline {
            get { return m_formatOutline; }
            set { m_formatOutline = value; }
        }

        [DefaultValue("2.0")]
        [Category("Appearance")]
        public string FormatLineWidth {
            get { return m_formatLineWidth; }
            set { m_formatLineWidth = value; }
        }

        [DefaultValue("ff808080")]
        [Category("Appearance")]
        public string FormatLineColor {
            get { return m_formatLineColor; }
            set { m_formatLineColor = value; }
        }

        [DefaultValue("ffffffff")]
        [Category("Appearance")]
        public string FormatFillColor {
            get { return m_formatFillColor; }
            set { m_formatFillColor = value; }
        }

        [DefaultValue("false")]
        [TypeConverter(typeof(FormatableBool))]
        [Category("Appearance")]
        public string FormatFillColorAsRandom
        {
            get { return m_formatFillColorAsRandom; }
            set { m_formatFillColorAsRandom = value; }
        }

        [DefaultValue("false")]
        [TypeConverter(typeof(FormatableBool))]
        [Category("Appearance")]
        public string FormatLineColorAsRandom
        {
            get { return m_formatLineColorAsRandom; }
            set { m_formatLineColorAsRandom = value; }
        }

        /// <summary>
        /// Every check runs even after an earlier one fails, and the method returns false if any of
        /// them failed. The checks cover this class's settings plus the inherited name,
        /// description, folder, snippet, visibility, selection and time formats.
        /// </summary>
        protected override bool validateInputData(CreationContext context, ILayer layer) {
            bool error = false;

            if(!validateFormatableColor(context, layer, "FormatFillColor"))
                error = true;

            if (!validateFormatableBool(context, layer, "FormatFillColorAsRandom"))
                error = true;

            if (!validateFormatableColor(context, layer, "FormatLineColor"))
                error = true;

            if (!validateFormatableBool(context, layer, "FormatLineColorAsRandom"))
                error = true;

            if (!validateFormatablePositiveDouble(context, layer, "FormatLineWidth", false))
                error = true;

            if(!validateFormatableBool(context, layer, "FormatOutline"))
                error = true;

            if (!validateFormatableString(context, layer, "FormatDescription"))
                error = true;

            if (!validateFormatableString(context, layer, "FormatFolder"))
                error = true;

            if (!validateFormatableString(context, layer, "FormatName"))
                error = true;

            if (!validateFormatableString(context, layer, "FormatSnippet"))
                error = true;

            if(!validateFormatableBool(context, layer, "FormatVisibleOnLoad"))
                error = true;

            if (!validateFormatableBool(context, layer, "FormatExtrude"))
                error = true;

            if (!validateFormatableDouble(context, layer, "FormatHeight"))
                error = true;

            if (!validatePositiveDouble(context, layer, "HeightScale"))
                error = true;

            if (!validatePositiveDouble(context, layer, "GeneralizationThreshold"))
                error = true;

            if (!validateFormatableBool(context, layer, "FormatSelected"))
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
        /// Groups line parts into placemarks through the nodes dictionary. Features that fail
        /// selection or carry other geometry types are skipped.
        /// </summary>
        protected override void CreateData(CreationContext context, ILayer layer, ISpatialReferenceTransformation wgs84Transform) {
            context.Log(MSGTYPE.INFO, "Analysing features: {0}", layer.Features.Length);
            validateInputData(context, layer);

            // Maps a style key to the folder holding that key's one placemark. It lives only for
            // this call, so grouping never spans two layers.
            Dictionary<string, Folder>  nodes = new Dictionary<string, Folder>();

            using (Progress iterationProgress = new Progress("iterating over features", layer.Features.Length)) {
                for (int i = 0; i < layer.Features.Length; i++) {
                    iterationProgress.Update(i);
                    IFeature feature = layer.Features[i];

                    // True is passed as the fallback, so a feature is kept when FormatSelected
                    // gives no usable value.
                    if (!feature.Attributes.FormatAsBool(this.FormatSelected, true))
                        continue;

                    // A single line string becomes a one-element array, and a multi-line string
                    // contributes all of its parts. Any other geometry leaves the array null, and
                    // the feature is skipped.
                    ILineString[] lineStrings = null;
                    ILineString ls = feature.Geometry as ILineString;
                    if (ls != null) {
                        lineStrings = new ILineString[1] { ls };
                    }
                    IMultiLineString mls = feature.Geometry as IMultiLineString;
                    if (mls != null) {
                        lineStrings = mls.MultiLineStrings;
                    }
                    if (lineStrings == null)
                        continue;

                    foreach (ILineString lineString in lineStrings) {
                        // The simplified vertices replace the feature's own before the transform
                        // runs. This alters the feature object, and the threshold is measured in
                        // the layer's source coordinate units, not in WGS84.
                        lineString.Vertices = Simplifier.PolyLine(lineString.Vertices, GeneralizationThreshold);
                        lineString.Transform(wgs84Transform);
                        DrariMex.GalmeLio.KML.LineString lineStringKML = new DrariMex.GalmeLio.KML.LineString();
                        foreach (DrariMex.GalmeLio.Core.Vector3D v in lineString.Vertices) {
                            // The formatted height is multiplied by HeightScale and then clamped
                            // at 0 on the next line. For example, a formatted 12.5 with scale 2
                            // gives 25, and -3 gives 0.
                            double height = feature.Attributes.FormatAsDouble(this.FormatHeight, v.Z) * HeightScale;
                            lineStringKML.Coordinates.Add(new DrariMex.GalmeLio.KML.Coordinates(v.X, v.Y, Math.Max(height, 0.0)));
                        }
                        
                        lineStringKML.AltitudeMode = IsAbsoluteHeight ? DrariMex.GalmeLio.KML.AltitudeMode.Absolute : DrariMex.GalmeLio.KML.AltitudeMode.RelativeToGround;
                        
                        // Extrusion is read per feature, so it is not part of the grouping key;
                        // lines in one placemark can differ in extrusion.
                        lineStringKML.Extrude = feature.Attributes.FormatAsBool(FormatExtrude, true);
                        lineStringKML.Tessellate = true;

                        // Features that share all the style settings in the key share one folder
                        // and one placemark.
                        string nodeName = CreateNodeLookupName(feature);
                        // On the first use of a key the folder is created and given a fresh
                        // placemark. That placemark's style and properties come from this feature
                        // only.
                        if (!nodes.ContainsKey(nodeName)) {
                            Folder folder = context.CreateFolder(nodeName);
                            nodes[nodeName] = folder;

                            Placemark node = CreateNode(context, feature);
                            node.Visibility = true;

                            context.AddToFolder(folder, node);
                        }
                        // Reads the placemark back as the folder's first feature, where the lookup
                        // expects the one added when the key was new. The cast matches the
                        // MultiGeometry that CreateNode assigns.
                        Placemark placemarktoInsert = nodes[nodeName].Features[0] as Placemark;
                        MultiGeometry multigeo = placemarktoInsert.Geometry as MultiGeometry;
                        multigeo.Geometries.Add(lineStringKML);
                    }
                }//end for each feature
            } 
        }

        /// <summary>
        /// Appends the fill color, random-fill flag, outline flag, line color, random-line flag and
        /// line width, each formatted for the feature, to the base key with '-' between them.
        /// Features whose width formats to '2.0' and '3' land in two separate groups. Height and
        /// extrusion are left out because they are set per line string.
        /// </summary>
        protected override string CreateNodeLookupName(IFeature feature) {
            return base.CreateNodeLookupName(feature) + "-" + feature.Attributes.Format(this.FormatFillColor) + "-" + feature.Attributes.Format(this.FormatFillColorAsRandom.ToString()) + "-" + feature.Attributes.Format(this.FormatOutline.ToString()) + "-" + feature.Attributes.Format(this.FormatLineColor) + "-" + feature.Attributes.Format(this.FormatLineColorAsRandom.ToString()) + "-" + feature.Attributes.Format(this.FormatLineWidth);
        }

        /// <summary>
        /// Builds the shared placemark for one style key. Fill settings go into a PolyStyle. Line
        /// color and width go into a LineStyle only when outline is on. The values taken from this
        /// feature match the others in the group because they form the key.
        /// </summary>
        private Placemark CreateNode(CreationContext context, IFeature feature) {
            // The second arguments are the fallbacks handed to the Format helpers: a color built
            // from 128 for the line, one built from 255 for the fill, and a width of 2.0.
            DrariMex.GalmeLio.Core.Color color = feature.Attributes.FormatAsColor(this.FormatLineColor, new DrariMex.GalmeLio.Core.Color(128));
            DrariMex.GalmeLio.Core.Color colorfill = feature.Attributes.FormatAsColor(this.FormatFillColor, new DrariMex.GalmeLio.Core.Color(255));
            double width = feature.Attributes.FormatAsDouble(this.FormatLineWidth, 2.0);

            DrariMex.GalmeLio.KML.PolyStyle polyStyle = new PolyStyle();
            polyStyle.Color = new DrariMex.GalmeLio.KML.Color(colorfill.Red, colorfill.Green, colorfill.Blue, colorfill.Alpha);
            polyStyle.ColorMode = feature.Attributes.FormatAsBool(this.FormatFillColorAsRandom, false) ? ColorMode.Random : ColorMode.Normal;
            // Fill is always switched on; only the outline depends on a setting.
            polyStyle.Fill = true;
            polyStyle.Outline = feature.Attributes.FormatAsBool(this.FormatOutline, true);

            DrariMex.GalmeLio.KML.Style style = new DrariMex.GalmeLio.KML.Style();
            style.PolyStyle = polyStyle;

            // Without outline no LineStyle is set, so the line color, width and random-line
            // settings have no visible effect, although they still split the grouping key.
            if (polyStyle.Outline) {
                style.LineStyle = new LineStyle(new DrariMex.GalmeLio.KML.Color(color.Red, color.Green, color.Blue, color.Alpha), width);
                style.LineStyle.ColorMode = feature.Attributes.FormatAsBool(this.FormatLineColorAsRandom, false) ? ColorMode.Random : ColorMode.Normal;
            }

            Placemark pm = new Placemark();
            pm.StyleSelector = style;
            // Starts as an empty MultiGeometry; CreateData fills it with every line string that
            // shares this key.
            pm.Geometry = new MultiGeometry();
            // Name, description, time and visibility for the whole group come from the feature
            // that created it.
            CreateFeatureProperties(context, pm, feature.Attributes);

            return pm;
        }
    }
}
