using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Zalletix.Model.Casts;
using Zalletix.Model.Enums;
using Zalletix.Model.Events;
using Zalletix.Model.Maps;
using Zalletix.Model.Materials;
using Zalletix.Model.Processable.Orders;
using Action = Zalletix.Model.Events.Action;

namespace Zalletix.Model
{
    /// <summary>
    /// 編集中のゲームと、そのゲームの新しいエンティティを作ります。
    /// 新しいエンティティは、ゲームのIDGeneratorからIDを受け取り、ゲームのリストに加わります。
    /// </summary>
    public class EditingModelFactory
    {
        /// <summary>
        /// How many chip sets a map reads (Map.GetTileFiles).
        /// </summary>
        public const int MapchipSetsOfMap = 5;

        private Game currentGame;

        public Game CurrentGame
        {
            get { return this.currentGame; }
        }

        /// <summary>
        /// Edits a game that was opened.
        /// </summary>
        public EditingModelFactory(Game game)
        {
            this.currentGame = game;
        }

        /// <summary>
        /// Begins a new game in Folders.CurrentDirectory: its material folders, the materials found
        /// there, five chip sets, a start map, a start party with one member and an equipment
        /// point, the kind that the item editor needs.
        /// </summary>
        public EditingModelFactory(string name)
        {
            this.currentGame = new Game(Game.DefaultID);
            this.currentGame.Name = name;
            this.currentGame.Materials = new MaterialManager();

            foreach (MaterialTypes type in Enum.GetValues(typeof(MaterialTypes)))
                if (type != MaterialTypes.UnKnown)
                    Directory.CreateDirectory(Folders.GetMaterialFolder(type));
            new MaterialSearcher(this).MaterialSearch(this.currentGame.Materials);

            for (int i = 0; i < MapchipSetsOfMap; i++)
                CreateMapchipSet();
            this.currentGame.StartMap = CreateMap();

            Party party = new Party(NewID());
            party.Member.Add(CreateCharacter());
            this.currentGame.StartParty = party;
            CreateEquipmentPoint();
        }

        private long NewID()
        {
            return this.currentGame.Generator.CreateNewID();
        }

        /// <summary>
        /// The first material of the type, or null when the game has none.
        /// </summary>
        private Material FirstMaterial(MaterialTypes type)
        {
            System.Collections.ArrayList materials = this.currentGame.Materials.GetMaterials(type);
            return materials.Count > 0 ? (Material)materials[0] : null;
        }

        public Character CreateCharacter()
        {
            Character character = new Character(NewID());
            character.WalkingImage = FirstMaterial(MaterialTypes.CharacterWalkingImage);
            character.FaceImage = FirstMaterial(MaterialTypes.FaceImage);
            this.currentGame.Characters.Add(character);
            return character;
        }

        public Item CreateItem()
        {
            Item item = new Item(NewID(), new Status(), new Status());
            this.currentGame.Items.Add(item);
            return item;
        }

        public Magic CreateMagic()
        {
            Magic magic = new Magic(NewID());
            this.currentGame.Magics.Add(magic);
            return magic;
        }

        public EquipmentPoint CreateEquipmentPoint()
        {
            EquipmentPoint point = new EquipmentPoint(NewID());
            this.currentGame.EquipmentPoints.Add(point);
            return point;
        }

        public MapchipSet CreateMapchipSet()
        {
            MapchipSet set = new MapchipSet(NewID());
            this.currentGame.MapchipSets.Add(set);
            return set;
        }

        /// <summary>
        /// A 32 x 32 map that joins the game's top level maps.
        /// </summary>
        public Map CreateMap()
        {
            Map map = CreateMapWithSize(32, 32);
            this.currentGame.Maps.Add(map);
            return map;
        }

        /// <summary>
        /// A map with the lower, middle and upper layers and the game's first five chip sets. The
        /// caller puts it in the map list it belongs to.
        /// </summary>
        public Map CreateMapWithSize(int width, int height)
        {
            List<MapchipSet> sets = this.currentGame.MapchipSets.GetRange(0, Math.Min(MapchipSetsOfMap, this.currentGame.MapchipSets.Count));
            Map map = new Map(NewID(), width, height, sets);
            for (int i = 0; i < 3; i++)
                map.Layers.Add(new Maplayer(NewID(), i, width, height));
            return map;
        }

        /// <summary>
        /// An event on the cell, with one action made by CreateAction.
        /// </summary>
        public Event CreateEvent(Point grid)
        {
            Event newEvent = new Event(NewID());
            newEvent.Name = "イベント" + newEvent.ID;
            newEvent.Position = grid;
            newEvent.Actions.Add(CreateAction());
            return newEvent;
        }

        /// <summary>
        /// An action (a page of an event) whose orders are still empty and which walks with the
        /// game's first walking image.
        /// </summary>
        public Action CreateAction()
        {
            Action action = new Action(NewID(), CreateOrder(typeof(TopLevelOrder)));
            action.WalkingImage = FirstMaterial(MaterialTypes.CharacterWalkingImage);
            return action;
        }

        /// <summary>
        /// Registers the material in the game, or gives the one it already has with that name.
        /// </summary>
        public Material CreateMaterial(MaterialTypes type, string fileName)
        {
            Material material = this.currentGame.Materials.GetMaterialByFileName(type, fileName);
            if (material == null)
            {
                material = new Material(type, fileName);
                this.currentGame.Materials.AddMaterial(material);
            }
            return material;
        }

        /// <summary>
        /// An order of the type; a yes/no order comes with its yes and no branches.
        /// </summary>
        public Order CreateOrder(Type orderType)
        {
            Order order = (Order)Activator.CreateInstance(orderType, new object[] { NewID() });
            if (order is YesNoWindowOrder)
            {
                order.AddChild(CreateOrder(typeof(YesOrder)));
                order.AddChild(CreateOrder(typeof(NoOrder)));
            }
            return order;
        }
    }
}
