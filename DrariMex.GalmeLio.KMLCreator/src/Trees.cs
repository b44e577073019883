/*
 * Converts the selected point and multipoint features of a layer into textured tree billboards.
 * CreateData sorts features into named groups and can also write one icon placemark per feature.
 * It then calls the group-level CreateTrees, which makes a hidden folder per group and hands the
 * group to the tile-level CreateTrees. That method partitions the group by bounding box and queues
 * one CreateTileData call per tile on a thread pool. CreateTileData builds one mesh per billboard
 * image with AddToMesh and passes the resulting model to ColladaModelCreator, whose network links
 * go into the folder. Tiles can run concurrently, so the shared context.HeightCache and
 * context.RandomGenerator are only touched under locks.
 */
using System;
using System.Collections.Generic;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KML;
using Exception = System.Exception;

namespace DrariMex.GalmeLio.KMLCreator
{
	public class Trees : Geometries
	{
		public Trees ()
		{
		}
		
		/// <summary>
		/// Attribute expression evaluated per feature with FormatAsDouble and multiplied by
		/// HeightScale. The fallback argument is 10 for billboards and the point's own Z for
		/// placemark altitude.
		/// </summary>
		[ System.ComponentModel.Category ("Height and Width") ]
		public string FormatHeight
		{
			get { return m_formatHeight; }
			set { m_formatHeight = value; }
		}

		/// <summary>
		/// Multiplies the formatted height for both the placemark altitude and the billboard
		/// height; the type converter rejects zero.
		/// </summary>
		[ System.ComponentModel.Category ("Height and Width"),
		  System.ComponentModel.TypeConverter (typeof (PositiveDoubleZeroExcludedConv)),
		  System.ComponentModel.DefaultValue (1.0) ]
		public double HeightScale {
			get {
				return m_heightScale;
			}
			set {
				m_heightScale = value;
			}
		}
		
		/// <summary>
		/// Attribute expression for billboard width, evaluated with fallback 5 and multiplied by
		/// WidthScale.
		/// </summary>
		[ System.ComponentModel.Category ("Height and Width") ]
		public string FormatWidth
		{
			get { return m_formatWidth; }
			set { m_formatWidth = value; }
		}

		[ System.ComponentModel.Category ("Height and Width"),
		  System.ComponentModel.TypeConverter (typeof (PositiveDoubleZeroExcludedConv)),
		  System.ComponentModel.DefaultValue (1.0) ]
		public double WidthScale {
			get {
				return m_widthScale;
			}
			set {
				m_widthScale = value;
			}
		}
		
		/// <summary>
		/// Used directly as a factor, not divided by 100: 0.2 scales height and width by one shared
		/// random factor between 0.8 and 1.2.
		/// </summary>
		[ System.ComponentModel.Category ("Height and Width"),
		  System.ComponentModel.TypeConverter (typeof (PositiveDoubleConv)),
		  System.ComponentModel.DefaultValue (0.0) ]
		public double HeightWidthVariancePercent {
			get {
				return m_HeightWidthVariancePercent;
			}
			set {
				m_HeightWidthVariancePercent = value;
			}
		}
		
		/// <summary>
		/// Formatted per feature into an image file path that is loaded with Image.FromFile; each
		/// distinct result gets its own mesh within a tile.
		/// </summary>
		[ System.ComponentModel.Category ("Texturing") ]
		public string FormatBillboardImage {
			get {
				return m_formatBillboardImage;
			}
			set {
				m_formatBillboardImage = value;
			}
		}
		
		[ System.ComponentModel.Category ("Texturing"),
		  System.ComponentModel.TypeConverter (typeof (UIntZeroExcludedConv)),
		  System.ComponentModel.DefaultValue (256) ]
		public uint MaxTextureSize {
			get {
				return m_maxTextureSize;
			}
			set {
				m_maxTextureSize = value;
			}
		}

		[ System.ComponentModel.Category ("Streaming"),
		  System.ComponentModel.DefaultValue (false) ]
		public bool CreateTiles {
			get {
				return m_createTiles;
			}
			set {
				m_createTiles = value;
			}
		}

