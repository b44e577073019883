/*
 * Declares the contracts shared across the model. A vector dataset holds layers, a layer holds
 * features, and a feature pairs a string-keyed attribute dictionary with a geometry. Geometries
 * range from points through line strings and polygons to typed multi-geometries. Each geometry can
 * clone itself and move into another spatial reference through a transformation that the source
 * reference creates. Raster data is served as geo images that hand out tiles for a requested box
 * and pixel size, and loaders turn a file path into a dataset or an image.
 */
namespace DrariMex.GalmeLio.Data
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
        
    using Core;

    /// <summary>
    /// Generic Attributes Interface.
    /// </summary>
    public interface IAttributes : IDictionary<string, object>
    {
        /// <summary>
        /// Create a deep copy.
        /// </summary>
        IAttributes Clone();

        /// <summary>
        /// Get whether an object can be formatted.
        /// </summary>
        /// <returns>Flag value where true is success and false is failure.</returns>
        bool GetFormatSuccess();

        /// <summary>
        /// Format this object.
        /// </summary>
        string Format( string format );

        /// <summary>
        /// Cast to a double, if format fails return default value.
        /// </summary>
        double FormatAsDouble( string format, double defaultValue );

        /// <summary>
        /// Cast to an int, if format fails return default value.
        /// </summary>
        int FormatAsInt( string format, int defaultValue );

        /// <summary>
        /// Cast to a bool, if format faids return default value.
        /// </summary>
        bool FormatAsBool( string format, bool defaultValue );

        /// <summary>
        /// Same shape as the FormatAs members above, with a fallback value, plus a dateOnly flag
        /// that every implementer must accept.
        /// </summary>
        DateTime FormatAsDateTime( string format, DateTime defaultValue, bool dateOnly );

        /// <summary>
        /// Written as Core.Color because the using System.Drawing directive above also brings in a
        /// Color type, so the bare name would be ambiguous.
        /// </summary>
        Core.Color FormatAsColor( string format, Core.Color defaultValue );
    }

    /// <summary>
    /// Attribute validation enumeration.
    /// </summary>
    public enum ATTRIBUTE_VALIDATION
    {
        /// <summary>
        /// the attribute name was not found in the attribute table
        /// </summary>
        MISSED=0,
        /// <summary>
        /// the attribute is not complete (certain property is missing)
        /// </summary>
        INCOMPLETE = 1,
        /// <summary>
        /// the attribute is in the attribute table and is complete concerning their properties
        /// </summary>
        COMPLETE = 2
    };

    /// <summary>
    /// Generic Curve Interface.
    /// </summary>
    public interface ICurve : IGeometry
    {
        /// <summary>
        /// Starting vertex of the curve.
        /// </summary>
        Vector3D Start
        {
            get;
        }

        /// <summary>
        /// Ending vertex of the curve.
        /// </summary>
        Vector3D End
        {
            get;
        }

        /// <summary>
        /// Returns true if the shape is closed, false otherwise.
        /// </summary>
        bool IsClosed
        {
            get;
        }

        /// <summary>
        /// Line integral of the curve.
        /// </summary>
        double Length
        {
            get;
        }

        /// <summary>
        /// Convert a normalized value [0,1] to a vertex on the curve.
        /// </summary>
        Vector3D Value( double t );
    }

    /// <summary>
    /// Generic Feature Interface.
    /// </summary>
    public interface IFeature
    {
        /// <summary>
        /// Create a deep copy of this object.
        /// </summary>
        IFeature Clone();

        /// <summary>
        /// Get/Set the Attributes for this Feature.
        /// </summary>
        IAttributes Attributes
        {
            // May be null: Feature's copy constructor checks for that and leaves the copy's
            // attributes null.
            get;
            // Feature stores the assigned object without copying it.
            set;
        }

        /// <summary>
        /// Get/Set the Geometry for this Feature.
        /// </summary>
        Data.IGeometry Geometry
        {
            // May also be null, and it is handled the same way when Feature copies.
            get;
            set;
        }
    }

    /// <summary>
    /// Generic Geo Image Interface.
    /// </summary>
    public interface IGeoImage
    {
        /// <summary>
        /// Columns of GeoImage.
        /// </summary>
        int PixelsX
        {
            // MultiSourceGeoImage derives this from its box width divided by the cell width,
            // floored and made positive.
            get;
        }

        /// <summary>
        /// Rows of GeoImage.
        /// </summary>
        int PixelsY
        {
            get;
        }

        /// <summary>
        /// GeoImage Origin.
        /// </summary>
        Vector3D GeoOrigin
        {
            // MultiSourceGeoImage places this on the box corner chosen by the signs of the cell
            // size.
            get;
        }

        /// <summary>
        /// Cell size.
        /// </summary>
        Vector3D CellSize
        {
            // A signed step per axis: a negative value makes MultiSourceGeoImage put its origin on
            // the larger coordinate, and all images combined there must report an equal value.
            get;
        }

        /// <summary>
        /// Bounding box of GeoImage.
        /// </summary>
        BoundingBox3D BoundingBox
        {
            // MultiSourceGeoImage reports the union of its sources' boxes here.
            get;
        }

        /// <summary>
        /// Get/Set the Spatial Reference for this GeoImage
        /// </summary>
        ISpatialReference SpatialReference
        {
            get;
            // A MultiSourceGeoImage passes an assigned reference on to every source. GetTile below
            // may return null; MultiSourceGeoImage treats that as a source with nothing to add and
            // returns null itself when no source contributes.
            set;
        }

        /// <summary>
        /// Get a GeoImage tile.
        /// </summary>
        IGeoImageTile GetTile( BoundingBox3D bbox, int pixelsX, int pixelsY );
    }

    /// <summary>
    /// Geo Image Loader Interface.
    /// </summary>
    public interface IGeoImageLoader
    {
        /// <summary>
        /// Name of the loader.
        /// </summary>
        string Name
        {
            get;
        }

        /// <summary>
        /// File extensions loader can attempt to load.
        /// </summary>
        string[] FileExtensions
        {
            // Load below takes a transformation along with the path, while
            // IVectorDataSetLoader.Load takes the path alone.
            get;
        }

        /// <summary>
        /// Attempt to load file given optional transformation.
        /// </summary>
        /// <param name="url">Path to file</param>
        /// <param name="wgs84Transform">Spatial reference transformation</param>
        /// <returns></returns>
        IGeoImage Load( string url, ISpatialReferenceTransformation wgs84Transform );
    }

    /// <summary>
    /// A Geo Image tile.
    /// </summary>
    public interface IGeoImageTile
    {
        /// <summary>
        /// GeoImage.
        /// </summary>
        IGeoImage Master
        {
            // Tiles from a MultiSourceGeoImage name the composite here, not the source that drew
            // the pixels.
            get;
        }

        /// <summary>
        /// Image representation.
        /// </summary>
        Image Image
        {
            // In a MultiSourceGeoImage tile, this is the first source's image, drawn over by the
            // later ones and turned into a Bitmap first if it was not one.
            get;
        }

        /// <summary>
        /// GeoImage Origin.
        /// </summary>
        Vector3D GeoOrigin
        {
            // A MultiSourceGeoImage tile copies its origin and cell size from the first source
            // tile it received.
            get;
        }

        /// <summary>
        /// Cell size.
        /// </summary>
        Vector3D CellSize
        {
            get;
        }

        /// <summary>
        /// Bounding box.
        /// </summary>
        BoundingBox3D BoundingBox
        {
            // A MultiSourceGeoImage tile holds the box that was requested from GetTile.
            get;
        }
    }

    /// <summary>
    /// Generic Geometry Interface.
    /// </summary>
    public interface IGeometry
    {
        /// <summary>
        /// Create a deep copy of this object.
        /// </summary>
        IGeometry Clone();

        /// <summary>
        /// Obtain the bounding box of this geometry.
        /// </summary>
        Core.BoundingBox3D BoundingBox3D
        {
            // Transform below returns nothing, so its result shows only in this geometry's own
            // state; take a Clone first to keep the old coordinates.
            get;
        }

        /// <summary>
        /// Transform this geometry with another spatial reference transformation.
        /// </summary>
        void Transform( ISpatialReferenceTransformation transformation );
    }

    /// <summary>
    /// Generic Geometry Collection Interface for all geometries that contain more than
    /// one piece.
    /// </summary>
    public interface IGeometryCollection : IGeometry
    {
        /// <summary>
        /// Geometry containers.
        /// </summary>
        IGeometry[] Geometries
        {
            // Multi-geometries inherit this untyped view alongside their typed MultiGeometries
            // array.
            get;
        }
    }

    /// <summary>
    /// Unit representation of heights.
    /// </summary>
    public interface IHeightUnit
    {
        /// <summary>
        /// Name of this unit.
        /// </summary>
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Conversion rate to converting other units to meters.
        /// </summary>
        double ToMeter
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Generic Layer Interface.
    /// </summary>
    public interface ILayer
    {
        /// <summary>
        /// Create a deep clone of this layer.
        /// </summary>
        ILayer Clone();

        /// <summary>
        /// Get/Set the Features.
        /// </summary>
        IFeature[] Features
        {
            // Replaced as a whole array on set; there is no per-feature add or remove in this
            // contract.
            get;
            set;
        }

        /// <summary>
        /// Get/Set the name of this Layer.
        /// </summary>
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Obtain the bounding box of this layer.
        /// </summary>
        BoundingBox3D BoundingBox
        {
            // Read-only; nothing in this contract sets it.
            get;
        }

        /// <summary>
        /// Obtain the spatial reference.
        /// </summary>
        ISpatialReference SpatialReference
        {
            // Read-only: a layer under another reference comes from Transform below, which returns
            // a new ILayer instead of changing this one.
            get;
        }

        /// <summary>
        /// Get/Set the height unit.
        /// </summary>
        IHeightUnit HeightUnit
        {
            get;
            // Settable, unlike SpatialReference, so the unit can be swapped without making a new
            // layer.
            set;
        }

        /// <summary>
        /// Duplicate this layer but make the layer references a new spatial reference.
        /// Note: This operation does not perform a spatial reference transformation.
        /// </summary>
        ILayer Transform( ISpatialReference newSpatialRef );

        /// <summary>
        /// Validate the attribute name present in the attribute table 
        /// Return those that name is not present and those that is present but
        /// with no complete information about fileds properties such as alias, fieldtype etc.
        /// </summary>
        /// <param name="name">the attribute name</param>
        /// <returns></returns>
        ATTRIBUTE_VALIDATION ValidateAttributeInAttrTable(string name);
    }

    /// <summary>
    /// Generic LineString Interface.
    /// </summary>
    public interface ILineString : ICurve
    {
        /// <summary>
        /// Points that make up this LineString.
        /// </summary>
        Vector3D[] Vertices
        {
            get;
            // Set replaces the whole array. Simplifier.PolyLine and Simplifier.Polygon take and
            // return arrays of this shape, and may return null or the very array passed in.
            set;
        }
    }

    /// <summary>
    /// Generic MultiDataCollection Interface.
    /// </summary>
    /// <typeparam name="T">Geometry Collection Type.</typeparam>
    public interface IMultiGeometry<T> : IGeometryCollection where T : IGeometry
    {
        /// <summary>
        /// Multi Geometries in this container.
        /// </summary>
        T[] MultiGeometries
        {
            get;
            // In MultiPoint, the typed alias property simply forwards here, so both names read and
            // write this same array.
            set;
        }
    }

    /// <summary>
    /// Generic MultiLineString Interface.
    /// </summary>
    public interface IMultiLineString : IMultiGeometry<ILineString>
    {
        /// <summary>
        /// MultiLineStrings in this container.
        /// </summary>
        ILineString[] MultiLineStrings
        {
            get;
            // Same alias pattern as MultiPoints: a typed name for MultiGeometries.
            set;
        }
    }

    /// <summary>
    /// Generic MultiPoint Interface.
    /// </summary>
    public interface IMultiPoint : IMultiGeometry<IPoint>
    {
        /// <summary>
        /// MultiPoints in this container.
        /// </summary>
        IPoint[] MultiPoints
        {
            get;
            // MultiPoint implements this by forwarding to MultiGeometries.
            set;
        }
    }

    /// <summary>
    /// Generic MultiPolygon Interface.
    /// </summary>
    public interface IMultiPolygon : IMultiGeometry<IPolygon>
    {
        /// <summary>
        /// MultiPolygons in this container.
        /// </summary>
        IPolygon[] MultiPolygons
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Generic Point Interface.
    /// </summary>
    public interface IPoint : IGeometry
    {
        /// <summary>
        /// Point coordinates.
        /// </summary>
        Vector3D Coordinates
        {
            get;
            // Settable, so a point is moved by assigning new coordinates.
            set;
        }
    }

    /// <summary>
    /// Generic Polygon Interface.
    /// </summary>
    public interface IPolygon : IGeometry
    {
        /// <summary>
        /// LineString defining the outside ring of this polygon.
        /// </summary>
        ILineString ExteriorRing
        {
            get;
            // Ring vertices suit Simplifier.Polygon, whose output repeats the start vertex at the
            // end and has at least four entries, or is null.
            set;
        }

        /// <summary>
        /// LineStrings defining the inside holes of this polygon.
        /// </summary>
        ILineString[] InteriorRings
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Generic Spatial Reference Interface.
    /// </summary>
    public interface ISpatialReference
    {
        /// <summary>
        /// WKT string representation of this Spatial Reference.
        /// </summary>
        string WKT
        {
            // Read-only, as is EPSG; only the shifts below can change after creation.
            get;
        }

        /// <summary>
        /// EPSG code reference.
        /// </summary>
        int EPSG
        {
            get;
        }

        /// <summary>
        /// X-axis shift relative to WGS84.
        /// </summary>
        double ShiftX
        {
            get;
            // The shifts are settable here and are also passed in when ISpatialReferenceFactory
            // creates a reference.
            set;
        }

        /// <summary>
        /// Y-axis shift relative to WGS84.
        /// </summary>
        double ShiftY
        {
            get;
            set;
        }

        /// <summary>
        /// Z-axis shift relative to WGS84.
        /// </summary>
        double ShiftZ
        {
            get;
            set;
        }

        /// <summary>
        /// Transform from one Spatial Reference to another.
        /// Accomplished via WKT or EPSG code.
        /// </summary>
        ISpatialReferenceTransformation Transformation( ISpatialReference other );
    }

    /// <summary>
    /// Spatial Reference Factory Interface.
    /// </summary>
    public interface ISpatialReferenceFactory
    {
        /// <summary>
        /// Create a spatial reference from a WKT string.
        /// </summary>
        /// <param name="wkt">WKT string</param>
        /// <param name="shiftX">Shift in x-axis to WGS84</param>
        /// <param name="shiftY">Shift in y-axis to WGS84</param>
        /// <param name="shiftZ">Shift in z-axis to WGS84</param>
        /// <returns>Constructed spatial reference</returns>
        ISpatialReference CreateFromWKT( string wkt, double shiftX, double shiftY, double shiftZ );

        /// <summary>
        /// Create a spatial reference from an EPSG code.
        /// </summary>
        /// <param name="epsg">EPSG code</param>
        /// <param name="shiftX">Shift in x-axis to WGS84</param>
        /// <param name="shiftY">Shift in y-axis to WGS84</param>
        /// <param name="shiftZ">Shift in z-axis to WGS84</param>
        /// <returns>Constructed spatial reference</returns>
        ISpatialReference CreateFromEPSG( int epsg, double shiftX, double shiftY, double shiftZ );
    }

    /// <summary>
    /// Generic Spatial Reference Transformation Interface.
    /// </summary>
    public interface ISpatialReferenceTransformation
    {
        /// <summary>
        /// Source Spatial Reference.
        /// </summary>
        ISpatialReference Source
        {
            get;
        }

        /// <summary>
        /// Target Spatial Reference.
        /// </summary>
        ISpatialReference Target
        {
            // Both Transform overloads return void: the single vertex comes back through ref, and
            // the array version can only report results through its elements, so pass copies to
            // keep the input.
            get;
        }

        /// <summary>
        /// Transform a vertex.
        /// </summary>
        /// <param name="point">Vertex to transform</param>
        void Transform( ref Vector3D point );

        /// <summary>
        /// Transform a collection of vertices.
        /// </summary>
        /// <param name="points">Vertices</param>
        void Transform( Vector3D[] points );

    }

    /// <summary>
    /// Generic VectorDataSet Interface.
    /// </summary>
    public interface IVectorDataSet
    {
        /// <summary>
        /// Create a deep clone of this data set.
        /// </summary>
        /// <returns></returns>
        IVectorDataSet Clone();

        /// <summary>
        /// Layers within this data set.
        /// </summary>
        ILayer[] Layers
        {
            get;
            // The whole layer array is replaced on set.
            set;
        }

        /// <summary>
        /// Name of this data set.
        /// </summary>
        string Name
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Generic VectorDataSetLoader Interface.
    /// </summary>
    public interface IVectorDataSetLoader
    {
        /// <summary>
        /// Name of the loader.
        /// </summary>
        string Name
        {
            get;
        }

        /// <summary>
        /// File extensions loader can attempt to load.
        /// </summary>
        string[] FileExtensions
        {
            get;
        }

        /// <summary>
        /// Attempt to load file.
        /// </summary>
        /// <param name="url">Path to file</param>
        /// <returns></returns>
        IVectorDataSet Load( string url );

    }
}
