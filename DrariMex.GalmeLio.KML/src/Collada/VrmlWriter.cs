/*
 * Writes meshes as a VRML97 scene: per mesh a Shape whose IndexedFaceSet holds the vertices as
 * they stand and one face per triangle, in the mesh's BaseColor. VRML's solid field is back-face
 * culling, so it is TRUE only when culling is wanted and the mesh is not double-sided.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DrariMex.GalmeLio.KML.Collada
{
    //------------------------------------------------------
    // class VrmlWriter
    //------------------------------------------------------
    internal static class VrmlWriter
    {
        public static byte[] Write(List<Mesh> meshes, bool backFaceCulling)
        {
            StringBuilder wrl = new StringBuilder("#VRML V2.0 utf8\n");
            foreach (Mesh mesh in meshes)
            {
                Color c = mesh.BaseColor;
                wrl.AppendFormat(CultureInfo.InvariantCulture,
                    "Shape {{\n  appearance Appearance {{\n    material Material {{ diffuseColor {0:R} {1:R} {2:R} }}\n  }}\n",
                    c.Red / 255.0, c.Green / 255.0, c.Blue / 255.0);
                wrl.AppendFormat("  geometry IndexedFaceSet {{\n    ccw TRUE\n    solid {0}\n    coord Coordinate {{\n      point [\n",
                    backFaceCulling && !mesh.IsDoubleSided ? "TRUE" : "FALSE");
                foreach (Coordinates v in mesh.Vertices)
                    wrl.AppendFormat(CultureInfo.InvariantCulture, "        {0:R} {1:R} {2:R},\n", v.X, v.Y, v.Z);
                wrl.Append("      ]\n    }\n    coordIndex [\n");
                int corners = mesh.Indices.Count > 0 ? mesh.Indices.Count : mesh.Vertices.Count;
                for (int k = 0; k + 2 < corners; k += 3)
                {
                    if (mesh.Indices.Count > 0)
                        wrl.AppendFormat("      {0} {1} {2} -1,\n", mesh.Indices[k], mesh.Indices[k + 1], mesh.Indices[k + 2]);
                    else
                        wrl.AppendFormat("      {0} {1} {2} -1,\n", k, k + 1, k + 2);
                }
                wrl.Append("    ]\n  }\n}\n");
            }
            return Encoding.UTF8.GetBytes(wrl.ToString());
        }
    }
}