		/// <summary>
		/// Used both as the partition size when splitting a group into tiles and as the X and Y
		/// tile limit passed to ColladaModelCreator.
		/// </summary>
		[ System.ComponentModel.Category ("Streaming"),
		  System.ComponentModel.TypeConverter (typeof (PositiveDoubleZeroExcludedConv)),
		  System.ComponentModel.DefaultValue (5000.0) ]
		public double MaxTileSize {
			get {
				return m_maxTileSize;
			}
			set {
				m_maxTileSize = value;
			}
		}

		[ System.ComponentModel.Category ("Streaming"),
		  System.ComponentModel.TypeConverter (typeof (UIntZeroExcludedConv)),
		  System.ComponentModel.DefaultValue (10000) ]
		public uint MaxObjectsPerTile {
			// A stored 0 reads back as 10000, so the partitioner never receives a zero object
			// limit.
			get {
				if (m_maxObjectsPerTile == 0)
				{
					return 10000;
				}
				return m_maxObjectsPerTile;
			}
			set {
				m_maxObjectsPerTile = value;
			}
		}

		/// <summary>
		/// Cast to int and passed to ColladaModelCreator as the minimum level-of-detail pixels for
		/// each generated tile.
		/// </summary>
		[ System.ComponentModel.Category ("Streaming"),
		  System.ComponentModel.DefaultValue (256) ]
		public UInt32 MinLodPixelsPerTile {
			get {
				return m_minLodPixelsPerTile;
			}
			set {
				m_minLodPixelsPerTile = value;
			}
		}

		/// <summary>
		/// Runs every check instead of stopping at the first failure, so all bad settings are
		/// reported together; the result is true only if none failed.
		/// </summary>
		protected override bool validateInputData(CreationContext context, ILayer layer)
		{
			bool error = false;

			if (!validateFormatableString(context, layer, "FormatDescription"))
			{
				error = true;
			}

			if (!validateFormatableString(context, layer, "FormatFolder"))
			{
				error = true;
			}

			if (!validateFormatableString(context, layer, "FormatName"))
			{
				error = true;
			}

			if (!validateFormatableString(context, layer, "FormatSnippet"))
			{
				error = true;
			}

			if (!validateFormatableBool(context, layer, "FormatVisibleOnLoad"))
			{
				error = true;
			}

			if (!validateFormatableDouble(context, layer, "FormatHeight"))
			{
				error = true;
			}

			if (!validateFormatablePositiveDouble(context, layer, "FormatWidth", false))
			{
				error = true;
			}

			if (!validatePositiveDouble(context, layer, "HeightScale"))
			{
				error = true;
			}

			if (!validatePositiveDouble(context, layer, "HeightWidthVariancePercent"))
			{
				error = true;
			}

			if (!validatePositiveDouble(context, layer, "WidthScale"))
			{
				error = true;
			}

			if (!validateFormatableBool(context, layer, "FormatSelected"))
			{
				error = true;
			}

			if (!validatePositiveDouble(context, layer, "MaxTileSize"))
			{
				error = true;
			}

			if (!validateFormatableString(context, layer, "FormatBillboardImage"))
			{
				error = true;
			}

			if (!validateFormatableTime(context, layer, "FormatTimeFrom"))
			{
				error = true;
			}

			if (!validateFormatableTime(context, layer, "FormatTimeTo"))
			{
				error = true;
			}

			if (!validateFormatableTime(context, layer, "FormatTimeWhen"))
			{
				error = true;
			}

			return !error;
		}
		
