/*
 * Base of every node in the project tree. MainWindow calls OnSelect after a node is selected and
 * OnCheck after its check box changes; a plain node, such as a category, does nothing on either.
 */
namespace GalmeLioConverter
{
    public class TreeNode : System.Windows.Forms.TreeNode
    {
        public TreeNode()
        {
        }

        public TreeNode(string text, System.Windows.Forms.TreeNode[] children)
            : base(text, children)
        {
        }

        public virtual void OnSelect()
        {
        }

        public virtual void OnCheck(bool isChecked)
        {
        }
    }
}
