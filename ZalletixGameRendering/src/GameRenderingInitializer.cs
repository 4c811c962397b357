/*
 * Owns the rendering stack as one instance reached through GetInstance: a D3DDeviceWrapper, the
 * ComponentManager and ComponentFactory built on it, and the GameRenderingManager and
 * GameRenderingFactory built on those. Initialize releases any previous stack, creates all five
 * objects, and wires them bottom-up once the device has started on the given control. Release
 * cleans them up top-down, so each layer is released before the one it depends on. Game code then
 * works through Factory and Manager.
 */
using Zalletix.Rendering.APIWrapper;
using Zalletix.Rendering.ComponentLayer;
using Control = System.Windows.Forms.Control;

namespace Zalletix.GameRendering
{
    /// <summary>
    /// ゲーム用レンダリング初期化
    /// </summary>
    public class GameRenderingInitializer
    {
        private D3DDeviceWrapper device;
        private ComponentFactory componentFactory;
        private ComponentManager componentManager;
        private GameRenderingFactory factory;
        private GameRenderingManager manager;
        private bool initialized;
        /// <summary>
        /// This is the single shared instance, created lazily by GetInstance; the private
        /// constructor keeps other code from making more.
        /// </summary>
        private static GameRenderingInitializer gameRenderingInitializer = null;

        public GameRenderingFactory Factory
        {
            get
            {
                return factory;
            }
        }

        public GameRenderingManager Manager
        {
            get
            {
                return manager;
            }
        }

        public bool Initialized
        {
            get
            {
                return initialized;
            }
        }

        private GameRenderingInitializer()
        {
        }

        /// <summary>
        /// The finalizer also calls Release, so the stack is cleaned up even if Release was never
        /// called.
        /// </summary>
        ~GameRenderingInitializer()
        {
            Release();
        }

        /// <summary>
        /// 初期化する
        /// </summary>
        /// <param name="control">描画先のコントロール</param>
        /// <param name="isWindowMode">ウィンドウモードか</param>
        /// <returns>初期化に成功したか</returns>
        public bool Initialize(Control control, bool isWindowMode)
        {
            // Re-initializing first tears down the previous stack, so calling Initialize twice
            // does not leave two devices.
            Release();

            device = new D3DDeviceWrapper();
            componentManager = new ComponentManager();
            componentFactory = new ComponentFactory();
            manager = new GameRenderingManager();
            factory = new GameRenderingFactory();

            // If the device fails, false is returned and Initialized stays false. The other four
            // objects exist but are not initialized, and a later Release calls CleanUp on them.
            if (!device.Initialize(control, isWindowMode))
            {
                return false;
            }
            // The order follows the dependencies: the component manager needs the device, the
            // component factory needs both, and the game manager and factory need the component
            // layer.
            componentManager.Initialize(device);
            componentFactory.Initialize(device, componentManager);
            manager.Initialize(componentManager);
            factory.Initialize(componentFactory, manager);

            initialized = true;

            return true;
        }

        /// <summary>
        /// 終了する
        /// </summary>
        public void Release()
        {
            // Cleared first, so Initialized reads false throughout the teardown.
            initialized = false;

            // The factory drops its references first. The manager then deletes every view and
            // scene while the component manager still exists, and the device goes last.
            if (factory != null)
            {
                factory.CleanUp();
                factory = null;
            }
            if (manager != null)
            {
                manager.CleanUp();
                manager = null;
            }
            if (componentFactory != null)
            {
                componentFactory.CleanUp();
                componentFactory = null;
            }
            if (componentManager != null)
            {
                componentManager.CleanUp();
                componentManager = null;
            }
            if (device != null)
            {
                device.CleanUp();
                device = null;
            }
        }

        public static GameRenderingInitializer GetInstance()
        {
            if (gameRenderingInitializer == null)
            {
                gameRenderingInitializer = new GameRenderingInitializer();
            }
            return gameRenderingInitializer;
        }
    }
}
