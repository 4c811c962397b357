/*
 * Stores message text as a serializable order, and GetDescription puts a fixed label in front of
 * it to make a one-line summary.
 */
using System;
using Zalletix.Model.Processable.Attributes;

namespace Zalletix.Model.Processable.Orders {
    [Order("文章の表示")]
    [EventOrder]
    [Serializable]
    public class TextWindowOrder : Order {
        /// <summary>
        /// Starts empty, so GetDescription returns only the label until text is set.
        /// </summary>
        private string text = "";
        
        public string Text {
            get { return text; }
            set { text = value; }
        }
        
        public TextWindowOrder(long id) : base(id) {
        }
        
        public override string GetDescription () {
            return "文章の表示: " + this.text;
        }
    }
}
