/*
 * Carries no data; applying it to an order class is the whole signal.
 */
using System;

namespace Zalletix.Model.Processable.Attributes
{
    /// <summary>
    /// この属性を持っているオーダーは魔法の効果として用いることが出来る
    /// </summary>
    public class MagicEffectAttribute : Attribute
    {
        public MagicEffectAttribute()
        { }
    }
}
