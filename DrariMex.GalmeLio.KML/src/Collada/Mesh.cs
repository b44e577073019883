/*
 * One part of a COLLADA model: triangles over vertices in local metres (Z up) and one material,
 * a texture image or a base colour. Normals, TexCoords and Colors are per-vertex lists aligned
 * with Vertices; a list is in use when it is not empty. Every three Indices form a triangle, and
 * with no Indices every three consecutive vertices do. Texture T is 0 at the image bottom.
 */
using System;
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML.Collada
{
    //------------------------------------------------------
    // class Mesh
    //------------------------------------------------------
    public class Mesh
    {
        public Mesh() { }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private List<Coordinates> m_vertices = new List<Coordinates>();

        public List<Coordinates> Vertices
        {
            get
            {
                return m_vertices;
            }
        }

        //------------------------------------------------------

        private List<int> m_indices = new List<int>();

        public List<int> Indices
        {
            get
            {
                return m_indices;
            }
        }

        //------------------------------------------------------

        private List<Coordinates> m_normals = new List<Coordinates>();

        public List<Coordinates> Normals
        {
            get
            {
                return m_normals;
            }
        }

        //------------------------------------------------------

        private List<Coordinates> m_texCoords = new List<Coordinates>();

        /// <summary>
        /// X is S and Y is T; Z is not used.
        /// </summary>
        public List<Coordinates> TexCoords
        {
            get
            {
                return m_texCoords;
            }
        }

        //------------------------------------------------------

        private List<Color> m_colors = new List<Color>();

        public List<Color> Colors
        {
            get
            {
                return m_colors;
            }
        }

        //------------------------------------------------------

        private System.Drawing.Image m_textureImage;

        /// <summary>
        /// Null for an untextured mesh. The image may be shared by several meshes and threads;
        /// it is read under a lock on the image.
        /// </summary>
        public System.Drawing.Image TextureImage
        {
            get
            {
                return m_textureImage;
            }
            set
            {
                m_textureImage = value;
            }
        }

        //------------------------------------------------------

        private Color m_baseColor = new Color(255, 255, 255, 255);

        /// <summary>
        /// The colour of an untextured mesh; opaque white until set.
        /// </summary>
        public Color BaseColor
        {
            get
            {
                return m_baseColor;
            }
            set
            {
                m_baseColor = value;
            }
        }

        //------------------------------------------------------

        private bool m_useTextureImageAlpha = true;

        /// <summary>
        /// True lets the texture's alpha make the mesh transparent; false draws it opaque.
        /// </summary>
        public bool UseTextureImageAlpha
        {
            get
            {
                return m_useTextureImageAlpha;
            }
            set
            {
                m_useTextureImageAlpha = value;
            }
        }

        //------------------------------------------------------

        private bool m_isDoubleSided;

        public bool IsDoubleSided
        {
            get
            {
                return m_isDoubleSided;
            }
            set
            {
                m_isDoubleSided = value;
            }
        }

        //------------------------------------------------------

        /// <summary>
        /// The box of the vertices in local coordinates, computed on every read; undefined for a
        /// mesh without vertices.
        /// </summary>
        public BoundingBox BoundingBox
        {
            get
            {
                return new BoundingBox(m_vertices);
            }
        }

        //------------------------------------------------------
        // Methods
        //------------------------------------------------------

        /// <summary>
        /// Replaces every in-use list by its entries picked through Indices, then clears Indices,
        /// so the mesh reads triangle by triangle. The same List instances are refilled. Without
        /// Indices nothing changes.
        /// </summary>
        public void ConvertToNonIndexed()
        {
            if (m_indices.Count == 0)
                return;

            Expand(m_vertices);
            Expand(m_normals);
            Expand(m_texCoords);
            Expand(m_colors);
            m_indices.Clear();
        }

        //------------------------------------------------------

        private void Expand<T>(List<T> list)
        {
            if (list.Count == 0)
                return;

            List<T> expanded = new List<T>(m_indices.Count);
            foreach (int index in m_indices)
                expanded.Add(list[index]);
            list.Clear();
            list.AddRange(expanded);
        }

        //------------------------------------------------------

        /// <summary>
        /// Makes the mesh non-indexed and gives each triangle corner its face's unit normal,
        /// counter-clockwise being the front. A triangle of zero area gets (0, 0, 1).
        /// </summary>
        public void GenerateFlatNormals()
        {
            ConvertToNonIndexed();

            m_normals.Clear();
            for (int i = 0; i + 2 < m_vertices.Count; i += 3)
            {
                Coordinates a = m_vertices[i];
                Coordinates b = m_vertices[i + 1];
                Coordinates c = m_vertices[i + 2];

                // (b - a) x (c - a)
                double ux = b.X - a.X, uy = b.Y - a.Y, uz = b.Z - a.Z;
                double vx = c.X - a.X, vy = c.Y - a.Y, vz = c.Z - a.Z;
                double nx = uy * vz - uz * vy;
                double ny = uz * vx - ux * vz;
                double nz = ux * vy - uy * vx;
                double length = Math.Sqrt(nx * nx + ny * ny + nz * nz);

                Coordinates normal = length > 0.0
                    ? new Coordinates(nx / length, ny / length, nz / length)
                    : new Coordinates(0.0, 0.0, 1.0);
                m_normals.Add(normal);
                m_normals.Add(normal);
                m_normals.Add(normal);
            }
        }
    }
}
