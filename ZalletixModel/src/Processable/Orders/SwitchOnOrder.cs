/*
 * An event order that holds a switch name and a detail text, both empty strings until set. Its
 * description joins a fixed label with the name.
 */
using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    /// <summary>
    /// スイッチオン命令
    /// 名前のスイッチをゲームの使えるスイッチに加えます。
    /// </summary>
    [Serializable]
    [EventOrder]
    [Order("スイッチオン")]
    public class SwitchOnOrder : Order
    {
        string switchName = "";
        string switchDetail = "";

        public string SwitchName { get { return this.switchName; } set { this.switchName = value; } }
        public string SwitchDetail { get { return this.switchDetail; } set { this.switchDetail = value; } }

        public SwitchOnOrder(long id)
            : base(id)
        {
        }

        public override string GetDescription()
        {
            // Only the name is shown, so an empty name leaves the label alone.
            return "スイッチオン：" + switchName;
        }
    }
}
