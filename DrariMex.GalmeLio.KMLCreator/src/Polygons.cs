/*
 * Turns the polygon and multipolygon features of an input layer into KML polygons grouped by
 * appearance. Each ring is simplified, transformed to WGS84 and given heights from the formattable
 * height attribute. The base lookup name plus the appearance attributes form a grouping key. The
 * first feature with a new key creates a folder holding one placemark with that feature's style
 * and properties. Every polygon whose feature yields the same key is added to that placemark's
 * multi-geometry.
 */
using System;
using System.ComponentModel;

using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KML;

namespace DrariMex.GalmeLio.KMLCreator
{
	/// <summary>
	/// Creates KML polygons from the polygon features of the input layers
	/// </summary>
	public class Polygons : Geometries
	{
		#region private members

		#region formattable height attributes
		/// <summary>
		/// ConvertRing multiplies every vertex height by this before clamping the result at zero.
		/// </summary>
		double m_heightScale = 1;
		string m_formatHeight;
		/// <summary>
		/// The Format* fields hold format strings that are evaluated per feature against its
		/// attributes, not final values; the defaults are literals used as they stand.
		/// </summary>
		string m_formatExtrude = "true";
		bool m_isAbsoluteHeight;
		#endregion

		/// <summary>
		/// The threshold for the generalization of the input layers in pixel on the ground
		/// </summary>
		double m_generalizationThreshold = 0;

		#region formattable appearance properties
		/// <summary>
		/// Outline, width, colors and both random flags all go into the node lookup name. A
		/// difference in any of them therefore puts features into separate placemarks.
		/// </summary>
		string m_formatOutline = "true";
		string m_formatLineWidth = "2.0";
		string m_formatLineColor = "ff808080";
		string m_formatFillColor = "ffffffff";
		string m_formatFillColorAsRandom = "false";
		string m_formatLineColorAsRandom = "false";
		#endregion

		#endregion

		#region public properties

		#region Height
		/// <summary>
		/// The formattable height of the polygon vertices
		/// </summary>
		[Category("Height")]
		public string FormatHeight
		{
			get { return m_formatHeight; }
			set { m_formatHeight = value; }
		}
		/// <summary>
		/// The scale of the extruded height (default is 1)
		/// </summary>
		[DefaultValue(1.0)]
		[TypeConverter(typeof(PositiveDoubleZeroExcludedConv))]
		[Category("Height")]
		public double HeightScale
		{
			get { return m_heightScale; }
			set { m_heightScale = value; }
		}
		/// <summary>
		/// Wether or not to extrude the given heights
		/// </summary>
		[TypeConverter(typeof(FormatableBool))]
		[Category("Height")]
		[DefaultValue("true")]
		public string FormatExtrude
		{
			get { return m_formatExtrude; }
			set { m_formatExtrude = value; }
		}
		/// <summary>
		/// Wether or not to interpret the heights as absolute (sea level) or relative (ground level) heights
		/// </summary>
		[Category("Height")]
		[DefaultValue(false)]
		public bool IsAbsoluteHeight
		{
			// This is only consulted for extruded polygons; non-extruded ones are always clamped
			// to the ground.
			get { return m_isAbsoluteHeight; }
			set { m_isAbsoluteHeight = value; }
		}
		#endregion

		/// <summary>
		/// The threshold for the generalization of the input layers in pixel on the ground
		/// </summary>
		/// <example>
		/// A threshold of 2 means that all segments of the input line with an end-to-end distance smaller
		/// than two translate in the generalized output line in a single segment
		/// </example>
		[DefaultValue(0.0)]
		[Category("Input data"), TypeConverter(typeof(PositiveDoubleConv))]
		public double GeneralizationThreshold
		{
			get { return m_generalizationThreshold; }
			set { m_generalizationThreshold = value; }
		}

		#region Appearance
		/// <summary>
		/// Ouline or not
		/// </summary>
		[TypeConverter(typeof(FormatableBool))]
		[Category("Appearance")]
		[DefaultValue("true")]
		public string FormatOutline
		{
			get { return m_formatOutline; }
			set { m_formatOutline = value; }
		}
		/// <summary>
		/// The linewidth of the boundaries in pixels
		/// </summary>
		[DefaultValue("2.0")]
		[Category("Appearance")]
		public string FormatLineWidth
		{
			get { return m_formatLineWidth; }
			set { m_formatLineWidth = value; }
		}
		/// <summary>
		/// The color of the boundary line (prefered format: HTML-Notation (ABGR). e.g.: FF808080).
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("ff808080")]
		public string FormatLineColor
		{
			get { return m_formatLineColor; }
			set { m_formatLineColor = value; }
		}

