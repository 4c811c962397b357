/*
 * Drives the rendering layer through a WinForms panel sized 640 by 480 and checks its results.
 * Each test gets an initializer from Initialize, builds views through its Factory, and then either
 * reads public properties or reaches private fields with GameFolder.Field. It then asserts on
 * selection wrap-around, text wrapping, which layer cells list a view, and how the component layer
 * clips and renders. A test that reaches its end calls Release before the panel is disposed.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using Zalletix.GameRendering;
using Zalletix.Rendering.APIWrapper;
using Zalletix.Rendering.ComponentLayer;

namespace Zalletix.Tests
{
    public class RenderingTests
    {
        /// <summary>
        /// Sets the panel size before initializing, so the Manager.Width of 640 checked later comes
        /// from here. The Assert.True stops the test at this point if initialization fails, instead
        /// of in a later factory call.
        /// </summary>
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
                // The window is built with three options, set below as indexes 0 to 2.
                SelectWindowView select = initializer.Factory.CreateSelectWindowView("missing.bmp", true, 3);
                select.Rect = new System.Drawing.Rectangle(50, 280, 250, 150);
                select.SetOption(0, "one", -1);
                select.SetOption(1, "two", -1);
                select.SetOption(2, "three", -1);
                layer.AddGameRenderingView(select);

                // Clear, Render and Present draw one frame onto the panel in that order. Only the
                // absence of an exception and the width are checked.
                initializer.Manager.Clear();
                initializer.Manager.Render(scene);
                initializer.Manager.Present(panel);
                Assert.Equal(640, initializer.Manager.Width);

                // The index starts at 0, so two Next calls reach 2. A third wraps to 0, and
                // Previous from 0 wraps back to 2, the last of the three options.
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

                // At 2000 wide the sentence fits on one line, so the text is returned with a
                // single trailing newline. At 120 wide it must break into more than two lines.
                D3DTextData wide = text.DrawText(0, 0, 2000, 100, words, -1);
                D3DTextData narrow = text.DrawText(0, 0, 120, 400, words, -1);

                Assert.Equal(words + "\n", wide.Text);
                // The trailing newline is trimmed first, so Split does not yield an empty last
                // entry. Joining the lines must give back the words exactly, which means wrapping
                // only inserts newlines and drops no spaces or letters.
                string[] lines = narrow.Text.TrimEnd('\n').Split('\n');
                Assert.True(lines.Length > 2);
                Assert.Equal(words, string.Concat(lines));

                // A box a few lines high takes only the lines that its height holds.
                string tenLines = "1\n2\n3\n4\n5\n6\n7\n8\n9\n10";
                // A box 2000 high holds all ten lines. At 60 high the count depends on the font's
                // line height, so only a range of at least one and fewer than ten is asserted.
                Assert.Equal(10, text.DrawableTextLineCount(0, 0, 200, 2000, tenLines, -1));
                Assert.InRange(text.DrawableTextLineCount(0, 0, 200, 60, tenLines, -1), 1, 9);
                initializer.Release();
            }
        }

        /// <summary>
        /// Reads the layer's private tableMap, a list of rows of Hashtables. Adding the count
        /// before the modulo lets -1 name the last row or column; for example, with 4 rows, y = -1
        /// gives row 3.
        /// </summary>
        static Hashtable Cell(LayerView layer, int x, int y)
        {
            ArrayList table = (ArrayList)GameFolder.Field(layer, "tableMap");
            ArrayList row = (ArrayList)table[(y + table.Count) % table.Count];
            return (Hashtable)row[(x + row.Count) % row.Count];
        }

        [Fact]
        public void ViewsStandInTheCellsOfTheirPlaceAcrossTheWrapAndKeepItWhenScaled()
        {
            using (Panel panel = new Panel())
            {
                GameRenderingInitializer initializer = Initialize(panel);
                SceneView scene = initializer.Factory.CreateSceneView();
                LayerView layer = scene.AddLayer();
                CharacterView view = initializer.Factory.CreateCharacterView("missing.bmp", true, 1);
                view.AddFrameRectangle(0, new Rectangle(0, 0, 32, 48));
                layer.AddGameRenderingView(view);

                // Moved away and back, a character leaves the cells it has left.
                view.DestinationPoint = new Point(600, 600);
                view.DestinationPoint = new Point(10, 10);
                // The test expects the point 600,600 to fall in cell 2,2. After the move back,
                // that cell must no longer list the view, while cell 0,0 does.
                Assert.False(Cell(layer, 2, 2).Contains(view));
                Assert.True(Cell(layer, 0, 0).Contains(view));

                // In the layer's last cell, it is shown by a camera just left of and above the
                // origin, which sees that cell across the wrap.
                view.DestinationPoint = new Point(20440, 15300);
                // The view's first animation is hidden first, so Visible being true after Render
                // shows that the render at camera -100,-100 turned it back on.
                AnimationView animation = (AnimationView)((ArrayList)GameFolder.Field(view, "animations"))[0];
                animation.Visible = false;
                initializer.Manager.CameraPosition = new Point(-100, -100);
                initializer.Manager.Render(scene);
                Assert.True(animation.Visible);

                // A scaled image stays where it is, and a zero scale can be set again.
                ImageViewWrapper image = initializer.Factory.CreateImageViewWrapper("missing.bmp", false);
                image.Position = new Point(100, 50);
                image.ScaleX = 2;
                image.ScaleY = 3;
                // ScaleX goes 2, then 0, then 4. Setting it again after zero must take, ScaleY
                // keeps its 3, and Position stays at 100,50 through all of it.
                image.ScaleX = 0;
                image.ScaleX = 4;
                Assert.Equal(new Point(100, 50), image.Position);
                Assert.Equal(4f, image.ScaleX);
                Assert.Equal(3f, image.ScaleY);
                initializer.Release();
            }
        }

        [Fact]
        public void TheComponentLayerDrawsWhatItIsGivenWithinItsBounds()
        {
            using (Panel panel = new Panel())
            {
                GameRenderingInitializer initializer = Initialize(panel);
                ComponentFactory components = initializer.Factory.ComponentFactory;
                D3DDeviceWrapper device = components.Device;
                // The component manager is read from a private field of the rendering manager
                // through GameFolder.Field.
                ComponentManager manager = (ComponentManager)GameFolder.Field(initializer.Manager, "componentManager");

                // A region larger than the texture is copied as far as the texture reaches.
                D3DTextureWrapper texture = device.GetTextureWrapper("small", 32, 32);
                using (Bitmap bitmap = new Bitmap(64, 64))
                {
                    // The texture is 32 by 32 but the region is 64 by 64. Both CopyFromBitmap
                    // overloads are expected to complete without an exception.
                    texture.CopyFromBitmap(bitmap, new Rectangle(0, 0, 64, 64));
                    texture.CopyFromBitmap(bitmap, new Rectangle(0, 0, 64, 64), true);
                }

                // A source that starts left of the image is drawn from its left edge, as wide as
                // what is left of it.
                DividedTextureMesh mesh = device.CreateDividedTextureMesh("missing.bmp", false);
                // The source runs from x = -300 to x = 16. Clipped at the image's left edge it
                // becomes 0 to 16, so exactly one draw parameter with a 16 by 16 source is stored
                // in the first list.
                mesh.AddDrawRequest(new Rectangle(-300, 0, 316, 16), new Point(0, 0), 0, -1);
                DrawParameter piece = (DrawParameter)Assert.Single((ArrayList)((ArrayList)GameFolder.Field(mesh, "drawParameterListList"))[0]);
                Assert.Equal(new Rectangle(0, 0, 16, 16), piece.SourceRectangle);

                // A mesh on a higher layer given a new image, and an animation with no frame yet,
                // render.
                mesh.LayerIndex = 2;
                mesh.SetTexture("other.bmp", false);
                mesh.AddDrawRequest(new Rectangle(0, 0, 16, 16), new Point(0, 0), 0, -1);
                components.CreateAnimationView("missing.bmp", false);
                // This render covers the mesh moved to layer 2 with its new texture and request,
                // and the animation view that has no frame rectangle.
                manager.Render();

                // A camera moved keeps the views to draw, and its inverse follows it.
                manager.SetCamera(new Microsoft.DirectX.Vector2(30, 40));
                Assert.NotEmpty(manager.RenderViewHash);
                // In a DirectX matrix M41 holds the x translation, so the inverse of a camera at x
                // = 30 carries -30.
                Assert.Equal(-30f, device.InverseCamera.M41);
                initializer.Release();
            }
        }
    }
}
