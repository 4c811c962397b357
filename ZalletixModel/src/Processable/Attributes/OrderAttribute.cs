/*
 * An attribute that gives an order class a display name, set when the attribute is applied and
 * read through Name.
 */
using System;

namespace Zalletix.Model.Processable.Attributes
{
    /// <summary>
    /// 命令の表示名を与えます。
    /// </summary>
    public class OrderAttribute : Attribute
    {
        private string name;

        public string Name
        {
            get { return name; }
        }

        public OrderAttribute(string name)
        {
            this.name = name;
        }
    }
}
