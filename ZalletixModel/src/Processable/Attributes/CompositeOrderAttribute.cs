/*
 * Marker attribute carrying no data; its presence is its only information.
 */
using System;

namespace Zalletix.Model.Processable.Attributes
{
    public class CompositeOrderAttribute : Attribute
    {
        public CompositeOrderAttribute()
        {
        }
    }
}
