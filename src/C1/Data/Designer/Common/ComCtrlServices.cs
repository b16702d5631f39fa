using System.Windows.Forms;

namespace C1.Data.Designer.Common
{
	internal static class ComCtrlServices
	{
		/// <summary>
		/// True when the node already has a child node with the given image index.
		/// </summary>
		internal static bool BranchingExists(TreeView tree, int imageIndex, TreeNode node)
		{
			foreach (TreeNode child in node.Nodes)
				if (child.ImageIndex == imageIndex)
					return true;
			return false;
		}
	}
}
