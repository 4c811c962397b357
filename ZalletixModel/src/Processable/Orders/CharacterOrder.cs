/*
 * Abstract base for orders that act on one edited Character, held in a settable property that
 * starts null.
 */
using System;
using Zalletix.Model.Casts;

namespace Zalletix.Model.Processable.Orders
{
    [Serializable]
    public abstract class CharacterOrder : Order
    {
        Character character;
        public Character Character { get { return this.character; } set { this.character = value; } }

        public CharacterOrder(long id) : base(id)
        {
        }

    }
}
