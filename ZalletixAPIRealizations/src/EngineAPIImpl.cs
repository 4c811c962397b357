/*
 * Gives scripts one object through which to run IronPython code, set the current map, move the
 * party and end the game. The constructor creates a single PythonEngine and registers this object
 * under the global name common_api. DoScript and DoScriptFile run code on that same engine and
 * return whatever the script left in script_processor. Every public method catches and logs its
 * own exceptions, and the two script runners also show the exception in a message box and return
 * null.
 */
using System;
using Zalletix.Model.Engine;
using Zalletix.API.Realizations.UI;
using IronPython.Hosting;
using Zalletix.Model.Maps;
using Zalletix.API.Interfaces;
using Zalletix.API.Interfaces.Enums;
using Zalletix.API.Interfaces.Extensions;
using Zalletix.Framework.Logging;
using Zalletix.API.Interfaces.Model;
using Zalletix.API.Interfaces.UI;

namespace Zalletix.API.Realizations
{
	/// <summary>
	/// Engine用API実装クラス。
	/// スクリプトが直接呼び出せるメソッドがpublicで定義されている。
	/// </summary>
	public class EngineAPIImpl : IEngineAPI
	{
		private EngineWindowImpl engineWindow;

		private PlayingGame game;
		private PythonEngine engine;
		private GameController controller;
		private System.Windows.Forms.Control renderTarget;

		public EngineAPIImpl(PlayingGame game, System.Windows.Forms.Control renderTarget, GameController controller)
		{
			this.game = game;
			this.controller = controller;
			this.renderTarget = renderTarget;
			// The window receives this instance and the render target, and SetCurrentMap later
			// reaches the renderer through it.
			this.engineWindow = new EngineWindowImpl(this, game, renderTarget);
			//スクリプトエンジンの設定。
			this.engine = new PythonEngine();
			this.engine.Globals.Add("common_api", this);
			// result starts as the string "true" and message starts as the default MessageTypes
			// value; nothing in this class reads either of them back.
			this.engine.Globals.Add("result", "true");
			this.engine.Globals.Add("message", default(MessageTypes));
		}

		/// <summary>
		/// EngineWindowを取得する。
		/// </summary>
		public IEngineWindow EngineWindow
		{
			get
			{
				return engineWindow;
			}
		}

		/// <summary>
		/// GameInstanceを取得する。
		/// </summary>
		public IGame Game
		{
			get { return game; }
		}

		/// <summary>
		/// ゲームを終了する。
		/// </summary>
		public void CloseGame()
		{
			try
			{
				// This only raises the flag and stops nothing by itself; whatever reads IsExit
				// decides when play ends.
				controller.IsExit = true;
			}
			catch (Exception e)
			{
				Logger.Fatal(e);
			}
		}

		/// <summary>
		/// 与えられたスクリプトを解釈実行し、Processorを取得する。
		/// スクリプト内では、common_apiという名前でEngineAPIのインスタンスにアクセスできる。
		/// </summary>
		/// <param name="script">実行するスクリプト</param>
		/// <returns>スクリプトがscript_processorに設定したProcessor。失敗した場合はnull。</returns>
		public IProcessor DoScript(string script)
		{
			try
			{
				// Both globals are reset before each run, so a script that never assigns
				// script_processor yields null rather than a processor left by an earlier script;
				// no other globals are cleared here.
				this.engine.Globals["common_api"] = this;
				this.engine.Globals["script_processor"] = null;
				this.engine.Execute(script);
				// The as cast turns a value of any other type into null, which is the same result
				// as a failed run.
				return this.engine.Globals["script_processor"] as IProcessor;

			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString(), "Zalletix",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				Logger.Fatal(e);
			}
			return null;
		}

		/// <summary>
		/// 与えられたスクリプトファイルを解釈実行し、Processorを取得する。
		/// スクリプト内では、common_apiという名前でEngineAPIのインスタンスにアクセスできる。
		/// </summary>
		/// <param name="filename">実行するスクリプトファイル</param>
		/// <returns>スクリプトがscript_processorに設定したProcessor。失敗した場合はnull。</returns>
		public IProcessor DoScriptFile(string filename)
		{
			try
			{
				this.engine.Globals["common_api"] = this;
				this.engine.Globals["script_processor"] = null;
				// This follows the same sequence as DoScript, except that the engine reads the
				// script from the named file.
				this.engine.ExecuteFile(filename);
				return this.engine.Globals["script_processor"] as IProcessor;
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString(), "Zalletix",
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
				Logger.Fatal(e);
			}
			return null;
		}

		/// <summary>
		/// マップデータを現在のゲームインスタンスに設定する。
		/// </summary>
		/// <param name="map">設定するMap</param>
		public void SetCurrentMap(IMap map)
		{
			try
			{
				// An IMap that is not a Map is silently ignored, so nothing is initialized or
				// drawn.
				Map m = map as Map;
				if(m != null)
				{
					this.engineWindow.Renderer.InitializeMapOnEngine(m);
					this.engineWindow.Renderer.Render();
				}
			}
			catch (Exception e)
			{
				Logger.Fatal(e);
			}
		}

		/// <summary>
		/// 現在の現在地を変更する。
		/// </summary>
		/// <param name="map">変更するMap</param>
		/// <param name="layerIndex">レイヤー</param>
		/// <param name="x">X座標</param>
		/// <param name="y">Y座標</param>
		public void SetCurrentLocation(IMap map, int layerIndex, int x, int y)
		{
			try
			{
				SetCurrentMap(map);
				// The cell coordinate is shifted by 9 and 7 and scaled by 32, and x is then moved
				// left by 16. For example, x = 10 and y = 8 give (16, 32). The position is set
				// even when SetCurrentMap ignored the map.
				this.game.CurrentParty.CurrentLocation.Position = new System.Drawing.Point((x - 9) * 32 - 16, (y - 7) * 32);
				this.game.CurrentParty.CurrentLocation.LayerIndex = layerIndex;
			}
			catch (Exception e)
			{
				Logger.Fatal(e);
			}
		}
	}
}