		/// <summary>
		/// The fill color (prefered format: HTML-Notation (ABGR). e.g.: FFFFFF80).
		/// </summary>
		[Category("Appearance")]
		[DefaultValue("ffffffff")]
		public string FormatFillColor
		{
			get { return m_formatFillColor; }
			set { m_formatFillColor = value; }
		}
		/// <summary>
		/// When this evaluates to true, the fill uses the random color mode. It is part of the
		/// lookup key, so features that differ only here get separate placemarks.
		/// </summary>
		[TypeConverter(typeof(FormatableBool))]
		[DefaultValue("false")]
		[Category("Appearance")]
		public string FormatFillColorAsRandom
		{
			get { return m_formatFillColorAsRandom; }
			set { m_formatFillColorAsRandom = value; }
		}
		/// <summary>
		/// This works like the fill flag but for the outline, and it only takes effect when the
		/// outline is switched on.
		/// </summary>
		[TypeConverter(typeof(FormatableBool))]
		[DefaultValue("false")]
		[Category("Appearance")]
		public string FormatLineColorAsRandom
		{
			get { return m_formatLineColorAsRandom; }
			set { m_formatLineColorAsRandom = value; }
		}
		#endregion

		#endregion

		/// <summary>
		/// Validate input data
		/// </summary>
		/// <remarks>
		/// Eventual errors / conflicts are sent to the context's Log.
		/// </remarks>
		/// <param name="context">The creation context</param>
		/// <param name="layer">The layer</param>
		protected override bool validateInputData(CreationContext context, ILayer layer)
		{
			// Every check runs even after a failure, so one pass logs all problems. The method
			// returns true only when none of them failed.
			bool hasAnErrorOccured = false;

			#region check appearance attributes

			if (!validateFormatableColor(context, layer, "FormatFillColor"))
				hasAnErrorOccured = true;
			if (!validateFormatableBool(context, layer, "FormatFillColorAsRandom"))
				hasAnErrorOccured = true;

			if (!validateFormatableColor(context, layer, "FormatLineColor"))
				hasAnErrorOccured = true;
			if (!validateFormatableBool(context, layer, "FormatLineColorAsRandom"))
				hasAnErrorOccured = true;

			if (!validateFormatablePositiveDouble(context, layer, "FormatLineWidth", false))
				hasAnErrorOccured = true;

			if (!validateFormatableBool(context, layer, "FormatOutline"))
				hasAnErrorOccured = true;
			#endregion

			#region check basic attributes

			if (!validateFormatableString(context, layer, "FormatDescription"))
				hasAnErrorOccured = true;

			if (!validateFormatableString(context, layer, "FormatFolder"))
				hasAnErrorOccured = true;

			if (!validateFormatableString(context, layer, "FormatName"))
				hasAnErrorOccured = true;

			if (!validateFormatableString(context, layer, "FormatSnippet"))
				hasAnErrorOccured = true;

			if (!validateFormatableBool(context, layer, "FormatVisibleOnLoad"))
				hasAnErrorOccured = true;
			
			#endregion

			#region check height attributes

			if (!validateFormatableBool(context, layer, "FormatExtrude"))
				hasAnErrorOccured = true;

			if (!validateFormatablePositiveDouble(context, layer, "FormatHeight"))
				hasAnErrorOccured = true;

			if (!validatePositiveDouble(context, layer, "HeightScale"))
				hasAnErrorOccured = true;

			if(!validatePositiveDouble(context, layer, "GeneralizationThreshold"))
				hasAnErrorOccured=true;

			#endregion

			#region check time attributes

			if (!validateFormatableBool(context, layer, "FormatSelected"))
				hasAnErrorOccured = true;

			if (!validateFormatableTime(context, layer, "FormatTimeFrom"))
				hasAnErrorOccured = true;

			if (!validateFormatableTime(context, layer, "FormatTimeTo"))
				hasAnErrorOccured = true;

			if (!validateFormatableTime(context, layer, "FormatTimeWhen"))
				hasAnErrorOccured = true;

			#endregion

			return !hasAnErrorOccured;
		}
		
