/*
 * Builds Google Earth features from a data source and checks the settings that drive them. Create
 * gets a data set in one of two ways: a registered loader reads DataUrl, or, for the file-based
 * subclasses, a one-layer set is built with one attribute-only feature per file. Each layer is
 * then optionally reprojected, run through the AttributeMergers and handed to the subclass's
 * CreateData. DataSet is shared between these steps and cleared at the end.
 * CreateFeatureProperties and CreateNodeLookupName turn the Format* templates into feature values,
 * and the validate* helpers read a setting by property name and log a warning when it is invalid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrariMex.GalmeLio.Data;
using System.Drawing;
using System.ComponentModel;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.KML;
using Exception = System.Exception;
using System.IO;
using System.Xml.Serialization;
using System.Net;
using DateTime = System.DateTime;
using TimeSpan = DrariMex.GalmeLio.KML.TimeSpan;

namespace DrariMex.GalmeLio.KMLCreator
{
    /// <summary>
    /// Base for every kind of output feature. The subclass type decides how DataUrl is loaded, so
    /// Create tests `this is CadModels`, `NetworkLinks`, `Watermarks`, `AerialImages` and
    /// `Geometries`.
    /// </summary>
    [DefaultProperty("DataUrl")]
    public abstract class Features
    {
        /// <summary>
        /// When false, Create returns at once and produces nothing.
        /// </summary>
        private bool m_enabled = true;
        /// <summary>
        /// Preset by a caller or loaded by Create. Create reuses it only while it has Layers, and
        /// sets it back to null when it finishes.
        /// </summary>
        private IVectorDataSet m_dataSet = null;
        private string m_dataUrl = null;
        /// <summary>
        /// Kept as a string, like the other Format* settings, so it can hold a template that is
        /// evaluated per feature through the attributes.
        /// </summary>
        private string m_formatSelected = "true";
        /// <summary>
        /// Each merger's Merge runs on every layer before CreateData sees that layer.
        /// </summary>
        private List<AttributeMerger> m_attributeMergers = new List<AttributeMerger>();

        /// <summary>
        /// Attribute templates. CreateFeatureProperties expands them per feature with
        /// attributes.Format, and CreateNodeLookupName joins them into a lookup key.
        /// </summary>
        private string m_formatFolder = null;
        private string m_formatName = null;
        /// <summary>
        /// Defaults to "false", so features are hidden on load unless the setting or a template
        /// says otherwise.
        /// </summary>
        private string m_formatVisibleOnLoad = "false";
        private string m_formatSnippet = null;
        private string m_formatDescription = null;

        /// <summary>
        /// Templates for the KML time primitive. A value of empty string is turned into null the
        /// first time CreateFeatureProperties runs.
        /// </summary>
        private string m_formatTimeFrom = null;
        private string m_formatTimeTo = null;
        private string m_formatTimeWhen = null;
        /// <summary>
        /// Selects DateTimeMode.Date instead of DateTimeMode.DateTime for every written time, and
        /// is also passed to FormatAsDateTime.
        /// </summary>
        private bool m_useOnlyDate = true;

        [Browsable(false)]
        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>
        /// Excluded from XML serialization, so a stored configuration keeps only DataUrl and Create
        /// rebuilds the data set from it.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public IVectorDataSet DataSet
        {
            get { return m_dataSet; }
            set { m_dataSet = value; }
        }

        [Category("Input data")]
        public string DataUrl
        {
            get { return m_dataUrl; }
            set { m_dataUrl = value; }
        }

        /// <summary>
        /// The FormatableBool converter lets the property grid edit either a literal boolean or a
        /// template.
        /// </summary>
        [Category("Misc")]
        [DefaultValue("true")]
        [TypeConverter(typeof(FormatableBool))]
        public string FormatSelected
        {
            get { return m_formatSelected; }
            set { m_formatSelected = value; }
        }

        [Category("Misc")]
        public List<AttributeMerger> AttributeMergers
        {
            get { return m_attributeMergers; }
            set { m_attributeMergers = value; }
        }

        [Category("Description")]
        public string FormatFolder
        {
            get { return m_formatFolder; }
            set { m_formatFolder = value; }
        }

        [Category("Description")]
        public string FormatName
        {
            get { return m_formatName; }
            set { m_formatName = value; }
        }

        [Category("Description")]
        [DefaultValue("false")]
        [TypeConverter(typeof(FormatableBool))]
        public string FormatVisibleOnLoad
        {
            get { return m_formatVisibleOnLoad; }
            set { m_formatVisibleOnLoad = value; }
        }

        [Category("Description")]
        public string FormatSnippet
        {
            get { return m_formatSnippet; }
            set { m_formatSnippet = value; }
        }

        [Category("Description")]
        public string FormatDescription
        {
            get { return m_formatDescription; }
            set { m_formatDescription = value; }
        }

        [Category("Time")]
        public string FormatTimeFrom
        {
            get { return m_formatTimeFrom; }
            set { m_formatTimeFrom = value; }
        }

        [Category("Time")]
        public string FormatTimeTo
        {
            get { return m_formatTimeTo; }
            set { m_formatTimeTo = value; }
        }

        [Category("Time")]
        public string FormatTimeWhen
        {
            get { return m_formatTimeWhen; }
            set { m_formatTimeWhen = value; }
        }

        [Category("Time")]
        [DefaultValue(true)]
        public bool UseOnlyDate
        {
            get { return m_useOnlyDate; }
            set { m_useOnlyDate = value; }
        }

        /// <summary>
        /// Loads the data set and creates the KML data for each of its layers.
        /// </summary>
        /// <param name="context">CreationContext that provide some logging</param>
        public virtual void Create(CreationContext context)
        {
            // Disabled entries are skipped silently, with no log message.
            if (!this.Enabled)
                return;

            // Loading happens only when no usable data set was assigned beforehand.
            if (DataSet == null || DataSet.Layers == null)
            {
                context.Log(MSGTYPE.INFO, "Loading data set: {0}", DataUrl);

                bool isValidUrl = false;
                // Only NetworkLinks may point at an http(s) address. Reachability is probed by
                // opening the stream and reading one byte, and any failure ends Create with an
                // error.
                if (this is NetworkLinks && DataUrl != null && DataUrl.ToLower().StartsWith("http"))
                {
                    WebClient client = new WebClient();
                    try
                    {
                        Stream stream = client.OpenRead(DataUrl);
                        stream.ReadByte();
                        stream.Close();
                        isValidUrl = true;
                    }
                    catch (Exception)
                    {
                        context.Log(MSGTYPE.ERROR, "URL {0} is not valid or reachable", DataUrl);
                        return;
                    }
                }

                // From here on the source must be an existing file, an existing directory or the
                // probed URL.
                if (File.Exists(DataUrl) || Directory.Exists(DataUrl) || isValidUrl)
                {
                    // Uses the generic loader for a CSV file, for a file with a registered
                    // extension (unless CadModels or NetworkLinks), or for a directory (unless one
                    // of the four file-based types). For example, a Watermarks source that is a
                    // file with a registered extension still goes to the loader.
                    if (!isValidUrl && (FileValidator.isValidCSV(DataUrl,true) || (VectorDataSetLoaderRegistry.isFileSupported((new FileInfo(DataUrl)).Extension) && 
                        !(this is CadModels) && !(this is NetworkLinks)) ||
                        (Directory.Exists(DataUrl) && !(this is CadModels) && !(this is NetworkLinks) && !(this is Watermarks)) && !(this is AerialImages)))
                    {
                        DataSet = VectorDataSetLoaderRegistry.Load(DataUrl);
                        if (DataSet == null)
                        {
                            context.Log(MSGTYPE.ERROR, "Loading data set failed: {0}", DataUrl);
                            return;
                        }
                    }
                    else if (this is CadModels || this is NetworkLinks || this is Watermarks || this is AerialImages)
                    {
                        DataSet = new VectorDataSet();
                        string[] files = new string[] { };
                        // For a directory, the search patterns depend on the subclass. Watermarks
                        // gets no patterns, so a Watermarks directory always ends at the "no valid
                        // data" error below.
                        if (!isValidUrl && Directory.Exists(DataUrl))
                        {
                            List<string> patterns = new List<string>();
                            if (this is CadModels)
                                patterns = new List<string>() { "*.x3d", "*.3ds", "*.xml", "*.gml" };
                            else if (this is NetworkLinks)
                                patterns = new List<string>() { "*.kml", "*.kmz" };
                            else if (this is AerialImages)
                            {
                                
                                patterns = new List<string>();
                                // AerialImages accepts every extension of every registered image
                                // loader. Each extension is prefixed with "*" and added once, even
                                // when several loaders share it.
                                foreach (IGeoImageLoader loader in GeoImageLoaderRegistry.RegisteredLoaders)
                                {
                                    foreach (string extension in loader.FileExtensions)
                                    {
                                        if (!patterns.Contains("*" + extension))
                                            patterns.Add("*" + extension);
                                    }
                                }
                            }

                            if (patterns.Count > 0)
                            {
                                foreach (string pattern in patterns)
                                {
                                    // The matches of each pattern are appended in pattern order,
                                    // and only the top directory is searched.
                                    string[] curFiles = System.IO.Directory.GetFiles(DataUrl, pattern);
                                    if (curFiles.Length > 0)
                                    {
                                        // Grows the array and copies the new names to its tail.
                                        // For example, with 2 names already present and 3 new
                                        // matches, it resizes to 5 and copies into indexes 2 to 4.
                                        Array.Resize(ref files, files.Length + curFiles.Length);
                                        Array.Copy(curFiles, 0, files, files.Length - curFiles.Length, curFiles.Length);
                                    }
                                }
                            }

                            // An empty match list clears DataSet so a later call does not reuse
                            // the half-built object.
                            if (files.GetLength(0) == 0)
                            {
                                DataSet = null;
                                context.Log(MSGTYPE.ERROR, "Folder contains no valid data: {0}", DataUrl);
                                return;
                            }

                            DataSet.Name = FormatName;
                        }
                        else if ((isValidUrl && this is NetworkLinks) || File.Exists(DataUrl))
                        {
                            files = new string[] { DataUrl };
                            DataSet.Name = FormatName;
                        }

                        if (files != null)
                        {
                            // The synthetic set always has exactly one layer, named after the data
                            // set, with one feature per file in list order.
                            DataSet.Layers = new Layer[1];
                            DataSet.Layers[0] = new Layer();
                            DataSet.Layers[0].Name = DataSet.Name;
                            DataSet.Layers[0].Features = new DrariMex.GalmeLio.Data.Feature[files.GetLength(0)];


                            for (int i = 0; i < files.GetLength(0); i++)
                            {
                                Attributes attributes = new Attributes();
                                // Only the file name is stored, without its directory. Templates
                                // can refer to it as the File attribute.
                                attributes.Add("File", Path.GetFileName(files[i]));
                                if (this is CadModels)
                                {
                                    // CAD models start with zero offsets, which attribute mergers
                                    // may later replace.
                                    attributes.Add("OffsetX", 0.0);
                                    attributes.Add("OffsetY", 0.0);
                                    attributes.Add("OffsetZ", 0.0);
                                }
                                DataSet.Layers[0].Features[i] = new DrariMex.GalmeLio.Data.Feature(attributes, null);
                            }
                        }
                    }
                }
                else
                {
                    DataSet = null;
                    context.Log(MSGTYPE.ERROR, "Directory or File does not exists or contains no vaild files: {0}", DataUrl);
                    return;
                }
            }

            // Reached, for example, when a subclass outside the four file-based types gets a file
            // whose extension no loader supports and which is not CSV.
            if (DataSet == null)
            {
                context.Log(MSGTYPE.ERROR, "Can't get dataset for {0}", DataUrl);
                return;
            }

            context.Log(MSGTYPE.INFO, "Processing data set: {0}", DataSet.Name);  
            
            // Reports progress once per layer. The progress object is disposed even when a layer
            // fails.
            using (Progress progress = new Progress("iterating over layers", DataSet.Layers.Length))
            {
                for (int i = 0; i < DataSet.Layers.Length; ++i)
                {
                    ILayer layer = DataSet.Layers[i];
                    // Watermarks and NetworkLinks are merged and created without a coordinate
                    // transformation (null transform) and skip the spatial-reference block below.
                    if (this is Watermarks || this is NetworkLinks)
                    {
                        foreach (AttributeMerger atrMerger in AttributeMergers)
                        {
                            atrMerger.Merge(context, layer);
                        }
                        CreateData(context, layer, null);
                        continue;
                    }
                    else if (this is Geometries)
                    {
                        // The shift values are passed along with the EPSG code. Any exception from
                        // the factory is swallowed, leaving the reference null.
                        ISpatialReference spatialReference = null;
                        try
                        {
                            spatialReference = SpatialReferenceFactoryRegistry.CreateFromEPSG(((Geometries)this).EpsgCode, ((Geometries)this).ShiftX, ((Geometries)this).ShiftY, ((Geometries)this).ShiftZ);
                        }
                        catch (Exception) { 
                            //we only use the try/catch block to enable handling invalid values
                        }
                        
                        // Transform returns a new layer, and the loop continues with that layer.
                        // If the code is invalid, the layer keeps its own reference.
                        if (spatialReference != null)
                        {
                            layer = layer.Transform(spatialReference);
                        }
                        else 
                        {
                            context.Log(MSGTYPE.ERROR, "Invalid EPSG Code: {0}", ((Geometries)this).EpsgCode.ToString());
                        }
                    }

                    // Layers without a spatial reference get no mergers and no CreateData call in
                    // this block.
                    if (layer.SpatialReference != null)
                    {
                        // All output coordinates go to WGS84. The transformation from the layer's
                        // reference is built once per layer and applied inside CreateData.
                        ISpatialReference toReference = SpatialReferenceFactoryRegistry.CreateWGS84();
                        ISpatialReferenceTransformation transform = layer.SpatialReference.Transformation(toReference);

                        // Mergers run before CreateData so that merged attributes are available to
                        // templates and validation.
                        foreach (AttributeMerger atrMerger in AttributeMergers)
                        {
                            atrMerger.Merge(context, layer);
                        }
                        try
                        {
                            CreateData(context, layer, transform);
                        }
                        catch (SpatialReferenceTransformationException exception)
                        {
                            // Both handlers use break, so the first failing layer also stops all
                            // later layers. Transformation failures are reported separately and
                            // name the subclass.
                            context.Log(MSGTYPE.ERROR, "Can not transform {0} for data source '{1}': {2}", GetType().Name, m_dataUrl, exception.Message);
                            break;
                        }
                        catch (Exception exception)
                        {
                            context.Log(MSGTYPE.ERROR, "Can not create data from data source '{0}': {1}", m_dataUrl, exception.Message);
                            break;
                        }
                    }
                }
            }

            // Clearing DataSet makes the next Create reload from DataUrl. GC.Collect then forces a
            // collection to release the loaded data.
            DataSet = null;
            GC.Collect();
        }

        /// <summary>
        /// Fills the common KML feature fields from the templates. DateTime.MinValue marks a time
        /// as unset, and any parse failure leaves it unset.
        /// </summary>
        protected virtual void CreateFeatureProperties(CreationContext context, DrariMex.GalmeLio.KML.Feature feature, IAttributes attributes)
        {
            feature.Name = attributes.Format(FormatName);
            feature.Snippet = attributes.Format(FormatSnippet);
            feature.Description = attributes.Format(FormatDescription);
            // The literal or expanded value is read as a boolean, with false passed as the
            // fallback.
            feature.Visibility = attributes.FormatAsBool(FormatVisibleOnLoad, false);

            DateTime timeFrom = DateTime.MinValue;
            DateTime timeTo = DateTime.MinValue;
            DateTime timeWhen = DateTime.MinValue;
            try
            {
                // Writes back to the property itself, so the normalisation to null persists in
                // this object's configuration.
                if (FormatTimeFrom == string.Empty)
                    FormatTimeFrom = null;
                timeFrom = attributes.FormatAsDateTime(FormatTimeFrom, DateTime.MinValue, this.UseOnlyDate);
            }
            catch (Exception)
            {
            }
            try
            {
                if (FormatTimeTo == string.Empty)
                    FormatTimeTo = null;
                timeTo = attributes.FormatAsDateTime(FormatTimeTo, DateTime.MinValue, this.UseOnlyDate);
            }
            catch (Exception)
            {
            }
            try
            {
                if (FormatTimeWhen == string.Empty)
                    FormatTimeWhen = null;
                timeWhen = attributes.FormatAsDateTime(FormatTimeWhen, DateTime.MinValue, this.UseOnlyDate);
            }
            catch (Exception)
            {
            }

            // A single time (When) takes precedence and becomes a TimeStamp. Otherwise From and To
            // form a TimeSpan, which may be open at either end. For example, From 2010-01-01 with
            // no To gives a span with only Begin set.
            if (timeWhen != DateTime.MinValue)
                feature.TimePrimitive = new TimeStamp(new DrariMex.GalmeLio.KML.DateTime(timeWhen, UseOnlyDate ? DateTimeMode.Date : DateTimeMode.DateTime));
            else if (timeFrom != DateTime.MinValue || timeTo != DateTime.MinValue)
            {
                TimeSpan timeSpan = new TimeSpan();

                if (timeFrom != DateTime.MinValue)
                    timeSpan.Begin = new DrariMex.GalmeLio.KML.DateTime(timeFrom, UseOnlyDate ? DateTimeMode.Date : DateTimeMode.DateTime);

                if (timeTo != DateTime.MinValue)
                    timeSpan.End = new DrariMex.GalmeLio.KML.DateTime(timeTo, UseOnlyDate ? DateTimeMode.Date : DateTimeMode.DateTime);

                feature.TimePrimitive = timeSpan;
            }
        }

        /// <summary>
        /// Creates the name lookup identity string for the given feature.
        /// Nodes with identic names are only created once in the result kml.
        /// </summary>
        /// <param name="feature">the feature which name lookup should be created</param>
        /// <returns>the lookup string</returns>
        protected virtual string CreateNodeLookupName(IFeature feature)
        {
            // The fallback here is true, while CreateFeatureProperties uses false, so a visibility
            // value that cannot be read counts as visible in the key.
            string visibilityPrefix = feature.Attributes.FormatAsBool(this.FormatVisibleOnLoad, true) ? "" : "!";
            // The key combines folder, visibility, name and the three time values, so nodes
            // differing in any of these stay separate. For example, folder "Roads", name "A1",
            // hidden, From "2010", To "2011", empty When gives "Roads~<!A1>~2010-2011-".
            return feature.Attributes.Format(this.FormatFolder) + "~<" + visibilityPrefix + feature.Attributes.Format(this.FormatName) +
                   ">~" + feature.Attributes.Format(this.FormatTimeFrom) + "-" + feature.Attributes.Format(this.FormatTimeTo) + "-" + feature.Attributes.Format(this.FormatTimeWhen);
        }

        /// <summary>
        /// Validates the input data of the given layer.
        /// </summary>
        /// <param name="context">CreationContext that provide some logging</param>
        /// <param name="layer">Layer to validate</param>
        /// <returns>true if the input data is valid</returns>
        protected abstract bool validateInputData(CreationContext context, ILayer layer);


        /// <summary>
        /// Creates the data using the given transform.
        /// </summary>
        /// <param name="context">CreationContext that provides some logging</param>
        /// <param name="layer">Layer with used Attributes</param>
        protected abstract void CreateData(CreationContext context, ILayer layer, ISpatialReferenceTransformation transform);

        /// <summary>
        /// Checks every attribute referenced by a template against the layer's attribute table. It
        /// does not stop at the first problem, so every missing or partly null attribute gets its
        /// own warning. attributeName is only used in the messages.
        /// </summary>
        protected bool validateFormatableValues(CreationContext context, ILayer layer, string formatableExpr, string attributeName)
        {
            bool bValid = true;
            List<string> usedAttributes = DrariMex.GalmeLio.Data.Attributes.GetAttributesFromFormatable(formatableExpr);
            foreach(string attribute in usedAttributes)
            {
                ATTRIBUTE_VALIDATION attValidation = layer.ValidateAttributeInAttrTable(attribute);
                if ( attValidation == ATTRIBUTE_VALIDATION.MISSED)
                {
                    context.Log(MSGTYPE.WARNING, "Used [{0}] Attribute [{1}] is no valid Attribute.", attributeName, attribute);
                    bValid = false;
                }
                else if (attValidation == ATTRIBUTE_VALIDATION.INCOMPLETE)
                {
                    context.Log(MSGTYPE.WARNING, "Used [{0}] Attribute [{1}] is not defined for all features.", attributeName, attribute);
                    bValid = false;
                }
            }
            return bValid;
        }

        /// <summary>
        /// propertyName must name a public string property of the runtime type, because the value
        /// is fetched by reflection and cast to String. Only templates are checked, and a literal
        /// string is always valid.
        /// </summary>
        protected bool validateFormatableString(CreationContext context, ILayer layer, String propertyName )
        {
            bool valid = true;
            String formatable = (String)GetType().GetProperty(propertyName).GetValue(this, null);

            if (DrariMex.GalmeLio.Data.Attributes.IsFormatableAttribute(formatable))
            {
                valid = validateFormatableValues(context, layer, formatable, propertyName);
            }
            return valid;
        }

        /// <summary>
        /// Accepts either a template, whose attributes are checked, or a literal color. The literal
        /// is converted with a fallback color, and success is read from Formater.FormatSuccess
        /// right after the conversion. The converted value itself is not used.
        /// </summary>
        protected bool validateFormatableColor(CreationContext context, ILayer layer, String propertyName)
        {
            bool valid = true;
            String formatable = (String)GetType().GetProperty(propertyName).GetValue(this, null);

            if (DrariMex.GalmeLio.Data.Attributes.IsFormatableAttribute(formatable))
            {
                valid = validateFormatableValues(context, layer, formatable, propertyName);
            }
            else if (!String.IsNullOrEmpty(formatable))
            {
                Formater.AsColor(formatable, new DrariMex.GalmeLio.Core.Color(255, 255, 255, 255));
                if (!Formater.FormatSuccess)
                {
                    context.Log(MSGTYPE.WARNING, "{0} value {1} is no valid color. Default value will be used.", propertyName, formatable);
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Same literal color check as validateFormatableColor, but without template support, for
        /// properties that only take a fixed color. Null or empty is valid.
        /// </summary>
        protected bool validateColor(CreationContext context, ILayer layer, String propertyName)
        {
            bool valid = true;
            String color = (String)GetType().GetProperty(propertyName).GetValue(this, null);

            if (!String.IsNullOrEmpty(color))
            {
                Formater.AsColor(color, new DrariMex.GalmeLio.Core.Color(255, 255, 255, 255));
                if (!Formater.FormatSuccess)
                {
                    context.Log(MSGTYPE.WARNING, "{0} value {1} is no valid color. Default value will be used.", propertyName, color);
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// A literal must convert with Formater.AsBool. The result and the fallback are discarded,
        /// and only FormatSuccess is checked.
        /// </summary>
        protected bool validateFormatableBool(CreationContext context, ILayer layer, String propertyName)
        {
            bool valid = true;
            String formatable = (String)GetType().GetProperty(propertyName).GetValue(this, null);

            if (DrariMex.GalmeLio.Data.Attributes.IsFormatableAttribute(formatable))
            {
                valid = validateFormatableValues(context, layer, formatable, propertyName);
            }
            else if (!String.IsNullOrEmpty(formatable))
            {
                Formater.AsBool(formatable, false);
                if (!Formater.FormatSuccess)
                {
                    context.Log(MSGTYPE.WARNING, "{0} value {1} is no valid boolean. Default value will be used.", propertyName, formatable);
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// As with booleans, only parse success counts. The fallback 2.0 is never used as a result.
        /// </summary>
        protected bool validateFormatableDouble(CreationContext context, ILayer layer, String propertyName)
        {
            bool valid = true;
            String formatable = (String)GetType().GetProperty(propertyName).GetValue(this, null);

            if (DrariMex.GalmeLio.Data.Attributes.IsFormatableAttribute(formatable))
            {
                valid = validateFormatableValues(context, layer, formatable, propertyName);
            }
            else if (!String.IsNullOrEmpty(formatable))
            {
                Formater.AsDouble(formatable, 2.0);
                if (!Formater.FormatSuccess)
                {
                    context.Log(MSGTYPE.WARNING, "{0} value {1} is no valid double. Default value will be used.", propertyName, formatable);
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Success is checked first, then the sign. With zeroIncluded true, "0" passes and "-1"
        /// fails. With it false, both "0" and "-1" fail.
        /// </summary>
        protected bool validateFormatablePositiveDouble( CreationContext context, ILayer layer, String propertyName, bool zeroIncluded ) 
        {
            bool valid = true; 
            String formatable = (String)GetType().GetProperty(propertyName).GetValue(this, null);

            if (DrariMex.GalmeLio.Data.Attributes.IsFormatableAttribute(formatable))
            {
                valid = validateFormatableValues(context, layer, formatable, propertyName);
            }
            else if (!String.IsNullOrEmpty(formatable))
            {
                double doubleValue = Formater.AsDouble(formatable, 2.0);
                if (!Formater.FormatSuccess)
                {
                    context.Log(MSGTYPE.WARNING, "{0} value {1} is no valid double. Default value will be used.", propertyName, formatable);
                    valid = false;
                }
                else if ( zeroIncluded && doubleValue < 0.0)
                {
                    context.Log(MSGTYPE.WARNING, "{0} contains negative value {1}. Default value will be used.", propertyName, formatable);
                    valid = false;
                }
                else if ( !zeroIncluded && doubleValue <= 0.0)
                {
                    context.Log(MSGTYPE.WARNING, "{0} is 0 or contains negative value {1}. Default value will be used.", propertyName, formatable);
                    valid = false;
                }
            }

            return valid;        
        }

        /// <summary>
        /// Zero is allowed by default.
        /// </summary>
        protected bool validateFormatablePositiveDouble(CreationContext context, ILayer layer, String propertyName) 
        {
            return validateFormatablePositiveDouble(context, layer, propertyName, true);
        }

        /// <summary>
        /// Both bounds are inclusive. For example, with min 0 and max 1, "1" passes and "1.5" logs
        /// an out-of-range warning.
        /// </summary>
        protected bool validateFormatableDoubleInRange(CreationContext context, ILayer layer, String propertyName, double min, double max)
        {
            bool valid = true;
            String formatable = (String)GetType().GetProperty(propertyName).GetValue(this, null);

            if (DrariMex.GalmeLio.Data.Attributes.IsFormatableAttribute(formatable))
            {
                valid = validateFormatableValues(context, layer, formatable, propertyName);
            }
            else if (!String.IsNullOrEmpty(formatable))
            {
                double doubleValue = Formater.AsDouble(formatable, 2.0);
                if (!Formater.FormatSuccess)
                {
                    context.Log(MSGTYPE.WARNING, "{0} value {1} is no valid double. Default value will be used.", propertyName, formatable);
                    valid = false;
                }
                else if (doubleValue < min || doubleValue > max)
                {
                    context.Log(MSGTYPE.WARNING, "{0} value {1} out of range [{2} .. {3}]. Default value will be used.", propertyName, formatable, min, max);
                    valid = false;
                }
            }
            return valid;
        }

        /// <summary>
        /// Reads a plain double property, not a template. The cast requires the property to be of
        /// type double. Zero passes and only negative values warn.
        /// </summary>
        protected bool validatePositiveDouble(CreationContext context, ILayer layer, String propertyName) 
        {
            bool valid = true;
            double value = (double)GetType().GetProperty(propertyName).GetValue(this, null);
            if (value < 0.0)
            {
                context.Log(MSGTYPE.WARNING, "{0} contains negative value {1}. Default value will be used.", propertyName, value);
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// A literal must convert with Formater.AsUInt. Zero is rejected only when zeroIncluded is
        /// false.
        /// </summary>
        protected bool validateFormatableUInt(CreationContext context, ILayer layer, String propertyName, bool zeroIncluded)
        {            
            bool valid = true;
            String formatable = (String)GetType().GetProperty(propertyName).GetValue(this, null);

            if (DrariMex.GalmeLio.Data.Attributes.IsFormatableAttribute(formatable))
            {
                valid = validateFormatableValues(context, layer, formatable, propertyName);
            }
            else if (!String.IsNullOrEmpty(formatable))
            {
                uint uintValue = Formater.AsUInt(formatable, 1);
                if (!Formater.FormatSuccess)
                {
                    context.Log(MSGTYPE.WARNING, "{0} value {1} is no valid unsigned int. Default value will be used.", propertyName, formatable);
                    valid = false;
                }
                else if (!zeroIncluded && uintValue == 0)
                {
                    context.Log(MSGTYPE.WARNING, "0 is not allowed for {0}. Default value will be used.", propertyName);
                    valid = false;
                }
            }

            return valid;        
        }

        /// <summary>
        /// Zero is allowed by default.
        /// </summary>
        protected bool validateFormatableUInt(CreationContext context, ILayer layer, String propertyName)
        {
            return validateFormatableUInt(context, layer, propertyName, true);
        }

        /// <summary>
        /// A literal time must match one of two exact patterns, parsed with the invariant culture.
        /// For example, "2010-05-03T14:30:00" matches the first, "2010-05-03" matches the second,
        /// and "03.05.2010" matches neither.
        /// </summary>
        protected bool validateFormatableTime(CreationContext context, ILayer layer, String propertyName)
        {
            bool valid = true;
            String formatable = (String)GetType().GetProperty(propertyName).GetValue(this, null);

            if (DrariMex.GalmeLio.Data.Attributes.IsFormatableAttribute(formatable))
            {
                valid = validateFormatableValues(context, layer, formatable, propertyName);
            }
            else if (!String.IsNullOrEmpty(formatable))
            {
                
                // validate using DateTime ParseExact and pattern
                // - try yyyy-MM-ddThh:mm:ss
                // - then try yyyy-MM-dd
                // - report invalid format not all string

                String fullDateTime = "yyyy-MM-ddTHH:mm:ss";
                String shortDate = "yyyy-MM-dd";
                System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.InvariantCulture;
                DateTime dateResult = DateTime.MinValue;

                // Each successful parse returns at once, so the warning below is never logged for
                // an accepted literal.
                try
                {
                    dateResult = DateTime.ParseExact(formatable, fullDateTime, provider);
                    return valid; // no error
                }
                catch (System.Exception)
                {
                }

                // in case we have not found the right format we will try the next. succeed at first parsing
                if (dateResult == DateTime.MinValue)
                {
                    try
                    {
                        dateResult = DateTime.ParseExact(formatable, shortDate, provider);
                        return valid; // no error
                    }
                    catch (System.Exception)
                    {
                    }
                }

                valid = false; // no format applicable
            }
            // Logged both for literals matching neither pattern and for templates that
            // validateFormatableValues rejected.
            if (!valid)
                context.Log(MSGTYPE.WARNING, "{0} value {1} is no valid DateTime. Just yyyy-MM-dd and yyyy-MM-ddThh:mm:ss are supported", propertyName, formatable);

            return valid;
        }
    }
}
