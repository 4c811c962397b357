/*
 * Drives the game field shown in a WinForms control through one FieldRenderer and one EventEngine,
 * serving IEngineWindow. Hero movement, direction and drawing calls pass straight to the renderer.
 * The Start methods find the character view at a field point, make its Event the engine's current
 * event and turn that view to face the hero. ExecuteEvent must then be called repeatedly until it
 * returns true, which ends the event and rebuilds the field's events. Selection windows are built
 * on the same renderer, sized from the items they hold.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Zalletix.API.Interfaces.UI;
using Zalletix.API.Interfaces;
using Zalletix.API.Realizations.UI.Renderers;
using Zalletix.Model.Engine;
using Zalletix.GameRendering;
using Zalletix.API.Interfaces.Enums;
using Zalletix.Model.Events;
using Zalletix.API.Realizations.Engines;
using Zalletix.Framework.Logging;

namespace Zalletix.API.Realizations.UI
{
    public class EngineWindowImpl : IEngineWindow
    {
        /// <summary>
        /// Shared by every window and event here; it holds the field, the hero view and the
        /// character views that events are looked up from.
        /// </summary>
        FieldRenderer fieldRenderer;
        PlayingGame game;
        Control renderTarget;
        /// <summary>
        /// Holds the current event set by the Start methods and advanced step by step by
        /// ExecuteEvent.
        /// </summary>
        EventEngine eventEngine;
        IEngineAPI engineAPI;
        ISelectWindow selectWindow;

        /// <summary>
        /// Set by OpenMenuWindow and cleared by CloseMenuWindow; a second open before a close
        /// replaces the tracked window.
        /// </summary>
        IMenuWindow menuWindow;

        /// <summary>
        /// The renderer is built from the game first because the select window created below draws
        /// on it; that default window has two options.
        /// </summary>
        public EngineWindowImpl(IEngineAPI engineAPI,PlayingGame game, Control renderTarget)
        {
            this.game = game;
            this.renderTarget = renderTarget;
            this.engineAPI = engineAPI;
            fieldRenderer = new FieldRenderer(game);
            eventEngine = new EventEngine(engineAPI);

            selectWindow = new SelectWindowImpl(fieldRenderer, 2);

        }

        public FieldRenderer Renderer
        {
            get { return fieldRenderer; }
        }

        public ISelectWindow SelectWindow
        {
            get { return selectWindow; }
        }
        private ISelectWindow BattleMenuWindow
        {
            get { return selectWindow; }
        }

        private ISelectWindow CharacterSelectWindow
        {
            get { return selectWindow; }
        }

        public void CloseTextWindow()
        {
            fieldRenderer.TextWindow.Visible = false;
        }

        /// <summary>
        /// The window is made visible before the text is drawn into it.
        /// </summary>
        public void ShowTextWindow(string text)
        {

            fieldRenderer.TextWindow.Visible = true;
            fieldRenderer.TextWindow.DrawText(text, int.Parse("FFFFFFFF", System.Globalization.NumberStyles.HexNumber));
        }

        public void DrawField()
        {
            // Clearing first keeps the previous frame from showing under the new one.
            fieldRenderer.Clear();
            fieldRenderer.Render(renderTarget);
        }

        public void FinalizeRenderer()
        {
            fieldRenderer.FinalizeRenderer();
        }

        public Point GetDestPoint(int direction, Point currentPoint)
        {
            return fieldRenderer.GetDestPoint(direction,currentPoint);
        }

        /// <summary>
        /// The hero view's ActiveIndex is the same direction value that GetDestPoint takes.
        /// </summary>
        public int GetCharacterDirection()
        {
            return fieldRenderer.HeroView.ActiveIndex;

        }

        public void SetDirection(MessageTypes direction)
        {
            fieldRenderer.SetDirection(direction);
        }

        public bool CanMove(int x, int y, MessageTypes direction)
        {
            return fieldRenderer.CanMove(x, y, direction);
        }

        public void Move(MessageTypes direction)
        {
            fieldRenderer.Move(direction);
        }


        /// <summary>
        /// Uses the given point itself, normalized through NormalX and NormalY, instead of the
        /// square ahead. It returns false when no view stands there or the event's action does not
        /// start on Ride, and then the current event is left unchanged.
        /// </summary>
        public bool StartRideEvent(Point point)
        {
            //イベント発生地点に存在するのがイベントか空白化をチェック
            Point p = new Point(fieldRenderer.NormalX(point.X), fieldRenderer.NormalY(point.Y));
            CharacterView eventView = fieldRenderer.GetCharacterView(p);
            if (eventView != null)
            {
                Event e = eventView.Model as Event;

                var act = game.GetActionFromEvent(e);
                // Rideイベント以外だったら終わり
                if (act.StartStyle != ActionStartStyle.Ride)
                {
                    return false;
                }

                eventEngine.CurrentEvent = e;

                // イベントにあたった側のキャラを反対に向かせる
                eventView.ActiveIndex = fieldRenderer.HeroView.GetInverseDirection();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks at the square one step from the point in the hero's facing direction, and accepts
        /// only actions whose start style is TouchEvent.
        /// </summary>
        public bool StartTouchEvent(Point point)
        {
            //イベント発生地点に存在するのがイベントか空白化をチェック
            Point p = fieldRenderer.GetDestPoint(engineAPI.EngineWindow.GetCharacterDirection(),point);
            CharacterView eventView = fieldRenderer.GetCharacterView(p);
            if (eventView != null)
            {
                Event e = eventView.Model as Event;

                var act = game.GetActionFromEvent(e);
                // Touchイベント以外だったら終わり
                if (act.StartStyle!=ActionStartStyle.TouchEvent)
                {
                    return false;
                }

                eventEngine.CurrentEvent = e;

                // イベントにあたった側のキャラを反対に向かせる
                eventView.ActiveIndex = fieldRenderer.HeroView.GetInverseDirection();
                return true;
            }
            return false;
        }



        /// <summary>
        /// Looks at the same square ahead as StartTouchEvent, but accepts any view whose model is
        /// an Event, whatever its start style.
        /// </summary>
        public bool StartEvent(Point point)
        {
            Point p = fieldRenderer.GetDestPoint(engineAPI.EngineWindow.GetCharacterDirection(), point);
            CharacterView eventView = fieldRenderer.GetCharacterView(p);
            if (eventView != null && eventView.Model is Event)
            {
                eventEngine.CurrentEvent = (Event)eventView.Model;

                // イベントにあたった側のキャラを反対に向かせる
                eventView.ActiveIndex = fieldRenderer.HeroView.GetInverseDirection();
                return true;
            }
            return false;
        }

        void SetEventView(CharacterView eventView)
        {
            
            if (eventView != null && (eventView.Model is Event))
            {
                
                eventEngine.CurrentEvent = (Event)eventView.Model;

                // イベントにあたった側のキャラを反対に向かせる
                eventView.ActiveIndex = fieldRenderer.HeroView.GetInverseDirection();
            }
        }


        public IMenuWindow OpenMenuWindow()
        {
            menuWindow = new MenuWindowImpl(fieldRenderer);
            return menuWindow;
        }

        public void CloseMenuWindow()
        {
            menuWindow.Close();
            menuWindow = null;
        }

        // trueで終了
        public bool ExecuteEvent(MessageTypes message)
        {
            if (eventEngine.HasNext())
            {
                eventEngine.Execute(message);
                return false;
            }
            else
            {
                eventEngine.ExitEvent();
                Logger.Info("End Event. ");
                fieldRenderer.InitializeEventsOnEngineAllLayer();
                fieldRenderer.Render();


                // A full garbage collection runs each time an event ends.
                GC.Collect();
                return true;
            }
        }

        public ISelectWindow CreateSelectWindow(string[] items)
        {
            // The window is sized to the number of items, so each option gets one item in order.
            // An empty array gives a window with no options.
            ISelectWindow window = new SelectWindowImpl(fieldRenderer, items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                window.SetOption(i, items[i]);
            }
            return window;
        }

        public ISelectWindow CreateYesNoWindow()
        {
            // Index 0 is yes and index 1 is no.
            return CreateSelectWindow(new string[] { "はい", "いいえ" });
        }

        public ISelectWindow CreateCharacterSelectWindow()
        {
            // Names follow party order, so a chosen index is also the member's index in
            // CurrentParty.Members; an empty party gives a window with no options.
            string[] names = new string[game.CurrentParty.Members.Count];
            for (int i = 0; i < game.CurrentParty.Members.Count; i++)
            {
                names[i] = game.CurrentParty.Members[i].Name;
            }
            return CreateSelectWindow(names);
        }


        public ISelectWindow CreateFieldMenuSelectWindow()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ISelectWindow CreateBattleMenuSelectWindow()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ISelectWindow CreateItemSelectWindow()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public ISelectWindow CreateMagicSelectWindow()
        {
            throw new Exception("The method or operation is not implemented.");
        }

    }
}
