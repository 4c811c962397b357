using System;

namespace Zalletix.GUI.Editor.Orders
{
    /// <summary>
    /// 「コマンド作成イベントのメソッドです。かつ、そのコラムのデータタイプを登録」 属性
    /// </summary>
    public class OrderEditorAttribute : Attribute
    {
        /// <summary>
        /// 登録するの列のデータタイプ
        /// </summary>
        private Type type;

        /// <summary>
        /// 登録するの列のデータタイプ
        /// </summary>
        public System.Type OrderType
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type">登録するの列のデータタイプ</param>
        public OrderEditorAttribute(System.Type type)
        {
            // Only stored here; the public setter lets OrderType change after construction.
            this.type = type;
        }
    }
}
