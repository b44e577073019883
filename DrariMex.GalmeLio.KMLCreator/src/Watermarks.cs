/*
 * Places images at fixed screen positions as KML screen overlays, one per selected feature.
 * CreateData decides once whether DataUrl is a single image file. For each feature it then takes
 * the image path from FormatIconUrl when DataUrl is a CSV file, or uses DataUrl itself otherwise.
 * Size, screen position and anchor are read as numbers per feature, and each is tagged as a
 * fraction or as pixels by its value. The image bytes are copied into the output under a unique
 * name, and the overlay goes into the folder that the feature's FormatFolder names.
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
using Icon = DrariMex.GalmeLio.KML.Icon;

namespace DrariMex.GalmeLio.KMLCreator
{
    public class Watermarks : Features
    {
        private string m_formatIconUrl;
        /// <summary>
        /// These format strings are resolved per feature, and each yields the number for one axis
        /// of size, screen position or image anchor. CreateData passes 0.0 as the fallback value.
        /// </summary>
        private string m_formatSizeX = @"0.0";
        private string m_formatSizeY = @"0.0";
        private string m_formatScreenPositionX = @"0.0";
        private string m_formatScreenPositionY = @"0.0";
        private string m_formatImageAnchorX = @"0.0";
        private string m_formatImageAnchorY = @"0.0";

        [Category("Image")]
        public string FormatIconUrl
        {
            get { return m_formatIconUrl; }
            set { m_formatIconUrl = value; }
        }

        [Category("Image")]
        [DefaultValue(@"0.0")]
        public string FormatSizeX
        {
            get { return m_formatSizeX; }
            set { m_formatSizeX = value; }
        }

        [Category("Image")]
        [DefaultValue(@"0.0")]
        public string FormatSizeY
        {
            get { return m_formatSizeY; }
            set { m_formatSizeY = value; }
        }

        [Category("Image")]
        [DefaultValue(@"0.0")]
        public string FormatScreenPositionX
        {
            get { return m_formatScreenPositionX; }
            set { m_formatScreenPositionX = value; }
        }

        [Category("Image")]
        [DefaultValue(@"0.0")]
        public string FormatScreenPositionY
        {
            get { return m_formatScreenPositionY; }
            set { m_formatScreenPositionY = value; }
        }

        [Category("Image")]
        [DefaultValue(@"0.0")]
        public string FormatImageAnchorX
        {
            get { return m_formatImageAnchorX; }
            set { m_formatImageAnchorX = value; }
        }

        [Category("Image")]
        [DefaultValue(@"0.0")]
        public string FormatImageAnchorY
        {
            get { return m_formatImageAnchorY; }
            set { m_formatImageAnchorY = value; }
        }

        protected override bool validateInputData(CreationContext context, ILayer layer)
        {
            // All checks run even after one fails, and the method returns false if any of them
            // failed.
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
            if (!validateFormatableString(context, layer, "FormatIconUrl"))
                hasError = true;
            // Anchor and screen position must lie between 0 and 1, and size between -1 and 1.
            if (!validateFormatableDoubleInRange(context, layer, "FormatImageAnchorX", 0, 1))
                hasError = true;
            if (!validateFormatableDoubleInRange(context, layer, "FormatImageAnchorY", 0, 1))
                hasError = true;
            if (!validateFormatableDoubleInRange(context, layer, "FormatScreenPositionX", 0, 1))
                hasError = true;
            if (!validateFormatableDoubleInRange(context, layer, "FormatScreenPositionY", 0, 1))
                hasError = true;
            if (!validateFormatableDoubleInRange(context, layer, "FormatSizeX", -1, 1))
                hasError = true;
            if (!validateFormatableDoubleInRange(context, layer, "FormatSizeY", -1, 1))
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
            // Progress advances by feature index, including features that are skipped.
            using (Progress p = new Progress("iterating over features", layer.Features.Length))
            {
                // Only these four extensions count, and the comparison is case-sensitive, so a
                // file ending in .PNG is not treated as a single image.
                bool isSingleImage = File.Exists(DataUrl) &&
                    (    new FileInfo(DataUrl).Extension == ".png"
                      || new FileInfo(DataUrl).Extension == ".gif"
                      || new FileInfo(DataUrl).Extension == ".jpg"
                      || new FileInfo(DataUrl).Extension == ".jpeg"
                    );

                for (int i = 0; i < layer.Features.Length; ++i)
                {
                    p.Update(i);
                    var feature = layer.Features[i];
                    // A feature is skipped when FormatSelected evaluates to false. True is passed
                    // as the fallback value.
                    if (!feature.Attributes.FormatAsBool(this.FormatSelected, true))
                        continue;

                    string imgUrl = null; 

                    // check whether given single or csv dataUrl
                    if (FileValidator.isValidCSV(DataUrl, true))
                    {
                        imgUrl = feature.Attributes.Format(this.FormatIconUrl);
                    }
                    else if (isSingleImage)
                    {
                        imgUrl = DataUrl;
                    }

                    if (imgUrl != null && imgUrl.Length > 0)
                    {
                        double dSizeX = feature.Attributes.FormatAsDouble(this.FormatSizeX, 0.0);
                        double dSizeY = feature.Attributes.FormatAsDouble(this.FormatSizeY, 0.0);
                        double dScreenPosX = feature.Attributes.FormatAsDouble(this.FormatScreenPositionX, 0.0);
                        double dScreenPosY = feature.Attributes.FormatAsDouble(this.FormatScreenPositionY, 0.0);
                        double dImageAnchorX = feature.Attributes.FormatAsDouble(this.FormatImageAnchorX, 0.0);
                        double dImageAnchorY = feature.Attributes.FormatAsDouble(this.FormatImageAnchorY, 0.0);

                        // A value up to 1, including 0 and negative values, is read as a fraction
                        // and anything above 1 as pixels. For example, 0.5 means half, 1 means the
                        // full extent and 120 means 120 pixels.
                        UnitsType uiSizeX = dSizeX <= 1 ? UnitsType.Fraction : UnitsType.Pixels;
                        UnitsType uiSizeY = dSizeY <= 1 ? UnitsType.Fraction : UnitsType.Pixels;
                        UnitsType uiPosX = dScreenPosX <= 1 ? UnitsType.Fraction : UnitsType.Pixels;
                        UnitsType uiPosY = dScreenPosY <= 1 ? UnitsType.Fraction : UnitsType.Pixels;
                        UnitsType uiAnchorX = dImageAnchorX <= 1 ? UnitsType.Fraction : UnitsType.Pixels;
                        UnitsType uiAnchorY = dImageAnchorY <= 1 ? UnitsType.Fraction : UnitsType.Pixels;

                        ScreenOverlay screenOverlay = new ScreenOverlay();
                        CreateFeatureProperties(context, screenOverlay, feature.Attributes);                                               
                        
                        try
                        {
                            // Copies the image into the output and points the overlay at that
                            // copy. An empty file or a path without an extension leaves imgUrl as
                            // given. A read error is only logged, so in these cases the overlay
                            // refers to the original path.
                            byte[] bBuffer = System.IO.File.ReadAllBytes(imgUrl);
                            if (bBuffer.Length > 0)
                            {
                                string extension = System.IO.Path.GetExtension(imgUrl);
                                if(extension.Length > 0)
                                {
                                  string filename = context.CreateUniqueID();
                                  // The original extension is kept so the stored file keeps its
                                  // image type. The unique id keeps copies from different features
                                  // apart even when the source files share a name.
                                  string resource_path = "data/" + filename + extension;                                                                
                                  context.CreateFile(resource_path, bBuffer);
                                  imgUrl = resource_path;
                                }                               
                            }                            
                        }
                        catch (System.Exception)
                        {
                            context.Log(MSGTYPE.ERROR, "Can't read file {0}", imgUrl);
                        }

                        // Set after the copy attempt, so the icon uses the output path whenever
                        // the copy succeeded.
                        screenOverlay.Icon = new Icon(imgUrl);
                        screenOverlay.SizeXY = new SizeXY(dSizeX, dSizeY, uiSizeX, uiSizeY);
                        screenOverlay.ScreenXY = new ScreenXY(dScreenPosX, dScreenPosY, uiPosX, uiPosY);
                        // OverlayXY marks the point of the image that KML pins to the ScreenXY
                        // point on the screen.
                        screenOverlay.OverlayXY = new OverlayXY(dImageAnchorX, dImageAnchorY, uiAnchorX, uiAnchorY);

                        var folder = context.CreateFolder(feature.Attributes.Format(this.FormatFolder));
                        context.AddToFolder(folder, screenOverlay);
                    }
                    else
                    {
                        context.Log(MSGTYPE.ERROR, "Can't get valid IconUrl.");
                    }
                }
            }
        }
    }
}
