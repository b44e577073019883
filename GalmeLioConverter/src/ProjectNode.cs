/*
 * Tree node tied to one project: it shows the project's name, starts checked, and on selection
 * puts the project into the shared property grid, so edits there change the project itself.
 */
using System.Windows.Forms;
using DrariMex.GalmeLio.KMLCreator;

namespace GalmeLioConverter
{
	/// <summary>
	/// ProjectNodes have projects assigned which can be loaded on demand.
	/// </summary>
	public class ProjectNode : TreeNode
    {
        private Project m_project;
        private PropertyGrid m_pGrid;

        public ProjectNode(Project project, PropertyGrid pGrid)
        {
            m_project = project;
            m_pGrid = pGrid;
            Checked = true;
            Text = project.Name;
            Name = project.Name;
            // A null or empty name is shown as <unnamed>, while Name keeps the original value.
            if (Text == null || Text.Length == 0)
            {
                Text = "<unnamed>";
            }
            Tag = project;
        }

        public override void OnSelect()
        {
            m_pGrid.SelectedObject = m_project;
        }
    }
}
