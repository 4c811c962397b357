/*
 * Keeps two registries for the game rendering layer: scenes in SceneViewHash and view wrappers in
 * GameRenderingViews, both Hashtables keyed by the object itself. Size, clear colour and camera
 * are passed through to the ComponentManager and its device, and Clear, Render and Present each
 * forward one step of drawing a frame. Deleting a view runs its BeforeFinalize, which detaches it
 * from its layer and unregisters it, and then its Finalize, which deletes its component views.
 * CleanUp does this for every view, then deletes every scene.
 */
using System.Collections;
using Microsoft.DirectX;
using Zalletix.Rendering.ComponentLayer;
using Color = System.Drawing.Color;
using Control = System.Windows.Forms.Control;
using Point = System.Drawing.Point;

namespace Zalletix.GameRendering
{
    /// <summary>
    /// ゲームレンダリングの管理
    /// </summary>
    public class GameRenderingManager
    {
        private Hashtable sceneViewHash;
        ComponentManager componentManager;
        private Hashtable gameRenderingViews;

        /// <summary>
        /// 横幅
        /// </summary>
        public int Width
        {
            get
            {
                return componentManager.Device.Width;
            }
            set
            {
                componentManager.Device.Width = value;
            }
        }

        /// <summary>
        /// 縦幅
        /// </summary>
        public int Height
        {
            get
            {
                return componentManager.Device.Height;
            }
            set
            {
                componentManager.Device.Height = value;
            }
        }

        /// <summary>
        /// ComponentManager
        /// </summary>
        internal ComponentManager Manager
        {
            get
            {
                return componentManager;
            }
        }

        /// <summary>
        /// 画面消去の色
        /// </summary>
        public Color ClearColor
        {
            get
            {
                return componentManager.ClearColor;
            }
            set
            {
                componentManager.ClearColor = value;
            }
        }
        
        /// <summary>
        /// SceneView のハッシュ
        /// </summary>
        public Hashtable SceneViewHash
        {
            get
            {
                return sceneViewHash;
            }
        }

        /// <summary>
        /// カメラ位置設定
        /// </summary>
        public Point CameraPosition
        {
            get
            {
                // The translation sits in M41 and M42 of the camera matrix, and the getter
                // truncates it to ints.
                return new Point((int)this.Camera.M41, (int)this.Camera.M42);
            }
            set
            {
                // Matrix is a struct, so a copy is edited and written back through Camera;
                // changing the copy alone would not reach the device.
                Matrix matrix = this.Camera;
                matrix.M41 = value.X;
                matrix.M42 = value.Y;
                this.Camera = matrix;
            }
        }

        /// <summary>
        /// カメラ倍率設定 マスはそのまま
        /// </summary>
        public float CameraScale
        {
            get
            {
                // The scale is the reciprocal of M11. Setting 2 stores 0.5 in M11 and M22, and
                // reading then gives 1 / 0.5 = 2. A value of 0 stores infinity, because float
                // division does not throw.
                return 1.0f / Camera.M11;
            }
            set
            {
                Matrix matrix = this.Camera;
                matrix.M11 = 1.0f / value;
                matrix.M22 = 1.0f / value;
                this.Camera = matrix;
            }
        }

        /// <summary>
        /// カメラ位置設定
        /// </summary>
        public Matrix Camera
        {
            get
            {
                // Without a component manager, either before Initialize or after CleanUp, the
                // getter returns the identity (a zero translation) and the setter does nothing.
                if (componentManager != null)
                {
                    return componentManager.Device.Camera;
                }
                else
                {
                    Matrix matrix = Matrix.Translation(0, 0, 0);
                    return matrix;
                }
            }
            set
            {
                if (componentManager != null)
                {
                    componentManager.Device.Camera = value;
                }
            }
        }

        /// <summary>
        /// カメラ位置逆行列取得
        /// </summary>
        public Matrix InverseCamera
        {
            get
            {
                if (componentManager != null)
                {
                    // Comes from the device and has the same identity fallback as Camera.
                    return componentManager.Device.InverseCamera;
                }
                else
                {
                    Matrix matrix = Matrix.Translation(0, 0, 0);
                    return matrix;
                }
            }
        }

        /// <summary>
        /// ゲームレンダリングビューのリスト
        /// </summary>
        internal Hashtable GameRenderingViews
        {
            get
            {
                return gameRenderingViews;
            }
        }

        public GameRenderingManager()
        {
            this.sceneViewHash = new Hashtable();
            this.gameRenderingViews = new Hashtable();
        }

        internal bool Initialize(ComponentManager componentManager)
        {
            this.componentManager = componentManager;

            return true;
        }

        /// <summary>
        /// 後処理
        /// </summary>
        internal void CleanUp()
        {
            // Views are deleted before scenes, and componentManager is dropped only afterwards,
            // because each view's Finalize deletes its component views through it.
            DeleteAllRenderView();
            DeleteAllSceneView();
            
            componentManager = null;
        }

        /// <summary>
        /// すべてのシーンを削除する
        /// </summary>
        public void DeleteAllSceneView()
        {
            foreach (DictionaryEntry d in this.SceneViewHash)
            {
                SceneView sceneView = (SceneView)d.Value;
                // Each scene deletes its contents. The hash is cleared once after the loop, since
                // removing entries inside the foreach would break the enumeration.
                sceneView.DeleteAll();
            }
            sceneViewHash.Clear();
        }

        /// <summary>
        /// 指定した RenderingView を削除する
        /// </summary>
        public void DeleteRenderingView(GameRenderingView gameRenderingView)
        {
            if (gameRenderingView != null)
            {
                // BeforeFinalize runs first so the view leaves its layer and the registry, and
                // then Finalize deletes its component views. A null view is ignored.
                gameRenderingView.BeforeFinalize(this);
                gameRenderingView.Finalize(this);
            }
        }
        /// <summary>
        /// すべての GameRenderingView を削除する
        /// </summary>
        public void DeleteAllRenderView()
        {
            // The views are copied into a list first because each deletion removes a view from
            // gameRenderingViews, and changing a Hashtable while enumerating it throws.
            ArrayList deleteList = new ArrayList();

            foreach (DictionaryEntry d in this.gameRenderingViews)
            {
                GameRenderingView g = (GameRenderingView)d.Value;
                deleteList.Add(g);
            }
            
            foreach (GameRenderingView g in deleteList)
            {
                this.DeleteRenderingView(g);
            }
        }

        /// <summary>
        /// シーンを削除する
        /// </summary>
        /// <param name="sceneView">sceneView</param>
        public void DeleteScene(SceneView sceneView)
        {
            // すべてのレンダーを削除して
            if (sceneView != null)
            {
                // Hashtable.Remove below ignores a key that is not present, so deleting a scene
                // that was never registered does not fail.
                sceneView.DeleteAll();

                // マネージャのレンダー列から削除
                this.sceneViewHash.Remove(sceneView);
            }
        }

        /// <summary>
        /// 画面消去
        /// </summary>
        public void Clear()
        {
            this.componentManager.Clear();
        }

        /// <summary>
        /// レンダリング
        /// </summary>
        public void Render(SceneView sceneView)
        {
            if (sceneView != null)
            {
                // The scene renders its views, then the component manager draws, then
                // SetLayerMinus1 is called on the scene. A null scene renders nothing.
                sceneView.Render();
                this.componentManager.Render();
                sceneView.SetLayerMinus1();
            }
        }

        /// <summary>
        /// デバイスから目的のコントロールへレンダ
        /// </summary>
        public void Present(Control control)
        {
            // Copies the device's back buffer to the given control.
            this.componentManager.Device.Present(control);
        }
    }
}
