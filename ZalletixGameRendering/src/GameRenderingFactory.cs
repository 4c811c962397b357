/*
 * Builds the game-level view wrappers on top of a ComponentFactory and ties each one to the
 * GameRenderingManager. Initialize must run before any Create method, because every one of them
 * uses the stored component factory and manager; CleanUp drops both. The wrapper builders share a
 * pattern: get the underlying component views, and if one is missing delete those already made and
 * return null. Otherwise initialize the wrapper, set its Manager and register it in
 * GameRenderingViews keyed by itself, so DeleteAllRenderView can reach it later. The text and line
 * builders use the component view as returned. The composite views at the end are constructed
 * directly and pull their own parts back through this factory.
 */
using System.Collections;
using Zalletix.Model.Engine;
using Zalletix.Model.Enums;
using Zalletix.Model.Materials;
using Zalletix.Rendering.APIWrapper;
using Zalletix.Rendering.ComponentLayer;
using Zalletix.API.Interfaces.Model;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace Zalletix.GameRendering
{
    /// <summary>
    /// GameRenderingWrapper を作るファクトリ
    /// </summary>
    public class GameRenderingFactory
    {
        /// <summary>
        /// Set by Initialize and cleared by CleanUp together with manager; both must be set before
        /// any Create call.
        /// </summary>
        ComponentFactory componentFactory;
        private GameRenderingManager manager;

        public ComponentFactory ComponentFactory
        {
            get
            {
                return componentFactory;
            }
        }
        
        /// <summary>
        /// 初期化
        /// </summary>
        public GameRenderingFactory()
        {
        }

        /// <summary>
        /// Always returns true, because it only stores the two references.
        /// </summary>
        internal bool Initialize(ComponentFactory componentFactory, GameRenderingManager manager)
        {
            this.componentFactory = componentFactory;
            this.manager = manager;

            return true;
        }

        /// <summary>
        /// Only drops the references; the views and the manager are deleted elsewhere.
        /// </summary>
        internal void CleanUp()
        {
            componentFactory = null;
            manager = null;
        }

        public SceneView CreateSceneView()
        {
            SceneView sceneView = new SceneView(manager);
            // Scenes are tracked apart from views, in SceneViewHash keyed by themselves, which
            // DeleteAllSceneView and DeleteScene use.
            manager.SceneViewHash.Add(sceneView, sceneView);
            return sceneView;
        }

        public ImageViewWrapper CreateImageViewWrapper(string fileName, bool leftTopTransparent)
        {
            ImageViewWrapper imageViewWrapper = new ImageViewWrapper();

            // A null component view makes the method return null, and the new wrapper is never
            // registered.
            ImageView imageView = componentFactory.CreateImageView(fileName, leftTopTransparent);
            if (imageView == null)
            {
                return null;
            }

            imageViewWrapper.Initialize(imageView);
            // The default source rectangle is the whole image, read back from the wrapper after
            // Initialize, drawn at the origin. Callers such as CharacterListView narrow it
            // afterwards.
            imageViewWrapper.SourceRectangle = new Rectangle(new Point(0, 0), new Size(imageViewWrapper.ImageWidth, imageViewWrapper.ImageHeight));
            imageViewWrapper.DestinationPoint = new Point(0, 0);
            // -1 marks a view not placed on a layer, the same value that RemoveLayer and
            // BeforeFinalize restore.
            imageViewWrapper.LayerIndex = -1;

            imageViewWrapper.Manager = this.manager;
            // Registration lets DeleteAllRenderView find the wrapper. Hashtable.Add throws on a
            // duplicate key, which a freshly created object cannot be.
            manager.GameRenderingViews.Add(imageViewWrapper, imageViewWrapper);

            return imageViewWrapper;
        }

        public ImageViewWrapper CreateImageViewWrapper(Material material)
        {
            // The folder is chosen by the material's own type, and transparency comes from the
            // material.
            string fileName = Folders.GetMaterialFolder(material.MaterialType) + material.Filename;
            return this.CreateImageViewWrapper(fileName, material.IsTransparencyByTopLeftPixel);
        }

        public TextWindowView CreateTextWindowView(string fileName, bool leftTopTransparent)
        {
            TextWindowView textWindowView = new TextWindowView();
            FontParameter fontParameter = new FontParameter();
            
            WindowView window = componentFactory.CreateWindow(fileName, leftTopTransparent);
            if (window == null)
            {
                return null;
            }

            TextView textView = componentFactory.CreateTextView(fontParameter);
            if (textView == null)
            {
                // The window already exists in the component manager, so it is deleted directly
                // before returning null and nothing is left behind.
                manager.Manager.DeleteRenderView(window);
                return null;
            }

            textWindowView.Initialize(window, textView);
            textWindowView.LayerIndex = -1;

            textWindowView.Manager = this.manager;
            manager.GameRenderingViews.Add(textWindowView, textWindowView);

            return textWindowView;
        }

        public SelectWindowView CreateSelectWindowView(string fileName, bool leftTopTransparent, int selectionSize)
        {
            SelectWindowView selectWindowView = new SelectWindowView();
            FontParameter fontParameter = new FontParameter();
            
            WindowView window = componentFactory.CreateWindow(fileName, leftTopTransparent);
            if (window == null)
            {
                return null;
            }

            TextView textView = componentFactory.CreateTextView(fontParameter);
            if (textView == null)
            {
                manager.Manager.DeleteRenderView(window);
                return null;
            }

            // The selection image is loaded from the same file as the window frame.
            ImageView imageView = componentFactory.CreateImageView(fileName, leftTopTransparent);
            if (imageView == null)
            {
                // When the image fails, both earlier parts are deleted.
                manager.Manager.DeleteRenderView(window);
                manager.Manager.DeleteRenderView(textView);
                return null;
            }

            selectWindowView.Initialize(window, textView, imageView, selectionSize);
            selectWindowView.LayerIndex = -1;

            selectWindowView.Manager = this.manager;
            manager.GameRenderingViews.Add(selectWindowView, selectWindowView);

            return selectWindowView;
        }

        public SelectWindowView CreateSelectWindowView(Material material, bool leftTopTransparent, int selectionSize)
        {
            // Unlike the image overload, the folder here is always the system-image one, whatever
            // the material's type, and leftTopTransparent comes from the caller rather than from
            // the material.
            string fileName = Folders.GetMaterialFolder(MaterialTypes.SystemImage) + material.Filename;
            return this.CreateSelectWindowView(fileName, leftTopTransparent, selectionSize);
        }

        public CharacterView CreateCharacterView(string fileName, bool leftTopTransparent, int animationSize)
        {
            CharacterView characterView = new CharacterView();
            ArrayList animationViews = new ArrayList();

            // One AnimationView is created per slot, all from the same file. An animationSize of 0
            // yields an empty list and a character view with no animations.
            for (int i = 0; i < animationSize; i++)
            {
                AnimationView animationView = componentFactory.CreateAnimationView(fileName, leftTopTransparent);
                if (animationView == null)
                {
                    // On the first failure every animation created so far is deleted, so a partial
                    // set is never kept.
                    foreach (AnimationView animationViewTemp in animationViews)
                    {
                        manager.Manager.DeleteRenderView(animationViewTemp);
                    }

                    return null;
                }

                animationViews.Add(animationView);
            }

            characterView.Initialize(animationViews);
            characterView.DestinationPoint = new Point(0, 0);
            characterView.LayerIndex = -1;

            characterView.Manager = this.manager;
            manager.GameRenderingViews.Add(characterView, characterView);

            return characterView;
        }

        public TileViewWrapper CreateTileViewWrapper(ArrayList fileNames, ArrayList leftTopTransparents)
        {
            TileViewWrapper tileViewWrapper = new TileViewWrapper();

            // LayerIndex is not set to -1 here, unlike the image, window and character builders.
            TileView tileView = componentFactory.CreateTileView(fileNames, leftTopTransparents);
            if (tileView == null)
            {
                return null;
            }

            tileViewWrapper.Initialize(tileView);

            tileViewWrapper.Manager = this.manager;
            manager.GameRenderingViews.Add(tileViewWrapper, tileViewWrapper);

            return tileViewWrapper;
        }

        public TileViewWrapper CreateTileViewWrapper(Material material, bool leftTopTransparent)
        {
            // Builds one-element lists from the material's full name and the given flag, the shape
            // the list overload takes, then repeats that overload's steps instead of calling it.
            ArrayList fileNames = new ArrayList();
            ArrayList leftTopTransparents = new ArrayList();
            fileNames.Add(material.GetFullName());
            leftTopTransparents.Add(leftTopTransparent);

            TileView tileView = componentFactory.CreateTileView(fileNames, leftTopTransparents);
            if (tileView == null)
            {
                return null;
            }

            TileViewWrapper tileViewWrapper = new TileViewWrapper();
            tileViewWrapper.Initialize(tileView);

            tileViewWrapper.Manager = this.manager;
            manager.GameRenderingViews.Add(tileViewWrapper, tileViewWrapper);

            return tileViewWrapper;
        }

        /// <summary>
        /// テキストを作る
        /// </summary>
        public TextViewWrapper CreateTextViewWrapper()
        {
            TextViewWrapper textViewWrapper = new TextViewWrapper();
            // Uses a default FontParameter; the overload below copies the name and height from a
            // configuration instead.
            FontParameter fontParameter = new FontParameter();

            TextView textView = componentFactory.CreateTextView(fontParameter);

            textViewWrapper.Initialize(textView);

            textViewWrapper.Manager = this.manager;
            manager.GameRenderingViews.Add(textViewWrapper, textViewWrapper);

            return textViewWrapper;
        }

        public TextViewWrapper CreateTextViewWrapper(Zalletix.Model.Configurations.FontParameter fontParameter)
        {
            TextViewWrapper textViewWrapper = new TextViewWrapper();
            // The configuration's FontParameter is a different type from the rendering one, so
            // only FontName and Height are copied and any other fields keep their defaults.
            FontParameter param = new FontParameter();

            param.FontName = fontParameter.FontName;
            param.Height = fontParameter.Height;

            TextView textView = componentFactory.CreateTextView(param);

            textViewWrapper.Initialize(textView);
            textViewWrapper.Manager = this.manager;
            manager.GameRenderingViews.Add(textViewWrapper, textViewWrapper);

            return textViewWrapper;
        }

        public LineViewWrapper CreateLineViewWrapper()
        {
            LineViewWrapper lineViewWrapper = new LineViewWrapper();

            LineView lineView = this.componentFactory.CreateLineView();

            lineViewWrapper.Initialize(lineView);
            lineViewWrapper.Manager = this.manager;
            manager.GameRenderingViews.Add(lineViewWrapper, lineViewWrapper);

            return lineViewWrapper;
        }

        public MenuWindowView CreateMenuWindowView(PlayingGame game)
        {
            // The menu, list and status views build their own parts through this factory, so it is
            // passed in.
            return new MenuWindowView(this, game);
        }

        public WindowViewWrapper CreateWindowViewWrapper(Material material, bool leftTopTransparent)
        {
            // This wrapper is neither given a Manager nor registered in GameRenderingViews, so
            // DeleteAllRenderView does not reach it; its owner must delete it, as
            // CharacterListView.Finalize does.
            WindowView window = componentFactory.CreateWindow(material.GetFullName(), leftTopTransparent);
            WindowViewWrapper windowViewWrapper = new WindowViewWrapper(window);
            return windowViewWrapper;
        }

        public CharacterListView CreateCharacterListView(PlayingGame game)
        {
            return new CharacterListView(game, this);
        }

        public CharacterStatusView CreateCharacterStatusView(PlayingGame game, ICharacter character)
        {
            return new CharacterStatusView(game, character, this);
        }
    }
}