		/// <summary>
		/// Collects features into treeGroups keyed by lookup name, optionally emitting placemarks
		/// along the way, then builds the tree models for every group.
		/// </summary>
		protected override void CreateData(CreationContext context, ILayer layer, ISpatialReferenceTransformation wgs84Transform)
		{
			Dictionary< string, List< IFeature > > treeGroups =
					new Dictionary< string, List< IFeature > >();
			context.Log(MSGTYPE.INFO, "Analysing features: {0}", layer.Features.Length);

			validateInputData(context, layer);
			
			Folder poiFolder = null;
			bool createPOIs = false;
			// Placemarks are made only when at least one of name, snippet or description is
			// non-empty.
			if ((FormatName != null && FormatName.Length > 0) ||
					(FormatSnippet != null && FormatSnippet.Length > 0) ||
					(FormatDescription != null && FormatDescription.Length > 0))
			{
				// Create data/treePOI.png -- a dummy icon
				createPOIs = true;
				try
				{
					string dummyImageFile = System.IO.Path.Combine(System.IO.Path.Combine(context.OutputDir, "data"), "treePOI.png");
					// The icon is written once into the data folder of the output directory; an
					// existing file is reused as is.
					if (!System.IO.File.Exists(dummyImageFile))
					{
						// load from internal resources
						System.Reflection.Assembly thisAssembly;
						thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
						string[] resStreams = thisAssembly.GetManifestResourceNames();
						System.Drawing.Image image = null;
						// Loop through all of the resources in the executing assembly.
						foreach (string strResName in resStreams)
						{
							// Only this exact manifest resource name is accepted.
							if (strResName.Equals("GalmeLioKMLCreator.treePOI.png"))
							{
								System.IO.Stream file = thisAssembly.GetManifestResourceStream(strResName);
								image = System.Drawing.Image.FromStream(file);
								break;
							}
						}
						if (image == null)
						{
							context.Log(MSGTYPE.WARNING, "Could not load dummy image from internal resource!");
						}
						// The data folder may not exist yet, and Image.Save needs the directory to
						// be present.
						if (!System.IO.Directory.Exists (System.IO.Path.GetDirectoryName (dummyImageFile)))
						{
							System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(dummyImageFile));
						}

						image.Save(dummyImageFile, System.Drawing.Imaging.ImageFormat.Png);
					}
				}
				catch(Exception e)
				{
					context.Log(MSGTYPE.WARNING, "Could not create the dummy image for tree POIs\n\treason: {0}", e.Message);
				}
				// All placemarks of the layer go into this single folder named by FormatFolder.
				poiFolder = context.CreateFolder(FormatFolder);
			}
			
			using (Progress progress = new Progress("analysing features", layer.Features.Length))
			{
				for (int i = 0; i < layer.Features.Length; ++i)
				{
					progress.Update(i);
					
					IFeature feature = layer.Features[i];
					// The default true means features are included unless the selection expression
					// evaluates to false.
					if (feature.Attributes.FormatAsBool(FormatSelected, true))
					{
						IPoint point = feature.Geometry as IPoint;
						IMultiPoint multipoint = feature.Geometry as IMultiPoint;
						if (point != null || multipoint != null)
						{
							string lookupName = CreateNodeLookupName(feature);
						
							// When placemarks are on, the lookup name is replaced by FormatFolder
							// + "~Mod", so every feature lands in one shared group.
							if (createPOIs)
							{
								// create placemark for the poi in the POI folder
								lookupName = FormatFolder + "~Mod";
								// A multipoint feature gets one placemark, at its first point.
								IPoint poiPoint = point != null ? point : multipoint.MultiPoints[0];
								double height = feature.Attributes.FormatAsDouble(FormatHeight, poiPoint.Coordinates.Z) * HeightScale;
								// The continue also keeps the feature out of treeGroups, so no
								// billboard is built for it.
								if (height < 0)
								{
									// the height expression resolved to a negative value -> skip the feature
									continue;
								}

								// Only X and Y of the WGS84-transformed position are used; the
								// altitude comes from the computed height relative to ground.
								IPoint poiTemp = new Data.Point();
								poiTemp.Coordinates = poiPoint.Coordinates;
								poiTemp.Transform(wgs84Transform);
								
								KML.Point kmlPoint = new KML.Point();
								kmlPoint.Coordinates = new KML.Coordinates(poiTemp.Coordinates.X, poiTemp.Coordinates.Y, height);
								kmlPoint.AltitudeMode = AltitudeMode.RelativeToGround;
								// Extrude draws a line from the icon down to the ground; the zero
								// line width below styles that line.
								kmlPoint.Extrude = true;

								KML.Placemark placemark = new KML.Placemark();
								CreateFeatureProperties(context, placemark, feature.Attributes);

									KML.Style treeStyle = new KML.Style();
									KML.LabelStyle labelStyle = new KML.LabelStyle();
									labelStyle.Scale = 1;
									treeStyle.LabelStyle = labelStyle;

									// Relative path that matches the icon file written into the
									// data folder above.
									string iconFile ="data\\treePOI.png";
									if (iconFile != null && iconFile.Length > 0)
									{
										KML.IconStyle iconStyle = new KML.IconStyle(new KML.Icon(iconFile));
										treeStyle.IconStyle = iconStyle;
									}
									KML.LineStyle lineStyle = new KML.LineStyle();
									lineStyle.Width = 0;
									treeStyle.LineStyle = lineStyle;

								placemark.Geometry = kmlPoint;
								placemark.StyleSelector = treeStyle;
								
								context.AddToFolder(poiFolder, placemark);
							}

							// store feature in the tree group
							if (!treeGroups.ContainsKey(lookupName))
							{
								treeGroups.Add(lookupName, new List< IFeature >());
							}

							treeGroups[lookupName].Add(feature);
						}
					}
				}
			}
			
