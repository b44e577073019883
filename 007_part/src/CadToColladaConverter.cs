/*
 * Converts one CAD model file into COLLADA models for CadModels. Only CityGML (.gml, .xml) is read:
 * its surfaces come through the registered vector loaders, each polygon is laid into its own plane
 * and triangulated there, and the file becomes one Model with a mesh per feature. The scene-graph
 * importers the other formats (.x3d, .3ds) needed are not part of this build, so those throw.
 * Everything lives in locals: CadModels calls Convert from pool threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.Data.Util;
using DrariMex.GalmeLio.KML.Collada;

namespace DrariMex.GalmeLio.LDX
{
    /// <summary>
    /// Conversion of CAD model files to COLLADA models.
    /// </summary>
    public static class CadToColladaConverter
    {
        /// <summary>
        /// Converts a CAD model file. The model's Origin is the centre of the file's bounding box in
        /// the file's coordinate system; the vertices are relative to it, Z up, turned by rotation
        /// degrees about Z and scaled by scale.
        /// </summary>
        /// <param name="filename">The CityGML file (.gml or .xml).</param>
        /// <param name="rotation">Rotation about the Z axis in degrees, counter-clockwise.</param>
        /// <param name="scale">Scale factor.</param>
        /// <param name="maxTextureAtlasSize">Unused: CityGML read through the vector loaders carries no textures.</param>
        /// <returns>One model for the file.</returns>
        public static List<Model> Convert(string filename, double rotation, double scale, uint maxTextureAtlasSize)
        {
            string extension = Path.GetExtension(filename).ToLowerInvariant();
            if (extension != ".gml" && extension != ".xml")
            {
                throw new Core.Exception(string.Format("Reading model failed, unsupported CAD format '{0}': {1}", extension, filename));
            }

            IVectorDataSet dataSet = VectorDataSetLoaderRegistry.Load(filename);
            if (dataSet == null)
            {
                throw new Core.Exception("Reading model failed, no loader could read the CityGML file: " + filename);
            }

            // the polygons of each feature, and the bounding box of all of them
            List<List<IPolygon>> featurePolygons = new List<List<IPolygon>>();
            BoundingBox3D bbox = new BoundingBox3D();
            foreach (ILayer layer in dataSet.Layers)
            {
                foreach (IFeature feature in layer.Features)
                {
                    List<IPolygon> polygons = new List<IPolygon>();
                    CollectPolygons(feature.Geometry, polygons);
                    if (polygons.Count == 0)
                    {
                        continue;
                    }
                    featurePolygons.Add(polygons);
                    foreach (IPolygon polygon in polygons)
                    {
                        bbox = bbox.Union(polygon.BoundingBox3D);
                    }
                }
            }
            if (featurePolygons.Count == 0)
            {
                throw new Core.Exception("Reading model failed, no building surfaces found: " + filename);
            }

            Vector3D center = bbox.Minimum + 0.5 * bbox.Diagonal;
            double angle = rotation * Math.PI / 180.0;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);

            Model model = new Model();
            model.Origin = new KML.Coordinates(center.X, center.Y, center.Z);
            foreach (List<IPolygon> polygons in featurePolygons)
            {
                Mesh mesh = new Mesh();
                mesh.BaseColor = new KML.Color(200, 200, 200, 255);
                foreach (IPolygon polygon in polygons)
                {
                    // the ring without its closing vertex, relative to the origin, turned and scaled
                    Vector3D[] ring = polygon.ExteriorRing.Vertices;
                    int count = ring.Length;
                    if (count > 1 && ring[0] == ring[count - 1])
                    {
                        count--;
                    }
                    Vector3D[] vertices = new Vector3D[count];
                    for (int i = 0; i < count; i++)
                    {
                        Vector3D v = ring[i] - center;
                        vertices[i] = scale * new Vector3D(v.X * cos - v.Y * sin, v.X * sin + v.Y * cos, v.Z);
                    }
                    AddPolygon(mesh, vertices);
                }
                if (mesh.Indices.Count > 0)
                {
                    model.Meshes.Add(mesh);
                }
            }

            List<Model> models = new List<Model>();
            models.Add(model);
            return models;
        }

        /// <summary>
        /// Gathers the polygons of a geometry, descending into collections.
        /// </summary>
        private static void CollectPolygons(IGeometry geometry, List<IPolygon> polygons)
        {
            if (geometry is IPolygon)
            {
                polygons.Add((IPolygon)geometry);
            }
            else if (geometry is IGeometryCollection)
            {
                foreach (IGeometry part in ((IGeometryCollection)geometry).Geometries)
                {
                    CollectPolygons(part, polygons);
                }
            }
        }

        /// <summary>
        /// Triangulates a ring in its own plane and adds its vertices and triangles to the mesh.
        /// The triangles keep the ring's orientation, counter-clockwise seen from the front.
        /// </summary>
        private static void AddPolygon(Mesh mesh, Vector3D[] vertices)
        {
            if (vertices.Length < 3)
            {
                return;
            }

            // Newell normal: the ring runs counter-clockwise about it
            Vector3D normal = new Vector3D();
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3D a = vertices[i];
                Vector3D b = vertices[(i + 1) % vertices.Length];
                normal += new Vector3D((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
            }
            if (normal.Abs == 0.0)
            {
                return;
            }
            normal = normal.Normalized;

            // plane axes u, v with u x v = normal, so the ring is counter-clockwise in (u, v)
            Vector3D helper = Math.Abs(normal.Z) > 0.9 ? new Vector3D(1, 0, 0) : new Vector3D(0, 0, 1);
            Vector3D u = Vector3D.CrossProduct(helper, normal).Normalized;
            Vector3D v = Vector3D.CrossProduct(normal, u);
            Vector3D[] planar = new Vector3D[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                planar[i] = new Vector3D(Vector3D.DotProduct(vertices[i], u), Vector3D.DotProduct(vertices[i], v), 0.0);
            }

            // The Triangulator wants a clockwise ring and returns counter-clockwise triangles,
            // so it gets the indices in reverse order.
            int[] ringIndices = new int[vertices.Length];
            for (int i = 0; i < ringIndices.Length; i++)
            {
                ringIndices[i] = vertices.Length - 1 - i;
            }
            int[] triangles = Triangulator.Polygon(planar, ringIndices);

            int first = mesh.Vertices.Count;
            foreach (Vector3D vertex in vertices)
            {
                mesh.Vertices.Add(new KML.Coordinates(vertex.X, vertex.Y, vertex.Z));
            }
            foreach (int index in triangles)
            {
                mesh.Indices.Add(first + index);
            }
        }
    }
}
