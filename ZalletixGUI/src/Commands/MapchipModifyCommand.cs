/*
 * Wraps an in-place edit of one mapchip set as an undoable command. Action clones the current set
 * into a backup and then applies the new set to it with Assign. Undo applies the backup again, and
 * Redo applies the new set again. After each change, every list box row is rewritten from the
 * game's set names by index, so a renamed set shows up. Each step catches any exception, logs it
 * and returns false.
 */
using System;
using System.Windows.Forms;

using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model.Maps;

using Zalletix.DataMapping;

namespace Zalletix.GUI.Commands {
    /// <summary>
    /// MapchipModifyCommand の概要の説明です。
    /// </summary>
    [UndoableCommand]
    public class MapchipModifyCommand : Command {
        private MapchipSet mapchip;
        private MapchipSet newMapchip;
        /// <summary>
        /// Filled only by Action, so Undo relies on Action having run first.
        /// </summary>
        private MapchipSet backupMapchip;
        private Zalletix.Model.Game game;
        private ListBox listBox;
        
        public MapchipModifyCommand(Zalletix.Model.Game game, MapchipSet mapchip, MapchipSet newMapchip, ListBox listBox) {
            this.game = game;
            this.mapchip = mapchip;
            this.newMapchip = newMapchip;
            this.listBox = listBox;
        }

        public override bool Action() {
            try {
                // The clone is taken before Assign, so the backup holds the state before the edit.
                this.backupMapchip = (MapchipSet)this.mapchip.Clone();
                this.mapchip.Assign(this.newMapchip);
                // Row i gets MapchipSets[i].Name, so list rows and game sets must line up by
                // index. If there are more rows than sets, the indexer throws after Assign has
                // already been applied, and the method returns false.
                for(int i=0;i<this.listBox.Items.Count;i++) {
                    this.listBox.Items[i] = this.game.MapchipSets[i].Name;
                }
                return true;
            } catch(Exception e) {
                Logger.Info("<End> Mapchip を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }

        public override bool Undo() {
            try {
                this.mapchip.Assign(this.backupMapchip);
                for(int i=0;i<this.listBox.Items.Count;i++) {
                    this.listBox.Items[i] = this.game.MapchipSets[i].Name;
                }
                return true;
            } catch(Exception e) {
                Logger.Info("<End> Undo: Mapchip を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }

        public override bool Redo() {
            try {
                // Reapplies the same newMapchip object given to the constructor.
                this.mapchip.Assign(this.newMapchip);
                for(int i=0;i<this.listBox.Items.Count;i++) {
                    this.listBox.Items[i] = this.game.MapchipSets[i].Name;
                }
                return true;
            } catch(Exception e) {
                Logger.Info("<End> Redo: Mapchip を変更する：失敗（原因不明）");
                Logger.Fatal(e.ToString());
            }
            return false;
        }
    }
}
