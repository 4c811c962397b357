/*
 * Shows the current party as a window with one row per member, each row holding a face image and a
 * two-line text of name, level, HP and MP, plus a yellow highlight frame that marks the selected
 * row. The constructor builds all these wrapper views through the factory once, from the party as
 * it stands then, and nothing in this class redraws them later. Visibility goes through the base
 * Visible setter into SetVisible, which toggles the window, texts and faces together. The
 * highlight is shown only between StartSelectMode and EndSelectMode, and Index both stores the
 * selection and moves the highlight.
 */
using System;
using System.Collections.Generic;
using Zalletix.Framework.Logging;
using Zalletix.Model.Engine;
using Zalletix.Model.Enums;
using Zalletix.API.Interfaces.Model;
using Zalletix.API.Interfaces.UI;
using Rectangle = System.Drawing.Rectangle;
using Point = System.Drawing.Point;

namespace Zalletix.GameRendering
{
    /// <summary>
    /// キャラクタリスト
    /// </summary>
    public class CharacterListView : GameRenderingView, ICharacterListWindow
    {
        private PlayingGame game;
        private int index = 0;
        private GameRenderingFactory factory;
        private List<ImageViewWrapper> faces;
        private List<TextViewWrapper> texts;
        private WindowViewWrapper window;
        private WindowViewWrapper selectRect;

        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                // The highlight's top is 64 + index * 80, matching the 80-pixel row pitch, so
                // index 2 gives y 224. At 96 pixels tall it overlaps the next row by 16, and index
                // 4 gives a bottom edge of 480, the window's own bottom (64 + 416). No bound is
                // checked here; SelectNext and SelectPrevious keep the value in range.
                selectRect.Rect = new Rectangle(176, 64 + index * 80, 464, 96);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="game">ゲーム</param>
        /// <param name="factory">ゲームレンダリングファクトリ</param>
        public CharacterListView(PlayingGame game, GameRenderingFactory factory)
        {
            this.game = game;
            this.factory = factory;

            faces = new List<ImageViewWrapper>();
            texts = new List<TextViewWrapper>();
            
            // CreateWindowViewWrapper neither registers this frame with the manager nor gives it a
            // Manager, so Finalize below deletes it explicitly.
            window = factory.CreateWindowViewWrapper(game.EditingGame.Materials.GetSystemImage(), false);
            window.Rect = new Rectangle(176, 64, 464, 416);

            // A second frame, using the yellow system image, serves as the selection highlight and
            // starts on row 0.
            selectRect = factory.CreateWindowViewWrapper(this.game.EditingGame.Materials.GetSystemImageYellow(), false);
            selectRect.Rect = new Rectangle(176, 64, 464, 96);

            // The highlight's visibility flags are logged as created, then it is hidden so it
            // appears only in select mode.
            Logger.Info("Init Window Visible: " + selectRect.Visible + ", " + selectRect.LayerVisible);
            selectRect.Visible = false;
            
            // One text and one face are created for each member present now, and texts.Count later
            // serves as the row count for selection.
            for (int i = 0; i < game.CurrentParty.Members.Count; i++)
            {
                TextViewWrapper text = factory.CreateTextViewWrapper();
                texts.Add(text);

                if (i < game.CurrentParty.Members.Count)
                {
                    ICharacter character = game.CurrentParty.Members[i];
                    // The row text puts the name and level on the first line, then current and
                    // maximum HP and MP after Environment.NewLine.
                    string drawStr = character.Name + "(LV: " + character.LV + ") " + Environment.NewLine + "HP: " + character.HP + "/" + character.CurrentStatus.MaxHP + " | MP: " + character.MP + "/" + character.CurrentStatus.MaxMP;

                    // The text box starts 96 pixels right of the window edge, leaving room for the
                    // face, and 16 pixels below its row's highlight top. The colour is parsed from
                    // a hexadecimal string into an int.
                    text.DrawText(272, 80 + (i * 80), 384, 96, drawStr, int.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber));
    
                    // The path is the face-image material folder joined to the character's file
                    // name by plain concatenation.
                    string faceFileName = Folders.GetMaterialFolder(MaterialTypes.FaceImage) + character.FaceImage;
                    ImageViewWrapper face = factory.CreateImageViewWrapper(faceFileName, false);
                    // Only the top-left 64x64 cell is drawn, replacing the whole-image source
                    // rectangle set by the factory.
                    face.SourceRectangle = new Rectangle(0, 0, 64, 64);
                    // The face sits 16 pixels in from the window's left edge, level with the row
                    // text, and is not moved by the camera.
                    face.DestinationPoint = new Point(192, i * 80 + 80);
                    face.IsDependCamera = false;
                    faces.Add(face);
                }
            }
        }
        
