/*
 * Event order that stores only the name of the switch to turn off, and builds its description from
 * that name.
 */
using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    /// <summary>
    /// スイッチオフ命令
    /// Contextからスイッチの取得と書き込みを行います。
    /// 取得できない場合は、ゲーム全体のスイッチのリストに新しく追加します（初期値はオフ）
    /// </summary>
    [Serializable]
    [EventOrder]
    [Order("スイッチオフ")]
    public class SwitchOffOrder : Order
    {
        /// <summary>
        /// Starts as an empty name, so a new order's description shows only the label text.
        /// </summary>
        string switchName = "";

        public SwitchOffOrder(long id)
            : base(id)
        {
        }

        public string SwitchName
        {
            get
            {
                return this.switchName;
            }
            set
            {
                // Any value is accepted, with no check for null or blank names.
                this.switchName = value;
            }
        }

        public override string GetDescription()
        {
            return "スイッチオフ：" + switchName;
        }
    }
}
