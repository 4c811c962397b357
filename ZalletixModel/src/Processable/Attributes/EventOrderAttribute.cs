/*
 * Carries no data; applying it to an order class is the whole signal.
 */
using System;

namespace Zalletix.Model.Processable.Attributes
{
    /// <summary>
    /// この属性を持っているオーダーはゲーム内イベントで用いることが出来る
    /// </summary>
    public class EventOrderAttribute : Attribute
    {
        public EventOrderAttribute()
        { }
    }
}
