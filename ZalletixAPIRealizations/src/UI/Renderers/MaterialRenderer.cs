/*
 * Draws one material at a time onto a control through the game rendering library. The constructor
 * takes the shared factory and manager and builds a scene with a single layer. Each Render
 * replaces that layer's content with the material, renders the scene from the position set by
 * SetPosition and presents it to the target control.
 */
using System;
using Zalletix.GameRendering;
using System.Windows.Forms;
using System.Drawing;
using Zalletix.Model.Materials;

namespace Zalletix.API.Realizations.UI.Renderers
{
    public class MaterialRenderer
    {
        private GameRenderingFactory gameRenderingFactory;
        private GameRenderingManager gameRenderingManager;

        private SceneView sceneView;
        private LayerView mainLayer;

        private int x = 0;
        private int y = 0;

        /// <summary>
        /// Errors while building the scene are logged, not thrown.
        /// </summary>
        public MaterialRenderer()
        {
            try
            {
                this.gameRenderingFactory = GameRenderingInitializer.GetInstance().Factory;
                this.gameRenderingManager = GameRenderingInitializer.GetInstance().Manager;

                this.sceneView = gameRenderingFactory.CreateSceneView();
                this.mainLayer = this.sceneView.AddLayer();
            }
            catch (Exception e)
            {
                Zalletix.Framework.Logging.Logger.Fatal(e.ToString());
            }
        }

        public void Render(Control target, Material material)
        {
            try
            {
                // A null target or material draws nothing.
                if (target != null && material != null)
                {
                    ImageViewWrapper wrapper = gameRenderingFactory.CreateImageViewWrapper(material);

                    // Clearing first keeps only this material in the layer, so repeated calls do
                    // not pile up views.
                    this.mainLayer.ClearGameRenderingView();
                    this.mainLayer.AddGameRenderingView(wrapper);

                    this.gameRenderingManager.Clear();
                    this.gameRenderingManager.CameraPosition = new Point(x, y);
                    this.gameRenderingManager.Render(this.sceneView);
                    this.gameRenderingManager.Present(target);
                    
                }
            }
            catch (Exception e)
            {
                Zalletix.Framework.Logging.Logger.Fatal(e.ToString());
            }
        }

        /// <summary>
        /// Takes effect on the next Render call.
        /// </summary>
        public void SetPosition(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
