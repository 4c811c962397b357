/*
 * Builds a character status screen from one frame window, a face image and four text panels. Each
 * part is created through the GameRenderingFactory and pinned to a fixed rectangle inside the area
 * from x 176 to 640 and y 64 to 480. The constructor formats the character's name, level, HP and
 * MP, its stats and the equipment slot labels into strings, and hands each string to its own text
 * panel. LayerIndex, SetVisible and Finalize each repeat one operation over all six parts, so a
 * new part has to be added to all three. Show and Close only set the inherited Visible property.
 */
namespace Zalletix.GameRendering {
    using Zalletix.API.Interfaces.Model;
    using Zalletix.API.Interfaces.UI;
    using Zalletix.Model.Engine;
    using System;
    using System.Drawing;
    using Zalletix.Framework.Logging;
    
    public class CharacterStatusView : GameRenderingView, ICharacterStatusWindow {
        private IGame game;
        
        private ICharacter chara;
        
        private GameRenderingFactory factory;
        
        private WindowViewWrapper window;
        
        private ImageViewWrapper face;
        
        private TextWindowView nameText;
        
        private TextWindowView statusText;
        
        private TextWindowView equipmentText;
        
        private TextWindowView profileText;
        
        /// <summary>
        /// Any exception while building the parts is passed to Logger.Fatal and not rethrown, so
        /// the constructor returns even if some parts were never created.
        /// </summary>
        public CharacterStatusView(PlayingGame game, ICharacter chara, GameRenderingFactory factory) {
            try {
                this.game = game;
                this.chara = chara;
                this.factory = factory;
                // Two lines: the name and level, then current over maximum HP and MP, with the
                // maxima taken from CurrentStatus; for HP 30 of 40 and MP 10 of 12 the second line
                // reads "HP: 30/40 | MP: 10/12".
                string name = chara.Name + "(LV: " + chara.LV + ") " + Environment.NewLine
                            + "HP: " + chara.HP + "/" + chara.CurrentStatus.MaxHP
                            + " | MP: " + chara.MP + "/" + chara.CurrentStatus.MaxMP;
                // Each stat line shows the Status value followed by the CurrentStatus value in
                // parentheses, so a Strength of 12 with a current 15 gives "12(15)". Experience
                // has a single value, and the lines are split by "\n" rather than
                // Environment.NewLine.
                string status = ("攻撃力　：" + chara.Status.Strength + "(" 
                            + chara.CurrentStatus.Strength + ")" 
                            + "\n防御力　：" 
                            + chara.Status.Defence + "(" 
                            + chara.CurrentStatus.Defence + ")" 
                            + "\n知力　　：" 
                            + chara.Status.Intellect + "(" 
                            + chara.CurrentStatus.Intellect + ")" 
                            + "\n素早さ　：" 
                            + chara.Status.Speed + "(" 
                            + chara.CurrentStatus.Speed + ")" 
                            + "\n経験値　：" + chara.Experience);
                string equipment = ("武器　　：" 
                            + "\n" 
                            + "盾　　　：" 
                            + "\n" 
                            + "鎧　　　：" 
                            + "\n" 
                            + "兜　　　：" 
                            + "\n" 
                            + "特殊　　：" 
                            + "\n" + "特殊　　：" + "\n");
                // The frame spans x 176 to 640 and y 64 to 480, and every other part lies inside
                // it.
                this.window = factory.CreateWindowViewWrapper(game.EditingGame.Materials.GetSystemImage(), false);
                this.window.Rect = new Rectangle(176, 64, 464, 416);
                // The path is the face-image material folder joined directly to the character's
                // FaceImage name.
                string filename = (Zalletix.Model.Enums.Folders.GetMaterialFolder(Zalletix.Model.Enums.MaterialTypes.FaceImage) + chara.FaceImage);
                this.face = factory.CreateImageViewWrapper(filename, false);
                // Only the top-left 64 by 64 pixels of the face file are drawn, 16 pixels in from
                // the frame's corner.
                this.face.SourceRectangle = new Rectangle(0, 0, 64, 64);
                this.face.DestinationPoint = new Point(192, 80);
                this.face.IsDependCamera = false;
                this.nameText = factory.CreateTextWindowView(game.EditingGame.Materials.GetSystemImage().GetFullName(), false);
                // Starts at x 256, just right of the face, which ends at 192 + 64.
                this.nameText.Rect = new Rectangle(256, 64, 384, 96);
                this.nameText.SetText(name);
                this.statusText = factory.CreateTextWindowView(game.EditingGame.Materials.GetSystemImage().GetFullName(), false);
                // Status covers y 144 to 288 and equipment starts at y 272, so they overlap by 16
                // pixels. The profile panel starts at x 448 and overlaps both of them, since they
                // end at x 464.
                this.statusText.Rect = new Rectangle(176, 144, 288, 144);
                this.statusText.SetText(status);
                this.equipmentText = factory.CreateTextWindowView(game.EditingGame.Materials.GetSystemImage().GetFullName(), false);
                this.equipmentText.Rect = new Rectangle(176, 272, 288, 208);
                this.equipmentText.SetText(equipment);
                this.profileText = factory.CreateTextWindowView(game.EditingGame.Materials.GetSystemImage().GetFullName(), false);
                this.profileText.Rect = new Rectangle(448, 144, 192, 336);
                this.profileText.SetText(chara.Profile);
            }
            catch (Exception e) {
                Logger.Fatal(e);
            }
        }
        
        internal override void AddLayer(LayerView layer) {
            base.AddLayer(layer);
        }
        
        internal override void RemoveLayer(LayerView layer) {
            base.RemoveLayer(layer);
        }
        
        /// <summary>
        /// The getter reports only the frame's index. The setter puts the face, name and profile
        /// one above it and the status and equipment two above it.
        /// </summary>
        internal override int LayerIndex {
            get {
                return this.window.LayerIndex;
            }
            set {
                this.window.LayerIndex = value;
                this.face.LayerIndex = value + 1;
                this.nameText.LayerIndex = value + 1;
                this.statusText.LayerIndex = value + 2;
                this.equipmentText.LayerIndex = value + 2;
                this.profileText.LayerIndex = value + 1;
            }
        }
        
        /// <summary>
        /// Every part created in the constructor is handed to the manager for deletion.
        /// </summary>
        internal override void Finalize(GameRenderingManager manager) {
            manager.DeleteRenderingView(this.window);
            manager.DeleteRenderingView(this.face);
            manager.DeleteRenderingView(this.nameText);
            manager.DeleteRenderingView(this.statusText);
            manager.DeleteRenderingView(this.equipmentText);
            manager.DeleteRenderingView(this.profileText);
        }
        
        internal override void SetVisible(bool visible) {
            this.window.Visible = visible;
            this.face.Visible = visible;
            this.nameText.Visible = visible;
            this.statusText.Visible = visible;
            this.equipmentText.Visible = visible;
            this.profileText.Visible = visible;
        }
        
        public void Show() {
            this.Visible = true;
        }
        
        public void Close() {
            this.Visible = false;
        }
    }
}
