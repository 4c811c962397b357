/*
 * Maps glossary keys to display labels for status names, save, load and start or end menu words,
 * and returns a label by integer key through the indexer. The public constructor fills the table;
 * the private one leaves it null.
 */
using System;
using System.Collections;
using Zalletix.Model.Enums;

namespace Zalletix.Model.Configurations
{
    [Serializable]
    public class Glossaries
    {
        /// <summary>
        /// Keyed by GlossaryTypes values, each added once by the public constructor.
        /// </summary>
        Hashtable glossaries;

        public string this[int type]
        {
            get
            {
                // A key that is absent yields null from the Hashtable, so ToString then throws
                // NullReferenceException; on an instance made by the private constructor the table
                // itself is null.
                return this.glossaries[type].ToString();
            }
        }

        private Glossaries() { }

        public Glossaries(long id)
        {
            this.glossaries = new Hashtable();
            // Hashtable.Add throws ArgumentException on a duplicate key, so each GlossaryTypes
            // value may be added only once.
            this.glossaries.Add(GlossaryTypes.HP, "HP");
            this.glossaries.Add(GlossaryTypes.MP, "MP");
            this.glossaries.Add(GlossaryTypes.Strength, "攻撃力");
            this.glossaries.Add(GlossaryTypes.Defence, "防御力");
            this.glossaries.Add(GlossaryTypes.Intellect, "知力");
            this.glossaries.Add(GlossaryTypes.Speed, "素早さ");
            this.glossaries.Add(GlossaryTypes.DefaultLv, "初期LV");
            this.glossaries.Add(GlossaryTypes.Name, "名前");
            this.glossaries.Add(GlossaryTypes.Save, "セーブ");
            this.glossaries.Add(GlossaryTypes.Load, "ロード");
            this.glossaries.Add(GlossaryTypes.StartGame, "最初から");
            this.glossaries.Add(GlossaryTypes.EndGame, "ゲームの終了");
        }
    }
}
