/*
 * Tracks one entity being edited together with its editor form and tree node, as one entry in a
 * shared list of such entries. ExitEdit disposes the editor, copies the entity's name to the node
 * and removes the entry from that list.
 */
using Zalletix.Model;
using Zalletix.GUI.Editor;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalletix.GUI.Helpers;
using Zalletix.GUI.Commands;
using Zalletix.Framework.Commands;
using Zalletix.API.Realizations.UI.Renderers;
using Zalletix.Model.Maps;
using Zalletix.GUI.Commands.MapEditor;

namespace Zalletix.GUI.Model
{
    public class EditedEntity
    {
        private BaseEntity editable;
        private Form editor;
        private TreeNode node;
        private List<EditedEntity> parent;
        public BaseEntity Editable
        {
            get { return editable; }
            set { editable = value; }
        }
        public Form Editor
        {
            get { return editor; }
            set { editor = value; }
        }
        public TreeNode Node
        {
            get { return node; }
            set { node = value; }
        }
        public EditedEntity(List<EditedEntity> parent, BaseEntity editable, Form editor, TreeNode node)
        {
            this.editable = editable;
            this.editor = editor;
            this.node = node;
            this.parent = parent;
        }
        /// <summary>
        /// 終了
        /// </summary>
        public void ExitEdit()
        {
            CloseAll();
            if (node != null)
            {
                node.Text = editable.Name;
            }
            // After removal, parent is set to null, so a second ExitEdit call throws a
            // NullReferenceException.
            parent.Remove(this);
            parent = null;
        }
        /// <summary>
        /// 全閉じ
        /// </summary>
        public void CloseAll()
        {
            if (editor != null)
            {
                // Setting editor to null after Dispose lets CloseAll run again without disposing
                // the same form twice.
                editor.Dispose();
                editor = null;
            }
        }
    }
}
