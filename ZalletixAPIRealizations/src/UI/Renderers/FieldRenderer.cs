/*
 * Draws a tile map through a layered scene and, in a second use, runs the field of a playing game.
 * The editor constructor fills three tile layers from the map, adds an attribute overlay that the
 * ChangeTo* methods rebuild for each edit mode, and adds a frame image that only the minimap
 * shows; Render draws the main view at the camera position and then the minimap scaled to fit. The
 * PlayingGame constructor puts character layers between the tile layers and adds a component layer
 * for windows. InitializeMapOnEngine swaps in a map and rebuilds character views, Move steps the
 * party around a wrapping pixel space, and CanMove and GetDestPoint check tile sides on the
 * wrapped grid. Every render path sets camera values on the shared rendering manager and resets
 * some of them afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Zalletix.Model;
using Zalletix.Model.Enums;
using Zalletix.Model.Maps;
using Zalletix.Model.Casts;
using Zalletix.Model.Engine;
using Zalletix.Model.Events;
using Zalletix.Model.Materials;
using Zalletix.Model.Configurations;

using Zalletix.Framework.Logging;

using Zalletix.GameRendering;

using Action = Zalletix.Model.Events.Action;
using MessageTypes = Zalletix.API.Interfaces.Enums.MessageTypes;

namespace Zalletix.API.Realizations.UI.Renderers {
  public class FieldRenderer {
    /// <summary>
    /// Pixels the party moves per Move call; with 32-pixel tiles, four calls cross one tile (4 * 8
    /// = 32).
    /// </summary>
    public const int MovePitch = 8;
    /// <summary>
    /// Direction values used as a character view's ActiveIndex and stored as the party direction;
    /// CreateCharacterView gives each of indices 0 to 3 two frames from its own row, so Top (3)
    /// draws from the row at y 144.
    /// </summary>
    public const int Top = 3;
    public const int Down = 0;
    public const int Left = 1;
    public const int Right = 2;

    /// <summary>
    /// The main view and the minimap control; RenderMiniMap also reads the main target's size to
    /// scale the frame image.
    /// </summary>
    Control target, miniTarget;
    Map map;
    /// <summary>
    /// Records the mode that the last ChangeTo* call applied; the AttributeType setter does not
    /// store the value itself.
    /// </summary>
    MapEditModeTypes attributeType;
    Game game;
    /// <summary>
    /// Pixel offset that RenderMap uses as the camera and RenderMiniMap uses to place the frame.
    /// </summary>
    Point cameraPosition = new Point (0, 0);
    float scale = 1.0f;

    TileViewWrapper lowerTile, middleTile, upperTile;
    /// <summary>
    /// Editor tile views in map-layer order (0 lower, 1 middle, 2 upper), so SetMapchipPosition can
    /// pick a view by layer index.
    /// </summary>
    List<TileViewWrapper> mapTiles;
    TileViewWrapper attributeTile;
    TextViewWrapper attributeText;
    ImageViewWrapper frameImage;
    GameRenderingFactory gameRenderingFactory;
    GameRenderingManager gameRenderingManager;
    SceneView sceneView;
    LayerView lowerLayerView, middleLayerView, upperLayerView, lowerCharaLayerView,
        middleCharaLayerView, upperCharaLayerView, attributeLayer, frameLayer;
    LayerView componentLayer;
    CharacterView characterView;

    /// <summary>
    /// Layer whose chips and events the overlay shows. It is set by SetLayer and must be set before
    /// switching to Collision, Encount or Event mode, because those read it.
    /// </summary>
    Maplayer layer;

    /// <summary>
    /// The setter dispatches to a ChangeTo* method, which records the mode and rebuilds the
    /// overlay; other values change nothing. Assigning the current value runs the rebuild again,
    /// and SetLayer relies on this.
    /// </summary>
    public MapEditModeTypes AttributeType {
      get {
        return attributeType;
      }

      set {
        switch (value) {
          case MapEditModeTypes.Map: ChangeToNone (); break;
          case MapEditModeTypes.Collision: ChangeToCollision (); break;
          case MapEditModeTypes.Encount: ChangeToEncount (); break;
          case MapEditModeTypes.Link: ChangeToLink (); break;
          case MapEditModeTypes.Event: ChangeToEvent (); break;
          default: break;
        }
      }
    }

    public Point Position {
      get {
        return cameraPosition;
      }
      set {
        cameraPosition = value;
      }
    }

    /// <summary>
    /// Editor constructor. Five layers are added in this order: lower, middle, upper, attribute,
    /// frame. Errors are logged and rethrown.
    /// </summary>
    public FieldRenderer (Game game, Map map, Control target, Control miniTarget) {
      try {
        GameRenderingInitializer initializer = GameRenderingInitializer.GetInstance ();
        gameRenderingFactory = initializer.Factory;
        gameRenderingManager = initializer.Manager;

        sceneView = gameRenderingFactory.CreateSceneView ();

        lowerLayerView = sceneView.AddLayer ();
        middleLayerView = sceneView.AddLayer ();
        upperLayerView = sceneView.AddLayer ();
        attributeLayer = sceneView.AddLayer ();
        frameLayer = sceneView.AddLayer ();

        Material material = game.Materials.GetMaterialByFileName (MaterialTypes.SystemImage, "SelectFrame.bmp");

        material.IsTransparencyByTopLeftPixel = true;

        frameImage = gameRenderingFactory.CreateImageViewWrapper (material);
        frameLayer.AddGameRenderingView (frameImage);

        // Assigned before Initialize, which reads map, game and mapTiles.
        this.game = game;
        this.map = map;
        this.target = target;
        this.miniTarget = miniTarget;
        mapTiles = new List<TileViewWrapper> ();
        Initialize ();
      }
      catch (Exception e) {
        // Logged and passed on, so that no caller is handed a renderer built in part.
        Logger.Fatal (e.ToString ());
        throw;
      }
    }

    /// <summary>
    /// Copies each cell's chipset index and chip coordinates into the tile view. The view is
    /// indexed [row][column] and the layer [x, y], so the cell at x 3, y 1 goes to Tile[1][3]. The
    /// loops assume a view sized map.Width by map.Height.
    /// </summary>
    void SetLayerToTileView (Maplayer layer, TileViewWrapper tileView, Map map) {
      for (int i = 0; i < map.Width; i++) {
        for (int j = 0; j < map.Height; j++) {
          tileView.Tile[j][i].textureIndex = layer[i, j].Chipset;
          tileView.Tile[j][i].p = new Point (layer[i, j].X, layer[i, j].Y);
        }
      }
    }

    /// <summary>
    /// Builds three tile views from the map's tile files. The lower view gets five false flags and
    /// the others get five true flags. Each view is sized in chips at 32x32 pixels, so a 20x15 map
    /// covers 640x480 pixels.
    /// </summary>
    public void Initialize () {
      ArrayList files = map.GetTileFiles ();
      ArrayList collisions, notCollisions;
      TileViewWrapper lower, middle, upper;
      Maplayer l, m, u;
      FontParameter attrFont;
      collisions = new ArrayList (new bool[] {false, false, false, false, false});
      notCollisions = new ArrayList (new bool[] {true, true, true, true, true});
      lower = gameRenderingFactory.CreateTileViewWrapper (files, collisions);
      middle = gameRenderingFactory.CreateTileViewWrapper (files, notCollisions);
      upper = gameRenderingFactory.CreateTileViewWrapper (files, notCollisions);
      mapTiles.Add (lower);
      mapTiles.Add (middle);
      mapTiles.Add (upper);
      lowerLayerView.AddGameRenderingView (lower);
      middleLayerView.AddGameRenderingView (middle);
      upperLayerView.AddGameRenderingView (upper);
      lower.TileSize = new Size (map.Width, map.Height);
      lower.ChipSize = new Size (32, 32);
      middle.TileSize = new Size (map.Width, map.Height);
      middle.ChipSize = new Size (32, 32);
      upper.TileSize = new Size (map.Width, map.Height);
      upper.ChipSize = new Size (32, 32);
      // The map needs at least three layers; indices 0, 1 and 2 feed the lower, middle and upper
      // views.
      l = map.Layers[0];
      m = map.Layers[1];
      u = map.Layers[2];
      SetLayerToTileView (l, lower, map);
      SetLayerToTileView (m, middle, map);
      SetLayerToTileView (u, upper, map);
      // The overlay grid is sized to the map, and its text view is attached to it only in Encount
      // mode.
      attributeTile = MapchipRenderer.CreateAttributeTileView (game, new Size (map.Width, map.Height), gameRenderingFactory);
      attrFont = new FontParameter (-1);
      attrFont.Height = 12;
      attributeText = gameRenderingFactory.CreateTextViewWrapper (attrFont);
      attributeLayer.AddGameRenderingView (attributeTile);
      attributeLayer.AddGameRenderingView (attributeText);
      // Goes through the property so that ChangeToNone records the mode and hides the overlay.
      AttributeType = MapEditModeTypes.Map;
    }

    /// <summary>
    /// Refreshes one cell after an edit, reading from the map, so the map cell must be changed
    /// first. tileIndex picks both the map layer and the tile view and must be 0 to 2.
    /// </summary>
    public void SetMapchipPosition (int x, int y, int tileIndex) {
      Maplayer layer = map.Layers[tileIndex];
      mapTiles[tileIndex].SetTextureIndex (x, y, layer[x, y].Chipset);
      mapTiles[tileIndex].SetP (x, y, new Point (layer[x, y].X, layer[x, y].Y));
    }

    /// <summary>
    /// Only hides the overlay and its text; the cells keep their data, and each other mode rewrites
    /// its cells when it is chosen.
    /// </summary>
    void ChangeToNone () {
      attributeType = MapEditModeTypes.Map;
      attributeTile.Visible = false;
      attributeText.Visible = false;
    }

    /// <summary>
    /// For each cell, uses the layer's chipset index to choose a MapchipSet, reads the chip at the
    /// cell's chip coordinates, and writes its Encount value as text. The text view is attached so
    /// that the text is drawn.
    /// </summary>
    void ChangeToEncount () {
      attributeType = MapEditModeTypes.Encount;
      attributeTile.Visible = true;
      attributeText.Visible = true;
      attributeTile.SetTextViewWrapper (attributeText);
      for (int i = 0; i < map.Width; i++) {
        for (int j = 0; j < map.Height; j++) {
          MapchipSet chipset = map.MapchipSets[layer[i, j].Chipset];
          attributeTile.SetText (i, j, chipset[layer[i, j].X, layer[i, j].Y].Encount.ToString ());
          attributeTile.SetTextureIndex (i, j, 0);
          attributeTile.SetRectColor (i, j, Convert.ToInt32 ("20000000", 16));
        }
      }
    }

    /// <summary>
    /// Shows the overlay without text and detaches the text view.
    /// </summary>
    void ChangeToLink () {
      attributeType = MapEditModeTypes.Link;
      attributeTile.Visible = true;
      attributeText.Visible = false;
      attributeTile.SetTextViewWrapper (null);
      for (int i = 0; i < map.Width; i++) {
        for (int j = 0; j < map.Height; j++) {
        }
      }
    }

    /// <summary>
    /// For each cell, takes the source point from the collision data of its chip and uses texture
    /// index 1.
    /// </summary>
    void ChangeToCollision () {
      attributeType = MapEditModeTypes.Collision;
      attributeTile.Visible = true;
      attributeText.Visible = false;
      attributeTile.SetTextViewWrapper (null);
      for (int i = 0; i < map.Width; i++) {
        for (int j = 0; j < map.Height; j++) {
          MapchipSet chipset = map.MapchipSets[layer[i, j].Chipset];
          attributeTile.SetP (i, j, MapchipRenderer.CollisionToTile (chipset[layer[i, j].X, layer[i, j].Y]));
          attributeTile.SetTextureIndex (i, j, 1);
          attributeTile.SetRectColor (i, j, Convert.ToInt32 ("ffffffff", 16));
        }
      }
    }

    /// <summary>
    /// First resets every cell to texture 0, then marks each event's cell with texture 2. The reset
    /// must come first or it would erase the marks. Event positions must lie inside the map.
    /// </summary>
    void ChangeToEvent () {
      attributeType = MapEditModeTypes.Event;
      attributeTile.Visible = true;
      attributeText.Visible = false;
      attributeTile.SetTextViewWrapper (null);
      int x, y;
      for (x = 0; x < map.Width; x++) {
        for (y = 0; y < map.Height; y++) {
          attributeTile.SetTextureIndex (x, y, 0);
          attributeTile.SetRectColor (x, y, Convert.ToInt32 ("00000000", 16));
        }
      }
      // Reads the events of the chosen layer only; events on other layers are not marked.
      foreach (Event e in layer.Events) {
        x = e.Position.X;
        y = e.Position.Y;
        attributeTile.SetTextureIndex (x, y, 2);
        attributeTile.SetRectColor (x, y, Convert.ToInt32 ("ffffffff", 16));
      }
    }

    /// <summary>
    /// Marks one cell as ChangeToEvent does, so the overlay can follow an added event without a
    /// full rebuild.
    /// </summary>
    public void PutEvent (Point position) {
      int x = position.X;
      int y = position.Y;
      attributeTile.SetTextureIndex (x, y, 2);
      attributeTile.SetRectColor (x, y, Convert.ToInt32 ("ffffffff", 16));
    }

    /// <summary>
    /// Returns one cell to the reset state that ChangeToEvent gives cells without events.
    /// </summary>
    public void PickEvent (Point position) {
      int x = position.X;
      int y = position.Y;
      attributeTile.SetTextureIndex (x, y, 0);
      attributeTile.SetRectColor (x, y, Convert.ToInt32 ("00000000", 16));
    }

    /// <summary>
    /// Scales the whole map into the control using the smaller of the two ratios. For example, a
    /// 20x15 map (640x480 pixels) in a 200x100 control gives 0.3125 and 0.2083, so the scale is
    /// 0.2083 and the output is 133x100.
    /// </summary>
    public void RenderMiniMap (Control target) {
      try {
        if (target != null) {
          float tMin = (float) target.Width / (map.Width * 32);
          float tMax = (float) target.Height / (map.Height * 32);
          float min = 1.0f;
          min = Math.Min (tMin, tMax);
          bool vis, visText;
          // Saves the overlay visibility and hides the overlay, so the minimap shows only tiles
          // and the frame; the visibility is restored after presenting.
          vis = attributeTile.Visible;
          visText = attributeText.Visible;
          attributeTile.Visible = false;
          attributeText.Visible = false;
          // Stretches the 32x32 frame source to the main target's size and places it at the camera
          // position, so at minimap scale it marks the area the main view shows.
          frameImage.Visible = true;
          frameImage.SourceRectangle = new Rectangle (0, 0, 32, 32);
          frameImage.ScaleX = (float) this.target.Width / 32;
          frameImage.ScaleY = (float) this.target.Height / 32;
          frameImage.Position = Position;
          gameRenderingManager.Clear ();
          gameRenderingManager.CameraPosition = new Point (0, 0);
          gameRenderingManager.CameraScale = min;
          gameRenderingManager.Width = (int) (map.Width * 32 * min);
          gameRenderingManager.Height = (int) (map.Height * 32 * min);
          gameRenderingManager.Render (sceneView);
          gameRenderingManager.Present (target);
          // RenderMap never sets CameraScale, so the scale is reset here or the next main render
          // would be shrunk.
          gameRenderingManager.CameraScale = 1.0f;
          attributeTile.Visible = vis;
          attributeText.Visible = visText;
        }
      }
      catch (Exception e) {
        Logger.Fatal (e.ToString ());
      }
    }

    /// <summary>
    /// Hides the frame, which only the minimap shows, and draws at the camera position at control
    /// size. The camera returns to the origin afterwards, and exceptions are logged without being
    /// rethrown.
    /// </summary>
    public void RenderMap (Control target) {
      try {
        if (target != null) {
          frameImage.Visible = false;
          gameRenderingManager.CameraPosition = cameraPosition;
          gameRenderingManager.Width = target.Width;
          gameRenderingManager.Height = target.Height;
          gameRenderingManager.Clear ();
          gameRenderingManager.Render (sceneView);
          gameRenderingManager.Present (target);
          gameRenderingManager.CameraPosition = new Point (0, 0);
        }
      }
      catch (Exception e) {
        Logger.Fatal (e.ToString ());
      }
    }

    /// <summary>
    /// Draws the main view first and the minimap second; each sets the frame's visibility for its
    /// own pass.
    /// </summary>
    public void Render () {
      try {
        RenderMap (target);
        RenderMiniMap (miniTarget);
      }
      catch (Exception e) {
        Logger.Fatal (e.ToString ());
      }
    }

    public void CleanUp () {
      gameRenderingManager.DeleteScene (sceneView);
    }

    /// <summary>
    /// Switches the source layer, then reassigns AttributeType to itself so the current mode's
    /// overlay is rebuilt from the new layer.
    /// </summary>
    public void SetLayer (Maplayer layer) {
      this.layer = layer;
      AttributeType = AttributeType;
    }

    /// <summary>
    /// Camera scale for the play-mode Render only; the editor render paths ignore it.
    /// </summary>
    public float Scale {
      get {
        return scale;
      }
      set {
        scale = value;
      }
    }

    PlayingGame playingGame;
    /// <summary>
    /// Set by InitializeMapOnEngine. Every wrap, collision and placement helper below divides by
    /// its size.
    /// </summary>
    Map currentMap;
    TextWindowView textWindow;
    SelectWindowView selectWindow;

    /// <summary>
    /// characterViews holds every character view on the field, the hero included; tileViews holds
    /// the current map's three tile views and is replaced on each map change.
    /// </summary>
    List<CharacterView> characterViews;
    List<TileViewWrapper> tileViews;

    /// <summary>
    /// Null after ClearCharacterView until AddCharacter runs again.
    /// </summary>
    public CharacterView HeroView {
      get {
        return characterView;
      }
    }

    public TextWindowView TextWindow {
      get {
        return textWindow;
      }
    }

    public SelectWindowView SelectWindow {
      get {
        return selectWindow;
      }
    }

    /// <summary>
    /// Play constructor. It deletes every scene view already in the shared manager first. Layers
    /// are added as lower tile, lower character, middle tile, middle character, upper tile, upper
    /// character and components. Both windows start hidden.
    /// </summary>
    public FieldRenderer (PlayingGame playingGame) {
      try {
        this.playingGame = playingGame;
        GameRenderingInitializer initializer = GameRenderingInitializer.GetInstance ();
        gameRenderingFactory = initializer.Factory;
        gameRenderingManager = initializer.Manager;
        gameRenderingManager.DeleteAllSceneView ();
        sceneView = gameRenderingFactory.CreateSceneView ();
        lowerLayerView = sceneView.AddLayer ();
        lowerCharaLayerView = sceneView.AddLayer ();
        middleLayerView = sceneView.AddLayer ();
        middleCharaLayerView = sceneView.AddLayer ();
        upperLayerView = sceneView.AddLayer ();
        upperCharaLayerView = sceneView.AddLayer ();
        componentLayer = sceneView.AddLayer ();

        Material systemImage = playingGame.EditingGame.Materials.GetSystemImage ();
        textWindow = gameRenderingFactory.CreateTextWindowView (systemImage.GetFullName (), false);
        textWindow.Rect = new Rectangle (128, 32, 384, 128);
        textWindow.Visible = false;
        componentLayer.AddGameRenderingView (textWindow);

        selectWindow = gameRenderingFactory.CreateSelectWindowView (systemImage, true, 2);
        selectWindow.Rect = new Rectangle (128, 256, 192, 128);
        selectWindow.Visible = false;
        componentLayer.AddGameRenderingView (selectWindow);

        // The lists must exist before Initialize, which fills them through InitializeMapOnEngine.
        characterViews = new List<CharacterView> ();
        tileViews = new List<TileViewWrapper> ();
        Initialize (playingGame.EditingGame);
      }
      catch (Exception e) {
        // Logged and passed on, so that no caller is handed a renderer built in part.
        Logger.Fatal (e.ToString ());
        throw;
      }
    }

    /// <summary>
    /// Loads the game's start map; on a null game it only logs, so no map is set.
    /// </summary>
    void Initialize (Game game) {
      if (game == null) {
        Logger.Error ("[Game game] is null.");
        return;
      }
      InitializeMapOnEngine (game.StartMap);
    }

    /// <summary>
    /// Builds and fills the new tile views first, then clears the layers and deletes the old views,
    /// then adds the new ones. currentMap is set before events are rebuilt, because event placement
    /// wraps by its size.
    /// </summary>
    public void InitializeMapOnEngine (Map map) {
      Maplayer lower = map.Layers[0];
      Maplayer middle = map.Layers[1];
      Maplayer upper = map.Layers[2];
      ArrayList files = map.GetTileFiles ();
      ArrayList collisions, notCollisions;
      TileViewWrapper lt, mt, ut;
      collisions = new ArrayList (new bool[] {false, false, false, false, false});
      notCollisions = new ArrayList (new bool[] {true, true, true, true, true});
      lt = gameRenderingFactory.CreateTileViewWrapper (files, collisions);
      mt = gameRenderingFactory.CreateTileViewWrapper (files, notCollisions);
      ut = gameRenderingFactory.CreateTileViewWrapper (files, notCollisions);
      lt.TileSize = new Size (map.Width, map.Height);
      lt.ChipSize = new Size (32, 32);
      mt.TileSize = new Size (map.Width, map.Height);
      mt.ChipSize = new Size (32, 32);
      ut.TileSize = new Size (map.Width, map.Height);
      ut.ChipSize = new Size (32, 32);
      SetLayerToTileView (lower, lt, map);
      SetLayerToTileView (middle, mt, map);
      SetLayerToTileView (upper, ut, map);
      // Layer views are emptied before ClearAllTileViews deletes the old views from the manager.
      lowerLayerView.ClearGameRenderingView ();
      middleLayerView.ClearGameRenderingView ();
      upperLayerView.ClearGameRenderingView ();
      ClearAllTileViews ();
      tileViews.Add (lt);
      tileViews.Add (mt);
      tileViews.Add (ut);
      lowerLayerView.AddGameRenderingView (lt);
      middleLayerView.AddGameRenderingView (mt);
      upperLayerView.AddGameRenderingView (ut);
      playingGame.SetMap (map);
      currentMap = map;

      InitializeEventsOnEngineAllLayer ();
    }

    /// <summary>
    /// Hides and deletes each tile view from the manager, empties the list, then forces a garbage
    /// collection.
    /// </summary>
    public void ClearAllTileViews () {
      foreach (TileViewWrapper view in tileViews) {
        view.Visible = false;
        gameRenderingManager.DeleteRenderingView (view);
      }
      tileViews.Clear ();
      GC.Collect ();
    }

    /// <summary>
    /// Does the same for character views, empties the three character layers and drops the hero
    /// reference; AddCharacter must run again before HeroView, Move or SetDirection are used.
    /// </summary>
    public void ClearCharacterView () {
      foreach (CharacterView view in characterViews) {
        view.Visible = false;
        gameRenderingManager.DeleteRenderingView (view);
      }
      lowerCharaLayerView.ClearGameRenderingView ();
      middleCharaLayerView.ClearGameRenderingView ();
      upperCharaLayerView.ClearGameRenderingView ();
      characterViews.Clear ();
      characterView = null;
      GC.Collect ();
    }

    /// <summary>
    /// The hero is the party's first member and goes on the middle character layer, so the party
    /// needs at least one member. Events go on their own layer's character layer. Destinations are
    /// then set relative to the party position, and the hero's destination is set last at the same
    /// (304, 208) offset that AddCharacter uses.
    /// </summary>
    public void InitializeEventsOnEngineAllLayer () {
      ClearCharacterView ();
      Character first = playingGame.CurrentParty.EditingParty.Member[0];
      AddCharacter (middleCharaLayerView, first);
      Maplayer lower = currentMap.Layers[0];
      Maplayer middle = currentMap.Layers[1];
      Maplayer upper = currentMap.Layers[2];
      InitializeEventsOnEngine (lowerCharaLayerView, lower.Events);
      InitializeEventsOnEngine (middleCharaLayerView, middle.Events);
      InitializeEventsOnEngine (upperCharaLayerView, upper.Events);
      Point position = playingGame.CurrentParty.CurrentLocation.Position;
      NormalizeEventCoordinate (position.X, position.Y);
      characterView.DestinationPoint = new Point (position.X + 304, position.Y + 208);
      characterView.ActiveIndex = playingGame.CurrentParty.CurrentLocation.Direction;
    }

    /// <summary>
    /// Events with no action get no view, so GetCharacterView and isNotEvent never see them.
    /// Placement example on a 20x15 map: an event at (3, 0) gives x 96 and y -16, which wraps to
    /// 464.
    /// </summary>
    public void InitializeEventsOnEngine (LayerView layerView, List<Event> events) {
      foreach (Event e in events) {
        Action a = playingGame.GetActionFromEvent (e);
        if (a == null) {
          continue;
        }
        string file = a.WalkingImage.GetFullName ();
        // Events stand one tile tall plus 16 pixels, hence the -16. GetCharacterView relies on the
        // same y*32-16 formula to find them, so the two must match.
        int x = NormalAbsoluteX (e.Position.X * 32);
        int y = NormalAbsoluteY (e.Position.Y * 32 - 16);
        Point dest = new Point (x, y);
        CharacterView cv = CreateCharacterView (file, dest);
        layerView.AddGameRenderingView (cv);
        characterViews.Add (cv);
        // Links the view back to its event so that isNotEvent can find the event's action.
        cv.Model = e;
        cv.ActiveIndex = e.Direction;
      }
    }

    /// <summary>
    /// Replaces the hero field with a new view at the fixed start point (304, 208).
    /// </summary>
    public void AddCharacter (LayerView layerView, Character chara) {
      string file = chara.WalkingImage.GetFullName ();
      characterView = CreateCharacterView (file, new Point (304, 208));
      characterView.Model = chara;
      layerView.AddGameRenderingView (characterView);
      characterViews.Add (characterView);
    }

    /// <summary>
    /// Each direction index gets two 32x48 frames side by side, taken from row index * 48. Position
    /// and DestinationPoint start equal, so the view begins at its destination.
    /// </summary>
    public CharacterView CreateCharacterView (string filename, Point dest) {
      CharacterView characterView = gameRenderingFactory.CreateCharacterView (filename, true, 4);
      characterView.AnimationSpeed = 10;
      characterView.DestinationPoint = dest;
      characterView.Position = dest;
      characterView.AddFrameRectangle (0, new Rectangle (0, 0, 32, 48));
      characterView.AddFrameRectangle (0, new Rectangle (32, 0, 32, 48));
      characterView.AddFrameRectangle (1, new Rectangle (0, 48, 32, 48));
      characterView.AddFrameRectangle (1, new Rectangle (32, 48, 32, 48));
      characterView.AddFrameRectangle (2, new Rectangle (0, 96, 32, 48));
      characterView.AddFrameRectangle (2, new Rectangle (32, 96, 32, 48));
      characterView.AddFrameRectangle (3, new Rectangle (0, 144, 32, 48));
      characterView.AddFrameRectangle (3, new Rectangle (32, 144, 32, 48));
      return characterView;
    }

    public void Clear () {
      try {
        gameRenderingManager.Clear ();
      }
      catch (Exception e) {
        Logger.Fatal (e.ToString ());
      }
    }

    /// <summary>
    /// Used for box maps. It returns a camera position for the party position, held in place near
    /// the map edges, and adjusts this view's destination. Example on a 40-wide map: x 0 gives sx
    /// 9, so the camera x is 16; x 960 gives sx 39, within 29 to 39, so the camera x is 1280 - 640
    /// - 16 = 624.
    /// </summary>
    public Point NormalizePosition (CharacterView characterView) {
      Point position = playingGame.CurrentParty.CurrentLocation.Position;
      Point cameraPosition = characterView.DestinationPoint;
      int sx = (9 + (position.X + 16) / 32) % currentMap.Width;
      int sy = (7 + position.Y / 32) % currentMap.Height;
      int limitX = currentMap.Width - 1;
      int limitY = currentMap.Height - 1;
      if (0 <= sx && sx <= 9) {
        cameraPosition.X = cameraPosition.X % (currentMap.Width * 32);
        position.X = 16;
      }
      else if (limitX - 10 <= sx && sx <= limitX) {
        position.X = currentMap.Width * 32 - 32 * 20 - 16;
      }
      if (0 <= sy && sy < 7) {
        cameraPosition.Y = cameraPosition.Y % (currentMap.Height * 32);
        position.Y = 0;
      }
      else if (limitY - 8 < sy && sy <= limitY) {
        position.Y = currentMap.Height * 32 - 32 * 15;
      }
      // A top-row event is placed at map height * 32 - 16 (464 on a 15-high map), and this moves
      // it to -16 so it is drawn above the top row.
      if (currentMap.Height * 32 - 16 <= cameraPosition.Y && cameraPosition.Y <= currentMap.Height * 32) {
        cameraPosition.Y = cameraPosition.Y - currentMap.Height * 32;
      }
      characterView.DestinationPoint = cameraPosition;
      return position;
    }

    /// <summary>
    /// Normalizes the other views first and the hero last, so the hero's result becomes the camera.
    /// On an error it logs and returns the origin.
    /// </summary>
    public Point NormalizePositionBeforeRender () {
      Point position;
      try {
        foreach (CharacterView characterView in characterViews) {
          if (characterView != this.characterView) {
            NormalizePosition (characterView);
          }
        }
        position = NormalizePosition (characterView);
      }
      catch (Exception e) {
        Logger.Fatal (e.ToString ());
        return new Point (0, 0);
      }
      return position;
    }

    /// <summary>
    /// Box maps use the held camera; other maps use the party position directly. The scale is
    /// applied for this draw only, then the scale and camera are reset on the shared manager.
    /// </summary>
    public void Render (Control target) {
      try {
        if (target != null) {
          if (currentMap.IsBoxMap) {
            gameRenderingManager.CameraPosition = NormalizePositionBeforeRender ();
          }
          else {
            gameRenderingManager.CameraPosition = playingGame.CurrentParty.CurrentLocation.Position;
          }
          gameRenderingManager.CameraScale = scale;
          gameRenderingManager.Width = target.Width;
          gameRenderingManager.Height = target.Height;
          gameRenderingManager.Render (sceneView);
          gameRenderingManager.Present (target);
          gameRenderingManager.CameraScale = 1.0f;
          gameRenderingManager.CameraPosition = new Point (0, 0);
        }
      }
      catch (Exception e) {
        Logger.Fatal (e.ToString ());
      }
    }

    public void FinalizeRenderer () {
      gameRenderingManager.DeleteScene (sceneView);
    }

    /// <summary>
    /// C# % keeps the sign of the dividend, so the width is added back for negative values: -1 on a
    /// width of 20 gives -1, then 19.
    /// </summary>
    public int NormalX (int x) {
      int value = x % currentMap.Width;
      if (value < 0) {
        value += currentMap.Width;
      }
      return value;
    }

    public int NormalY (int y) {
      int value = y % currentMap.Height;
      if (value < 0) {
        value += currentMap.Height;
      }
      return value;
    }

    /// <summary>
    /// The same wrap in pixels: -16 on a 15-high map (480 pixels) gives 464.
    /// </summary>
    public int NormalAbsoluteX (int x) {
      int value = x % (currentMap.Width * 32);
      if (value < 0) {
        value += (currentMap.Width * 32);
      }
      return value;
    }

    public int NormalAbsoluteY (int y) {
      int value = y % (currentMap.Height * 32);
      if (value < 0) {
        value += (currentMap.Height * 32);
      }
      return value;
    }

    /// <summary>
    /// Passes only if the lower and middle layers both allow the step and no blocking event of the
    /// middle layer stands at the destination. &amp;&amp; stops at the first failing check.
    /// </summary>
    public bool CanMove (int x, int y, Zalletix.API.Interfaces.Enums.MessageTypes eventType) {
      bool can = false;
      Maplayer firstLayer = currentMap.Layers[0];
      Maplayer secondLayer = currentMap.Layers[1];
      Maplayer thirdLayer = currentMap.Layers[2];
      can = CanMove (firstLayer, x, y, eventType) && CanMove (secondLayer, x, y, eventType) && isNotEvent (secondLayer, x, y, eventType);
      return can;
    }

    /// <summary>
    /// Allows the step only when the destination chip's flag on its entering side and the source
    /// chip's flag on its leaving side are both true; opposite sides pair as 0 with 2 and 1 with 3.
    /// Other message types give false. On box maps a step off the edge is refused even though
    /// GetDestPoint would wrap it; for example, y 14 moving down on a 15-high map wraps to 0 but is
    /// refused.
    /// </summary>
    public bool CanMove (Maplayer layer, int x, int y, Zalletix.API.Interfaces.Enums.MessageTypes eventType) {
      bool can = false;
      int fromX = NormalX (x);
      int fromY = NormalY (y);
      MapchipPosition fromMapchipPosition = layer[fromX, fromY];
      MapchipSet fromMapchipSet = currentMap.MapchipSets[fromMapchipPosition.Chipset];
      Mapchip fromMapchip = fromMapchipSet[fromMapchipPosition.X, fromMapchipPosition.Y];
      Point destPoint = GetDestPoint (eventType, new Point (fromX, fromY));
      int destX = destPoint.X;
      int destY = destPoint.Y;
      MapchipPosition toMapchipPosition = layer[destX, destY];
      MapchipSet toMapchipSet = currentMap.MapchipSets[toMapchipPosition.Chipset];
      Mapchip toMapchip = toMapchipSet[toMapchipPosition.X, toMapchipPosition.Y];
      if (eventType.Equals (MessageTypes.DownKeyDown)) {
        if (toMapchip.GetCollision (0) && fromMapchip.GetCollision (2)) can = true;
      }
      else if (eventType.Equals (MessageTypes.TopKeyDown)) {
        if (toMapchip.GetCollision (2) && fromMapchip.GetCollision (0)) can = true;
      }
      else if (eventType.Equals (MessageTypes.LeftKeyDown)) {
        if (toMapchip.GetCollision (1) && fromMapchip.GetCollision (3)) can = true;
      }
      else if (eventType.Equals (MessageTypes.RightKeyDown)) {
        if (toMapchip.GetCollision (3) && fromMapchip.GetCollision (1)) can = true;
      }

      if (currentMap.IsBoxMap) {
        if (eventType.Equals (MessageTypes.DownKeyDown)) {
          if (fromY == currentMap.Height - 1) can = false;
        }
        else if (eventType.Equals (MessageTypes.TopKeyDown)) {
          if (fromY == 0) can = false;
        }
        else if (eventType.Equals (MessageTypes.LeftKeyDown)) {
          if (fromX == 0) can = false;
        }
        else if (eventType.Equals (MessageTypes.RightKeyDown)) {
          if (fromX == currentMap.Width - 1) can = false;
        }
      }
      return can;
    }

    /// <summary>
    /// Blocks only when the view at the destination holds an event of this layer whose action has a
    /// nonzero CollisionType. The hero's model is a Character, so the cast gives null and the hero
    /// never blocks.
    /// </summary>
    public bool isNotEvent (Maplayer layer, int x, int y, Zalletix.API.Interfaces.Enums.MessageTypes eventType) {
      bool can = true;
      Point destPoint = GetDestPoint (eventType, new Point (x, y));
      int destX = destPoint.X;
      int destY = destPoint.Y;
      CharacterView cv = GetCharacterView (new Point (destX, destY));
      if (cv != null) {
        Event e = cv.Model as Event;
        if (e != null && layer.Events.Contains (e)) {
          Action action = playingGame.GetActionFromEvent (e);
          can = (action.CollisionType == 0);
        }
      }
      return can;
    }

    /// <summary>
    /// Maps the direction constants to key message types; any other value is treated as down.
    /// </summary>
    public Point GetDestPoint (int direction, Point currentPoint) {
      Zalletix.API.Interfaces.Enums.MessageTypes eventType = MessageTypes.DownKeyDown;
      if (direction == FieldRenderer.Down) {
        eventType = MessageTypes.DownKeyDown;
      }
      else if (direction == FieldRenderer.Top) {
        eventType = MessageTypes.TopKeyDown;
      }
      else if (direction == FieldRenderer.Right) {
        eventType = MessageTypes.RightKeyDown;
      }
      else if (direction == FieldRenderer.Left) {
        eventType = MessageTypes.LeftKeyDown;
      }
      return GetDestPoint (eventType, currentPoint);
    }

    /// <summary>
    /// Wraps before and after the step. On a width of 20, x 19 moving right becomes 20 and then
    /// wraps to 0.
    /// </summary>
    public Point GetDestPoint (Zalletix.API.Interfaces.Enums.MessageTypes eventType, Point currentPoint) {
      int x = NormalX (currentPoint.X);
      int y = NormalY (currentPoint.Y);

      if (eventType.Equals (MessageTypes.DownKeyDown)) {
        y += 1;
      }
      else if (eventType.Equals (MessageTypes.TopKeyDown)) {
        y -= 1;
        if (y < 0) y = currentMap.Height - 1;
      }
      else if (eventType.Equals (MessageTypes.LeftKeyDown)) {
        x -= 1;
        if (x < 0) x = currentMap.Width - 1;
      }
      else if (eventType.Equals (MessageTypes.RightKeyDown)) {
        x += 1;
      }
      x = NormalX (x);
      y = NormalY (y);
      return new Point (x, y);
    }

    /// <summary>
    /// Returns the first view whose Position is exactly on the tile, or null if none is.
    /// </summary>
    public CharacterView GetCharacterView (Point point) {
      int destX = NormalAbsoluteX (point.X * 32);
      // Matches the placement formula in InitializeEventsOnEngine, wrapped as it is, so an event
      // in the top row is found too. Only views whose Position is exactly on a tile are found, so
      // a sprite part-way through a move is not hit.
      int destY = NormalAbsoluteY (point.Y * 32 - 16);
      foreach (CharacterView view in characterViews) {
        Point position = view.Position;
        if (position.X == destX && view.Position.Y == destY) {
          return view;
        }
      }
      return null;
    }

    /// <summary>
    /// Turns the hero without moving it and writes the direction to the party. Other message types
    /// keep the current index but still write it back.
    /// </summary>
    public void SetDirection (Zalletix.API.Interfaces.Enums.MessageTypes direction) {
      if (direction.Equals (MessageTypes.DownKeyDown)) {
        HeroView.ActiveIndex = FieldRenderer.Down;
      }
      else if (direction.Equals (MessageTypes.TopKeyDown)) {
        HeroView.ActiveIndex = FieldRenderer.Top;
      }
      else if (direction.Equals (MessageTypes.LeftKeyDown)) {
        HeroView.ActiveIndex = FieldRenderer.Left;
      }
      else if (direction.Equals (MessageTypes.RightKeyDown)) {
        HeroView.ActiveIndex = FieldRenderer.Right;
      }
      playingGame.CurrentParty.CurrentLocation.Direction = HeroView.ActiveIndex;
    }

    /// <summary>
    /// Moves the party by MovePitch pixels without checking CanMove. Point is a struct, so the
    /// party's position changes only when it is assigned back below. Example on a 20-wide map: x 0
    /// moving left gives -8, which wraps to 632.
    /// </summary>
    public void Move (Zalletix.API.Interfaces.Enums.MessageTypes eventType) {
      Point position = playingGame.CurrentParty.CurrentLocation.Position;
      if (eventType.Equals (MessageTypes.DownKeyDown)) {
        position.Y += FieldRenderer.MovePitch;
        characterView.ActiveIndex = FieldRenderer.Down;
      }
      else if (eventType.Equals (MessageTypes.TopKeyDown)) {
        position.Y -= FieldRenderer.MovePitch;
        characterView.ActiveIndex = FieldRenderer.Top;
      }
      else if (eventType.Equals (MessageTypes.LeftKeyDown)) {
        position.X -= FieldRenderer.MovePitch;
        characterView.ActiveIndex = FieldRenderer.Left;
      }
      else if (eventType.Equals (MessageTypes.RightKeyDown)) {
        position.X += FieldRenderer.MovePitch;
        characterView.ActiveIndex = FieldRenderer.Right;
      }
      int x = NormalAbsoluteX (position.X);
      int y = NormalAbsoluteY (position.Y);
      int destX = x + 304;
      int destY = y + 208;
      // This also sets the hero's destination, which is overwritten two lines below with the fixed
      // offset.
      NormalizeEventCoordinate (x, y);
      playingGame.CurrentParty.CurrentLocation.Position = new Point (x, y);
      playingGame.CurrentParty.CurrentLocation.Direction = characterView.ActiveIndex;
      characterView.DestinationPoint = new Point (destX, destY);
    }

    /// <summary>
    /// For each view, chooses between its wrapped position and that position shifted by one map
    /// size, picking the one inside a window from (x, y) to (x + 704, y + 544), so views near the
    /// wrap seam are drawn beside the camera. Example on a 640-pixel-wide map: with x 600 and a
    /// view at 32, 32 falls outside but 672 falls inside, so 672 is used.
    /// </summary>
    public void NormalizeEventCoordinate (int x, int y) {
      foreach (CharacterView view in characterViews) {
        int ys = y;
        int xs = x;
        int yf = y + 480 + 64;
        int xf = x + 640 + 64;
        int px = NormalAbsoluteX (view.Position.X);
        int py = NormalAbsoluteY (view.Position.Y);
        int ex = currentMap.Width * 32 + view.Position.X;
        int ey = currentMap.Height * 32 + view.Position.Y;
        int nx = px;
        int ny = py;
        if (ys <= py && py <= yf) {
          ny = py;
        }
        else if (ys <= ey && ey <= yf) {
          ny = ey;
        }
        if (xs <= px && px <= xf) {
          nx = px;
        }
        else if (xs <= ex && ex <= xf) {
          nx = ex;
        }
        view.DestinationPoint = new Point (nx, ny);
      }
    }

    /// <summary>
    /// The window starts hidden; RemoveSelectWindow detaches it from the layer and deletes it from
    /// the manager.
    /// </summary>
    public SelectWindowView CreateSelectWindow (int number, int x, int y, int width, int height) {
      Material material = playingGame.EditingGame.Materials.GetSystemImage ();
      SelectWindowView window;
      window = gameRenderingFactory.CreateSelectWindowView (material, true, number);
      window.Rect = new Rectangle (x, y, width, height);
      window.Visible = false;
      componentLayer.AddGameRenderingView (window);
      return window;
    }

    public void RemoveSelectWindow (SelectWindowView selectWindow) {
      componentLayer.RemoveGameRenderingView (selectWindow);
      gameRenderingManager.DeleteRenderingView (selectWindow);
    }

    /// <summary>
    /// Adds the window to the component layer without setting its visibility; RemoveMenuWindow
    /// undoes both steps.
    /// </summary>
    public MenuWindowView CreateMenuWindow () {
      MenuWindowView window = gameRenderingFactory.CreateMenuWindowView (playingGame);
      componentLayer.AddGameRenderingView (window);
      return window;
    }

    public void RemoveMenuWindow (MenuWindowView window) {
      componentLayer.RemoveGameRenderingView (window);
      gameRenderingManager.DeleteRenderingView (window);
    }
  }
}
