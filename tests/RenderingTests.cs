using System.Windows.Forms;
using Xunit;
using Zalletix.GameRendering;
using Zalletix.Rendering.APIWrapper;

namespace Zalletix.Tests
{
    public class RenderingTests
    {
        static GameRenderingInitializer Initialize(Panel panel)
        {
            panel.Size = new System.Drawing.Size(640, 480);
            GameRenderingInitializer initializer = GameRenderingInitializer.GetInstance();
            Assert.True(initializer.Initialize(panel, true));
            return initializer;
        }

        [Fact]
        public void ASceneWithASelectWindowRendersAndPresents()
        {
            using (Panel panel = new Panel())
            {
                GameRenderingInitializer initializer = Initialize(panel);
                SceneView scene = initializer.Factory.CreateSceneView();
                LayerView layer = scene.AddLayer();
                SelectWindowView select = initializer.Factory.CreateSelectWindowView("missing.bmp", true, 3);
                select.Rect = new System.Drawing.Rectangle(50, 280, 250, 150);
                select.SetOption(0, "one", -1);
                select.SetOption(1, "two", -1);
                select.SetOption(2, "three", -1);
                layer.AddGameRenderingView(select);

                initializer.Manager.Clear();
                initializer.Manager.Render(scene);
                initializer.Manager.Present(panel);
                Assert.Equal(640, initializer.Manager.Width);

                select.Next();
                select.Next();
                Assert.Equal(2, select.CurrentIndex);
                select.Next();
                Assert.Equal(0, select.CurrentIndex);
                select.Previous();
                Assert.Equal(2, select.CurrentIndex);
                initializer.Release();
            }
        }

        [Fact]
        public void ATextIsWrappedByItsMeasuredWidth()
        {
            using (Panel panel = new Panel())
            {
                GameRenderingInitializer initializer = Initialize(panel);
                TextViewWrapper text = initializer.Factory.CreateTextViewWrapper();
                string words = "The quick brown fox jumps over the lazy dog again and again";

                D3DTextData wide = text.DrawText(0, 0, 2000, 100, words, -1);
                D3DTextData narrow = text.DrawText(0, 0, 120, 400, words, -1);

                Assert.Equal(words + "\n", wide.Text);
                string[] lines = narrow.Text.TrimEnd('\n').Split('\n');
                Assert.True(lines.Length > 2);
                Assert.Equal(words, string.Concat(lines));
                initializer.Release();
            }
        }
    }
}
