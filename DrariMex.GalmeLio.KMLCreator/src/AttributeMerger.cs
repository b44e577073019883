/*
 * Copies attributes from a lookup dataset into the features of a source layer, joining the two on
 * a key value. Merge loads the lookup dataset from TargetDataUrl on its first call and keeps it in
 * DataSet, so later calls reuse it. It then indexes every lookup feature by the string form of its
 * TargetAttributeName value. Next it walks the source features, matching each one by the string
 * form of its SourceAttributeName value. Matched values overwrite or extend the source feature's
 * attributes in place.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using Forms = System.Windows.Forms;
using System.Collections.Generic;

using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KML;

namespace DrariMex.GalmeLio.KMLCreator
{
	public class AttributeMerger
	{
		private string m_sourceAttributeColumn;
		private string m_targetAttributeName;
		private string m_targetDataUrl;
		/// <summary>
		/// Filled either through DataSet or by Merge. Once it is set, TargetDataUrl is no longer
		/// read, so a changed URL has no effect while this holds a dataset.
		/// </summary>
		private IVectorDataSet m_dataSet;

		[Category("Common")]
		public string SourceAttributeName{
			get{ return m_sourceAttributeColumn;}
			set{ m_sourceAttributeColumn = value; }
		}

		[Category("Common")]
		public string TargetAttributeName{
			get{ return m_targetAttributeName; }
			set{ m_targetAttributeName = value; }
		}

		[Category("Common")]
		public string TargetDataUrl{
			get{ return m_targetDataUrl; }
			set{ m_targetDataUrl = value; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public IVectorDataSet DataSet{
			set{ m_dataSet = value; }
			get{ return m_dataSet; }
		}

		public void Merge(CreationContext context, ILayer sourceLayer){
			if (DataSet == null) {
				context.Log (MSGTYPE.INFO, "Loading data set: {0}", TargetDataUrl);
				DataSet = VectorDataSetLoaderRegistry.Load (TargetDataUrl);
				if (DataSet == null) {
					context.Log (MSGTYPE.ERROR, "Loading data set failed: {0} #####", TargetDataUrl);
					return; 
				}
			}

			// The key is the ToString of the target attribute. When several lookup features share
			// a key, the first one met across all layers wins. Lookup features without the
			// attribute are skipped.
			Dictionary<string, IAttributes> targetData = new Dictionary<string, IAttributes> ();

			// create data pool for the specified target data
			foreach (ILayer sl in DataSet.Layers) {
				foreach (IFeature f in sl.Features) {
					if(f.Attributes.ContainsKey(TargetAttributeName)){
						string t = f.Attributes [TargetAttributeName].ToString ();
						// only add missing target attributes to the source
						if (!targetData.ContainsKey (t)) {
							targetData.Add (t, f.Attributes);
						}
					}
				}
			}

			// Iterate over source layer
			foreach(IFeature f in sourceLayer.Features){
				if (f.Attributes.ContainsKey (SourceAttributeName)) {
					// source attribute value
					string s = f.Attributes [SourceAttributeName].ToString ();
					// Matching is an exact, case-sensitive string comparison, so "7" and "07" are
					// different keys.
					if (!targetData.ContainsKey (s)) {
						// all sources contains a record * in the first field.
						// when removing fields for balloons, you can add this record
						// to your csv target file
						// name;description;label
						// "*";"no reocrds";"*"
						s = "*";
						if(!targetData.ContainsKey(s)){
							// No record found jump to next feature
							continue;
						}
					}
					// Get target attributes by the source attribute value
					IAttributes ta = targetData [s];
					foreach (string k in ta.Keys) {
						if(k == TargetAttributeName)
							// don't consider target attribute name
							continue;
						if (ta [k].ToString () == "*")
							// if attribute value is an asterisk this value will not be merged
							continue;

						// merges the target attributes with sourec attributes
						if (f.Attributes.ContainsKey (k)) {
							// update existing value
							f.Attributes [k] = ta [k];
						} else {
							// append new attribute
							f.Attributes.Add (k, ta [k]);
						}
					}
				}
			}
		}
	}
}