			// create the trees
			if (createPOIs)
			{
				string origFormatName = FormatName;
				FormatName = "Trees";
				try
				{
					CreateTrees(context, layer, treeGroups, wgs84Transform);
				}
				finally
				{
					FormatName = origFormatName;
				}
			}
			else
			{
				CreateTrees(context, layer, treeGroups, wgs84Transform);
			}
		}

		/// <summary>
		/// Makes one hidden folder per group; checkHideChildren lists the folder as a single
		/// checkable item without showing its children.
		/// </summary>
		private void CreateTrees(CreationContext context, ILayer layer, Dictionary< string, List< IFeature > > treeGroups, ISpatialReferenceTransformation wgs84Transform)
		{
			context.Log(MSGTYPE.INFO, "Creating tree groups: {0}", treeGroups.Count);
			using (Progress progress = new Progress("creating trees", treeGroups.Count))
			{
				int i = 0;
				foreach(string folderName in treeGroups.Keys)
				{
					progress.Update(i++);

					// create folder
					Folder folder = context.CreateFolder(folderName);
					folder.Visibility = false;

					KML.Style folderStyle = new KML.Style();
					KML.ListStyle listStyle = new KML.ListStyle();
					listStyle.ListItemType = ListItemType.CheckHideChildren;
					folderStyle.ListStyle = listStyle;
					folder.StyleSelector = folderStyle;

					// convert trees in folder into meshes
					CreateTrees(context, treeGroups[folderName].ToArray(), folder, wgs84Transform);
				}
			}
		}

		/// <summary>
		/// Partitions the group by each feature's 3D bounding box into tiles limited by MaxTileSize
		/// and MaxObjectsPerTile. Each tile is queued as separate work, and JoinAll in the finally
		/// waits for all queued tiles even if queuing fails part way.
		/// </summary>
		void CreateTrees(CreationContext context, IFeature[] treeGroup, Folder folder, ISpatialReferenceTransformation wgs84Transform)
		{
			List<IFeature[]> tiles = new List<IFeature[]>(
					BoundingBoxPartitioner<IFeature>.Partition(
						treeGroup,
						MaxTileSize,
					  delegate(IFeature feat) {
					BoundingBox3D bbox = feat.Geometry.BoundingBox3D;
					Vector3D min = bbox.Minimum;
					return new KML.BoundingBox(
						new KML.Coordinates(min.X, bbox.Minimum.Y, bbox.Minimum.Z), 
						new KML.Coordinates(bbox.Maximum.X, bbox.Maximum.Y, bbox.Maximum.Z));
				}, (int) MaxObjectsPerTile));
			context.Log(MSGTYPE.INFO, "Number of tile: {0}", tiles.Count);

			ThreadPool threadPool = new ThreadPool(context.UseMultiThreading);
			try
			{
				for (int i = 0; i < tiles.Count; i++)
				{
					// Copying the tile into a loop-local variable gives each delegate its own tile
					// rather than a shared captured loop variable.
					IFeature[] tile = tiles[i];
					threadPool.AddWork(delegate {
						CreateTileData(context, folder, wgs84Transform, tile);
					});
				}
			}
			finally
			{
				threadPool.JoinAll();
			}
		}

