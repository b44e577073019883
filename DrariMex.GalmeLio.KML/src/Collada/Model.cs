/*
 * A 3D model of meshes placed at an origin, written as one file. Create gives either a KMZ
 * holding doc.kml, model.dae (COLLADA 1.4.1) and the textures the .dae names, or, in scramble
 * mode, a zip with the single entry scrambled.wrl, a VRML97 scene of the meshes as they stand.
 * The origin is in the source coordinate system and is not written; the feature's KML places the
 * model.
 */
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace DrariMex.GalmeLio.KML.Collada
{
    //------------------------------------------------------
    // class Model
    //------------------------------------------------------
    public class Model
    {
        public Model() { }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private Coordinates m_origin;

        /// <summary>
        /// The point in the source coordinate system that the vertices are relative to.
        /// </summary>
        public Coordinates Origin
        {
            get
            {
                return m_origin;
            }
            set
            {
                m_origin = value;
            }
        }

        //------------------------------------------------------

        private List<Mesh> m_meshes = new List<Mesh>();

        public List<Mesh> Meshes
        {
            get
            {
                return m_meshes;
            }
        }

        //------------------------------------------------------

        /// <summary>
        /// The union of the mesh boxes in local coordinates (without Origin), computed on every
        /// read.
        /// </summary>
        public BoundingBox BoundingBox
        {
            get
            {
                return new BoundingBox(m_meshes.ConvertAll(mesh => mesh.BoundingBox));
            }
        }

        //------------------------------------------------------
        // Methods
        //------------------------------------------------------

        /// <summary>
        /// Writes the model as zip bytes. Faces are double-sided when their mesh IsDoubleSided or
        /// backFaceCulling is false.
        /// </summary>
        public byte[] Create(Feature feature, bool scrambleMode, bool backFaceCulling)
        {
            MemoryStream stream = new MemoryStream();
            ZipOutputStream zip = new ZipOutputStream(stream);
            zip.UseZip64 = UseZip64.Off;

            if (scrambleMode)
            {
                AddEntry(zip, "scrambled.wrl", VrmlWriter.Write(m_meshes, backFaceCulling));
            }
            else
            {
                // One texture file per distinct image and alpha use: textures that keep their
                // alpha are PNG, opaque ones JPEG, which has no alpha a viewer could pick up.
                List<System.Drawing.Image> images = new List<System.Drawing.Image>();
                List<string> fileNames = new List<string>();
                string[] textureNames = new string[m_meshes.Count];
                for (int i = 0; i < m_meshes.Count; ++i)
                {
                    Mesh mesh = m_meshes[i];
                    if (mesh.TextureImage == null || mesh.TexCoords.Count == 0)
                        continue;

                    string extension = mesh.UseTextureImageAlpha ? ".png" : ".jpg";
                    int index = 0;
                    while (index < images.Count
                        && !(images[index] == mesh.TextureImage && fileNames[index].EndsWith(extension)))
                        ++index;
                    if (index == images.Count)
                    {
                        images.Add(mesh.TextureImage);
                        fileNames.Add("texture" + index + extension);
                    }
                    textureNames[i] = fileNames[index];
                }

                AddEntry(zip, "doc.kml", feature.Create(false));
                AddEntry(zip, "model.dae", DaeWriter.Write(m_meshes, textureNames, backFaceCulling));
                for (int i = 0; i < images.Count; ++i)
                {
                    MemoryStream imageStream = new MemoryStream();
                    // Images are shared between meshes and threads; callers lock them as well.
                    lock (images[i])
                    {
                        images[i].Save(imageStream, fileNames[i].EndsWith(".png") ? ImageFormat.Png : ImageFormat.Jpeg);
                    }
                    AddEntry(zip, fileNames[i], imageStream.ToArray());
                }
            }

            zip.Close();
            return stream.ToArray();
        }

        //------------------------------------------------------

        private static void AddEntry(ZipOutputStream zip, string name, byte[] bytes)
        {
            // A known size keeps SharpZipLib from writing Zip64 headers that some readers reject.
            ZipEntry entry = new ZipEntry(name);
            entry.Size = bytes.Length;
            zip.PutNextEntry(entry);
            zip.Write(bytes, 0, bytes.Length);
            zip.CloseEntry();
        }
    }
}
