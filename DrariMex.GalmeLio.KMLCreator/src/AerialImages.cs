/*
 * Turns georeferenced images into Google Earth ground overlays arranged as a level-of-detail tile
 * pyramid. CreateData walks the selected features and works out each feature's image path. It
 * loads the image either reprojected or in its own coordinates, then picks the number of levels
 * from the image's pixel size. CreateTileImage cuts the image recursively into square tiles,
 * stores each as a PNG and nests four finer child tiles under each parent, all under one folder
 * per image.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Forms = System.Windows.Forms;

using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KML;
using Exception = System.Exception; using Point = DrariMex.GalmeLio.Data.Point; using Region = DrariMex.GalmeLio.KML.Region; using Icon = DrariMex.GalmeLio.KML.Icon;

namespace DrariMex.GalmeLio.KMLCreator
{
	public class AerialImages : Geometries
	{
		private string m_formatImageUrl;
		/// <summary>
		/// CreateData passes 1024 and 256 to FormatAsInt as fallback values, not these default
		/// strings.
		/// </summary>
		private string m_formatMaxImagePixels = @"512";
		private string m_formatMinLodPixels = @"1024";
		private bool m_reprojectImage = true;

		[Category("Image")]
		public string FormatImageUrl
		{
			get { return m_formatImageUrl; }
			set { m_formatImageUrl = value; }
		}

		[Category("Image")]
		[DefaultValue(@"512")]
		public string FormatMaxImagePixels
		{
			get { return m_formatMaxImagePixels; }
			set { m_formatMaxImagePixels = value; }
		}

		[Category("Image")]
		[DefaultValue(@"1024")]
		public string FormatMinLodPixels
		{
			get { return m_formatMinLodPixels; }
			set { m_formatMinLodPixels = value; }
		}

		[Category("Image")]
		[DefaultValue(true)]
		public bool ReprojectImage
		{
			get { return m_reprojectImage; }
			set { m_reprojectImage = value; }
		}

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
			if (!validateFormatableString(context, layer, "FormatImageUrl"))
				hasError = true;
			if (!validateFormatableUInt(context, layer, "FormatMaxImagePixels", false))
				hasError = true;
			if (!validateFormatableUInt(context, layer, "FormatMinLodPixels"))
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

    protected override void CreateData(CreationContext context, ILayer layer, ISpatialReferenceTransformation wgs84Transform)
    {      
      context.Log(MSGTYPE.INFO, "Analysing features: {0}", layer.Features.Length);      

      validateInputData(context, layer);
      using (Progress p = new Progress("iterating over features", layer.Features.Length))
      {        
        for (int i = 0; i < layer.Features.Length; ++i)
        {
          p.Update(i);
          var feature = layer.Features[i];
          if (!feature.Attributes.FormatAsBool(this.FormatSelected, true))
            continue;

          var imageUrl = feature.Attributes.Format(this.FormatImageUrl);

          // check for protected file extensions like .csv
          if (!(File.Exists(DataUrl) && new FileInfo(DataUrl).Extension == ".csv"))
          {
            // When DataUrl is an existing .csv file, each feature keeps the path from
            // FormatImageUrl. Otherwise an existing file serves as the image for every feature,
            // and a directory is joined with the feature's File attribute. Any other DataUrl keeps
            // the formatted path.
            if (File.Exists(DataUrl))
              imageUrl = DataUrl;
            else if (Directory.Exists(DataUrl))
              imageUrl = DataUrl + "/" + feature.Attributes["File"];
          }

          if (imageUrl != null && imageUrl.Length > 0)
          {            
            IGeoImage image = null;
            ISpatialReferenceTransformation imageTransform = null;
            try
            {
              if (this.ReprojectImage)
              {
                image = GeoImageLoaderRegistry.Load(imageUrl, wgs84Transform);
              }
              else
              {
                image = GeoImageLoaderRegistry.Load(imageUrl, /* store in its own coordinate system */ null);
                // Without reprojection, the tile corners are transformed later in CreateTileImage,
                // so the transform is passed along as imageTransform.
                imageTransform = wgs84Transform;
              }
            }
            catch (Exception e)
            {
              if (e is GeoImageNotGeoreferencedException)
                context.Log(MSGTYPE.ERROR, "Can't load image {0}, geo referencing failed.", imageUrl);
              else
                context.Log(MSGTYPE.ERROR, "Can't load image {0}. {1}", imageUrl, e.ToString());
              continue;
            }            

            if (image == null)
            {
              context.Log(MSGTYPE.ERROR, "Can't load image {0}.", imageUrl);
              continue;
            }

            var maxImagePixels = feature.Attributes.FormatAsInt(this.FormatMaxImagePixels, 1024);
            var minLodPixels = feature.Attributes.FormatAsInt(this.FormatMinLodPixels, 256);

            var folder = context.CreateFolder(feature.Attributes.Format(this.FormatFolder));

            // One folder per image holds the whole tile pyramid. checkHideChildren shows the
            // folder as a single list entry instead of listing every tile.
            Folder imageFolder = new Folder();
            CreateFeatureProperties(context, imageFolder, feature.Attributes);
            Style feature_hide_children = new Style();
            feature_hide_children.ListStyle = new ListStyle(ListItemType.CheckHideChildren);
            imageFolder.StyleSelector = feature_hide_children;
            context.AddToFolder(folder, imageFolder);

						// generate tiles for image
						int level = 0;
						while (Math.Max(image.PixelsX, image.PixelsY) >> (level) > (maxImagePixels - 8)) level++;
            // The loop above halves the larger side until it fits maxImagePixels minus the 8-pixel
            // tile overlap. For a 4000x3000 image and 512 the sides are 4000, 2000, 1000, 500,
            // giving level 3, so the top tile spans 512 << 3 = 4096 source pixels. Level 0 is full
            // resolution.
            BoundingBox bb = CreateTileImage(context, image, 0, 0, level, imageTransform, maxImagePixels, minLodPixels, imageFolder);
						Region region = new Region(new LatLonAltBox(bb));
						region.Lod = new Lod();
						region.Lod.MinLodPixels = minLodPixels;
						imageFolder.Region = region;
					}
					else
					{
						context.Log(MSGTYPE.ERROR, "Can't get valid ImageUrl.");
					}
				}
			}
		}

		/// <summary>
		/// Offsets are in pixels of the given level, so the source pixel is offset &lt;&lt; level.
		/// Builds one tile, adds it under imageFolder and recurses down to level 0. Returns the
		/// tile's box, or null when GetTile gives no tile; in that case nothing is added and no
		/// children are made.
		/// </summary>
		static private BoundingBox CreateTileImage(CreationContext context, IGeoImage image, int pixelsOffsetX, int pixelsOffsetY, int level, ISpatialReferenceTransformation wgs84Transform, int maxPixels, int minLodPixels, Folder imageFolder)
		{
			// get image bounding box
			BoundingBox3D image_bb = image.BoundingBox;

			// calculate image position in layers coordinate system
			double minX = image_bb.Minimum.X + (double)(pixelsOffsetX << level) / (double)image.PixelsX * image_bb.Diagonal.X;
			double minY = image_bb.Minimum.Y + (double)(pixelsOffsetY << level) / (double)image.PixelsY * image_bb.Diagonal.Y;

			// Shift binds looser than addition, so this is (offset + maxPixels) << level and every
			// tile spans maxPixels pixels of its level. For example, offset 504 at level 2 spans
			// source pixels 2016 to 4064.
			double maxX = image_bb.Minimum.X + (double)(pixelsOffsetX + maxPixels << level) / (double)image.PixelsX * image_bb.Diagonal.X;
			double maxY = image_bb.Minimum.Y + (double)(pixelsOffsetY + maxPixels << level) / (double)image.PixelsY * image_bb.Diagonal.Y;

			BoundingBox3D bb = new BoundingBox3D(
				new Vector3D(minX, minY, /* height set to 0 */ 0),
				new Vector3D(maxX, maxY, /* height set to 0 */ 0));

			// Every tile is resampled to maxPixels square whatever its level, so coarser levels
			// show more area with the same pixel count.
			IGeoImageTile tile = image.GetTile(bb, maxPixels, maxPixels);
			if (tile == null)
			{
        return null;
      }
      Image bitmap = tile.Image;
      #region apply watermark to tile image      
      if (context.WatermarkImage != null)
      {
        lock (context.WatermarkImage)
        {
          ImageUtils.ApplyWatermarkImage(bitmap, context.WatermarkImage, true);
        }
      }

      // add transparent border in the right and bottom so that no errors can occur between the tiles
      Image bordered = ImageUtils.CreateTransparentBorder(bitmap, 2);
      bitmap.Dispose();
      bitmap = bordered;
      #endregion

      // save bitmap
      string filename = context.CreateUniqueID();
			string resource_path = "data/" + filename + ".png";

			using (MemoryStream stream = new MemoryStream())
			{
				bitmap.Save(stream, ImageFormat.Png);
				context.CreateFile(resource_path, stream.ToArray());
			}
			bitmap.Dispose();

			Point pmin = new Point(new Vector3D(minX, minY, 0));
			Point pmax = new Point(new Vector3D(maxX, maxY, 0));

			// This is non-null only when ReprojectImage is false. Reprojected images are already
			// in the target system, so their corners are used as they are.
			if (wgs84Transform != null)
			{
				pmin.Transform(wgs84Transform);
				pmax.Transform(wgs84Transform);
			}

			// create KML - GroundOverlay
			Coordinates northWest = new Coordinates(pmin.Coordinates.X, pmax.Coordinates.Y, 0);
			Coordinates southEast = new Coordinates(pmax.Coordinates.X, pmin.Coordinates.Y, 0);

			LatLonAltBox box = new LatLonAltBox(
				new BoundingBox(northWest, southEast));

			Region region = new Region(box);
			region.Lod = new Lod();
			// The tile and its folder share one Region with the same MinLodPixels, so a tile
			// appears only once its box covers that many screen pixels. Children are half as
			// large, so they need a closer view.
			region.Lod.MinLodPixels = minLodPixels;

			GroundOverlay imageOverlay = new GroundOverlay();
			imageOverlay.LatLonBox = box;
			imageOverlay.Snippet = imageFolder.Snippet;
			imageOverlay.Description = imageFolder.Description;
			imageOverlay.Region = region;
			imageOverlay.Icon = new Icon(resource_path);
			// Finer levels get a higher draw order, so level 0 tiles (1024) are drawn above level
			// 3 tiles (1021) where they overlap.
			imageOverlay.DrawOrder = 1024 - level;

			// create tile and add the generated overlay to it
			Folder folder = new Folder();
			folder.Region = region;
			folder.Features.Add(imageOverlay);

			// as the image is now larger than the max image pixels
			// create child tile images with (1/2 the width, 1/2 the height, offset x, offset y)
			if (level > 0)
			{
				CreateTileImage(context, image, pixelsOffsetX << 1, pixelsOffsetY << 1, level - 1, wgs84Transform, maxPixels, minLodPixels, folder);
				// Child offsets double the parent offset into the finer level and step by
				// maxPixels - 8, so neighbouring children overlap by 8 pixels. With 512, the
				// second child starts at 2 * offset + 504.
				CreateTileImage(context, image, (pixelsOffsetX << 1) + (maxPixels - 8), pixelsOffsetY << 1, level - 1, wgs84Transform, maxPixels, minLodPixels, folder);
				CreateTileImage(context, image, pixelsOffsetX << 1, (pixelsOffsetY << 1) + (maxPixels - 8), level - 1, wgs84Transform, maxPixels, minLodPixels, folder);
				CreateTileImage(context, image, (pixelsOffsetX << 1) + (maxPixels - 8), (pixelsOffsetY << 1) + (maxPixels - 8), level - 1, wgs84Transform, maxPixels, minLodPixels, folder);
			}

			context.AddToFolder(imageFolder, folder);

			return box.BoundingBox;
		}
	}
}
