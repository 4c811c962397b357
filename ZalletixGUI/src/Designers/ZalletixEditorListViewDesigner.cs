/*
 * Declares a class with only an empty public constructor and no state.
 */
using Zalletix.Model.Maps;
using System.Windows.Forms;

namespace Zalletix.GUI.Designers {
    public class ZalletixEditorListViewDesigner {

        public ZalletixEditorListViewDesigner() {
        }
    }
}
