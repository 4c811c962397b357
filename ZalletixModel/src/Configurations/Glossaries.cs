using System;
using System.Collections;

namespace Zalletix.Model.Configurations
{
    /// <summary>
    /// The display words for stats and menu entries, looked up by an int key.
    /// </summary>
    [Serializable]
    public class Glossaries
    {
        Hashtable glossaries;

        /// <summary>
        /// Only keys added in the constructor can be read: 0 to 6 and 10001 to 10005. Any other key
        /// fails with a NullReferenceException.
        /// </summary>
        public string this[int type]
        {
            get
            {
                return this.glossaries[type].ToString();
            }
        }

        private Glossaries() { }

        /// <summary>
        /// The id parameter is not used.
        /// </summary>
        public Glossaries(long id)
        {
            this.glossaries = new Hashtable();
            this.glossaries.Add(0, "HP");
            this.glossaries.Add(1, "MP");
            this.glossaries.Add(2, "攻撃力");
            this.glossaries.Add(3, "防御力");
            this.glossaries.Add(4, "知力");
            this.glossaries.Add(5, "素早さ");
            this.glossaries.Add(6, "初期LV");
            this.glossaries.Add(10001, "名前");
            this.glossaries.Add(10002, "セーブ");
            this.glossaries.Add(10003, "ロード");
            this.glossaries.Add(10004, "最初から");
            this.glossaries.Add(10005, "ゲームの終了");
        }
    }
}