		/// <summary>
		/// Creates all the KML-Features
		/// </summary>
		/// <param name="context">The handling context</param>
		/// <param name="layer">The input data</param>
		/// <param name="wgs84Transform">Transformation to the WGS84 coordinate system</param>
		protected override void CreateData(CreationContext context, ILayer layer, ISpatialReferenceTransformation wgs84Transform)
		{
			// Validation only reports problems through the log; the features are processed below
			// either way.
			context.Log(MSGTYPE.INFO, "Analysing features: {0}", layer.Features.Length);

			// Validate the input data
			this.validateInputData(context, layer);

			// Here the Folder and the node name is stored
			System.Collections.Generic.Dictionary<string, Folder> dict = new System.Collections.Generic.Dictionary<string, Folder>();

			// The dictionary maps each lookup name to its folder for this call only, so grouping
			// never spans separate layers or calls.
			using (Progress progress = new Progress("iterating over features", layer.Features.Length))
			{
				// Iterate over each feature in the given layer
				for (int idx = 0; idx < layer.Features.Length; idx++)
				{
					progress.Update(idx);
					IFeature feature = layer.Features[idx];

					// Do nothing if this feature cannot be selected
					if (!feature.Attributes.FormatAsBool(FormatSelected, true))
						continue;

					// A single polygon becomes a one-element array and a multipolygon supplies its
					// parts. Any other geometry leaves the array null, and the feature contributes
					// nothing.
					IPolygon[] polygons = null;
					IPolygon polygon = feature.Geometry as IPolygon;
					if (polygon != null)
						polygons = new IPolygon[] { polygon };
					IMultiPolygon multiPolygon = feature.Geometry as IMultiPolygon;
					if (multiPolygon != null)
						polygons = multiPolygon.MultiPolygons;

					if (polygons != null)
					{
						foreach (IPolygon polyg in polygons)
						{
							#region generate the Polygon object

							// Convert the polgyon to a KML polygon
							KML.Polygon poly = new KML.Polygon();
							// ConvertRing assigns the simplified vertices back onto the ring it is
							// given, so the feature's own geometry is altered by this conversion.
							poly.OuterBoundary = ConvertRing(feature, polyg.ExteriorRing, wgs84Transform);
							foreach (ILineString ring in polyg.InteriorRings ?? new ILineString[0])
								poly.InnerBoundaries.Add(ConvertRing(feature, ring, wgs84Transform));

							// Extrusion falls back to true when FormatExtrude yields no value.
							// Without extrusion the polygon is clamped to the ground, whatever
							// heights its vertices carry.
							poly.Extrude = feature.Attributes.FormatAsBool(FormatExtrude, true);
							if (!poly.Extrude)
								poly.AltitudeMode = AltitudeMode.ClampToGround;
							else poly.AltitudeMode = IsAbsoluteHeight ? AltitudeMode.Absolute : AltitudeMode.RelativeToGround;

							poly.Tessellate = true;

							// Determine a lookup name from this feature
							string nodeLookupName = CreateNodeLookupName(feature);

							// Determine wether the folder already exists or if it has to be created
							if (!dict.ContainsKey(nodeLookupName))
							{
								// Only the first polygon with a new lookup name creates the folder
								// and its placemark. The style, name and description of that first
								// feature therefore stand for all later polygons with the same
								// key.
								Folder f = context.CreateFolder(nodeLookupName);
								dict[nodeLookupName] = f;

								Placemark p = CreateNode(context, feature);
								p.Visibility = true;
								context.AddToFolder(f, p);
							}

							// Get the corresponding folder
							Placemark placemark = dict[nodeLookupName].Features[0] as Placemark;
							MultiGeometry multiGeom = placemark.Geometry as MultiGeometry;
							multiGeom.Geometries.Add(poly);

							#endregion
						}
					}
				}
			}
		}