		/// <summary>
		/// Builds one model for a tile: the union of feature bounds gives the local origin, and
		/// vertices are stored relative to it.
		/// </summary>
		void CreateTileData(CreationContext context, Folder folder, ISpatialReferenceTransformation wgs84Transform, IFeature[] tile)
		{
			// determine the bounds of the data
			BoundingBox3D bb3D = new BoundingBox3D();
			foreach (IFeature feature in tile)
			{
				bb3D = bb3D.Union(feature.Geometry.BoundingBox3D);
			}
			// compute the local model origin
			double centerX = (bb3D.Minimum.X + bb3D.Maximum.X) / 2.0;
			double centerY = (bb3D.Minimum.Y + bb3D.Maximum.Y) / 2.0;
			Vector3D localOrigin = new Vector3D(centerX, centerY, 0);

			// now convert the features into meshes
			// one mesh per unique tree image -- e.g. collect all spruce trees and
			// create one mesh, collect all palm trees and create one mesh,
			// and so on.
			Dictionary< string, KML.Collada.Mesh > image2mesh = new Dictionary< string, KML.Collada.Mesh >();
			// The lock covers the whole mesh build because the extractor reads the shared cache
			// and Save writes it. As a result, this part of tile creation runs one tile at a time.
			lock (context.HeightCache)
			{
				HeightExtractor heightExtractor = new HeightExtractor(bb3D, wgs84Transform, context.HeightCache);
				foreach (IFeature feature in tile)
				{
					string billboardImage = feature.Attributes.Format(FormatBillboardImage);

					// get the associated mesh
					KML.Collada.Mesh mesh = null;
					// Meshes are per tile, so the same image is loaded again in every tile that
					// uses it. If loading fails, a warning is logged and the mesh is still kept,
					// only without a texture.
					if (!image2mesh.ContainsKey(billboardImage))
					{
						mesh = new KML.Collada.Mesh();
						mesh.BaseColor = new KML.Color(0, 255, 0, 255);
						mesh.IsDoubleSided = true;
						try
						{
							context.Log(MSGTYPE.INFO, "Loading tree image: {0}", billboardImage);
							mesh.TextureImage = System.Drawing.Image.FromFile(billboardImage);
						}
						catch (Exception e)
						{
							context.Log(MSGTYPE.WARNING, "Could not load tree image: {0}\n\treason: {1}", billboardImage, e.Message);
						}
						image2mesh.Add(billboardImage, mesh);
					}
					else
					{
						mesh = image2mesh[billboardImage];
					}

					IPoint point = feature.Geometry as IPoint;
					IMultiPoint multipoint = feature.Geometry as IMultiPoint;
					// A multipoint gives one billboard per contained point, all sized from the
					// same feature attributes.
					if (point != null)
					{
						AddToMesh(context, feature, point.Coordinates, localOrigin, mesh, heightExtractor);
					}
					if (multipoint != null)
					{
						foreach (IPoint point2 in multipoint.MultiPoints)
						{
							AddToMesh(context, feature, point2.Coordinates, localOrigin, mesh, heightExtractor);
						}
					}
				}
				context.HeightCache.Save();
			}
			// now create a KML model out of the meshes
			KML.Collada.Model mod = new KML.Collada.Model();
			mod.Origin = new KML.Coordinates(localOrigin.X, localOrigin.Y, localOrigin.Z);
			// Each mesh in the model shares the tile origin set just above.
			mod.Meshes.AddRange(image2mesh.Values);

			// now create the tiles
			KML.NetworkLink[] links = ColladaModelCreator.Create(context, mod,
				1, /* maxSplitModels */
				new Vector3D(MaxTileSize, MaxTileSize, 0), /* minBBoxSize */
				wgs84Transform, /* wgs84Transform */
				false, /* dropOnTerrain */
				(int) MinLodPixelsPerTile, /* minLodPixels */
				true, /* obfuscate */
				0, /* bboxVariancePercent */
				0, /* anchorPointVarianceM */
				true, /* addBBoxWatermark */
				false, /* generateNormals */
				false, /* addWatermark */
				true /*backFaceCulling*/
			);
			// add all links to the tile folder
			foreach (KML.NetworkLink link in links)
			{
				// add all attributes
				CreateFeatureProperties(context, link, tile[0].Attributes);

				context.AddToFolder(folder, link);
			}
		}

