/*
 * Stores a font name and height for text display, starting as ＭＳ ゴシック at height 25; both can be
 * changed through their properties with no checks.
 */
using System;

namespace Zalletix.Model.Configurations
{
    [Serializable]
    public class FontParameter : BaseEntity
    {
        private string fontName;

        private int height;

        public string FontName
        {
            get { return fontName; }
            set { fontName = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public FontParameter(long id)
            : base(id)
        {
            fontName = "ＭＳ ゴシック";
            height = 25;
        }
    }
}
