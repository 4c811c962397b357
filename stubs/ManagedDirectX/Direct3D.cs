// Stand-in for Managed DirectX 1.1's Microsoft.DirectX.Direct3D (with the Direct3DX Sprite, Font and
// TextureLoader), which no registry serves. It is a device, so it draws nothing; it keeps what the
// code sets and gives back its own buffers, pixels and sizes, and measures text with System.Drawing.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
    [Flags] public enum VertexFormats { Transformed = 0x4, Diffuse = 0x40, Texture1 = 0x100 }
    public enum Usage { None = 0 }
    public enum Pool { Managed = 1, SystemMemory = 2 }
    [Flags] public enum LockFlags { None = 0 }
    public enum Format { A8R8G8B8 = 21 }
    public enum DepthFormat { D24S8 = 75 }
    public enum SwapEffect { Discard = 1 }
    public enum DeviceType { Hardware = 1 }
    [Flags] public enum CreateFlags { SoftwareVertexProcessing = 0x20 }
    [Flags] public enum ClearFlags { Target = 1, ZBuffer = 2, Stencil = 4 }
    public enum PrimitiveType { LineList = 2, TriangleList = 4 }
    public enum RenderStates { ZEnable = 7, AlphaTestEnable = 15, SourceBlend = 19, DestinationBlend = 20, ReferenceAlpha = 24, AlphaFunction = 25, AlphaBlendEnable = 27, BlendOperation = 171, BlendOperationAlpha = 209 }
    public enum Blend { SourceAlpha = 5, InvSourceAlpha = 6 }
    public enum BlendOperation { Add = 1 }
    public enum Compare { Greater = 5 }
    public enum TextureStageStates { ColorOperation = 1, ColorArgument1 = 2, ColorArgument2 = 3, AlphaOperation = 4, AlphaArgument1 = 5, AlphaArgument2 = 6 }
    public enum TextureOperation { Modulate = 4 }
    public enum TextureArgument { Diffuse = 0, TextureColor = 2 }
    public enum FontWeight { Normal = 400 }
    public enum CharacterSet { Default = 1 }
    public enum Precision { Default = 0 }
    public enum FontQuality { Default = 0 }
    public enum PitchAndFamily { DefaultPitch = 0 }
    [Flags] public enum SpriteFlags { SortTexture = 0x4, AlphaBlend = 0x10 }
    [Flags] public enum DrawTextFormat { None = 0 }

    public struct Viewport
    {
        public int Width;
        public int Height;
    }

    public struct DisplayMode
    {
        public Format Format;
    }

    public class AdapterInformation
    {
        public DisplayMode CurrentDisplayMode
        {
            // The format is fixed at A8R8G8B8 here, whereas Direct3D reports the display's current
            // mode.
            get { DisplayMode mode; mode.Format = Format.A8R8G8B8; return mode; }
        }
    }

    public static class Manager
    {
        public static readonly AdapterInformation[] Adapters = { new AdapterInformation() };
    }

    public class PresentParameters
    {
        public bool Windowed;
        public SwapEffect SwapEffect;
        public int BackBufferCount;
        public Format BackBufferFormat;
        public int BackBufferWidth;
        public int BackBufferHeight;
        public bool EnableAutoDepthStencil;
        public DepthFormat AutoDepthStencilFormat;
    }

    /// <summary>
    /// Takes the size of its window, or the back buffer's size where one is given, as its viewport.
    /// </summary>
    public class Device : IDisposable
    {
        private Viewport viewport;

        public Viewport Viewport { get { return viewport; } set { viewport = value; } }
        public VertexFormats VertexFormat { get; set; }

        public Device(int adapter, DeviceType deviceType, IntPtr renderWindowHandle, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            Control control = Control.FromHandle(renderWindowHandle);
            PresentParameters pp = presentationParameters[0];
            viewport.Width = pp.BackBufferWidth > 0 ? pp.BackBufferWidth : (control != null ? control.ClientSize.Width : 0);
            viewport.Height = pp.BackBufferHeight > 0 ? pp.BackBufferHeight : (control != null ? control.ClientSize.Height : 0);
        }

        /// <summary>
        /// Clear, BeginScene, EndScene, the render and texture state setters, DrawPrimitives and
        /// both Present overloads have empty bodies here, so nothing reaches the window, unlike
        /// Direct3D, which renders and presents the scene.
        /// </summary>
        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil) { }
        public void BeginScene() { }
        public void EndScene() { }
        public void SetRenderState(RenderStates state, bool value) { }
        public void SetRenderState(RenderStates state, int value) { }
        public void SetTextureStageState(int stage, TextureStageStates state, int value) { }
        public void SetTexture(int stage, Texture texture) { }
        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { }
        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount) { }
        public void Present() { }
        public void Present(Rectangle sourceRectangle, Control overrideWindow, bool sourceIsDest) { }
        public void Dispose() { }
    }

    public class CustomVertex
    {
        public struct TransformedColoredTextured
        {
            public float X, Y, Z, Rhw;
            public int Color;
            public float Tu, Tv;
        }
    }

    /// <summary>
    /// Lock gives the buffer's own vertex array, so what is written while it is locked stays.
    /// </summary>
    public class VertexBuffer : IDisposable
    {
        private readonly Array vertices;

        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
            vertices = Array.CreateInstance(typeVertexType, numVerts);
        }

        public Array Lock(int offsetToLock, LockFlags flags) { return vertices; }
        public void Unlock() { }
        public void Dispose() { }
    }

    public struct SurfaceDescription
    {
        public int Width;
        public int Height;
    }

    public class Surface
    {
        private readonly SurfaceDescription description;
        internal Surface(SurfaceDescription description) { this.description = description; }
        public SurfaceDescription Description { get { return description; } }
    }

    /// <summary>
    /// LockRectangle gives the texture's own pixel array, made once in the shape first asked for.
    /// </summary>
    public class Texture : IDisposable
    {
        private readonly SurfaceDescription description;
        private Array pixels;

        public Texture(Device device, int width, int height, int numLevels, Usage usage, Format format, Pool pool)
        {
            description.Width = width;
            description.Height = height;
        }

        public Surface GetSurfaceLevel(int level) { return new Surface(description); }
        public SurfaceDescription GetLevelDescription(int level) { return description; }

        public Array LockRectangle(Type typeLock, int level, LockFlags flags, params int[] ranks)
        {
            if (pixels == null)
                pixels = Array.CreateInstance(typeLock, ranks);
            return pixels;
        }

        public void UnlockRectangle(int level) { }
        public void Dispose() { }
    }

    public static class TextureLoader
    {
        /// <summary>
        /// A texture of the picture's size; its pixels are not read, since nothing is drawn.
        /// </summary>
        public static Texture FromFile(Device device, string srcFile)
        {
            using (Image image = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(srcFile))))
                return new Texture(device, image.Width, image.Height, 1, Usage.None, Format.A8R8G8B8, Pool.Managed);
        }
    }

    public class Sprite : IDisposable
    {
        public Sprite(Device device) { }
        public void Begin(SpriteFlags flags) { }
        public void End() { }
        public void Dispose() { }
    }

    public struct FontDescription
    {
        public int Height;
        public int Width;
    }

    /// <summary>
    /// Measures with a System.Drawing font of the same face and pixel height; draws nothing.
    /// </summary>
    public class Font : IDisposable
    {
        private readonly FontDescription description;
        private readonly System.Drawing.Font measuringFont;

        public FontDescription Description { get { return description; } }

        public Font(Device device, int height, int width, FontWeight weight, int miplevels, bool italic, CharacterSet charset, Precision outputPrecision, FontQuality quality, PitchAndFamily pitchFamily, string faceName)
        {
            description.Height = height;
            description.Width = width;
            measuringFont = new System.Drawing.Font(faceName, height, GraphicsUnit.Pixel);
        }

        public Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format, int color)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                SizeF size = graphics.MeasureString(text, measuringFont, PointF.Empty, StringFormat.GenericTypographic);
                return new Rectangle(0, 0, (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
            }
        }

        /// <summary>
        /// Draws nothing and always returns 0 here, unlike Direct3DX, whose DrawText returns the
        /// height of the drawn text.
        /// </summary>
        public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, int color) { return 0; }

        public void Dispose() { measuringFont.Dispose(); }
    }
}
