/*
 * A character being edited: level, profile, basic and up statuses, and walking and face images. A
 * new character starts at level 1 with fixed statuses. Clone gives each copy its own status
 * objects, while both characters keep the same image materials.
 */
using System;
using Zalletix.Model.Materials;

namespace Zalletix.Model.Casts
{
    /// <summary>
    /// 編集中のキャラクターです。
    /// </summary>
    [Serializable]
    public class Character : BaseEntity
    {
        int level = 1;
        string profile = "";
        Status basicStatus;
        Status upStatus;
        Material walkingImage;
        Material faceImage;

        public int Level { get { return this.level; } set { this.level = value; } }
        public string Profile { get { return this.profile; } set { this.profile = value; } }
        /// <summary>
        /// BasicStatus and UpStatus have no setter, so callers edit these objects in place.
        /// </summary>
        public Status BasicStatus { get { return this.basicStatus; } }
        public Status UpStatus { get { return this.upStatus; } }
        public Material WalkingImage { get { return this.walkingImage; } set { this.walkingImage = value; } }
        public Material FaceImage { get { return this.faceImage; } set { this.faceImage = value; } }

        public Character(long id)
            : base(id)
        {
            this.Name = "キャラクター" + id;
            // The arguments are HP, MP, strength, defence, intellect and speed, so basic HP starts
            // at 25 and the other values at 10.
            this.basicStatus = new Status(25, 10, 10, 10, 10, 10);
            this.upStatus = new Status(5, 2, 2, 2, 2, 2);
        }

        /// <summary>
        /// The statuses are copied, so the clone can be edited apart from this character.
        /// </summary>
        public override object Clone()
        {
            // MemberwiseClone shares every reference, so without the next two lines an edit to
            // either status would show in both characters.
            Character character = (Character)base.Clone();
            character.basicStatus = (Status)this.basicStatus.Clone();
            character.upStatus = (Status)this.upStatus.Clone();
            return character;
        }
    }
}
