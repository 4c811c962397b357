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
 	        // Reads Character.Name, so Character must be set first.
 	        return "パーティからキャラクタを削除：" + Character.Name;
        }
    }
}
