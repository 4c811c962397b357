/*
 * Holds the editable definition of one game item: buy and sell prices, how many can be held or
 * used, success rate, HP and MP effects, equipment settings, flags for where it may be used, sold
 * or removed, three images, two linked magics, two statuses and a list of use effects. Most
 * numeric setters pass the value to the inherited BoundaryChecker with a fixed upper bound and 0
 * as the lower bound. The constructor instead writes fields directly to set its defaults and the
 * two statuses. Assign copies another Item onto this one and then refills this item's own effect
 * list with clones of the source's effects.
 */
namespace Zalletix.Model.Casts
{
    using System;
    using System.Collections;
    using Zalletix.Model.Materials;

    [Serializable]
    public class Item : BaseEntity
    {
        /// <summary>
        /// The constructor assigns every one of these scalar fields again, so a new Item holds the
        /// constructor's values: usableNumber becomes 1 and hpEffect becomes 100, not the 0 these
        /// initializers imply.
        /// </summary>
        int price = 100;
        int salePrice = 50;
        int canHaveNumber = 99;
        int usableNumber;
        int useTarget;
        int successRate = 100;
        int hpEffect;
        int mpEffect;
        int equipmentKind;
        int attackNumber;
        int equipTarget;
        bool canUseOnField;
        bool canUseOnBattle;
        bool isSalable;
        bool isDisposable;
        bool canUse;
        bool canEquip;
        bool isRemoveAtUsing;
        bool isRemoveAtBattle;
        Material image;
        Material effectImage;
        Material battleImage;
        Magic useMagic;
        Magic equipMagic;
        /// <summary>
        /// Has no property in this class; it is set from the constructor argument.
        /// </summary>
        Status usedStatus;
        Status equippedStatus;
        /// <summary>
        /// Holds the use effects as BaseEntity objects; Assign clones each one, so each element
        /// must be a BaseEntity that supports Clone.
        /// </summary>
        ArrayList useEffects;

        public int Price
        {
            get
            {
                return this.price;
            }
            set
            {
                // Passes 99999 as the upper and 0 as the lower bound to BoundaryChecker, the same
                // argument order Map uses for its size limits; SalePrice, HpEffect and MpEffect
                // use the same range.
                this.price = BoundaryChecker(value, 99999, 0);
            }
        }

        public int SalePrice
        {
            get
            {
                return this.salePrice;
            }
            set
            {
                this.salePrice = BoundaryChecker(value, 99999, 0);
            }
        }

        public int CanHaveNumber
        {
            get
            {
                return this.canHaveNumber;
            }
            set
            {
                // CanHaveNumber, UsableNumber and AttackNumber share the range 0..99.
                this.canHaveNumber = BoundaryChecker(value, 99, 0);
            }
        }

        public int UsableNumber
        {
            get
            {
                return this.usableNumber;
            }
            set
            {
                this.usableNumber = BoundaryChecker(value, 99, 0);
            }
        }

        public int UseTarget
        {
            get
            {
                return this.useTarget;
            }
            set
            {
                // Stored as given, with no range check, as are EquipTarget and EquipmentKind.
                this.useTarget = value;
            }
        }

        public int EquipTarget
        {
            get
            {
                return this.equipTarget;
            }
            set
            {
                this.equipTarget = value;
            }
        }

        public int SuccessRate
        {
            get
            {
                return this.successRate;
            }
            set
            {
                // Bounded between 0 and 999, so values above 100 are allowed.
                this.successRate = BoundaryChecker(value, 999, 0);
            }
        }

        public int HpEffect
        {
            get
            {
                return this.hpEffect;
            }
            set
            {
                this.hpEffect = BoundaryChecker(value, 99999, 0);
            }
        }

        public int MpEffect
        {
            get
            {
                return this.mpEffect;
            }
            set
            {
                this.mpEffect = BoundaryChecker(value, 99999, 0);
            }
        }

        public int EquipmentKind
        {
            get
            {
                return this.equipmentKind;
            }
            set
            {
                this.equipmentKind = value;
            }
        }

        public int AttackNumber
        {
            get
            {
                return this.attackNumber;
            }
            set
            {
                this.attackNumber = BoundaryChecker(value, 99, 0);
            }
        }

        public bool CanUseOnField
        {
            get
            {
                return this.canUseOnField;
            }
            set
            {
                this.canUseOnField = value;
            }
        }

        public bool CanUseOnBattle
        {
            get
            {
                return this.canUseOnBattle;
            }
            set
            {
                this.canUseOnBattle = value;
            }
        }

