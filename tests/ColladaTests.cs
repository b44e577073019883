/*
 * KML.Collada: the model KMZ and scrambled archive Create writes, and the mesh rules the model
 * creator rests on (index expansion, flat normals for watermark triangles).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.KML.Collada;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Model = DrariMex.GalmeLio.KML.Collada.Model;

namespace Tests
{
    public class ColladaTests
    {
        /// <summary>
        /// Shorthand for building coordinates; the same type holds texture coordinates, whose Z is
        /// left at 0.
        /// </summary>
        static Coordinates C(double x, double y, double z) { return new Coordinates(x, y, z); }

        // a double-sided textured quad (indexed) and a single-sided red triangle (non-indexed)
        static Model TwoMeshes()
        {
            // The quad's indices 0 1 2 and 2 1 3 make two triangles from four corners, so its
            // triangles element should report count 2. Its 2x2 bitmap is expected to become
            // texture0.png, and it is the only mesh marked double-sided.
            Mesh quad = new Mesh { TextureImage = new System.Drawing.Bitmap(2, 2), IsDoubleSided = true };
            quad.Vertices.AddRange(new[] { C(0, 0, 0), C(1, 0, 0), C(0, 0, 1), C(1, 0, 1) });
            quad.TexCoords.AddRange(new[] { C(0, 0, 0), C(1, 0, 0), C(0, 1, 0), C(1, 1, 0) });
            quad.Indices.AddRange(new[] { 0, 1, 2, 2, 1, 3 });
            // The red triangle has no indices, so its three vertices are read in order as one
            // face, and it keeps the default single-sided setting.
            Mesh tri = new Mesh { BaseColor = new Color(255, 0, 0) };
            tri.Vertices.AddRange(new[] { C(0, 0, 0), C(1, 0, 0), C(0, 1, 0) });
            // The bounding box maximum asserted below is 1,1,1, so BoundingBox spans the mesh
            // vertices without the Origin offset.
            Model model = new Model { Origin = C(100, 200, 0) };
            model.Meshes.Add(quad);
            model.Meshes.Add(tri);
            return model;
        }

        /// <summary>
        /// Reads every entry into memory, keyed by entry name; a repeated name would make Add
        /// throw.
        /// </summary>
        static Dictionary<string, byte[]> Unzip(byte[] zip)
        {
            Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
            using (ZipInputStream input = new ZipInputStream(new MemoryStream(zip)))
            {
                ZipEntry entry;
                while ((entry = input.GetNextEntry()) != null)
                {
                    MemoryStream data = new MemoryStream();
                    input.CopyTo(data);
                    entries.Add(entry.Name, data.ToArray());
                }
            }
            return entries;
        }

        /// <summary>
        /// The model geometry links model.dae, which is the name expected both as a KMZ entry and
        /// as the href in doc.kml.
        /// </summary>
        static Placemark NewFeature()
        {
            return new Placemark { Geometry = new DrariMex.GalmeLio.KML.Model { Link = new Link("model.dae") } };
        }

        [Fact]
        public void CreateWritesKmzWithKmlDaeAndTexture()
        {
            Model model = TwoMeshes();
            Assert.Equal(C(1, 1, 1), model.BoundingBox.Maximum);
            // A second argument of false asks for the KMZ rather than the scrambled archive. The
            // third argument turns back-face culling on, so only the double-sided quad gets
            // double_sided.
            Dictionary<string, byte[]> kmz = Unzip(model.Create(NewFeature(), false, true));
            // The expected order is doc.kml, then the model, then one PNG per textured mesh; the
            // untextured triangle adds no image.
            Assert.Equal(new[] { "doc.kml", "model.dae", "texture0.png" }, kmz.Keys);
            Assert.Contains("<href>model.dae</href>", Encoding.UTF8.GetString(kmz["doc.kml"]));

            XmlDocument dae = new XmlDocument();
            dae.Load(new MemoryStream(kmz["model.dae"]));
            XmlNamespaceManager ns = new XmlNamespaceManager(dae.NameTable);
            ns.AddNamespace("c", "http://www.collada.org/2005/11/COLLADASchema");
            Assert.Equal("texture0.png", dae.SelectSingleNode("//c:image/c:init_from", ns).InnerText);
            // Triangle counts follow mesh order: the quad gives 2 and the red triangle 1.
            Assert.Equal(new[] { "2", "1" }, dae.SelectNodes("//c:triangles/@count", ns).Cast<XmlNode>().Select(n => n.Value));
            // The non-indexed triangle gets the generated list 0 1 2, which follows its vertex
            // order.
            Assert.Equal("0 1 2", dae.SelectNodes("//c:triangles/c:p", ns)[1].InnerText);
            XmlNodeList sided = dae.SelectNodes("//c:effect[.//c:double_sided='1']/@id", ns);
            Assert.Equal("effect0", sided.Cast<XmlNode>().Single().Value);
            // The byte colour 255,0,0 is written as normalised RGBA with full alpha.
            Assert.Equal("1 0 0 1", dae.SelectSingleNode("//c:effect[@id='effect1']//c:diffuse/c:color", ns).InnerText);

            // without back-face culling every mesh is double-sided
            dae.Load(new MemoryStream(Unzip(model.Create(NewFeature(), false, false))["model.dae"]));
            Assert.Equal(2, dae.SelectNodes("//c:double_sided", ns).Count);
        }

        [Fact]
        public void ScrambledArchiveHoldsOnlyTheVrmlFaces()
        {
            // With true as the second argument, Create writes only scrambled.wrl in place of the
            // KMZ entries.
            Dictionary<string, byte[]> zip = Unzip(TwoMeshes().Create(NewFeature(), true, true));
            string wrl = Encoding.UTF8.GetString(zip["scrambled.wrl"]);
            Assert.Single(zip);
            Assert.StartsWith("#VRML V2.0 utf8", wrl);
            // Each face ends with " -1,": two quad triangles plus the red one give 3 separators.
            Assert.Equal(3, wrl.Split(new[] { " -1," }, StringSplitOptions.None).Length - 1);
            // The quad's second triangle keeps its original indices 2 1 3 in the VRML face list.
            Assert.Contains("2 1 3 -1", wrl);
            // Substring(6) strips "solid " from each line. In mesh order, the double-sided quad is
            // not solid and the single-sided triangle is.
            Assert.Equal(new[] { "FALSE", "TRUE" }, wrl.Split('\n').Where(l => l.Contains("solid")).Select(l => l.Trim().Substring(6)));
        }

        [Fact]
        public void FlatNormalsExpandIndicesAndStayFiniteForWatermarkTriangles()
        {
            Mesh mesh = new Mesh();
            mesh.Vertices.AddRange(new[] { C(0, 0, 0), C(2, 0, 0), C(0, 2, 0), C(0, 0, 2) });
            mesh.TexCoords.AddRange(new[] { C(0, 0, 0), C(1, 0, 0), C(0, 1, 0), C(1, 1, 0) });
            mesh.Colors.AddRange(new[] { new Color(1), new Color(2), new Color(3), new Color(4) });
            // The two triangles share vertices 0 and 1; after expansion, position 4 holds index 3.
            mesh.Indices.AddRange(new[] { 0, 1, 2, 0, 3, 1 });
            // Expansion copies the vertex, texture coordinate and colour referenced by each index.
            // Position 4 therefore gets vertex (0,0,2), texture coordinate (1,1) and the colour
            // built from 4.
            mesh.ConvertToNonIndexed();
            Assert.Empty(mesh.Indices);
            Assert.Equal(C(0, 0, 2), mesh.Vertices[4]);
            Assert.Equal(C(1, 1, 0), mesh.TexCoords[4]);
            Assert.Equal(4, mesh.Colors[4].Red);
            // a zero-area triple as the watermark adds it
            mesh.Vertices.AddRange(new[] { C(0, 0, 0), C(2, 0, 0), C(0, 0, 0) });
            mesh.GenerateFlatNormals();
            // There are six expanded vertices plus the three added ones, and the mesh gets one
            // normal per vertex.
            Assert.Equal(9, mesh.Normals.Count);
            // For the first triangle, the edges (2,0,0) x (0,2,0) give (0,0,4), which normalises
            // to (0,0,1). For the second triangle, (0,0,2) x (2,0,0) gives (0,4,0), so the test
            // expects normal 5 to be (0,1,0).
            Assert.Equal(C(0, 0, 1), mesh.Normals[0]);
            Assert.Equal(C(0, 1, 0), mesh.Normals[5]);
            // The zero-area triple has a zero cross product. The unit-length check shows it still
            // gets a finite unit normal.
            foreach (Coordinates n in mesh.Normals)
                Assert.Equal(1.0, Math.Sqrt(n.X * n.X + n.Y * n.Y + n.Z * n.Z), 12);
        }
    }
}
