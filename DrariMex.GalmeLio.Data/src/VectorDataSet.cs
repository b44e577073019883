/*
 * Groups named layers into one data set; cloning copies every layer through its own Clone.
 */
using DrariMex.GalmeLio.Core;


namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Default implementation of GalmeLioData.IVectorDataSet.
    /// </summary>
    public class VectorDataSet : IVectorDataSet
    {
        private string m_name;
        private ILayer[] m_layers;

        public VectorDataSet()
        { }

        public VectorDataSet(IVectorDataSet other)
        {
            // Only the layers are copied; the name is left null in the copy.
            m_layers = new ILayer[other.Layers.Length];
            for (int i = 0; i < m_layers.Length; i++)
                m_layers[i] = other.Layers[i].Clone();
        }
        

        /// <summary>
        /// The layer array is kept by reference, not copied.
        /// </summary>
        public VectorDataSet(ILayer[] layers)
        {
            m_layers = layers;
        }


        public virtual IVectorDataSet Clone()
        {
            return new VectorDataSet(this);
        }


        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }


        public virtual ILayer[] Layers
        {
            get { return m_layers; }
            set { m_layers = value; }
        }
    }
}
