/*
 * Holds the editable data of one spell: its MP cost, target code, number of turns, where it may be
 * used, its description text, three images and a list of use effects. Each field is reachable
 * through a plain property with no checks. The one exception is the effect list, which is created
 * once in the constructor and exposed without a setter, so callers change its contents rather than
 * replace it.
 */
using System;
using Zalletix.Model.Materials;

namespace Zalletix.Model.Casts
{
    [Serializable]
    public class Magic : BaseEntity
    {
        private Material faceImage;

        //	戦闘で表示されるアニメ画像
        private Material effectImage;

        //	エフェクト時背景画像
        private Material battleImage;

        //	MPの消費量
        private int costMP = 5;

        //	１：プレイヤー　２：モンスター
        //	１,１		味方１体
        //	１,２		味方全体
        //	１,３		味方死体
        //	２,１		敵１体
        //	２,２		敵全体
        private int useTarget;

        //	何ターン効果が続くか
        private int effectTurnNumber = 1;

        //	フィールドで使えるか
        private bool canUseOnField = true;

        //	戦闘中に使えるか
        private bool canUseOnBattle = true;

        //	説明文。名前の下に小さく表示される
        private string profile = "";

        //	使用効果
        private System.Collections.ArrayList useEffects;

        public int CostMP
        {
            get { return costMP; }
            set { costMP = value; }
        }
        public int EffectTurnNumber
        {
            get { return effectTurnNumber; }
            set { effectTurnNumber = value; }
        }
        /// <summary>
        /// Stores the target code described on the field with no range check, so any int is kept as
        /// given.
        /// </summary>
        public int UseTarget
        {
            get { return useTarget; }
            set { useTarget = value; }
        }
        public bool CanUseOnField
        {
            get { return canUseOnField; }
            set { canUseOnField = value; }
        }
        public bool CanUseOnBattle
        {
            get { return canUseOnBattle; }
            set { canUseOnBattle = value; }
        }
        public string Profile
        {
            get { return profile; }
            set { profile = value; }
        }

        public Material FaceImage
        {
            get { return faceImage; }
            set { faceImage = value; }
        }

        public Material EffectImage
        {
            get { return effectImage; }
            set { effectImage = value; }
        }

        public Material BattleImage
        {
            get { return battleImage; }
            set { battleImage = value; }
        }

        /// <summary>
        /// Returns the live list built in the constructor, so adding to it or removing from it
        /// changes this spell directly. It is a non-generic ArrayList, so items come back as object
        /// and need a cast.
        /// </summary>
        public System.Collections.ArrayList UseEffects
        {
            get { return useEffects; }
        }

        /// <summary>
        /// Sets a default name by appending the id to a fixed prefix, so id 3 gives 魔法3. Other
        /// fields keep their initializer values, such as a cost of 5 MP and one turn.
        /// </summary>
        public Magic(long id)
            : base(id)
        {
            this.Name = "魔法" + id;

            useEffects = new System.Collections.ArrayList();
        }
    }
}
