/*
 * Editable event action holding collision type, move speed, move style, start style, a top-level
 * order, a walking image and a list of condition strings. The enums give named values for start
 * and collision kinds, while the fields themselves store plain integers.
 */
using System;
using System.Collections.Generic;
using Zalletix.Model.Processable.Orders;
using Zalletix.Model.Materials;

namespace Zalletix.Model.Events
{
    [Serializable]
    public class Action : BaseEntity
    {
        public enum StartTypes
        {
            Enter            // 特定のマスに踏み込む
        }

        public enum CollisionTypes
        {
            TouchedByChar,   // 足下の主人公が触れる
            TouchedByEvent,  // 足下の他のイベントが触れる
            key_On,          // 任意のボタンを押して、向かいに行く
            key_Under,       // 任意のボタンを押して、足元に
            Auto,            // 自動的に移動
            NotMove          // 移動しない
        }
        int collisionType = 1;
        int moveSpeed = 1;
        int moveStyle;
        int startStyle;
        Order topOrder;
        Material walkingImage;
        List<string> conditions;

        public List<string> Conditions
        {
            get
            {
                // The constructor sets this list, but an instance made without running it, such as
                // one created by deserialization, can hold null; the getter then creates an empty
                // list, so callers always receive a list.
                if(conditions == null)
                    conditions = new List<string>();

                return this.conditions; 
            }
        }
        public int CollisionType { get { return this.collisionType; } set { this.collisionType = value; } }
        public int MoveSpeed { get { return this.moveSpeed; } set { this.moveSpeed = value; } }
        public int MoveStyle { get { return this.moveStyle; } set { this.moveStyle = value; } }
        public int StartStyle { get { return this.startStyle; } set { this.startStyle = value; } }
        public Material WalkingImage { get { return this.walkingImage; } set { this.walkingImage = value; } }
        /// <summary>
        /// Read-only; the order is fixed when the action is constructed.
        /// </summary>
        public Order TopOrder { get { return this.topOrder; } }

        public Action(long id, Order topOrder) : base (id)
        {
            // The name is built from the ID, so ID 5 gives "アクション5".
            this.Name = "アクション" + id;
            this.topOrder = topOrder;
            this.conditions = new List<string>();
        }
    }
}
