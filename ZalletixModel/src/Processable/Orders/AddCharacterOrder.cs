/*
 * Event order that names one character to add; its description is empty until a character is set.
 */
using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    [Serializable]
    [Order("パーティにキャラクタを追加")]
    [EventOrder]
    public class AddCharacterOrder : CharacterOrder
    {
        public AddCharacterOrder(long id)
            : base(id)
        {
        }

        public override string GetDescription()
        {
            // Without a character set, reading Name would throw, so an empty description is
            // returned.
            if (this.Character == null)
                return "";
            return "パーティにキャラクタを追加：" + this.Character.Name;
        }
    }
}
