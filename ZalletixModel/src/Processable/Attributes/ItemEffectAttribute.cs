/*
 * A marker attribute with no data; its presence on an order class is what counts.
 */
using System;

namespace Zalletix.Model.Processable.Attributes
{
    /// <summary>
    /// この属性を持っているオーダーはアイテムの効果として用いることが出来る
    /// </summary>
    public class ItemEffectAttribute : Attribute
    {
        public ItemEffectAttribute()
        { }
    }
}
