/*
 * Converts each selected point or multipoint feature of a layer into placemarks, one per point,
 * and files them into folders. CreateData walks the features and evaluates the per-feature format
 * strings held in the properties below against each feature's attributes. It computes height and
 * label scale, transforms the point into the output reference system, and hands the placemark to
 * the shared CreationContext, which builds the tilde-separated folder path and adds the placemark
 * under a lock. Points whose computed height is negative are dropped without a log entry.
 */
using System;
using System.ComponentModel;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KML;

namespace DrariMex.GalmeLio.KMLCreator
{
    public class PointsOfInterest : Geometries
    {
        #region Properties

        /// <summary>
        /// Format string evaluated per feature to a height; CreateData passes the point's own Z as
        /// the default value for this lookup, and the result is then multiplied by HeightScale.
        /// </summary>
        [Category("Height")]
        public string FormatHeight
        {
            get { return m_formatHeight; }
            set { m_formatHeight = value; }
        }

        /// <summary>
        /// Multiplier applied to every computed height of this layer, checked by
        /// validatePositiveDouble in validateInputData; for example an attribute height of 20 with
        /// a scale of 1.5 gives 30.
        /// </summary>
        [Category("Height")]
        [DefaultValue(1.0)]
        [TypeConverter(typeof (PositiveDoubleZeroExcludedConv))]
        public double HeightScale
        {
            get { return m_heightScale; }
            set { m_heightScale = value; }
        }

        /// <summary>
        /// Evaluated per feature as a boolean, with true passed as the default, and copied into the
        /// Extrude flag of the placemark's point.
        /// </summary>
        [TypeConverter(typeof (DrariMex.GalmeLio.Core.FormatableBool))]
        [Category("Height")]
        [DefaultValue("true")]
        public string FormatExtrude
        {
            get { return m_formatExtrude; }
            set { m_formatExtrude = value; }
        }


        /// <summary>
        /// Chooses the altitude mode for every placemark of this layer: true gives absolute and
        /// false gives relativeToGround, while the same computed height is used in either case.
        /// </summary>
        [Category("Height")]
        [DefaultValue(false)]
        public bool IsAbsoluteHeight
        {
            get { return m_isAbsoluteHeight; }
            set { m_isAbsoluteHeight = value; }
        }


        /// <summary>
        /// Evaluated per feature with 1.0 passed as the default, then multiplied by LabelSizeScale
        /// to give the label style's scale; an attribute value of 2 with a scale of 0.5 gives 1.
        /// </summary>
        [DefaultValue("1.0")]
        [Category("Label")]
        public string FormatLabelSize
        {
            get { return m_formatLabelSize; }
            set { m_formatLabelSize = value; }
        }

        [DefaultValue(1.0)]
        [TypeConverter(typeof (PositiveDoubleZeroExcludedConv))]
        [Category("Label")]
        public double LabelSizeScale
        {
            get { return m_labelSizeScale; }
            set { m_labelSizeScale = value; }
        }

        /// <summary>
        /// Evaluated per feature to an icon reference; an empty or null result leaves the style
        /// without an IconStyle, and a non-empty one is checked against the output directory in
        /// CreateData.
        /// </summary>
        [DefaultValue("")]
        [Category("Label")]
        public string FormatLabelIcon
        {
            get { return m_formatLabelIcon; }
            set { m_formatLabelIcon = value; }
        }

        /// <summary>
        /// Evaluated per feature and copied into the placemark's Address as it comes out.
        /// </summary>
        [DefaultValue("")]
        [Category("Misc")]
        public string FormatAddress
        {
            get { return m_formatAddress; }
            set { m_formatAddress = value; }
        }

        #endregion

        #region Override members

        /// <summary>
        /// Every one of the sixteen checks runs even after an earlier one fails, because each
        /// failure only sets the flag; the method returns true only when all of them pass.
        /// </summary>
        protected override bool validateInputData(CreationContext context, ILayer layer)
        {
            bool hasError = false;
            if (!validateFormatableString(context, layer, "FormatDescription"))
                hasError = true;
            if (!validateFormatableString(context, layer, "FormatFolder"))
                hasError = true;
            if (!validateFormatableString(context, layer, "FormatName"))
                hasError = true;
            if (!validateFormatableString(context, layer, "FormatSnippet"))
                hasError = true;
            if (!validateFormatableBool(context, layer, "FormatVisibleOnLoad"))
                hasError = true;
            if (!validateFormatableBool(context, layer, "FormatExtrude"))
                hasError = true;
            if (!validateFormatablePositiveDouble(context, layer, "FormatHeight"))
                hasError = true;
            if (!validatePositiveDouble(context, layer, "HeightScale"))
                hasError = true;
            if (!validateFormatableString(context, layer, "FormatLabelIcon"))
                hasError = true;
            if (!validateFormatablePositiveDouble(context, layer, "FormatLabelSize"))
                hasError = true;
            if (!validatePositiveDouble(context, layer, "LabelSizeScale"))
                hasError = true;
            if (!validateFormatableString(context, layer, "FormatAddress"))
                hasError = true;
            if (!validateFormatableBool(context, layer, "FormatSelected"))
                hasError = true;
            if (!validateFormatableTime(context, layer, "FormatTimeFrom"))
                hasError = true;
            if (!validateFormatableTime(context, layer, "FormatTimeTo"))
                hasError = true;
            if (!validateFormatableTime(context, layer, "FormatTimeWhen"))
                hasError = true;
            return !hasError;
        }

