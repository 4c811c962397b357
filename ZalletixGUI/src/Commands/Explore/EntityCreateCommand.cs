/*
 * Creates a new entity through a factory method found by name via reflection, then shows it as a
 * selected child node in the explorer tree. The entity kind given to the constructor drives both
 * steps: it forms the factory method name and, once localized, the key of the category node under
 * the tree's first root. Any failure, including a missing method, returns false with the exception
 * logged.
 */
using System;
using System.Windows.Forms;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model;
using Zalletix.Framework.Internationalization;

namespace Zalletix.GUI.Commands.Explore {
	/// <summary>
	/// Entityを生成するコマンド
	/// </summary>
	public class EntityCreateCommand : Command {
		private System.Windows.Forms.TreeView treeView;
		private EditingModelFactory factory;
		private string entityName = string.Empty;
		private string methodName = string.Empty;

		public EntityCreateCommand(string entityName, EditingModelFactory factory, System.Windows.Forms.TreeView treeView) {
			this.treeView = treeView;
			this.factory = factory;
			this.entityName = entityName;
			// For entityName "Item" this becomes "CreateItem"; the method must be public and take
			// no arguments, because GetMethod uses the default public lookup and Invoke passes
			// null.
			this.methodName = "Create" + entityName;
		}

		/// <summary>
		/// コマンドを実行する
		/// </summary>
		public override bool Action() {
			try {
				Type type = factory.GetType();
				System.Reflection.MethodInfo mi = type.GetMethod(methodName);
				object o = mi.Invoke(factory, null);
				BaseEntity e = o as BaseEntity;
				if (e != null) {
					TreeNode node = treeView.Nodes[0];
					string textEntityProperties = StringResources.GetString(entityName);
					// Find matches node keys (Name), not display text, and with false it searches
					// only the root's direct children; the first match receives the new node.
					TreeNode[] nodes = node.Nodes.Find(textEntityProperties, false);
					if (nodes.Length > 0) {
						TreeNode n = nodes[0];
						TreeNode added = n.Nodes.Add(e.Name);
						added.Tag = e;
						treeView.SelectedNode = added;
					} else {
						return false;
					}
				} else {
					return false;
				}
				return true;
			}catch (Exception e){Logger.Info("<End> Explore 上で Entity を生成する：失敗（原因不明）"); Logger.Fatal(e.ToString());}
			return false;
		}

		/// <summary>
		/// コマンドを取り消す
		/// </summary>
		public override bool Undo() {
			try {
				return true;
			}catch (Exception e){Logger.Info("<End> Undo: Explore 上で Entity を生成する：失敗（原因不明）"); Logger.Fatal(e.ToString());}
			return false;
		}

		/// <summary>
		/// コマンドをやり直す
		/// </summary>
		public override bool Redo() {
			try {
				return true;
			}catch (Exception e){Logger.Info("<End> Redo: Explore 上で Entity を生成する：失敗（原因不明）"); Logger.Fatal(e.ToString());}
			return false;
		}
	}
}
