/*
 * Converts one CAD model file into COLLADA models for CadModels. Only CityGML (.gml, .xml) is read,
 * from its XML: the exterior ring of every gml:Polygon inside a city object (boundedBy surfaces,
 * building parts, solids, multi-surfaces; gml:posList or gml:pos) of the highest level of detail
 * that object holds. Each ring is laid into its own plane and triangulated there, and the file
 * becomes one Model with a mesh per city object. The scene-graph importers the other formats
 * (.x3d, .3ds) needed are not part of this build, so those throw.
 * Everything lives in locals: CadModels calls Convert from pool threads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using DrariMex.GalmeLio.Core;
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
        /// <param name="maxTextureAtlasSize">Unused: the rings read from CityGML carry no textures.</param>
        /// <returns>One model for the file.</returns>
        public static List<Model> Convert(string filename, double rotation, double scale, uint maxTextureAtlasSize)
        {
            string extension = Path.GetExtension(filename).ToLowerInvariant();
            if (extension != ".gml" && extension != ".xml")
            {
                throw new Core.Exception(string.Format("Reading model failed, unsupported CAD format '{0}': {1}", extension, filename));
            }

            // the rings of each city object, and the bounding box of all of them
            List<List<Vector3D[]>> objectRings = new List<List<Vector3D[]>>();
            BoundingBox3D bbox = new BoundingBox3D();
            foreach (XElement member in XDocument.Load(filename).Descendants().Where(e => e.Name.LocalName == "cityObjectMember"))
            {
                foreach (XElement cityObject in member.Elements())
                {
                    List<Vector3D[]> rings = ReadRings(cityObject);
                    if (rings.Count == 0)
                    {
                        continue;
                    }
                    objectRings.Add(rings);
                    foreach (Vector3D[] ring in rings)
                    {
                        bbox = bbox.Union(ring);
                    }
                }
            }
            if (objectRings.Count == 0)
            {
                throw new Core.Exception("Reading model failed, no building surfaces found: " + filename);
            }

            Vector3D center = bbox.Minimum + 0.5 * bbox.Diagonal;
            double angle = rotation * Math.PI / 180.0;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);

            Model model = new Model();
            model.Origin = new KML.Coordinates(center.X, center.Y, center.Z);
            foreach (List<Vector3D[]> rings in objectRings)
            {
                Mesh mesh = new Mesh();
                mesh.BaseColor = new KML.Color(200, 200, 200, 255);
                foreach (Vector3D[] ring in rings)
                {
                    // the ring without its closing vertex, relative to the origin, turned and scaled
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
        /// The exterior rings of the polygons of a city object that stand in its highest level of
        /// detail, the N of the nearest lodN property above each polygon.
        /// </summary>
        private static List<Vector3D[]> ReadRings(XElement cityObject)
        {
            List<Vector3D[]> rings = new List<Vector3D[]>();
            int highest = int.MinValue;
            foreach (XElement polygon in cityObject.Descendants().Where(e => e.Name.LocalName == "Polygon"))
            {
                int lod = polygon.Ancestors().Select(e => Regex.Match(e.Name.LocalName, @"^lod(\d)"))
                    .Where(m => m.Success).Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(-1).First();
                if (lod < highest)
                {
                    continue;
                }
                if (lod > highest)
                {
                    rings.Clear();
                    highest = lod;
                }
                XElement ring = polygon.Elements().Where(e => e.Name.LocalName == "exterior").Elements().FirstOrDefault();
                if (ring != null)
                {
                    rings.Add(ReadVertices(ring));
                }
            }
            return rings;
        }

        /// <summary>
        /// The vertices of a gml:LinearRing, from its gml:posList (srsDimension on it or above, 3 if
        /// none) or its gml:pos elements, with Z 0 for 2D data.
        /// </summary>
        private static Vector3D[] ReadVertices(XElement ring)
        {
            List<Vector3D> vertices = new List<Vector3D>();
            XElement posList = ring.Elements().FirstOrDefault(e => e.Name.LocalName == "posList");
            if (posList != null)
            {
                int dimension = posList.AncestorsAndSelf().Select(e => (int?)e.Attribute("srsDimension")).FirstOrDefault(d => d != null) ?? 3;
                double[] values = Numbers(posList.Value);
                for (int i = 0; i + dimension <= values.Length; i += dimension)
                {
                    vertices.Add(new Vector3D(values[i], values[i + 1], dimension > 2 ? values[i + 2] : 0.0));
                }
            }
            foreach (XElement pos in ring.Elements().Where(e => e.Name.LocalName == "pos"))
            {
                double[] values = Numbers(pos.Value);
                vertices.Add(new Vector3D(values[0], values[1], values.Length > 2 ? values[2] : 0.0));
            }
            return vertices.ToArray();
        }

        private static double[] Numbers(string text)
        {
            return text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(n => double.Parse(n, CultureInfo.InvariantCulture)).ToArray();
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
