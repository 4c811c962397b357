/*
 * Root of an edited game project: it owns the lists of maps, map chip sets, characters, items,
 * magics and equipment points, the start map, position, music and party, the material manager,
 * glossaries and an IDGenerator seeded with DefaultID. The public constructor creates empty lists,
 * default glossaries and a walking speed of 3; the materials manager is not created here and must
 * be assigned through Materials before SplashImage is read. RemoveEntity removes an entity from
 * whichever list holds it and reports whether it was found.
 */
using System;
using System.Collections.Generic;
using Zalletix.Model.Casts;
using Zalletix.Model.Enums;
using Zalletix.Model.Configurations;
using Zalletix.Model.Maps;
using Zalletix.Model.Materials;
using System.Drawing;

namespace Zalletix.Model
{
    [Serializable]
    public class Game : BaseEntity
    {
        /// <summary>
        /// Used both as this game's own ID and as the seed passed to the IDGenerator.
        /// </summary>
        public const long DefaultID = 9999;

        // ゲームを構成するクラスのリスト
        List<Map> maps;
        List<MapchipSet> mapchipSets;
        List<Character> characters;
        List<Item> items;
        List<Magic> magics;
        List<EquipmentPoint> equipmentPoints;

        Map startMap;
        int layerIndex = 1;
        Point startPosition = new Point(10, 8);
        MaterialManager materialManager;
        Glossaries glossaries;
        Material startMusic;
        Party startParty;
        string profile = "";
        int walkingSpeed = 1;
        bool isFullScreen;

        /// <summary>
        /// Source of new IDs for entities built from this game, such as GameMap layers and events.
        /// </summary>
        IDGenerator idGenerator;

        public List<Map> Maps { get { return this.maps; } }
        public List<MapchipSet> MapchipSets { get { return this.mapchipSets; } }
        public int WalkingSpeed { get { return walkingSpeed; } set { this.walkingSpeed = value; } }
        public bool IsFullScreen { get { return this.isFullScreen; } set { this.isFullScreen = value; } }
        public string Profile { get { return profile; } set { this.profile = value; } }
        public Map StartMap { get { return this.startMap; } set { this.startMap = value; } }
        public int LayerIndex { get { return layerIndex; } set { this.layerIndex = value; } }
        public Point StartPosition { get { return this.startPosition; } set { this.startPosition = value; } }
        public Material StartMusic { get { return this.startMusic; } set { this.startMusic = value; } }
        public Party StartParty { get { return this.startParty; } set { this.startParty = value; } }
        public List<Character> Characters { get { return this.characters; } }
        public List<Item> Items { get { return this.items; } }
        public List<Magic> Magics { get { return this.magics; } }
        public List<EquipmentPoint> EquipmentPoints { get { return this.equipmentPoints; } }
        public Glossaries GlossaryList { get { return this.glossaries; } set { this.glossaries = value; } }
        public MaterialManager Materials { get { return this.materialManager; } set { this.materialManager = value; } }
        /// <summary>
        /// Looks the material up on every read; it throws NullReferenceException while Materials is
        /// still null.
        /// </summary>
        public Material SplashImage { get { return Materials.GetMaterialByFileName(MaterialTypes.SystemImage, "Splash.bmp"); } }

        public IDGenerator Generator { get { return this.idGenerator; } }

        // テキストルーチン用
        private Game() : base(-1)
        {
        }

        /// <summary>
        /// The base ID is always DefaultID; the id argument does not reach it.
        /// </summary>
        public Game(long id)
            : base(DefaultID)
        {
            // Generatorの作成
            this.idGenerator = new IDGenerator(Game.DefaultID);

            this.Name = "Default";

            // このゲームで用いられることを想定するクラスのリストを初期化
            characters = new List<Character>();
            items = new List<Item>();
            magics = new List<Magic>();
            maps = new List<Map>();
            mapchipSets = new List<MapchipSet>();
            equipmentPoints = new List<EquipmentPoint>();

            // 用語の追加
            glossaries = new Glossaries(-1);

            // Overrides the field initializer, so a new game walks at speed 3, not 1.
            this.walkingSpeed = 3;
        }

        /// <summary>
        /// IDから、関連付けられたマップチップセットを返す。
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public MapchipSet GetMapChipByID(long id)
        {
            // Linear search returning the first set with a matching ID, or null when none matches.
            foreach (MapchipSet set in this.MapchipSets)
                if (set.ID == id)
                    return set;
            return null;
        }

        /// <summary>
        /// Each list is checked in turn, so an entity is removed from the list of its own type. The
        /// entity comes back when a removal happened and null otherwise; for example, an Item held
        /// in items is removed and returned, while a Map not in maps gives null. List.Remove drops
        /// only the first matching occurrence.
        /// </summary>
        public BaseEntity RemoveEntity(BaseEntity entity)
        {
            BaseEntity ret = null;
            if (entity is Map && this.maps.Contains((Map)entity))
            {
                this.maps.Remove((Map)entity);
                ret = entity;
            }
            if (entity is MapchipSet && this.mapchipSets.Contains((MapchipSet)entity))
            {
                this.mapchipSets.Remove((MapchipSet)entity);
                ret = entity;
            }
            if (entity is Character && this.characters.Contains((Character)entity))
            {
                this.characters.Remove((Character)entity);
                ret = entity;
            }
            if (entity is Item && this.items.Contains((Item)entity))
            {
                this.items.Remove((Item)entity);
                ret = entity;
            }
            if (entity is Magic && this.magics.Contains((Magic)entity))
            {
                this.magics.Remove((Magic)entity);
                ret = entity;
            }
            if (entity is EquipmentPoint && this.equipmentPoints.Contains((EquipmentPoint)entity))
            {
                this.equipmentPoints.Remove((EquipmentPoint)entity);
                ret = entity;
            }

            return ret;
        }

        public BaseEntity RemoveEntityByID(long id)
        {
            BaseEntity ret = null;

            return ret;
        }
    }
}
