/*
 * Keeps terrain heights by exact X and Y so they can be reused across runs. Load reads a file
 * holding a 32-bit count followed by that many X, Y and height doubles. It replaces the cache only
 * if the whole file reads without error. Save writes the same layout and is skipped when nothing
 * was added since the last load or save.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DrariMex.GalmeLio.Core;
using Exception = System.Exception;

namespace DrariMex.GalmeLio.KMLCreator
{
	public class HeightCache
	{
		[Serializable]
		internal struct Point2D
		{
			public double x;
			public double y;

			public Point2D(double x, double y)
			{
				this.x = x;
				this.y = y;
			}

			public override int GetHashCode()
			{
				return x.GetHashCode() ^ y.GetHashCode();
			}
		}

		private Dictionary<Point2D, double> m_point2height = new Dictionary<Point2D, double>();
		private string m_filename = "";
		/// <summary>
		/// Counts Add calls since the last successful Load or Save. When it is zero, Save returns
		/// without writing.
		/// </summary>
		private uint m_addCounter = 0;

		public void Load(string filename)
		{
			try
			{
				using (Stream stream = new FileStream(filename, FileMode.Open))
				using (BinaryReader reader = new BinaryReader(stream))
				{
					int count = reader.ReadInt32();
					Dictionary<Point2D, double> point2height = new Dictionary<Point2D, double>();
					for (int i = 0; i < count; ++i)
					{
						Point2D p = new Point2D(reader.ReadDouble(), reader.ReadDouble());
						point2height[p] = reader.ReadDouble();
					}
					m_point2height = point2height;
					m_addCounter = 0;
					m_filename = filename;
				}
			}
			catch (Exception)
			{
				// ignore exception
			}
		}

		public void Save()
		{
			// Needs a file name set by an earlier successful Load or Save.
			if (m_filename.Length > 0)
			{
				Save(m_filename);
			}
		}

		public void Save(string filename)
		{
			if (m_addCounter == 0)
				return;
			try
			{
				using (Stream stream = File.OpenWrite(filename))
				using (BinaryWriter writer = new BinaryWriter(stream))
				{
					writer.Write(m_point2height.Count);
					foreach (KeyValuePair<Point2D, double> entry in m_point2height)
					{
						writer.Write(entry.Key.x);
						writer.Write(entry.Key.y);
						writer.Write(entry.Value);
					}
					m_addCounter = 0;
					m_filename = filename;
				}
			}
			catch (Exception)
			{
				// ignore exception
			}
		}

		/// <summary>
		/// look for height at point in cache
		/// </summary>
		/// <param name="point"></param>
		/// <param name="height"></param>
		/// <returns>true if point is already in cache</returns>
		public bool Height(Vector3D point, out double height)
		{
			height = 0;
			// A lookup needs exactly the same X and Y doubles that were added, and Z is ignored.
			Point2D p = new Point2D(point.X, point.Y);
			if (!m_point2height.ContainsKey(p))
				return false;
			height = m_point2height[p];
			return true;
		}

		public void Add(Vector3D point, double height)
		{
			Point2D p = new Point2D(point.X, point.Y);
			// Dictionary.Add throws if the point is already cached, so the same point must not be
			// added twice.
			m_point2height.Add(p, height);
			m_addCounter++;
		}
	}
}
