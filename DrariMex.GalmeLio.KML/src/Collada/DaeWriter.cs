/*
 * Writes meshes as a COLLADA 1.4.1 document in metres with Z up: per mesh a geometry with the
 * sources in use (all read through one shared index, since the lists are aligned), a material and
 * its effect, and one node instancing every geometry. A textured mesh samples its image file;
 * otherwise its BaseColor is the diffuse colour. Double-sided faces are marked with the
 * GOOGLEEARTH double_sided extra.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace DrariMex.GalmeLio.KML.Collada
{
    //------------------------------------------------------
    // class DaeWriter
    //------------------------------------------------------
    internal static class DaeWriter
    {
        private const string NAMESPACE = "http://www.collada.org/2005/11/COLLADASchema";

        /// <summary>
        /// textureNames[i] is the file of mesh i's texture, null for a mesh drawn in its
        /// BaseColor.
        /// </summary>
        public static byte[] Write(List<Mesh> meshes, string[] textureNames, bool backFaceCulling)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            MemoryStream stream = new MemoryStream();
            // Disposing the writer at the end of this block flushes its buffered output into the
            // stream, so the bytes are read only after the block, at the return; reading inside it
            // could miss the document's tail.
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("COLLADA", NAMESPACE);
                writer.WriteAttributeString("version", "1.4.1");

                // One UTC timestamp serves as both created and modified, formatted with the
                // invariant culture so the digits and separators do not follow the thread's
                // culture.
                string now = System.DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
                writer.WriteStartElement("asset");
                writer.WriteElementString("created", now);
                writer.WriteElementString("modified", now);
                // The unit says one coordinate unit is one metre; with up_axis Z_UP the mesh
                // values are written unchanged, with no scaling or axis swap.
                writer.WriteStartElement("unit");
                writer.WriteAttributeString("name", "meter");
                writer.WriteAttributeString("meter", "1");
                writer.WriteEndElement();
                writer.WriteElementString("up_axis", "Z_UP");
                writer.WriteEndElement();

                // One image element per distinct file, named after its first place in the list.
                List<string> files = new List<string>();
                // Nulls and repeated names are skipped, so for textureNames {"a.png", null,
                // "a.png", "b.png"} files becomes {"a.png", "b.png"}, giving ids image0 and
                // image1, and meshes 0 and 2 both refer to image0.
                foreach (string name in textureNames)
                    if (name != null && !files.Contains(name))
                        files.Add(name);
                // With no textured mesh the whole library_images element is left out.
                if (files.Count > 0)
                {
                    writer.WriteStartElement("library_images");
                    for (int i = 0; i < files.Count; ++i)
                    {
                        writer.WriteStartElement("image");
                        writer.WriteAttributeString("id", "image" + i);
                        writer.WriteElementString("init_from", files[i]);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("library_materials");
                // Material i, effect i and geometry i share the index suffix, which is how the
                // later elements find each other; textureNames is indexed by mesh, so it needs at
                // least meshes.Count entries or the indexing throws.
                for (int i = 0; i < meshes.Count; ++i)
                {
                    writer.WriteStartElement("material");
                    writer.WriteAttributeString("id", "material" + i);
                    writer.WriteStartElement("instance_effect");
                    writer.WriteAttributeString("url", "#effect" + i);
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("library_effects");
                for (int i = 0; i < meshes.Count; ++i)
                {
                    Mesh mesh = meshes[i];
                    writer.WriteStartElement("effect");
                    writer.WriteAttributeString("id", "effect" + i);
                    writer.WriteStartElement("profile_COMMON");
                    // A textured effect chains three names: the surface's init_from names the
                    // image id, the sampler2D's source names the surface sid, and the texture
                    // element written by WriteColorOrTexture names the sampler sid.
                    if (textureNames[i] != null)
                    {
                        writer.WriteStartElement("newparam");
                        writer.WriteAttributeString("sid", "surface");
                        writer.WriteStartElement("surface");
                        writer.WriteAttributeString("type", "2D");
                        // IndexOf finds the first place of the file in the deduplicated list,
                        // matching the id given to that file's image element.
                        writer.WriteElementString("init_from", "image" + files.IndexOf(textureNames[i]));
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                        writer.WriteStartElement("newparam");
                        writer.WriteAttributeString("sid", "sampler");
                        writer.WriteStartElement("sampler2D");
                        writer.WriteElementString("source", "surface");
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteStartElement("technique");
                    writer.WriteAttributeString("sid", "common");
                    writer.WriteStartElement("lambert");
                    writer.WriteStartElement("diffuse");
                    WriteColorOrTexture(writer, mesh, textureNames[i] != null);
                    writer.WriteEndElement();
                    // A_ONE: the alpha of the texture or colour gives the opacity.
                    if (textureNames[i] != null ? mesh.UseTextureImageAlpha : mesh.BaseColor.Alpha < 255)
                    {
                        // For an untextured mesh with BaseColor alpha 128, the transparent element
                        // repeats the colour, whose fourth component is 128/255.
                        writer.WriteStartElement("transparent");
                        writer.WriteAttributeString("opaque", "A_ONE");
                        WriteColorOrTexture(writer, mesh, textureNames[i] != null);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    // The extra sits inside profile_COMMON after the technique; when
                    // backFaceCulling is false every mesh gets it, whatever IsDoubleSided says.
                    if (mesh.IsDoubleSided || !backFaceCulling)
                    {
                        writer.WriteStartElement("extra");
                        writer.WriteStartElement("technique");
                        writer.WriteAttributeString("profile", "GOOGLEEARTH");
                        writer.WriteElementString("double_sided", "1");
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("library_geometries");
                for (int i = 0; i < meshes.Count; ++i)
                    WriteGeometry(writer, meshes[i], i);
                writer.WriteEndElement();

                writer.WriteStartElement("library_visual_scenes");
                writer.WriteStartElement("visual_scene");
                writer.WriteAttributeString("id", "scene");
                // One node instances every geometry with no transform, so the vertices are placed
                // exactly as written in the positions sources.
                writer.WriteStartElement("node");
                writer.WriteAttributeString("id", "model");
                for (int i = 0; i < meshes.Count; ++i)
                {
                    writer.WriteStartElement("instance_geometry");
                    writer.WriteAttributeString("url", "#geometry" + i);
                    writer.WriteStartElement("bind_material");
                    writer.WriteStartElement("technique_common");
                    // The symbol must equal the material attribute of geometry i's triangles, and
                    // target points at material i.
                    writer.WriteStartElement("instance_material");
                    writer.WriteAttributeString("symbol", "material" + i);
                    writer.WriteAttributeString("target", "#material" + i);
                    // This maps the UVSET0 name used by the texture element onto the TEXCOORD
                    // input with set 0 that WriteInput writes.
                    writer.WriteStartElement("bind_vertex_input");
                    writer.WriteAttributeString("semantic", "UVSET0");
                    writer.WriteAttributeString("input_semantic", "TEXCOORD");
                    writer.WriteAttributeString("input_set", "0");
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteStartElement("scene");
                writer.WriteStartElement("instance_visual_scene");
                writer.WriteAttributeString("url", "#scene");
                writer.WriteEndElement();
                writer.WriteEndElement();

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            return stream.ToArray();
        }

        //------------------------------------------------------

        private static void WriteColorOrTexture(XmlWriter writer, Mesh mesh, bool textured)
        {
            // A textured mesh refers to the sampler and the UVSET0 coordinate set; otherwise the
            // four channels are scaled from 0..255 to 0..1, so 255 writes 1 and 0 writes 0.
            if (textured)
            {
                writer.WriteStartElement("texture");
                writer.WriteAttributeString("texture", "sampler");
                writer.WriteAttributeString("texcoord", "UVSET0");
                writer.WriteEndElement();
            }
            else
            {
                Color c = mesh.BaseColor;
                writer.WriteElementString("color", string.Join(" ",
                    Number(c.Red / 255.0), Number(c.Green / 255.0), Number(c.Blue / 255.0), Number(c.Alpha / 255.0)));
            }
        }

        //------------------------------------------------------

        private static void WriteGeometry(XmlWriter writer, Mesh mesh, int i)
        {
            string id = "geometry" + i;
            writer.WriteStartElement("geometry");
            writer.WriteAttributeString("id", id);
            writer.WriteStartElement("mesh");

            // One list is reused for all four sources and cleared between them; an empty
            // per-vertex list leaves it empty, and WriteSource then writes nothing.
            List<double> values = new List<double>();
            foreach (Coordinates v in mesh.Vertices)
                values.AddRange(new double[] { v.X, v.Y, v.Z });
            WriteSource(writer, id + "-positions", values, "XYZ");

            values.Clear();
            foreach (Coordinates n in mesh.Normals)
                values.AddRange(new double[] { n.X, n.Y, n.Z });
            WriteSource(writer, id + "-normals", values, "XYZ");

            values.Clear();
            // Only X and Y are taken, as S and T.
            foreach (Coordinates t in mesh.TexCoords)
                values.AddRange(new double[] { t.X, t.Y });
            WriteSource(writer, id + "-texcoords", values, "ST");

            values.Clear();
            foreach (Color c in mesh.Colors)
                values.AddRange(new double[] { c.Red / 255.0, c.Green / 255.0, c.Blue / 255.0, c.Alpha / 255.0 });
            WriteSource(writer, id + "-colors", values, "RGBA");

            // The triangles' VERTEX input points at this vertices element, which in turn reads the
            // positions source.
            writer.WriteStartElement("vertices");
            writer.WriteAttributeString("id", id + "-vertices");
            WriteInput(writer, "POSITION", id + "-positions", false);
            writer.WriteEndElement();

            // Every input reads the same index: the lists are aligned with Vertices.
            int corners = mesh.Indices.Count > 0 ? mesh.Indices.Count : mesh.Vertices.Count;
            // count is corners / 3 rounded down: with 8 indices it is 2, and the loop below writes
            // only 8 / 3 * 3 = 6 indices, so an incomplete trailing triangle is dropped.
            writer.WriteStartElement("triangles");
            writer.WriteAttributeString("material", "material" + i);
            writer.WriteAttributeString("count", (corners / 3).ToString(CultureInfo.InvariantCulture));
            WriteInput(writer, "VERTEX", id + "-vertices", true);
            // Each optional input is written only when its list is non-empty, matching
            // WriteSource, which writes no source for an empty list, so no input names a missing
            // source.
            if (mesh.Normals.Count > 0)
                WriteInput(writer, "NORMAL", id + "-normals", true);
            if (mesh.TexCoords.Count > 0)
                WriteInput(writer, "TEXCOORD", id + "-texcoords", true);
            if (mesh.Colors.Count > 0)
                WriteInput(writer, "COLOR", id + "-colors", true);
            StringBuilder p = new StringBuilder();
            for (int k = 0; k < corners / 3 * 3; ++k)
            {
                if (k > 0)
                    p.Append(' ');
                // Without Indices the corner number itself is the index, so three vertices give "0
                // 1 2".
                p.Append(mesh.Indices.Count > 0 ? mesh.Indices[k] : k);
            }
            writer.WriteElementString("p", p.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        //------------------------------------------------------

        /// <summary>
        /// Writes a float source with one param per letter of names; nothing for an unused
        /// list.
        /// </summary>
        private static void WriteSource(XmlWriter writer, string id, List<double> values, string names)
        {
            // Callers rely on this: an unused list yields no source element at all.
            if (values.Count == 0)
                return;

            writer.WriteStartElement("source");
            writer.WriteAttributeString("id", id);
            writer.WriteStartElement("float_array");
            writer.WriteAttributeString("id", id + "-array");
            // This count is the number of floats, while the accessor's count below is the number
            // of elements: two positions give 6 floats, count 2 and stride 3.
            writer.WriteAttributeString("count", values.Count.ToString(CultureInfo.InvariantCulture));
            writer.WriteString(string.Join(" ", values.ConvertAll(Number)));
            writer.WriteEndElement();
            writer.WriteStartElement("technique_common");
            writer.WriteStartElement("accessor");
            writer.WriteAttributeString("source", "#" + id + "-array");
            writer.WriteAttributeString("count", (values.Count / names.Length).ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("stride", names.Length.ToString(CultureInfo.InvariantCulture));
            // One float param per letter, so "XYZ", "ST" and "RGBA" give strides 3, 2 and 4 and
            // name each component.
            foreach (char name in names)
            {
                writer.WriteStartElement("param");
                writer.WriteAttributeString("name", name.ToString());
                writer.WriteAttributeString("type", "float");
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        //------------------------------------------------------

        /// <summary>
        /// An input of triangles (shared) reads index offset 0, texture coordinates as set 0,
        /// which the UVSET0 binding names.
        /// </summary>
        private static void WriteInput(XmlWriter writer, string semantic, string source, bool shared)
        {
            writer.WriteStartElement("input");
            writer.WriteAttributeString("semantic", semantic);
            writer.WriteAttributeString("source", "#" + source);
            // The POSITION input inside the vertices element takes no offset; the triangles'
            // inputs all use offset 0, so the single index per corner in the p list serves every
            // one of them.
            if (shared)
                writer.WriteAttributeString("offset", "0");
            if (semantic == "TEXCOORD")
                writer.WriteAttributeString("set", "0");
            writer.WriteEndElement();
        }

        //------------------------------------------------------

        private static string Number(double value)
        {
            // The "R" format gives text that parses back to the same double, and the invariant
            // culture keeps the decimal point a period.
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