        public bool IsSalable
        {
            get
            {
                return this.isSalable;
            }
            set
            {
                this.isSalable = value;
            }
        }

        public bool IsDisposable
        {
            get
            {
                return this.isDisposable;
            }
            set
            {
                this.isDisposable = value;
            }
        }

        public bool CanUse
        {
            get
            {
                return this.canUse;
            }
            set
            {
                this.canUse = value;
            }
        }

        public bool CanEquip
        {
            get
            {
                return this.canEquip;
            }
            set
            {
                this.canEquip = value;
            }
        }

        public bool IsRemoveAtUsing
        {
            get
            {
                return this.isRemoveAtUsing;
            }
            set
            {
                this.isRemoveAtUsing = value;
            }
        }

        public bool IsRemoveAtBattle
        {
            get
            {
                return this.isRemoveAtBattle;
            }
            set
            {
                this.isRemoveAtBattle = value;
            }
        }

        /// <summary>
        /// Read-only here; the value comes from the constructor's equippedStatus argument.
        /// </summary>
        public Status EquippedStatus
        {
            get
            {
                return this.equippedStatus;
            }
        }

        public Material Image
        {
            get
            {
                return this.image;
            }
            set
            {
                this.image = value;
            }
        }

        public Material EffectImage
        {
            get
            {
                return this.effectImage;
            }
            set
            {
                this.effectImage = value;
            }
        }

        public Material BattleImage
        {
            get
            {
                return this.battleImage;
            }
            set
            {
                this.battleImage = value;
            }
        }

        public Magic UseMagic
        {
            get
            {
                return this.useMagic;
            }
            set
            {
                this.useMagic = value;
            }
        }

        public Magic EquipMagic
        {
            get
            {
                return this.equipMagic;
            }
            set
            {
                this.equipMagic = value;
            }
        }

        /// <summary>
        /// Only the reference is read-only; callers can add to or remove from the list itself.
        /// Assign keeps this same list instance, so a reference obtained earlier stays the one the
        /// item uses.
        /// </summary>
        public ArrayList UseEffects
        {
            get
            {
                return this.useEffects;
            }
        }

        /// <summary>
        /// Defaults are written straight to the fields and skip the property bounds, so each
        /// default must already lie in its property's range; 100 for price and 99 for canHaveNumber
        /// do.
        /// </summary>
        public Item(long id, Status usedStatus, Status equippedStatus) : base(id)
        {
            this.price = 100;
            this.salePrice = 50;
            this.canHaveNumber = 99;
            this.usableNumber = 1;
            this.useTarget = 0;
            this.successRate = 100;
            this.hpEffect = 100;
            this.mpEffect = 0;
            this.equipmentKind = 0;
            this.attackNumber = 0;
            this.equipTarget = 3;
            this.canUseOnField = true;
            this.canUseOnBattle = true;
            this.isSalable = true;
            this.isDisposable = true;
            this.canUse = true;
            this.canEquip = false;
            this.isRemoveAtUsing = true;
            this.isRemoveAtBattle = false;
            this.usedStatus = usedStatus;
            this.equippedStatus = equippedStatus;
            this.useEffects = new ArrayList();
            // The name is built from the ID, so an item created with ID 7 is named "アイテム7".
            this.Name = "アイテム" + id;
        }

        public override void Assign(BaseEntity entity)
        {
            // Keeps this item's own list, since the base copies the source's list reference, and
            // reads the source's effects first, since a shallow clone shares that list.
            ArrayList useEffectsbck = this.useEffects;
            // The cast throws InvalidCastException when entity is not an Item, before anything on
            // this item has changed. Copying the list here also makes self-assignment work: with
            // entity == this, Clear empties the list but sourceEffects still holds the old
            // entries, which are then cloned back in.
            ArrayList sourceEffects = new ArrayList(((Item)entity).useEffects);
            base.Assign(entity);
            this.useEffects = useEffectsbck;
            // Clearing happens after the restore, so only this item's own list is emptied, never
            // the source's.
            this.useEffects.Clear();
            foreach (BaseEntity effect in sourceEffects)
            {
                // Each effect is cloned rather than shared, so later edits to an effect on one
                // item don't show up on the other. A non-BaseEntity element makes the foreach cast
                // throw.
                BaseEntity effectCopy = (BaseEntity)effect.Clone();
                this.useEffects.Add(effectCopy);
            }
        }
    }
}
