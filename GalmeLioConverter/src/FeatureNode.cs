/*
 * Tree node tied to one feature set: it shows the set's DataUrl, starts checked when the set is
 * enabled, puts the set into the shared property grid on selection, and enables or disables the
 * set when it is checked or unchecked (Features.Create skips a disabled set).
 */
using System.Windows.Forms;
using DrariMex.GalmeLio.KMLCreator;

namespace GalmeLioConverter
{
    public class FeatureNode : TreeNode
    {
        private Features m_features;
        private PropertyGrid m_pGrid;

        public FeatureNode(Features features, PropertyGrid pGrid)
        {
            m_features = features;
            m_pGrid = pGrid;
            Checked = features.Enabled;
            Text = features.DataUrl;
            // As for projects, a set without DataUrl is shown as <unnamed>.
            if (Text == null || Text.Length == 0)
            {
                Text = "<unnamed>";
            }
            Tag = features;
        }

        public override void OnSelect()
        {
            m_pGrid.SelectedObject = m_features;
        }

        public override void OnCheck(bool isChecked)
        {
            m_features.Enabled = isChecked;
        }
    }
}
