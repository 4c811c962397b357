/*
 * Sets map chip positions on one layer at one or more points, redraws the field, and can restore
 * or reapply them. Both constructors fill the same state: a list of points and a dictionary from
 * each point to its new position. The single-point form builds a one-entry list and a one-entry
 * dictionary. Action records each point's previous value in undoPositions before overwriting it;
 * Undo writes those values back and Redo writes the new ones again. Each pass tells the renderer
 * about every changed cell and calls Render once at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zalletix.Framework.Commands;
using Zalletix.Framework.Logging;
using Zalletix.Model.Maps;
using Zalletix.API.Realizations.UI.Renderers;
using Zalletix.Model;

namespace Zalletix.GUI.Commands.MapEditor
{
    [UndoableCommandAttribute]
    public class PsetCommand : Command
    {
        /// <summary>
        /// 対象マップ
        /// </summary>
        private Map map;

        /// <summary>
        /// 描写部分。翻譯で点が見えるように必要
        /// </summary>
        private FieldRenderer renderer;

        /// <summary>
        /// 現在のレイヤー
        /// </summary>
        private Maplayer layer;

        /// <summary>
        /// 点のリスト
        /// </summary>
        private List<Point> points;

        /// <summary>
        /// Action する時の point とMapchipPosition（Dictionary）
        /// </summary>
        private Dictionary<Point, MapchipPosition> positions;

        /// <summary>
        /// undo するときの point とMapchipPosition（Dictionary）
        /// </summary>
        private Dictionary<Point, MapchipPosition> undoPositions;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="renderer">描写部分。翻譯で点が見えるように必要</param>
        /// <param name="map">対象マップ</param>
        /// <param name="points">点のリスト</param>
        /// <param name="positions">点ごとのマップチップ位置</param>
        /// <param name="layer">現在のレイヤー</param>
        public PsetCommand(FieldRenderer renderer, Map map, List<Point> points, Dictionary<Point, MapchipPosition> positions, Maplayer layer)
        {
            this.renderer = renderer;
            this.map = map;
            this.points = points;
            this.positions = positions;
            this.layer = layer;
            // undoPositions starts empty and is filled only by Action, so Undo before Action fails
            // on its first key lookup and returns false.
            this.undoPositions = new Dictionary<Point,MapchipPosition>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="renderer">描写部分。翻譯で点が見えるように必要</param>
        /// <param name="map">対象マップ</param>
        /// <param name="x">マップの横座標</param>
        /// <param name="y">マップの縦座標</param>
        /// <param name="pos">マップチップ位置</param>
        /// <param name="layer">現在のレイヤー</param>
        public PsetCommand(FieldRenderer renderer, Map map, int x, int y, MapchipPosition pos, Maplayer layer)
        {
            this.renderer = renderer;
            this.map = map;

            Point po = new Point(x, y);
            points = new List<Point>();
            points.Add(po);
            positions = new Dictionary<Point, MapchipPosition>();
            positions.Add(po, pos);
            this.layer = layer;
            this.undoPositions = new Dictionary<Point,MapchipPosition>();
        }

        /// <summary>
        /// 実行処理
        /// </summary>
        public override bool Action()
        {
            try
            {
                foreach (Point po in points)
                {
                    // The old value is saved before the write. A point that appears twice in
                    // points makes Add throw; cells written before it stay changed while the
                    // method returns false.
                    undoPositions.Add(po, layer[po.X, po.Y]);
                    // Every point needs an entry in positions; a missing one throws
                    // KeyNotFoundException, which is caught below.
                    layer[po.X, po.Y] = positions[po];
                    renderer.SetMapchipPosition(po.X, po.Y, layer.Index);
                }
                // Render is called once after all cells are set, not once per point.
                renderer.Render();
                return true;
            }
            catch (Exception exc)
            {
                Logger.Info("<End> Map に点を描く：失敗（原因不明）");
                Logger.Fatal(exc.ToString());
            }
            return false;
        }

        /// <summary>
        /// 取消処理
        /// </summary>
        public override bool Undo()
        {
            try
            {
                foreach (Point po in points)
                {
                    layer[po.X, po.Y] = undoPositions[po];
                    renderer.SetMapchipPosition(po.X, po.Y, layer.Index);
                }
                renderer.Render();
                return true;
            }
            catch (Exception exc)
            {
                Logger.Info("<End> Undo: Map に点を描く：失敗（原因不明）");
                Logger.Fatal(exc.ToString());
            }
            return false;
        }

        /// <summary>
        /// やり直し
        /// </summary>
        public override bool Redo()
        {
            try
            {
                foreach (Point po in points)
                {
                    // Redo leaves undoPositions as it is, so the values saved by the first Action
                    // remain what Undo restores.
                    layer[po.X, po.Y] = positions[po];
                    renderer.SetMapchipPosition(po.X, po.Y, layer.Index);
                }
                renderer.Render();
                return true;
            }
            catch (Exception exc)
            {
                Logger.Info("<End> Redo: Map に点を描く：失敗（原因不明）");
                Logger.Fatal(exc.ToString());
            }
            return false;
        }

    }
}