		/// <summary>
		/// Appends two crossed vertical quads for one tree standing on the terrain height at pos.
		/// </summary>
		void AddToMesh(CreationContext context, IFeature feature, Vector3D pos, Vector3D localOrigin, KML.Collada.Mesh mesh, HeightExtractor heightExtractor)
		{
			double z = heightExtractor.Height(pos);
			double height = feature.Attributes.FormatAsDouble(FormatHeight, 10) * HeightScale;
			double width = feature.Attributes.FormatAsDouble(FormatWidth, 5) * WidthScale;

			// add variance
			double heightWidthVariance = 0;
			// The generator is shared between tile threads, so each draw is serialized.
			lock (context.RandomGenerator)
			{
				heightWidthVariance = (2 * context.RandomGenerator.NextDouble() - 1) * HeightWidthVariancePercent;
			}
			// A single factor keeps the height-to-width ratio: height 10, width 5, percent 0.2 and
			// a draw of 0.75 give a factor of 0.1, so height 11 and width 5.5.
			height = height + height * heightWidthVariance;
			width = width + width * heightWidthVariance;

			// The mesh is shared by all trees that use this image, so the indices must be offset
			// past the vertices that are already there.
			int startIndex = mesh.Vertices.Count;
			// add two quads that intersect along the y axis and
			// add two along the x axis
			mesh.Vertices.Add(new KML.Coordinates(pos.X - width / 2 - localOrigin.X, pos.Y - localOrigin.Y, z - localOrigin.Z));
			mesh.Vertices.Add(new KML.Coordinates(pos.X - width / 2 - localOrigin.X, pos.Y - localOrigin.Y, z + height - localOrigin.Z));
			mesh.Vertices.Add(new KML.Coordinates(pos.X + width / 2 - localOrigin.X, pos.Y - localOrigin.Y, z - localOrigin.Z));
			mesh.Vertices.Add(new KML.Coordinates(pos.X + width / 2 - localOrigin.X, pos.Y - localOrigin.Y, z + height - localOrigin.Z));
			mesh.Vertices.Add(new KML.Coordinates(pos.X - localOrigin.X, pos.Y - width / 2 - localOrigin.Y, z - localOrigin.Z));
			mesh.Vertices.Add(new KML.Coordinates(pos.X - localOrigin.X, pos.Y - width / 2 - localOrigin.Y, z + height - localOrigin.Z));
			mesh.Vertices.Add(new KML.Coordinates(pos.X - localOrigin.X, pos.Y + width / 2 - localOrigin.Y, z - localOrigin.Z));
			mesh.Vertices.Add(new KML.Coordinates(pos.X - localOrigin.X, pos.Y + width / 2 - localOrigin.Y, z + height - localOrigin.Z));

			// The texture coordinates follow that vertex order, so the whole image covers each
			// quad with v = 0 at the ground and v = 1 at the top.
			mesh.TexCoords.Add(new KML.Coordinates(0, 0, 0));
			mesh.TexCoords.Add(new KML.Coordinates(0, 1, 0));
			mesh.TexCoords.Add(new KML.Coordinates(1, 0, 0));
			mesh.TexCoords.Add(new KML.Coordinates(1, 1, 0));
			mesh.TexCoords.Add(new KML.Coordinates(0, 0, 0));
			mesh.TexCoords.Add(new KML.Coordinates(0, 1, 0));
			mesh.TexCoords.Add(new KML.Coordinates(1, 0, 0));
			mesh.TexCoords.Add(new KML.Coordinates(1, 1, 0));
			
			// Each quad is the two triangles (0,1,2) and (1,2,3); IsDoubleSided is set on every
			// mesh, so both faces render regardless of winding.
			mesh.Indices.Add(startIndex + 0);
			mesh.Indices.Add(startIndex + 1);
			mesh.Indices.Add(startIndex + 2);
			mesh.Indices.Add(startIndex + 1);
			mesh.Indices.Add(startIndex + 2);
			mesh.Indices.Add(startIndex + 3);
			mesh.Indices.Add(startIndex + 4);
			mesh.Indices.Add(startIndex + 5);
			mesh.Indices.Add(startIndex + 6);
			mesh.Indices.Add(startIndex + 5);
			mesh.Indices.Add(startIndex + 6);
			mesh.Indices.Add(startIndex + 7);
		}

		string m_formatHeight;
		string m_formatWidth;
		double m_HeightWidthVariancePercent;
		string m_formatBillboardImage;
		bool m_createTiles;
		/// <summary>
		/// These initial values match the DefaultValue attributes, so the property grid shows
		/// untouched settings as defaults.
		/// </summary>
		double m_heightScale = 1.0;
		double m_widthScale = 1.0;
		uint m_maxTextureSize = 256;
		Dictionary< string, System.Drawing.Image > m_treeName2image = new Dictionary< string, System.Drawing.Image >();
		double m_maxTileSize = 5000.0;
		uint m_maxObjectsPerTile = 10000;
		UInt32 m_minLodPixelsPerTile = 256;
	}
}
