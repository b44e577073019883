/*
 * Prepares building textures with GDI+: every method takes an Image and either returns a new
 * 32-bit bitmap or draws into an image the caller passes in. ScaleImageToFixedWidth,
 * ConvertToBlackAndWhite, ChangeTransparentColor, CreateWatermarkImage and CreateTransparentBorder
 * build new images, while CopyImageIntoFacadeAtlas and ApplyWatermarkImage change their target in
 * place. ApplyWatermarkImage blends with SourceOver, so the alpha that CreateWatermarkImage writes
 * decides how strongly a watermark shows. The per-pixel methods lock both bitmaps as 4-byte
 * pixels, walk them through raw pointers and unlock them in finally blocks.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.KMLCreator
{
	/// <summary>
	/// Class for collecting image utility methods.
	/// </summary>
	static class ImageUtils {
		/// <summary>
		/// Scale image to given fixed width (keeping aspect ratio).
		/// </summary>
		/// <param name="image">Image to be resized.</param>
		/// <param name="width">New fixed width.</param>
		/// <returns>Resized image.</returns>
		public static Image ScaleImageToFixedWidth(Image image, int width)
		{
			// Get width and height of existing image.
			int imageWidth = image.Width;
			int imageHeight = image.Height;

			// Specify the size of the resized image.
			int resizedImageWidth = width;
			// The height follows the aspect ratio through integer division but is capped at the
			// target width. Example: 400x300 scaled to 200 gives 300*200/400 = 150, and 100x100
			// scaled to 200 gives 200; a 100x400 image scaled to 200 gives 800, which is capped to
			// 200.
			int resizedImageHeight = Math.Min(imageHeight * width / imageWidth, width);

			// Create a resized copy of the image.
			var resizedImage = new Bitmap(resizedImageWidth, resizedImageHeight, PixelFormat.Format32bppRgb);
			using (Graphics g = Graphics.FromImage(resizedImage)) {
				// SourceCopy writes source pixels without blending; the target is Format32bppRgb,
				// which stores no alpha.
				g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				// The whole source rectangle is stretched into the new size, so no part of the
				// image is cropped.
				g.DrawImage(image, new Rectangle(0, 0, resizedImageWidth, resizedImageHeight), new Rectangle(0, 0, imageWidth, imageHeight), GraphicsUnit.Pixel);
			}
			return resizedImage;
		}

		/// <summary>
		/// Convert RGB image to black-and-white image.
		/// </summary>
		/// <param name="rgbImage">RGB image.</param>
		/// <returns>Black-and-white image.</returns>
		public static unsafe Image ConvertToBlackAndWhite(Image rgbImage)
		{
			// Create black and white image.
			var blackAndWhiteImage = new Bitmap(rgbImage.Width, rgbImage.Height, PixelFormat.Format32bppRgb);

			BitmapData blackAndWhiteBitmapData = blackAndWhiteImage.LockBits(new Rectangle(0, 0, blackAndWhiteImage.Width, blackAndWhiteImage.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);

			// Lock the whole rgb image to allow faster access to all pixels.
			Bitmap rgbImageBitmap = rgbImage as Bitmap;
			if (rgbImageBitmap == null) {
				// An Image that is not a Bitmap is copied into one, because LockBits exists only
				// on Bitmap.
				rgbImageBitmap = new Bitmap(rgbImage);
			}
			// Requesting Format32bppRgb makes GDI+ supply 4 bytes per pixel whatever the source
			// format is, so the same offsets address both buffers.
			BitmapData rgbImageBitmapData = rgbImageBitmap.LockBits(new Rectangle(0, 0, rgbImage.Width, rgbImage.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppRgb);

			// Conversion to b&w image.
			try {
				unsafe {
					byte* blackAndWhitePtr = (byte*)blackAndWhiteBitmapData.Scan0.ToPointer();
					byte* rgbPtr = (byte*)rgbImageBitmapData.Scan0.ToPointer();

					// y walks rows and x walks pixels within a row; each row starts at y times
					// that buffer's own Stride, and both bitmaps have the same size, so one pair
					// of bounds serves both.
					for (int y = 0; y < blackAndWhiteBitmapData.Height; ++y) {
						for (int x = 0; x < blackAndWhiteBitmapData.Width; ++x) {
							byte red = rgbPtr[x * 4 + 2 + y * rgbImageBitmapData.Stride];
							byte green = rgbPtr[x * 4 + 1 + y * rgbImageBitmapData.Stride];
							byte blue = rgbPtr[x * 4 + y * rgbImageBitmapData.Stride];

							// The weights sum to 1.0, so the result stays within 0..255, and the
							// cast truncates. Example: bytes 100, 200 and 50 at offsets 0, 1 and 2
							// give 50*0.3 + 200*0.55 + 100*0.15 = 140.
							byte newGrayValue = (byte)(red * 0.3f + green * 0.55f + blue * 0.15f);
							blackAndWhitePtr[x * 4 + 2 + y * blackAndWhiteBitmapData.Stride] = newGrayValue;
							blackAndWhitePtr[x * 4 + 1 + y * blackAndWhiteBitmapData.Stride] = newGrayValue;
							// The fourth byte of each output pixel is never written, since
							// Format32bppRgb ignores it.
							blackAndWhitePtr[x * 4 + y * blackAndWhiteBitmapData.Stride] = newGrayValue;
						}
					}
				}
			} finally {
				// Unlocking in finally keeps both bitmaps usable even if the pixel loop throws.
				blackAndWhiteImage.UnlockBits(blackAndWhiteBitmapData);
				rgbImageBitmap.UnlockBits(rgbImageBitmapData);
				if (rgbImageBitmap != rgbImage)
					rgbImageBitmap.Dispose();
			}

			// Return black-and-white image.
			return blackAndWhiteImage;
		}

		/// <summary>
		/// Change transparent color to given color.
		/// </summary>
		/// <param name="origImage">Original image.</param>
		/// <param name="color">Given color.</param>
		/// <returns>Image with exchanged transparent color.</returns>
		public static Image ChangeTransparentColor(Image origImage, DrariMex.GalmeLio.Core.Color color) {
			// If the original image isn't a transparent one, just return it.
			if (!Image.IsAlphaPixelFormat(origImage.PixelFormat)) {
				// The same instance comes back rather than a copy, so a caller that disposes the
				// result also disposes the input in this case.
				return origImage;
			}
			
			// Create new image with 32 bits per pixel.
			Bitmap transparentImage = new Bitmap(origImage.Width, origImage.Height, PixelFormat.Format32bppArgb);
			using (Graphics graphics = Graphics.FromImage(transparentImage)) {
				// Draw everything in maximal quality.
				graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				
				// Fill with given color.
				System.Drawing.Color textureColor = System.Drawing.Color.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
				using (Brush transparentBrush = new SolidBrush(textureColor)) {
					// The result stays Format32bppArgb, so a colour with alpha below 255 leaves
					// those pixels translucent.
					graphics.FillRectangle(transparentBrush, 0, 0, origImage.Width, origImage.Height);
				}

				// Apply new image.
				graphics.DrawImage(origImage, 0, 0);
			}

			// Return image with exchanged transparent color.
			return transparentImage;
		}

		/// <summary>
		/// Copies a given image into the given image atlas. NOTE: the atlas image must be previously generated white and transparent.
		/// </summary>
		/// <param name="source">Image to copy.</param>
		/// <param name="atlas">Image atlas.</param>
		/// <param name="pixelOffsetY">Pixel offset in the atlas.</param>
		public static void CopyImageIntoFacadeAtlas(Image source, Image atlas, int pixelOffsetY)
		{
			// Draw resized image into background image.
			using (Graphics g = Graphics.FromImage(atlas)) {
				// SourceCopy replaces the atlas pixels inside the target rectangle, alpha
				// included, instead of blending with the existing background.
				g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

				// The offset is counted up from the atlas bottom, and the image is drawn at x 0
				// and at its own size. Example: atlas height 1024, offset 100 and source height
				// 200 give a top edge at 724, covering rows 724 to 923.
				g.DrawImage(source, new Rectangle(0, atlas.Height - pixelOffsetY - source.Height, source.Width, source.Height), new Rectangle(0, 0, source.Width, source.Height), GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Create watermark image.
		/// </summary>
		/// <param name="origImage">Original image.</param>
		/// <param name="visibilityFactor">Visibility factor.</param>
		/// <returns>Created watermark image.</returns>
		public static unsafe Image CreateWatermarkImage(Image origImage, float visibilityFactor)
		{
			Bitmap watermarkImage = new Bitmap(origImage.Width, origImage.Height, PixelFormat.Format32bppArgb);
			BitmapData watermarkImageBitmapData = watermarkImage.LockBits(new Rectangle(0, 0, watermarkImage.Width, watermarkImage.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

			bool hasAlphaChannel = Image.IsAlphaPixelFormat(origImage.PixelFormat);
			// Sources without alpha are locked as Format32bppRgb, whose fourth byte has no
			// meaning.
			PixelFormat formatWithOrWithoutAlphaChannel = hasAlphaChannel ? PixelFormat.Format32bppArgb : PixelFormat.Format32bppRgb;

			Bitmap origImageBitmap = origImage as Bitmap;
			if (origImageBitmap == null) {
				origImageBitmap = new Bitmap(origImage);
			}
			BitmapData origImageBitmapData = origImageBitmap.LockBits(new Rectangle(0, 0, origImage.Width, origImage.Height), ImageLockMode.ReadWrite, formatWithOrWithoutAlphaChannel);

			try {
				byte* watermarkPtr = (byte*)watermarkImageBitmapData.Scan0.ToPointer();
				byte* origImagePtr = (byte*)origImageBitmapData.Scan0.ToPointer();

				for (int y = 0; y < watermarkImageBitmapData.Height; ++y) {
					for (int x = 0; x < watermarkImageBitmapData.Width; ++x) {
						byte red = origImagePtr[x * 4 + 2 + y * origImageBitmapData.Stride];
						byte green = origImagePtr[x * 4 + 1 + y * origImageBitmapData.Stride];
						byte blue = origImagePtr[x * 4 + y * origImageBitmapData.Stride];
						byte alpha = origImagePtr[x * 4 + 3 + y * origImageBitmapData.Stride];
						// When the source has no alpha, every pixel counts as fully opaque.
						if (!hasAlphaChannel) {
							alpha = 255;
						}

						// Copy the color and scale the alpha value by the visibility factor.
						watermarkPtr[x * 4 + 2 + y * watermarkImageBitmapData.Stride] = red;
						watermarkPtr[x * 4 + 1 + y * watermarkImageBitmapData.Stride] = green;
						watermarkPtr[x * 4 + y * watermarkImageBitmapData.Stride] = blue;
						// The colour bytes keep their offsets, and only alpha is scaled and
						// truncated. Example: alpha 255 with factor 0.4 becomes 102. A factor
						// between 0 and 1 keeps the product within byte range.
						watermarkPtr[x * 4 + 3 + y * watermarkImageBitmapData.Stride] = (byte)(alpha * visibilityFactor);
					}
				}
			} finally {
				watermarkImage.UnlockBits(watermarkImageBitmapData);
				origImageBitmap.UnlockBits(origImageBitmapData);
				if (origImageBitmap != origImage)
					origImageBitmap.Dispose();
			}

			return watermarkImage;
		}

		/// <summary>
		/// Apply watermark to image.
		/// </summary>
		/// <param name="origImage">Original image.</param>
		/// <param name="watermarkImage">Given watermark image.</param>
		/// <param name="onlyOnce">If true, only apply watermark image once.</param>
		public static void ApplyWatermarkImage(Image origImage, Image watermarkImage, bool onlyOnce)
		{
			if (watermarkImage == null) {
				// Silently return if provided watermark image reference is null.
				return;
			}

			// DrawImage with a width and height scales, so a watermark larger than the image is
			// shrunk to this size rather than cropped.
			int watermarkWidthToUse = System.Math.Min(origImage.Width, watermarkImage.Width);
			int watermarkHeightToUse = System.Math.Min(origImage.Height, watermarkImage.Height);
			
			// Draw watermark as many times into origImage as possible.
			using (Graphics graphics = Graphics.FromImage(origImage)) {
				// SourceOver blends each tile by its own alpha, so the texture stays visible under
				// translucent watermark pixels.
				graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
				graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

				// Tiles step by the capped size from the top-left corner, and those reaching past
				// the right or bottom edge are clipped. Example: a 500x300 image with a 200x200
				// watermark gets columns at 0, 200 and 400 and rows at 0 and 200, which makes six
				// tiles.
				for (int r = 0; r < origImage.Height; r += watermarkHeightToUse) {
					for (int c = 0; c < origImage.Width; c += watermarkWidthToUse) {
						graphics.DrawImage(watermarkImage, c, r, watermarkWidthToUse, watermarkHeightToUse);
						// With onlyOnce, drawing ends after the single tile at 0,0.
						if (onlyOnce) {
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates a copy of the input image having a transparent border.
		/// </summary>
		/// <param name="origImage">Input image.</param>
		/// <param name="borderPixels">New width of the transparent border around the given image.</param>
		/// <returns>Image with transparent border or null if input image is null.</returns>
		public static Image CreateTransparentBorder(Image origImage, int borderPixels)
		{
			// Early-abort if no image was provided.
			if (origImage == null) {
				return null;
			}
			
			// Fully transparent black; with SourceCopy below, it writes alpha 0 into every pixel
			// it covers.
			Brush brush = new SolidBrush(System.Drawing.Color.FromArgb(0, 0, 0, 0));

			Bitmap img = new Bitmap(origImage.Width, origImage.Height, PixelFormat.Format32bppArgb);
			using (Graphics gfx = Graphics.FromImage(img)) {
				// SourceCopy is needed here: with SourceOver, filling with a fully transparent
				// brush would leave the pixels unchanged.
				gfx.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
				gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				// The border is painted over the image's own edge pixels and the output keeps the
				// original size. Example: 100x80 with a border of 5 clears columns 0-4 and 95-99
				// and rows 0-4 and 75-79, which leaves a 90x70 interior.
				gfx.DrawImage(origImage, 0, 0);
				// Left border
				gfx.FillRectangle(brush, 0, 0, borderPixels, origImage.Height);
				// Top border.
				gfx.FillRectangle(brush, 0, 0, origImage.Width, borderPixels);
				// Bottom border.
				gfx.FillRectangle(brush, 0, origImage.Height - borderPixels, origImage.Width, borderPixels);
				// Right border.
				gfx.FillRectangle(brush, origImage.Width - borderPixels, 0, borderPixels, origImage.Height);
			}
			brush.Dispose();

			return img;
		}
	}
}
