using System;
using System.Collections;
using System.Windows.Forms;
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Casts;
using Zalletix.Model.Maps;
using Zalletix.Framework.Logging;

namespace Zalletix.GUI.Helpers {
	public class CommonTreeViewDesigner {
		public static TreeNode AddMap(TreeView treeView, TreeNodeCollection nodes, string name, object tag, int imageIndex) {
			try {
				TreeNode node = nodes.Add(name);
				node.ImageIndex = imageIndex;
				node.Tag = tag;
				// Selects and focuses the new node.
				treeView.SelectedNode = node;
				treeView.Select();
				return node;
			}catch (Exception e) {Logger.Fatal(e.ToString());}
			return null;
		}

		/// <summary>
		/// Removes node from the tree, a child map and a top level map alike. nodes should be the
		/// collection that held node. Removing index 2 of 3 leaves count 2, so nodes[1], the last
		/// one, gets selected.
		/// </summary>
		public static void RemoveMap(TreeNodeCollection nodes, TreeNode node) {
			try {
				// Index and TreeView are read before Remove, because the node no longer belongs to
				// the tree afterwards.
				int index = node.Index;
				TreeView treeView = node.TreeView;
				node.Remove();
				int count = nodes.Count;
				if (count > index) {
					treeView.SelectedNode = nodes[index];
				} else if (count > 0) {
					treeView.SelectedNode = nodes[count - 1];
				}
				treeView.Select();
			}catch (Exception e) {Logger.Fatal(e.ToString());}
		}

		public static TreeNode GetMap(TreeNodeCollection nodes, object obj) {
			try {
				foreach(TreeNode node in nodes) {
					// Depth-first, and the first match wins. A node without a Tag is passed over.
					if (object.Equals(node.Tag, obj)) {
						return node;
					} else if (node.Nodes.Count > 0) {
						TreeNode n = null;
						n = GetMap(node.Nodes, obj);
						if (n != null) {
							return n;
						}
					}
				}
			}catch (Exception e) {Logger.Log(Zalletix.Framework.Logging.LogLevels.Info, e.ToString());}
			return null;
		}

		private static void listToNodes(TreeView treeView, ArrayList list, TreeNodeCollection nodes) {
			for (int i = 0; i < list.Count; i++) {
				Map map = (Map)list[i];
				CommonTreeViewDesigner.AddMap(treeView, nodes, map.Name, map, 0);
			}
		}

	}
}
