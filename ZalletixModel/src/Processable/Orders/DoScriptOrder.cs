/*
 * Order that names a script material and can serve as a magic effect, an item effect or an event
 * order; its description shows the script's file name, or a no-file message when none is set.
 */
using System;
using Zalletix.Model.Materials;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    [Serializable]
    [MagicEffect]
    [ItemEffect]
    [EventOrder]
    [Order("スクリプトの実行")]
    public class DoScriptOrder : Order
    {
        Material script;
        public Material Script { get { return this.script; } set { this.script = value; } }

        public DoScriptOrder(long id)
            : base(id)
        {
        }

        public override string GetDescription()
        {
            // The null check keeps the description available before a script is chosen.
            if (script != null)
                return "スクリプトの実行: " + script.Filename;
            else
                return "スクリプトの実行: ファイル指定なし";
        }
    }
}
