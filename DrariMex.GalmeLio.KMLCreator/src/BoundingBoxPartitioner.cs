/*
 * Splits a set of objects into groups. A range is sorted along the longer side of its combined
 * bounding box and halved, and this repeats until the range's box is no longer than the limit.
 * When a positive count limit is given, the range must also hold no more objects than that limit.
 * Groups come out lazily in sorted order, and every object lands in exactly one group.
 */
using System.Collections.Generic;
using DrariMex.GalmeLio.KML;

namespace DrariMex.GalmeLio.KMLCreator
{
    public static class BoundingBoxPartitioner<T>
    {
        private struct Data
        {
            public T obj;
            public BoundingBox bbox;
        }

        public delegate BoundingBox BoundingBoxExtractor(T obj);

        private class CompareBBoxX : IComparer<Data>
        {
            public virtual int Compare(Data a, Data b)
            {
                return a.bbox.Minimum.X.CompareTo(b.bbox.Minimum.X);
            }
        }

        private class CompareBBoxY : IComparer<Data>
        {
            public virtual int Compare(Data a, Data b)
            {
                return a.bbox.Minimum.Y.CompareTo(b.bbox.Minimum.Y);
            }
        }

        private static IComparer<Data> COMPARE_X = new CompareBBoxX();
        private static IComparer<Data> COMPARE_Y = new CompareBBoxY();

        /// <summary>
        /// Each bounding box is extracted once and cached with its object; nothing runs until the
        /// result is enumerated.
        /// </summary>
        public static IEnumerable<T[]> Partition(IEnumerable<T> objects, double maxBoundingBoxLength, BoundingBoxExtractor extractor, int maxObjectsPerNode)
        {
            List<Data> list = new List<Data>();
            foreach (T obj in objects)
            {
                Data data = new Data();
                data.obj = obj;
                data.bbox = extractor(obj);
                list.Add(data);
            }

            foreach (var group in RecursivePartion(list, maxBoundingBoxLength, 0, list.Count, maxObjectsPerNode))
            {
                yield return group;
            }
        }

        private static IEnumerable<T[]> RecursivePartion(List<Data> objects, double maxBoundingBoxLength, int startIndex, int length, int maxObjectsPerNode)
        {
            BoundingBox bbox = new BoundingBox();
            for (int ctr = 0; ctr < length; ctr++)
                bbox = bbox.Union(objects[startIndex + ctr].bbox);
            double lengthX = bbox.Maximum.X - bbox.Minimum.X;
            double lengthY = bbox.Maximum.Y - bbox.Minimum.Y;
            // Sorting by the minimum coordinate on the longer axis keeps objects that lie near
            // each other along that axis in the same half.
            objects.Sort(startIndex, length, (lengthX >= lengthY) ? COMPARE_X : COMPARE_Y);

            bool subdivide = System.Math.Max(lengthX, lengthY) > maxBoundingBoxLength;
            // A maxObjectsPerNode of zero or less turns off the count limit, and a single object
            // is never split, so one object larger than the length limit forms its own group.
            subdivide = subdivide || (maxObjectsPerNode > 0 && length > maxObjectsPerNode);
            if (length == 1) subdivide = false;

            if (subdivide)
            {
                // The first half gets length/2 objects and the second gets the rest. With a count
                // limit of 4, ten nearby objects split into 5 and 5, then each into 2 and 3,
                // giving groups of 2, 3, 2 and 3.
                foreach (var group in RecursivePartion(objects, maxBoundingBoxLength, startIndex, length / 2, maxObjectsPerNode))
                {
                    yield return group;
                }
                foreach (var group in RecursivePartion(objects, maxBoundingBoxLength, startIndex + length / 2, length - length / 2, maxObjectsPerNode))
                {
                    yield return group;
                }
            }
            else
            {
                T[] group = new T[length];
                for (int ctr = 0; ctr < length; ctr++)
                    group[ctr] = objects[startIndex + ctr].obj;
                yield return group;
            }
        }
    }
}
