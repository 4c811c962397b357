/*
 * Runtime copy of an edited Character, built by copying its ID, name, face image file name, level
 * and profile, and by cloning its basic and growth statuses so that changes during play leave the
 * editor's data untouched. The constructor ends with CompleteCure, so a new character starts at
 * full HP and MP. HP and MP setters bound values by the current status maxima. LevelUp raises the
 * level and adds the growth status times the number of levels.
 */
using System;
using System.Collections.Generic;
using Zalletix.API.Interfaces.Model;

namespace Zalletix.Model.Engine
{
    [Serializable]
    public class GameCharacter : FieldObject, ICharacter
    {
        /// <summary>
        /// Stays -1 until the constructor copies the source Character's ID; EditorID returns it,
        /// and GameParty compares it to prevent duplicate members.
        /// </summary>
        long charaID = -1;

        string faceImage = "";
        string profile = "";

        int lv = 1;
        int hp = 25;
        int mp = 10;
        int experience;

        Casts.Status status;
        Casts.Status upStatus;

        public string Profile { get { return this.profile; } }
        public string FaceImage { get { return this.faceImage; } }

        public int LV { get { return this.lv; } }
        /// <summary>
        /// CurrentStatus returns the same object as status, so HP and MP are bounded by the status
        /// maxima, which change when LevelUp adds gains.
        /// </summary>
        public int HP { get { return this.hp; } set { this.hp = base.BoundaryChecker(value, this.CurrentStatus.MaxHP, 0); } }
        public int MP { get { return this.mp; } set { this.mp = base.BoundaryChecker(value, this.CurrentStatus.MaxMP, 0); } }
        public int Experience { get { return this.experience; } set { this.experience = value; } }

        public IStatus Status { get { return this.status; } }
        public IStatus CurrentStatus { get { return status; } }
        public IStatus UpStatus { get { return this.upStatus; } }

		public IStatus EffectStatus { get { throw new Exception("The method or operation is not implemented."); } }
		public ICondition Condition { get { throw new Exception("The method or operation is not implemented."); } }

		public int CalculateDamage(ICharacter attacker)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public int Attack(ICharacter target)
		{
			throw new Exception("The method or operation is not implemented.");
		}

        /// <summary>
        /// Raises the level by lv and adds upStatus times lv to status; going up 2 levels with +3
        /// attack gives +6, and the result carries that gain.
        /// </summary>
        public ILevelupResult LevelUp(int lv)
        {
            // Relies on the * and += operators that Casts.Status defines. The gain is computed
            // once and reused, so the returned result matches exactly what was added to status.
            Casts.Status gain = this.upStatus * lv;
            this.status += gain;
            this.lv += lv;
            return new LevelupResult(gain);
        }

        /// <summary>
        /// The status gained by one LevelUp.
        /// </summary>
        private class LevelupResult : ILevelupResult
        {
            private IStatus upStatus;

            public LevelupResult(IStatus upStatus) { this.upStatus = upStatus; }

            public IStatus UpStatus { get { return this.upStatus; } }
        }

		public List<Zalletix.API.Interfaces.Model.IItem> GetEquippedItem()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public bool EquipItem(Zalletix.API.Interfaces.Model.IItem item, Zalletix.API.Interfaces.EditModel.IEquipmentPoint point)
		{
			throw new Exception("The method or operation is not implemented.");
		}

        

        public void CompleteCure()
        {
            // Writes the fields directly, skipping the HP and MP setters; the values are the
            // maxima themselves.
            this.hp = this.status.MaxHP;
            this.mp = this.status.MaxMP;
        }


        public GameCharacter(long id, Casts.Character chara)
            : base(id)
        {
            this.charaID = chara.ID;

            this.Name = chara.Name;
            // chara.FaceImage must be non-null here, or reading Filename throws
            // NullReferenceException.
            this.faceImage = chara.FaceImage.Filename;
            // The as cast yields null if Clone returns another type, and later reads of status
            // would then fail.
            this.status = chara.BasicStatus.Clone() as Zalletix.Model.Casts.Status;
            this.upStatus = chara.UpStatus.Clone() as Zalletix.Model.Casts.Status;
            this.lv = chara.Level;

            this.profile = chara.Profile;
            // Must run after status is assigned, because CompleteCure reads status.MaxHP and
            // status.MaxMP.
            this.CompleteCure();
        }

        #region ICharacter Members


        public long EditorID
        {
            get { return this.charaID; }
        }

        #endregion
    }
}
