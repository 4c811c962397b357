using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders
{
    [Order("パーティからキャラクタを削除")]
    [EventOrder]
    [Serializable]
    public class RemoveCharacterOrder : CharacterOrder
    {
        public RemoveCharacterOrder(long id) : base(id) { }

        public override string GetDescription()
        {
            // An empty string is returned when no character is chosen yet, as the add order does.
            if (this.Character == null)
                return "";
 	        return "パーティからキャラクタを削除：" + Character.Name;
        }
    }
}
