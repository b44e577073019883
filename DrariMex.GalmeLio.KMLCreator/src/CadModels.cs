/*
 * Builds network links from CAD models for each selected feature of a layer. CreateData picks each
 * feature's model file: a per-feature attribute when the data source is a CSV, the source itself
 * when it is one model file, or a folder entry named by the feature's File attribute. It then
 * creates a folder for the feature and queues CreateCadModel on a ThreadPool, joining all work
 * before it returns. CreateCadModel resolves the Format* strings against the feature's attributes,
 * converts the CAD file into COLLADA models, shifts each model's origin and adds the resulting
 * links to the folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Threading;

using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.LDX;
using DrariMex.GalmeLio.KML.Collada;
using Exception = System.Exception; using Model = DrariMex.GalmeLio.KML.Collada.Model;

namespace DrariMex.GalmeLio.KMLCreator
{
  #region CadModels
    /// <summary>
    /// Every Format* property is a string template evaluated per feature, so one layer can give
    /// each feature its own file, placement and streaming settings.
    /// </summary>
    public class CadModels : Geometries
    {
        /// <summary>
        /// Template resolved per feature to the model path; it is read only when DataUrl is a CSV,
        /// otherwise the path comes from DataUrl itself.
        /// </summary>
        private string m_formatCadModelFilename;
        /// <summary>
        /// Offset templates; each resolved value is added to the matching coordinate of every
        /// converted model's origin, with 0 as the fallback.
        /// </summary>
        private string m_formatOffsetX;
        private string m_formatOffsetY;
        private string m_formatOffsetZ;

        #region public properties

        /// <summary>
        /// Gets or sets the format of the CAD model file path.
        /// </summary>
        [Category("Model")]
        public string FormatCadModelFilename
        {
            get { return this.m_formatCadModelFilename; }
            set { this.m_formatCadModelFilename = value; }
        }

        [Category("Model")]
        public string FormatOffsetX
        {
            get { return this.m_formatOffsetX; }
            set { this.m_formatOffsetX = value; }
        }

        [Category("Model")]
        public string FormatOffsetY
        {
            get { return this.m_formatOffsetY; }
            set { this.m_formatOffsetY = value; }
        }

        [Category("Model")]
        public string FormatOffsetZ
        {
            get { return this.m_formatOffsetZ; }
            set { this.m_formatOffsetZ = value; }
        }

        /// <summary>
        /// Gets or sets is the model dropped onto the terrain
        /// </summary>
        [Category("Model"),
        DefaultValue("false"),
        TypeConverter(typeof(FormatableBool))]
        public string FormatDropOnTerrain
        {
            get { return this.m_formatDropOnTerrain; }
            set { this.m_formatDropOnTerrain = value; }
        }

        /// <summary>
        /// When true, the X and Y offsets are moved by the distance from the bounding-box centre to
        /// its minimum corner; see CreateCadModel.
        /// </summary>
        [Category("Model"),
        DefaultValue("false"),
        TypeConverter(typeof(FormatableBool))]
        public string FormatUseLowerBBoxCenterAsOrigin
        {
            get { return this.m_formatUseLowerBBoxCenterAsOrigin; }
            set { this.m_formatUseLowerBBoxCenterAsOrigin = value; }
        }

        /// <summary>
        /// Rotation handed to the CAD-to-COLLADA conversion, fallback 0.
        /// </summary>
        [Category("Model"),
        DefaultValue("0.0")]
        public string FormatRotation
        {
            get { return this.m_formatRotation; }
            set { this.m_formatRotation = value; }
        }

        /// <summary>
        /// Scale factor handed to the conversion; validation requires a positive double, and the
        /// fallback is 1.0.
        /// </summary>
        [Category("Model"),
        DefaultValue("1.0")]
        public string FormatScaling
        {
            get { return this.m_formatScaling; }
            set { this.m_formatScaling = value; }
        }

        [Category("Appearance"),
        DefaultValue("true"),
        TypeConverter(typeof(FormatableBool))]
        public string FormatBackFaceCulling
        {
            get { return this.m_formatBackFaceCulling; }
            set { this.m_formatBackFaceCulling = value; }
        }

        /// <summary>
        /// Both variance values are passed unchanged to ColladaModelCreator.Create along with the
        /// context's CreateScrambledModels flag.
        /// </summary>
        [Category("Security"),
        DefaultValue("0.0")]
        public string FormatBBoxVariancePercent
        {
            get { return this.m_formatBBoxVariancePercent; }
            set { this.m_formatBBoxVariancePercent = value; }
        }

        [Category("Security"),
        DefaultValue("0.0")]
        public string FormatAnchorPointVarianceM
        {
            get { return this.m_formatAnchorPointVarianceM; }
            set { this.m_formatAnchorPointVarianceM = value; }
        }
        /// <summary>
        /// Upper bound on how many parts one model is split into; CreateCadModel clamps it to at
        /// least 1 and at most the model's mesh count.
        /// </summary>
        [Category("Security"),
        DefaultValue("1")]
        public string FormatMaxSplitModels
        {
            get { return this.m_formatMaxSplitModels; }
            set { this.m_formatMaxSplitModels = value; }
        }

        [Category("Streaming"),
        DefaultValue("128")]
        public string FormatMinLodPixels
        {
            get { return this.m_formatMinLodPixels; }
            set { this.m_formatMinLodPixels = value; }
        }

        /// <summary>
        /// Largest texture atlas size the converter may build; read as an int and cast to uint,
        /// fallback 512.
        /// </summary>
        [Category("Streaming"),
        DefaultValue("512")]
        public string FormatMaxTextureAtlasSize
        {
            get { return this.m_formatMaxTextureAtlasSize; }
            set { this.m_formatMaxTextureAtlasSize = value; }
        }

        #endregion

        #region Geometries
        /// <summary>
        /// Validates the input data.
        /// </summary>
        protected override bool validateInputData(CreationContext context, ILayer layer)
        {
            // Every check runs instead of stopping at the first failure, so all invalid templates
            // are reported in one pass; the result is true only when none failed.
            bool valError = false;
            if (!validateFormatableBool(context, layer, "FormatBackFaceCulling"))
            {
                valError = true;
            }
            if (!validateFormatableString(context, layer, "FormatDescription"))
            {
                valError = true;
            }
            if (!validateFormatableString(context, layer, "FormatFolder"))
            {
                valError = true;
            }
            if (!validateFormatableString(context, layer, "FormatName"))
            {
                valError = true;
            }
            if (!validateFormatableString(context, layer, "FormatSnippet"))
            {
                valError = true;
            }
            if (!validateFormatableBool(context, layer, "FormatVisibleOnLoad"))
            {
                valError = true;
            }
            if (!validateFormatableBool(context, layer, "FormatSelected"))
            {
                valError = true;
            }
            if (!validateFormatableString(context, layer, "FormatCadModelFilename"))
            {
                valError = true;
            }
            if (!validateFormatableBool(context, layer, "FormatDropOnTerrain"))
            {
                valError = true;
            }
            if (!validateFormatableDouble(context, layer, "FormatOffsetX"))
            {
                valError = true;
            }
            if (!validateFormatableDouble(context, layer, "FormatOffsetY"))
            {
                valError = true;
            }
            if (!validateFormatableDouble(context, layer, "FormatOffsetZ"))
            {
                valError = true;
            }
            if (!validateFormatableDouble(context, layer, "FormatRotation"))
            {
                valError = true;
            }
            if (!validateFormatablePositiveDouble(context, layer, "FormatScaling", false))
            {
                valError = true;
            }
            if (!validateFormatableBool(context, layer, "FormatUseLowerBBoxCenterAsOrigin"))
            {
                valError = true;
            }
            if (!validateFormatablePositiveDouble(context, layer, "FormatAnchorPointVarianceM"))
            {
                valError = true;
            }
            if (!validateFormatablePositiveDouble(context, layer, "FormatBBoxVariancePercent"))
            {
                valError = true;
            }
            if (!validateFormatableUInt(context, layer, "FormatMaxSplitModels", false))
            {
                valError = true;
            }
            if (!validateFormatableUInt(context, layer, "FormatMaxTextureAtlasSize", false))
            {
                valError = true;
            }
            if (!validateFormatableUInt(context, layer, "FormatMinLodPixels"))
            {
                valError = true;
            }
            if (!validateFormatableTime(context, layer, "FormatTimeFrom"))
            {
                valError = true;
            }
            if (!validateFormatableTime(context, layer, "FormatTimeTo"))
            {
                valError = true;
            }
            if (!validateFormatableTime(context, layer, "FormatTimeWhen"))
            {
                valError = true;
            }

            return (!valError);
        }

        /// <summary>
        /// Creates KML data for the specified layer and uses the specified context.
        /// </summary>
        protected override void CreateData(CreationContext context, ILayer layer, ISpatialReferenceTransformation wgs84Transform)
        {

            context.Log(MSGTYPE.INFO, "Analysing features: {0}", layer.Features.Length);

            validateInputData(context, layer);

            // Conversions go to the system pool when the context asks for multithreading,
            // otherwise AddWork runs each one inline on this thread.
            ThreadPool threadPool = new ThreadPool(context.UseMultiThreading);
            try
            {
                using (Progress progress = new Progress("analysing features", layer.Features.Length))
                {
                    for (int i = 0; i < layer.Features.Length; i++)
                    {
                        progress.Update(i);
                        IFeature feature = layer.Features[i];

                        // The fallback of true means an unset selection template selects every
                        // feature; features evaluating to false are skipped.
                        bool formatSelected = feature.Attributes.FormatAsBool(this.FormatSelected, true);
                        if (!formatSelected)
                        {
                            continue;
                        }
                        // Path choice, in order: the attribute when DataUrl is a CSV; DataUrl
                        // itself when it is an existing non-CSV file; DataUrl plus the feature's
                        // File attribute when it is a folder, so C:/models with File b1 gives
                        // C:/models/b1; otherwise the feature is logged and skipped.
                        string cadModelFilename = null;
                        // first check if is Valid CSV and if it is then check the CSV for an "CE_ATT_URL" ... is so then set
                        // 'cadModelFilename' to this URL.
                        if (FileValidator.isValidCSV(DataUrl, true))
                        {
                            cadModelFilename = feature.Attributes.Format(this.FormatCadModelFilename);
                        }

                        // now just check that 'cadModelFilename' is not null. If it is null, then its not a CSV and the 'cadModelFilename' should be a
                        // file path to one model file. 
                        if (cadModelFilename == null || cadModelFilename.Length == 0)
                        {
                            // need to make sure that this file exists, otherwise it could be a CSV file that has no CE_ATT_URL, and if that is the case we need to read the folder path for the models.
                            if (File.Exists(DataUrl) && !FileValidator.isValidCSV(DataUrl, true))
                            {
                                cadModelFilename = DataUrl;
                            }
                            // Check if its a directory not a filename
                            else if (Directory.Exists(DataUrl))
                            {
                                cadModelFilename = DataUrl + "/" + feature.Attributes["File"];
                            }
                            else
                            {
                                context.Log(MSGTYPE.ERROR, "Reading model failed, Attribute FormatCadModelFilename not set: {0}", DataUrl);
                                continue;
                            }
                        }

                        // The folder is created on the calling thread in feature order before the
                        // work is queued; only the conversion runs on the pool.
                        string nodeName = CreateNodeLookupName(feature);
                        Folder folder = context.CreateFolder(nodeName);
                        // feature, cadModelFilename and folder are declared inside the loop body,
                        // so each queued delegate captures its own variables, not the last
                        // iteration's.
                        threadPool.AddWork(delegate()
                        {
                            CreateCadModel(context, feature, cadModelFilename, folder, wgs84Transform);
                        });
                    }
                }
            }
            finally
            {
                // In finally so work already queued finishes before the method returns, even if
                // the loop throws.
                threadPool.JoinAll();
            }
        }

        /// <summary>
        /// These string defaults equal the DefaultValue attributes on the matching properties.
        /// </summary>
        private string m_formatDropOnTerrain = "false";
        private string m_formatUseLowerBBoxCenterAsOrigin = "false";
        private string m_formatRotation = "0.0";
        private string m_formatScaling = "1.0";
        private string m_formatBackFaceCulling = "true";
        private string m_formatBBoxVariancePercent = "0.0";
        private string m_formatAnchorPointVarianceM = "0.0";
        private string m_formatMaxSplitModels = "1";
        private string m_formatMinLodPixels = "128";
        private string m_formatMaxTextureAtlasSize = "512";
        #endregion

        #region private methods
        /// <summary>
        /// Resolves the placement templates for the feature, converts the CAD file into one or more
        /// models, then for each model shifts its origin and turns it into network links placed in
        /// the feature's folder.
        /// </summary>
        private void CreateCadModel(CreationContext context, IFeature feature, string cadModelFilename, Folder folder, ISpatialReferenceTransformation wgs84Transform)
        {
            double offsetX = feature.Attributes.FormatAsDouble(this.FormatOffsetX, 0);
            double offsetY = feature.Attributes.FormatAsDouble(this.FormatOffsetY, 0);
            double offsetZ = feature.Attributes.FormatAsDouble(this.FormatOffsetZ, 0);
            double rotation = feature.Attributes.FormatAsDouble(this.FormatRotation, 0);
            double scale = feature.Attributes.FormatAsDouble(this.FormatScaling, 1.0f);
            uint maxTextureAtlasSize = (uint)feature.Attributes.FormatAsInt(this.FormatMaxTextureAtlasSize, 512);

            context.Log(MSGTYPE.INFO, "Reading model: {0}", cadModelFilename);
            List<Model> models = null;

            // A conversion exception is only logged, and this feature then yields no output; other
            // features are unaffected.
            try
            {
                models = CadToColladaConverter.Convert(cadModelFilename, rotation, scale, maxTextureAtlasSize);
            }
            catch (Exception ex)
            {
                context.Log(MSGTYPE.ERROR, ex.Message);
            }
            if (models == null)
            {
                return;
            }

            foreach (Model model in models)
            {
                bool useLowerBBoxCenterAsOrigin = feature.Attributes.FormatAsBool(this.FormatUseLowerBBoxCenterAsOrigin, false);

                bool dropOnTerrain = feature.Attributes.FormatAsBool(this.FormatDropOnTerrain, false);

                // Moves the anchor from the box centre to the minimum corner in X and Y: Minimum.X
                // 10 and Center.X 25 add -15, so with an X offset of 2 an origin X of 100 becomes
                // 87. Each model starts again from the feature's offsets.
                double modelOffsetX = offsetX;
                double modelOffsetY = offsetY;
                if (useLowerBBoxCenterAsOrigin)
                {
                    modelOffsetX += model.BoundingBox.Minimum.X - model.BoundingBox.Center.X;
                    modelOffsetY += model.BoundingBox.Minimum.Y - model.BoundingBox.Center.Y;
                }

                model.Origin = new Coordinates(model.Origin.X + modelOffsetX, model.Origin.Y + modelOffsetY, model.Origin.Z + offsetZ);

                // Clamped to 1..mesh count: a value of 0 becomes 1, and 10 with 4 meshes becomes
                // 4.
                int maxSplitModels = feature.Attributes.FormatAsInt(this.FormatMaxSplitModels, 1);
                maxSplitModels = Math.Max(maxSplitModels, 1);                   // do not allow less than one.
                maxSplitModels = Math.Min(maxSplitModels, model.Meshes.Count);  // do not allow more splits than there are meshes

                int minLodPixels = feature.Attributes.FormatAsInt(this.FormatMinLodPixels, 128);
                double bboxVariancePercent = feature.Attributes.FormatAsDouble(this.FormatBBoxVariancePercent, 0);
                double anchorPointVarianceM = feature.Attributes.FormatAsDouble(this.FormatAnchorPointVarianceM, 0);
                bool backFaceCulling = feature.Attributes.FormatAsBool(this.FormatBackFaceCulling, true);

                NetworkLink[] links = ColladaModelCreator.Create(context, model, maxSplitModels, new Vector3D(), wgs84Transform, dropOnTerrain,
                    minLodPixels, context.CreateScrambledModels, bboxVariancePercent, anchorPointVarianceM, true, true, true, backFaceCulling);
                // Each returned link gets the feature-derived properties and goes into this
                // feature's folder, so every part of every model from one feature shares that
                // folder.
                foreach (NetworkLink l in links)
                {
                    CreateFeatureProperties(context, l, feature.Attributes);
                    context.AddToFolder(folder, l);
                }
            }
        }
        #endregion
    }
    #endregion
}
