/*
 * Builds Google Earth model files, one per chunk, from a single georeferenced model and returns
 * network links that load them. Create first computes one WGS84 bounding box for the whole model.
 * It then splits the meshes round-robin into chunks. For each chunk it can shift the anchor, add
 * edge triangles, rotate and scale the vertices in place, and it records the matching inverse as
 * KML location, scale and heading. Every random draw goes through context.RandomGenerator under a
 * lock. The chunks share Mesh objects with the input model, so vertex edits change the input model
 * too.
 */
using System;
using System.Collections.Generic;
using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.KML.Collada;
using Model = DrariMex.GalmeLio.KML.Collada.Model;
using Point = DrariMex.GalmeLio.Data.Point;

namespace DrariMex.GalmeLio.KMLCreator
{
    public static class ColladaModelCreator
    {
        // earth radius (avg) in meters (http://en.wikipedia.org/wiki/Earth)
        private const double EARTH_RADIUS = 6378137;

        public static NetworkLink[] Create( CreationContext         context,
                                            Model                   origModel, 
                                            int                     maxSplitModels,
                                            Vector3D                minBBoxSize, 
                                            ISpatialReferenceTransformation  wgs84Transform,
                                            bool                    dropOnTerrain,
                                            int                     minLodPixels,
                                            bool                    obfuscate,
                                            double                  bboxVariancePercent,
                                            double                  anchorPointVarianceM,
                                            bool                    addBBoxWatermark,
                                            bool                    generateNormals,
                                            bool                    addWatermark,
                                            bool                    backFaceCulling)
        {
            List<NetworkLink> ret = new List<NetworkLink>(maxSplitModels);

            // calulate bounding box
            BoundingBox bbox = CalculateBBox(origModel, minBBoxSize, wgs84Transform);

            // create model chunks
            Model[] models = SplitModels(context, origModel, maxSplitModels, addWatermark);
            // bbox was taken from origModel before this loop. The chunks share mesh objects with
            // origModel, so computing it after the vertex edits below would give shifted, rotated
            // or scaled extents.
            foreach (Model cModel in models)
            {
                // Moves the chunk origin by a random offset and its vertices by the opposite
                // amount, so the placed geometry stays put while the written anchor changes.
                if (obfuscate && anchorPointVarianceM > 0.0)
                    RandomizeAnchorPoint(context, cModel, anchorPointVarianceM);

                // Runs after the anchor shift and before rotation and scaling, so the added
                // triangles follow the shifted extents and are then transformed along with the
                // mesh.
                if (addBBoxWatermark)
                    foreach (Mesh m in cModel.Meshes)
                        AddBBoxWatermark(context, m);

                // Every chunk starts from the same whole-model box, so all chunk regions coincide
                // unless bboxVariancePercent enlarges each one independently.
                LatLonAltBox box = new LatLonAltBox(bbox);
                if (obfuscate && bboxVariancePercent > 0.0)
                    box = new LatLonAltBox(RandomizeBBoxExtents(context, bbox, bboxVariancePercent));

                // p is the upper corner of the chunk box in source coordinates (the local box
                // maximum plus the origin), at height 0. It is taken before rotation and scaling
                // change the vertices.
                Point p = new Point(new Vector3D(cModel.BoundingBox.Maximum.X + cModel.Origin.X, cModel.BoundingBox.Maximum.Y + cModel.Origin.Y, 0));

                // Direction of the corner from the origin, measured from the source Y axis toward
                // X. With dx = 30 and dy = 30 it is atan(1) = 0.785 rad.
                double cornerAngle = Math.Atan((p.Coordinates.X - cModel.Origin.X) / (p.Coordinates.Y - cModel.Origin.Y)); // rad

                Vector3D scale = new Vector3D(1,1,1);
                Vector3D orient = new Vector3D(0,0,0);
                // Scaling is skipped when dropOnTerrain is set, so clamped models keep scale
                // (1,1,1).
                if (obfuscate)
                {
                    orient = RandomizeOrientation(context, cModel);
                    if (!dropOnTerrain)
                        scale = RandomizeScaling(context, cModel);
                }

                // Normals are generated after rotation and scaling so they match the final
                // vertices, including the appended edge triangles.
                if (generateNormals)
                    foreach (Mesh m in cModel.Meshes)
                        m.GenerateFlatNormals();

                string id = context.CreateUniqueID();
                
                // Every chunk uses the same fixed model href. Chunks are told apart by the .kmz
                // name built from id.
                Link link = new Link("model.dae");

                // After the transform, GetDistance reads Y as latitude and X as longitude, in
                // degrees.
                Point modelCenter = new Point(new Vector3D(cModel.Origin.X, cModel.Origin.Y, cModel.Origin.Z));
                modelCenter.Transform(wgs84Transform);
                p.Transform(wgs84Transform);
                
                // right corner point
                Vector3D rightPoint = new Vector3D(p.Coordinates.X, p.Coordinates.Y, 0);

                // below the right corner point, at the latitude of modelCenter
                Vector3D downPoint = new Vector3D(p.Coordinates.X, modelCenter.Coordinates.Y, 0);
                
                // longitude of the right corner point, latitude of modelCenter
                Vector3D centerPoint = new Vector3D(p.Coordinates.X, modelCenter.Coordinates.Y, 0);
                
                // modelCenter on the ground
                Vector3D midPoint = new Vector3D(modelCenter.Coordinates.X, modelCenter.Coordinates.Y, 0);
                
                // north-south distance
                double distanceDown = GetDistance(rightPoint, centerPoint);
                
                // east-west distance
                double distanceRight = GetDistance(downPoint, midPoint);

                // orientation factor
                double angle = Math.Atan(distanceRight / distanceDown); //in rad
               
                // heading correction

                double headingCorrection = angle - cornerAngle;

                // headingCorrection is how far the corner direction on the ground differs from its
                // direction in source coordinates. For example, 0.80 rad minus a cornerAngle of 0.785
                // rad gives 0.015 rad.

                // The location is the chunk origin, which already includes any random anchor
                // offset.
                Location loc = new Location();
                loc.Coordinates = new Coordinates(modelCenter.Coordinates.X, modelCenter.Coordinates.Y, modelCenter.Coordinates.Z);
                

                DrariMex.GalmeLio.KML.Model model = new DrariMex.GalmeLio.KML.Model();
                model.Link = link;
                model.Location = loc;
                // Scale is written only when it differs from (1,1,1), which happens only after
                // RandomizeScaling. Its values are the reciprocals of the vertex factors: vertices
                // stretched by 4 get scale 0.25.
                if (scale != new Vector3D(1.0, 1.0, 1.0))
                    model.Scale = new Scale(scale.X, scale.Y, scale.Z);
                
                // The headingCorrection is applied only in this branch, i.e. only when
                // RandomizeOrientation returned a nonzero vector.
                if (orient != new Vector3D(0.0, 0.0, 0.0))
                {
                    model.Orientation = new Orientation();
                    // Tilt and roll take the degree values from RandomizeOrientation. Heading adds
                    // headingCorrection converted from radians to degrees, so 0.015 rad becomes
                    // about 0.86.
                    model.Orientation.Tilt = (orient.X);
                    model.Orientation.Roll = (orient.Y);
                    model.Orientation.Heading = (orient.Z + headingCorrection/Math.PI  * 180.0);
                }

                // Clamped models ignore the origin altitude; absolute mode uses the Z that the
                // WGS84 transform produced.
                model.AltitudeMode = ( dropOnTerrain ? DrariMex.GalmeLio.KML.AltitudeMode.ClampToGround : DrariMex.GalmeLio.KML.AltitudeMode.Absolute);

                Placemark placemark = new Placemark();
                placemark.Geometry = model;
                placemark.Visibility = true;

                //create normal model (this may also be the actual displayed model)
                string normalModelFile;
                // The path is relative to context.OutputDir and is reused as the network link
                // href, so both must stay in step.
                normalModelFile = "data/" + id + ".kmz";
                context.Log(MSGTYPE.INFO, "Creating COLLADA model: {0}", context.OutputDir + "/" + normalModelFile);
                context.CreateFile(normalModelFile, cModel, placemark, false, backFaceCulling);

                //create scrambled model (for obfuscation of model)
                if (context.CreateScrambledModels)
                    context.CreateFile(normalModelFile + ".scrambled", cModel, placemark, true, backFaceCulling);
                

                // create one region/networklink element for each model chunk
                Lod lod = new Lod();
                // Google Earth loads the chunk only once its region box covers at least
                // minLodPixels on screen.
                lod.MinLodPixels = minLodPixels;

                Region region = new Region();
                region.LatLonAltBox = box;
                region.Lod = lod;

                // With on-request view refresh, the link does not refetch as the camera moves;
                // loading is governed by the region.
                NetworkLink netLink = new NetworkLink(new Link(normalModelFile) { ViewRefreshMode = ViewRefreshMode.OnRequest });
                netLink.Region = region;

                ret.Add(netLink);
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Centers a box on the model's own box, widens each axis to at least minBBoxSize, offsets
        /// it by the origin and transforms both corners to WGS84. Example: center (0,0,5), diagonal
        /// (4,20,10) and minimum (10,10,10) give corners origin+(-5,-10,0) and origin+(5,10,10).
        /// </summary>
        private static BoundingBox CalculateBBox(Model      model,
                                                 Vector3D   minBBoxSize,
                                                 ISpatialReferenceTransformation wgs84Transform)
        {
            BoundingBox origBBox = model.BoundingBox;

            Coordinates center = origBBox.Center;
            Coordinates diagonal = origBBox.Diagonal;
            diagonal = new Coordinates(Math.Max(diagonal.X,minBBoxSize.X),
                                       Math.Max(diagonal.Y,minBBoxSize.Y),
                                       Math.Max(diagonal.Z, minBBoxSize.Z));

            Point p = new Point(new Vector3D(model.Origin.X,model.Origin.Y,model.Origin.Z));
            Point p1 = new Point(new Vector3D(p.Coordinates.X+center.X-diagonal.X/2,p.Coordinates.Y+center.Y-diagonal.Y/2,p.Coordinates.Z+center.Z-diagonal.Z/2));
            Point p2 = new Point(new Vector3D(p.Coordinates.X+center.X+diagonal.X/2,p.Coordinates.Y+center.Y+diagonal.Y/2,p.Coordinates.Z+center.Z+diagonal.Z/2));
            
            p.Transform(wgs84Transform);
            p1.Transform(wgs84Transform);
            p2.Transform(wgs84Transform);

            return new BoundingBox(new Coordinates(p1.Coordinates.X,p1.Coordinates.Y,p1.Coordinates.Z),
                                   new Coordinates(p2.Coordinates.X,p2.Coordinates.Y,p2.Coordinates.Z));
        }

        /// <summary>
        /// Deals meshes round-robin: mesh i goes to chunk i % maxSplitModels. With 5 meshes and 3
        /// chunks, chunk 0 gets meshes 0 and 3, chunk 1 gets 1 and 4, and chunk 2 gets 2. Chunks
        /// hold the same Mesh objects, not copies. A maxSplitModels of 0 with any mesh throws
        /// DivideByZeroException.
        /// </summary>
        private static Model[] SplitModels(CreationContext context,
                                           Model           origModel,
                                           int             maxSplitModels,
                                           bool            addWatermark)
        {
            List<Model> ret = new List<Model>(maxSplitModels);
            List<System.Drawing.Image> textures = new List<System.Drawing.Image>();

            // initailize split models
            for (int i = 0; i < maxSplitModels; ++i)
            {
                Model cModel = new Model();
                cModel.Origin = origModel.Origin;
                ret.Add(cModel);
            }

            // small distribution algorithm
            for (int i = 0; i < origModel.Meshes.Count; ++i)
            {
                Mesh mesh = origModel.Meshes[i];
                // Textures are collected per mesh without deduplication, so an image used by two
                // meshes is listed and watermarked twice.
                if (mesh.TextureImage != null)
                    textures.Add(mesh.TextureImage);
                ret[i % maxSplitModels].Meshes.Add(mesh);
            }

            // add watermark
            if (addWatermark && context.WatermarkImage != null)
            {
                foreach (System.Drawing.Image texture in textures)
                {
                    // The lock serializes use of the shared watermark image. The call's result is
                    // not used, so its effect lands on the texture images themselves, which the
                    // input model shares.
                    lock (context.WatermarkImage)
                    {
                        ImageUtils.ApplyWatermarkImage(texture, context.WatermarkImage, true);
                    }
                }
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Only grows the box. Each face moves outward by a random share in [0,
        /// bboxVariancePercent) of the size on that axis, drawn separately for min and max. The
        /// value acts as a fraction: with width 0.002, variance 0.1 and a draw of 0.5, minimum X
        /// drops by 0.0001.
        /// </summary>
        private static BoundingBox RandomizeBBoxExtents(CreationContext context, BoundingBox bbox, double bboxVariancePercent)
        {
            lock (context.RandomGenerator)
            {
                Vector3D size = new Vector3D(   bbox.Maximum.X - bbox.Minimum.X,
                                                bbox.Maximum.Y - bbox.Minimum.Y,
                                                bbox.Maximum.Z - bbox.Minimum.Z);

                Vector3D min = new Vector3D(    context.RandomGenerator.NextDouble()*size.X*bboxVariancePercent, 
                                                context.RandomGenerator.NextDouble()*size.Y*bboxVariancePercent, 
                                                context.RandomGenerator.NextDouble()*size.Z*bboxVariancePercent);

                Vector3D max = new Vector3D(    context.RandomGenerator.NextDouble()*size.X*bboxVariancePercent, 
                                                context.RandomGenerator.NextDouble()*size.Y*bboxVariancePercent, 
                                                context.RandomGenerator.NextDouble()*size.Z*bboxVariancePercent);

                return new BoundingBox( new Coordinates(bbox.Minimum.X - min.X, bbox.Minimum.Y - min.Y, bbox.Minimum.Z - min.Z),
                                        new Coordinates(bbox.Maximum.X + max.X, bbox.Maximum.Y + max.Y, bbox.Maximum.Z + max.Z));
            }
        }

        /// <summary>
        /// Stretches all vertices by a random factor per axis in [1, 11) and returns the
        /// reciprocals, so the displayed size is unchanged. For example, a draw of 0.3 gives factor
        /// 4 and scale 0.25.
        /// </summary>
        private static Vector3D RandomizeScaling(CreationContext context, Model cModel)
        {
            Vector3D scale;
            lock (context.RandomGenerator)
            {
                scale = new Vector3D(   1.0 + 10.0 * context.RandomGenerator.NextDouble(), 
                                        1.0 + 10.0 * context.RandomGenerator.NextDouble(), 
                                        1.0 + 10.0 * context.RandomGenerator.NextDouble() );
            }

             foreach (Mesh m in cModel.Meshes)
             {
                 for (int i = 0 ; i < m.Vertices.Count ; ++i)
                     m.Vertices[i] = new Coordinates(   m.Vertices[i].X*scale.X,
                                                        m.Vertices[i].Y*scale.Y,
                                                        m.Vertices[i].Z*scale.Z);
             }
             return 1.0/scale;
        }

        /// <summary>
        /// Rotates vertices about the X axis by up to a tenth of a turn either way. Pitch and yaw
        /// are 0, so the matrix rows reduce to (1,0,0), (0,cos,-sin) and (0,sin,cos). A draw of
        /// 0.25 gives rRand 0.05, which returns (18,0,0); a draw of exactly 0.5 gives no rotation.
        /// </summary>
        private static Vector3D RandomizeOrientation(CreationContext context, Model cModel)
        {
            double rRand, pRand, yRand;
            lock (context.RandomGenerator)
            {
                rRand = 0.1 * (1.0 - 2.0 * context.RandomGenerator.NextDouble());
                pRand = 0.0;
                yRand = 0.0;
            }
            double roll = 2.0 * Math.PI * rRand;
            double pitch = 2.0 * Math.PI * pRand;
            double yaw = 2.0 * Math.PI * yRand;

            double sinYaw = Math.Sin(yaw);
            double cosYaw = Math.Cos(yaw);
            double sinPitch = Math.Sin(pitch);
            double cosPitch = Math.Cos(pitch);
            double sinRoll = Math.Sin(roll);
            double cosRoll = Math.Cos(roll);

            Vector3D[] mRot = new Vector3D[3];
            mRot[0] = new Vector3D(cosYaw*cosPitch, cosYaw*sinPitch*sinRoll - sinYaw*cosRoll, cosYaw*sinPitch*cosRoll + sinYaw*sinRoll);
            mRot[1] = new Vector3D(sinYaw*cosPitch, sinYaw*sinPitch*sinRoll + cosYaw*cosRoll, sinYaw*sinPitch*cosRoll - cosYaw*sinRoll);
            mRot[2] = new Vector3D(-sinPitch, cosPitch*sinRoll, cosPitch*cosRoll);

            foreach (Mesh m in cModel.Meshes)
            {
                for (int i = 0 ; i < m.Vertices.Count ; ++i)
                {
                    Coordinates     v = m.Vertices[i];
                    m.Vertices[i] = new Coordinates( v.X*mRot[0].X + v.Y*mRot[0].Y + v.Z*mRot[0].Z,
                                                     v.X*mRot[1].X + v.Y*mRot[1].Y + v.Z*mRot[1].Z,
                                                     v.X*mRot[2].X + v.Y*mRot[2].Y + v.Z*mRot[2].Z);
                }
            }

            return (360.0*new Vector3D(rRand,pRand,yRand));
        }

        /// <summary>
        /// Draws an offset in [-v, v) per axis, adds it to the origin and subtracts it from every
        /// vertex, so origin plus vertex is unchanged. For example, v = 5 and a draw of 0.75 give
        /// 2.5.
        /// </summary>
        private static void RandomizeAnchorPoint(CreationContext context, Model cModel, double anchorPointVarianceM)
        {
            BoundingBox bbox = cModel.BoundingBox;

            Vector3D anchorOffset;
            lock (context.RandomGenerator)
            {
                anchorOffset = new Vector3D((2.0 * context.RandomGenerator.NextDouble() - 1.0) * anchorPointVarianceM,
                                            (2.0 * context.RandomGenerator.NextDouble() - 1.0) * anchorPointVarianceM,
                                            (2.0 * context.RandomGenerator.NextDouble() - 1.0) * anchorPointVarianceM);
            }

            foreach (Mesh m in cModel.Meshes)
            {
                for (int i = 0; i < m.Vertices.Count; ++i)
                    m.Vertices[i] = new Coordinates(m.Vertices[i].X - anchorOffset.X,
                                                    m.Vertices[i].Y - anchorOffset.Y,
                                                    m.Vertices[i].Z - anchorOffset.Z);
            }

            cModel.Origin = new Coordinates(cModel.Origin.X + anchorOffset.X,
                                            cModel.Origin.Y + anchorOffset.Y,
                                            cModel.Origin.Z + anchorOffset.Z);
        }

        /// <summary>
        /// Appends seven triples along the chain of the eight box corners. Each triple repeats a
        /// corner, so read as a triangle it has zero area. The box is read first, so it is the
        /// mesh's original extent.
        /// </summary>
        private static void AddBBoxWatermark(CreationContext context, Mesh mesh)
        {
            BoundingBox bbox = mesh.BoundingBox;

            mesh.ConvertToNonIndexed();

            Coordinates[] corners = new Coordinates[8];
            for (int i = 0; i < 8; ++i)
            {
                // Corner index bits choose max over min: bit 0 for X, bit 1 for Y, bit 2 for Z, so
                // 5 is (maxX, minY, maxZ).
                corners[i] = new Coordinates(
                            (i & 1) != 0 ? bbox.Maximum.X : bbox.Minimum.X,
                            (i & 2) != 0 ? bbox.Maximum.Y : bbox.Minimum.Y,
                            (i & 4) != 0 ? bbox.Maximum.Z : bbox.Minimum.Z);
            }

            for (int i = 0; i < 7; ++i)
            {
                mesh.Vertices.Add(corners[i+0]);
                mesh.Vertices.Add(corners[i+1]);
                mesh.Vertices.Add(corners[i+0]);
            }

            // Normal, texture-coordinate and colour lists that are in use are padded to the new
            // vertex count with random existing entries; empty lists stay empty.
            lock (context.RandomGenerator)
            {
                if (mesh.Normals.Count > 0)
                    while (mesh.Normals.Count < mesh.Vertices.Count)
                        mesh.Normals.Add(mesh.Normals[context.RandomGenerator.Next(mesh.Normals.Count)]);

                if (mesh.TexCoords.Count > 0)
                    while (mesh.TexCoords.Count < mesh.Vertices.Count)
                        mesh.TexCoords.Add(mesh.TexCoords[context.RandomGenerator.Next(mesh.TexCoords.Count)]);

                if (mesh.Colors.Count > 0)
                    while (mesh.Colors.Count < mesh.Vertices.Count)
                        mesh.Colors.Add(mesh.Colors[context.RandomGenerator.Next(mesh.Colors.Count)]);
            }
        }

        #region private helpers
        private static double DegreeToRad(double d)
        {
            return (d * Math.PI / 180);
        }

        /// <summary>
        /// Haversine great-circle distance on a sphere of radius EARTH_RADIUS. One degree of
        /// latitude apart gives about 111,319 m.
        /// </summary>
        private static double GetDistance(Vector3D v1, Vector3D v2)
        {
            double lat1 = DegreeToRad(v1.Y);
            double lat2 = DegreeToRad(v2.Y);
            double latDiff = lat1 - lat2;
            double lonDiff = DegreeToRad(v1.X) - DegreeToRad(v2.X);
            double d = 2 * Math.Asin(Math.Sqrt( Math.Pow(Math.Sin(latDiff / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(lonDiff / 2), 2)));
            return d * EARTH_RADIUS;
        }
        #endregion private helpers
    }
}