        /// <summary>
        /// Walks the features in index order, updating the progress counter first. Features whose
        /// FormatSelected evaluates false, with true as the default, are skipped entirely. A point
        /// geometry becomes a one-element array and a multipoint contributes all its points; any
        /// other geometry leaves points null, so the feature yields nothing.
        /// </summary>
        protected override void CreateData(CreationContext context, ILayer layer, ISpatialReferenceTransformation wgs84Transform)
        {
            context.Log(MSGTYPE.INFO, "Analysing features: {0}", layer.Features.Length);
            validateInputData(context, layer);
            using (Progress progress = new Progress("iterating over features", layer.Features.Length))
            {
                for (int i = 0; i < layer.Features.Length; i++)
                {
                    progress.Update(i);
                    IFeature feature = layer.Features[i];
                    if (feature.Attributes.FormatAsBool(FormatSelected, true))
                    {
                        IPoint[] points = null;
                        IPoint point = feature.Geometry as IPoint;
                        if (point != null)
                            points = new IPoint[] { point };
                        IMultiPoint multiPoint = feature.Geometry as IMultiPoint;
                        if (multiPoint != null)
                            points = multiPoint.MultiPoints;
                        if (points != null)
                        {
                            foreach (IPoint p in points)
                            {
                                // The height comes from the untransformed Z, read before the
                                // reference-system change below, and is then scaled. A negative
                                // result, such as an attribute value of -5 at scale 2 giving -10,
                                // drops this point, while zero is kept.
                                double height = feature.Attributes.FormatAsDouble(FormatHeight, p.Coordinates.Z) * HeightScale;
                                if (height >= 0)
                                {
                                    // X and Y for the KML coordinates are read from p after this
                                    // call; only the height keeps its pre-transform value.
                                    p.Transform(wgs84Transform); // SR to KML SR
                                    DrariMex.GalmeLio.KML.Point kmlPoint = new DrariMex.GalmeLio.KML.Point
                                                                        {
                                                                            Coordinates =
                                                                                new Coordinates(p.Coordinates.X,
                                                                                                p.Coordinates.Y,
                                                                                                height),
                                                                            AltitudeMode = (IsAbsoluteHeight)
                                                                                               ? AltitudeMode.Absolute
                                                                                               :
                                                                                                   AltitudeMode.
                                                                                                   RelativeToGround,
                                                                            Extrude =
                                                                                feature.Attributes.FormatAsBool(
                                                                                    FormatExtrude, true)
                                                                        };

                                    // A fresh Style and LabelStyle are built for every placemark,
                                    // so no two placemarks share a style object.
                                    LabelStyle labelStyle = new LabelStyle();
                                    labelStyle.Scale = feature.Attributes.FormatAsDouble(FormatLabelSize, 1.0) * LabelSizeScale;
                                    Style pointStyle = new Style();
                                    pointStyle.LabelStyle = labelStyle;

                                    Placemark placemark = new Placemark();
                                    CreateFeatureProperties(context, placemark, feature.Attributes);
                                    var icon = feature.Attributes.Format(FormatLabelIcon);
                                    if (icon != null && icon.Length > 0)
                                    {
                                        IconStyle iconStyle = new IconStyle(new Icon(icon));
                                        pointStyle.IconStyle = iconStyle;
                                    }
                                    // The existence check joins the output directory and the icon
                                    // with a backslash, so the icon is taken as a path relative to
                                    // where the output is written. Values starting with "http:" in
                                    // any case are not checked. A missing file only produces the
                                    // warning; the icon style set above stays.
                                    if (!string.IsNullOrEmpty(icon)
                                        && !System.IO.File.Exists(context.OutputDir + "\\" + icon)
                                        && !icon.ToLower().StartsWith("http:"))
                                    {
                                        context.Log(MSGTYPE.WARNING, "File {0} for FormatLabelIcon doesn't exists.", icon);
                                    }
                                    placemark.Address = feature.Attributes.Format(FormatAddress);
                                    placemark.Geometry = kmlPoint;
                                    placemark.StyleSelector = pointStyle;
                                    // A null or empty folder result puts the placemark in the root
                                    // folder; otherwise the tilde-separated path is found or
                                    // created under the context's lock.
                                    var folder = context.CreateFolder(feature.Attributes.Format(FormatFolder));
                                    context.AddToFolder(folder, placemark);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Initial values match the DefaultValue attributes above, because those attributes do not
        /// set the fields themselves; FormatHeight has no default and starts null.
        /// </summary>
        private double m_heightScale = 1.0;
        private string m_formatHeight;
        private string m_formatExtrude = "true";
        private string m_formatLabelSize = "1.0";
        private double m_labelSizeScale = 1.0;
        private string m_formatLabelIcon = "";
        private string m_formatAddress = "";
        private bool m_isAbsoluteHeight = false;

        #endregion
    }
}
