/*
 * Runs a game session built from an edited Game. Initialize builds, in order, an id generator
 * starting at DefaultID, a party from the game's start party, a location on the start map and an
 * empty list of switch names. The party must exist first because the location is stored on it.
 * During play, GetActionFromEvent picks the first of an event's actions whose conditions hold,
 * checking Switch conditions against AvaiableSwitches. The IGame members expose the game's name
 * and current party.
 */
using System;
using System.Collections.Generic;
using Zalletix.Model.Events;
using System.Drawing;
using Zalletix.API.Interfaces.Model;
using Action = Zalletix.Model.Events.Action;


namespace Zalletix.Model.Engine
{
    [Serializable]
    public class PlayingGame : BaseEntity, IGame
    {
        public const long DefaultID = 9999;
        private Game editingGame;
        private IDGenerator idGenerator;
        private List<IParty> parties;
        private GameParty currentParty;

        public GameParty CurrentParty
        {
            get { return currentParty; }
        }

        private List<string> avaiableSwitches;

        public Game EditingGame
        {
            get { return editingGame; }
            set { editingGame = value; }
        }

        public PlayingGame(Game editingGame)
            : base(DefaultID)
        {
            Initialize(editingGame);
        }

        private void Initialize(Game editingGame)
        {
            this.editingGame = editingGame;

            // Ids drawn here begin just above DefaultID: the party gets 10000, the location 10001
            // and the GameMap made in SetMap 10002.
            idGenerator = new IDGenerator(DefaultID);

            //	パーティの初期化
            currentParty = new GameParty(idGenerator.CreateNewID(), this, editingGame.StartParty);

            //	現在地の初期化
            currentParty.CurrentLocation = new Location(idGenerator.CreateNewID());
            // Must follow the Location assignment above, since SetMap is called on that new
            // location.
            currentParty.CurrentLocation.SetMap(editingGame.StartMap, idGenerator);

            //	開始位置
            Point startPosition = editingGame.StartPosition;
            // Converts a start tile into a pixel offset, 32 pixels per tile, shifted 9 tiles left,
            // 7 tiles up and 16 pixels more on x, as EngineAPIImpl.SetCurrentLocation does; tile
            // (20, 15) gives (336, 256).
            currentParty.CurrentLocation.Position = new Point((startPosition.X - 9) * 32 - 16, (startPosition.Y - 7) * 32);

            // Starts empty, so any action with a Switch condition is unavailable until a name is
            // added to this list.
            avaiableSwitches = new List<string>();
        }

        public void SetMap(Model.Maps.Map map)
        {
            CurrentParty.CurrentLocation.SetMap(map, idGenerator);
        }

        /// <summary>
        /// Scans the actions in list order and returns the first one that passes IsActionAvailable.
        /// An event with no passing action, or with no actions at all, yields null.
        /// </summary>
        public Action GetActionFromEvent(Event aEvent)
        {
            foreach (Action action in aEvent.Actions)
            {
                if (IsActionAvailable(action))
                {
                    return action;
                }
            }

            return null;
        }

        /// <summary>
        /// Splits each condition string on :: and checks only conditions whose first part is
        /// Switch. For Switch::Door, the action passes only while Door is in AvaiableSwitches.
        /// Other kinds of condition are ignored, and an action with no conditions returns true. A
        /// bare Switch condition has no second part, so indexing it throws
        /// IndexOutOfRangeException, and so does an empty condition string.
        /// </summary>
        public bool IsActionAvailable(Action action)
        {
            string[] splitter = { "::" };
            foreach (string param in action.Conditions)
            {	//	::を区切り文字として、パラメータを配列に代入
                string[] splited = param.Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                if (splited[0] == "Switch" &&
                    !AvaiableSwitches.Contains(splited[1]))
                {
                    return false;
                }
            }

            return true;
        }

        private PlayingGame()
            : base(DefaultID)
        {
        }

        #region IGame メンバ

        string IGame.Name
        {
            get { return editingGame.Name; }
        }

        /// <summary>
        /// Never assigned, so this returns null.
        /// </summary>
        List<IParty> IGame.Parties
        {
            get { return parties; }
        }

        /// <summary>
        /// Reading returns the same party as the public CurrentParty property.
        /// </summary>
        IParty IGame.CurrentParty
        {
            get
            {
                return currentParty;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        List<ICharacter> IGame.Characters
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }


        /// <summary>
        /// Returns the live list, so callers turn a switch on by adding its name here.
        /// </summary>
        public List<string> AvaiableSwitches
        {
            get { return avaiableSwitches; }
        }

        /// <summary>
        /// 現在のシナリオ名を取得
        /// </summary>
        public string ScenarioName
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// 現在のシーン名を取得
        /// </summary>
        public string SceneName
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        #endregion
    }
}