		/// <summary>
		/// Example: with base name "Roads" and each default format evaluating to itself, the key is
		/// "Roads-ffffffff-false-true-ff808080-false-2.0". A feature whose fill color evaluates
		/// differently gets its own folder and placemark.
		/// </summary>
		protected override string CreateNodeLookupName(IFeature feature)
		{
			// add some attributes to be evaluated to the basic node name used for style and template name creation
			return (base.CreateNodeLookupName(feature) +
				"-" + feature.Attributes.Format(FormatFillColor) +
				"-" + feature.Attributes.Format(FormatFillColorAsRandom.ToString()) +
				"-" + feature.Attributes.Format(FormatOutline.ToString()) +
				"-" + feature.Attributes.Format(FormatLineColor) +
				"-" + feature.Attributes.Format(FormatLineColorAsRandom.ToString()) +
				"-" + feature.Attributes.Format(FormatLineWidth));
		}

		/// <summary>
		/// Builds the shared placemark for one lookup key. Its style values come from the first
		/// feature of the group, with the fallbacks given here whenever a format does not evaluate.
		/// </summary>
		private KML.Placemark CreateNode(CreationContext context, IFeature feature)
		{
			// Evaluate style attributes
			Core.Color lineColor = feature.Attributes.FormatAsColor(FormatLineColor, new Core.Color(128));
			Core.Color fillColor = feature.Attributes.FormatAsColor(FormatFillColor, new Core.Color(255));
			double lineWidth = feature.Attributes.FormatAsDouble(FormatLineWidth, 2.0);

			// Create style for the lines
			PolyStyle polyStyle = new PolyStyle();
			polyStyle.Color = new KML.Color(fillColor.Red, fillColor.Green, fillColor.Blue, fillColor.Alpha);
			polyStyle.ColorMode = feature.Attributes.FormatAsBool(FormatFillColorAsRandom, false) ? DrariMex.GalmeLio.KML.ColorMode.Random : DrariMex.GalmeLio.KML.ColorMode.Normal;
			// Fill is always on; only the outline can be switched off.
			polyStyle.Fill = true;
			polyStyle.Outline = feature.Attributes.FormatAsBool(FormatOutline, true);

			Style style = new Style();
			style.PolyStyle = polyStyle;

			// A line style is attached only when the outline is on. Otherwise line color, width
			// and the random flag have no visible effect, though they still split the lookup key.
			if (polyStyle.Outline)
			{
				style.LineStyle = new LineStyle(new KML.Color(lineColor.Red, lineColor.Green, lineColor.Blue, lineColor.Alpha), lineWidth);
				style.LineStyle.ColorMode = feature.Attributes.FormatAsBool(FormatLineColorAsRandom, false) ? DrariMex.GalmeLio.KML.ColorMode.Random : DrariMex.GalmeLio.KML.ColorMode.Normal;
			}

			// Create Node
			Placemark placeMark = new Placemark();
			placeMark.StyleSelector = style;
			// The placemark starts with an empty geometry; CreateData adds each polygon of the
			// group to it.
			placeMark.Geometry = new MultiGeometry();
			CreateFeatureProperties(context, placeMark, feature.Attributes);
			return placeMark;
		}

		#region private processing helper methods

		/// <summary>
		/// Converts a <see cref="ILineString"/> which represents a polygons ring into a KML.LinearRing class
		/// </summary>
		/// <param name="feature">The feature object to which the Line string belongs</param>
		/// <param name="ring">The input line string</param>
		/// <param name="wgs84Transform">Transformation into the WGS84 layer</param>
		private LinearRing ConvertRing(IFeature feature, ILineString ring, ISpatialReferenceTransformation wgs84Transform)
		{
			// Generalize the given layer
			ring.Vertices = GalmeLio.Data.Util.Simplifier.PolyLine(ring.Vertices, GeneralizationThreshold);

			// Transform this ring into WGS84
			ring.Transform(wgs84Transform);

			// By this point the ring has been simplified with GeneralizationThreshold and
			// transformed to WGS84 in place.
			LinearRing convertedRing = new LinearRing();

			double height;
			foreach (Vector3D pos in ring.Vertices)
			{
				// FormatHeight is evaluated for every vertex, with the vertex's own Z as the
				// fallback, then scaled and floored at zero. Example: a height of 12.5 with
				// HeightScale 2 gives 25; no height value, a Z of -3 and scale 1 give 0.
				height = feature.Attributes.FormatAsDouble(FormatHeight, pos.Z) * HeightScale;
				convertedRing.Coordinates.Add(new Coordinates(pos.X, pos.Y, Math.Max(height, 0)));
			}

			return convertedRing;
		}

		#endregion
	}
}