        public void Show()
        {
            // The base setter calls SetVisible(true) only if the view was hidden and its layer is
            // visible. EndSelectMode then resets the index and hides the highlight, so the list
            // always opens outside select mode.
            this.Visible = true;
            this.EndSelectMode();
        }

        public void Close()
        {
            // SetVisible(false) already ends select mode, but the setter skips it when the view
            // was hidden before, so this call is what ends select mode in that case.
            this.Visible = false;
            this.EndSelectMode();
        }

        public void StartSelectMode()
        {
            // Selection always restarts at the first row.
            this.Index = 0;
            selectRect.Visible = true;
        }

        public void SelectNext()
        {
            // Stops at the last row, texts.Count - 1. With an empty party the test is never true
            // and the index stays 0.
            if (index < texts.Count - 1)
            {
                Index += 1;
            }
        }

        public void SelectPrevious()
        {
            // Stops at row 0 in the same way.
            if (0 < index)
            {
                Index -= 1;
            }
        }

        public void EndSelectMode()
        {
            this.Index = 0;
            selectRect.Visible = false;
        }

        /// <summary>
        /// 削除前の処理
        /// </summary>
        /// <param name="manager">ゲームレンダリングマネージャ</param>
        internal override void Finalize(GameRenderingManager manager)
        {
            // Each part goes through DeleteRenderingView so that its BeforeFinalize detaches it
            // from its layer and its Finalize deletes the component view. The window and highlight
            // are included even though the factory never registered them.
            manager.DeleteRenderingView(window);
            manager.DeleteRenderingView(selectRect);

            foreach (TextViewWrapper text in texts)
            {
                manager.DeleteRenderingView(text);
            }

            foreach (ImageViewWrapper face in faces)
            {
                manager.DeleteRenderingView(face);
            }
        }

        /// <summary>
        /// ViewVisible を変更する
        /// </summary>
        /// <param name="visible">表示するか</param>
        internal override void SetVisible(bool visible)
        {
            // Only the window, texts and faces follow this flag, and the highlight is left to
            // select mode. Hiding ends select mode, so the highlight cannot stay on screen alone.
            window.Visible = visible;
            if (!visible)
            {
                EndSelectMode();
            }
            foreach (TextViewWrapper text in texts)
            {
                text.Visible = visible;
            }
            foreach (ImageViewWrapper face in faces)
            {
                face.Visible = visible;
            }
        }

        /// <summary>
        /// Layer に追加される
        /// </summary>
        /// <param name="layer">レイヤ</param>
        internal override void AddLayer(LayerView layer)
        {
            base.AddLayer(layer);
        }

        /// <summary>
        /// Layer から削除される
        /// </summary>
        /// <param name="layer">レイヤ</param>
        internal override void RemoveLayer(LayerView layer)
        {
            base.RemoveLayer(layer);
        }

        internal override int LayerIndex
        {
            get
            {
                return window.LayerIndex;
            }
            set
            {
                // The parts take fixed offsets from the window's index: texts +1, faces +2,
                // highlight +3. A value of 10 gives 11, 12 and 13, and the -1 set by RemoveLayer
                // gives 0, 1 and 2.
                window.LayerIndex = value;
                foreach (TextViewWrapper text in texts)
                {
                    text.LayerIndex = value + 1;
                }
                foreach (ImageViewWrapper face  in faces)
                {
                    face.LayerIndex = value + 2;
                }
                if (selectRect != null)
                {
                    selectRect.LayerIndex = value + 3;
                }
            }
        }
    }
}
