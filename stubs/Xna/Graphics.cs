// Stands in for the XNA Framework 4.0 graphics (device, textures, sprite batch),
// built on Windows Forms and System.Drawing: the back buffer is a bitmap that Present copies onto a control.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework.Graphics
{
    public class GraphicsDevice
    {
        readonly Game game;
        internal Bitmap BackBuffer;

        internal GraphicsDevice(Game game)
        {
            this.game = game;
        }

        /// <summary>
        /// Fills the back buffer, first sizing it to the game window's client area.
        /// </summary>
        public void Clear(Color color)
        {
            System.Drawing.Size size = game.Window != null
                ? new System.Drawing.Size(game.Window.ClientBounds.Width, game.Window.ClientBounds.Height)
                : new System.Drawing.Size(game.graphicsDeviceManager.PreferredBackBufferWidth, game.graphicsDeviceManager.PreferredBackBufferHeight);
            if (BackBuffer == null || BackBuffer.Size != size)
            {
                if (BackBuffer != null)
                    BackBuffer.Dispose();
                BackBuffer = new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
            }
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(BackBuffer))
                graphics.Clear(color.Value);
        }

        /// <summary>
        /// Copies the back buffer onto the control with the given handle, or onto the game window.
        /// </summary>
        public void Present(Rectangle? sourceRectangle, Rectangle? destinationRectangle, IntPtr overrideWindowHandle)
        {
            Mouse.view = overrideWindowHandle != IntPtr.Zero ? overrideWindowHandle : game.Window.Handle;
            Control target = Control.FromHandle(Mouse.view);
            using (System.Drawing.Graphics graphics = target.CreateGraphics())
                graphics.DrawImageUnscaled(BackBuffer, 0, 0);
        }
    }

    public class Texture2D
    {
        internal readonly Bitmap Bitmap;

        Texture2D(Bitmap bitmap)
        {
            Bitmap = bitmap;
            Width = bitmap.Width;
            Height = bitmap.Height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public string Name { get; set; }

        public static Texture2D FromStream(GraphicsDevice graphicsDevice, Stream stream)
        {
            using (Image image = Image.FromStream(stream))
                return new Texture2D(new Bitmap(image));
        }
    }

    [Flags]
    public enum SpriteEffects { None = 0, FlipHorizontally = 1, FlipVertically = 2 }

    public enum SpriteSortMode { Immediate }

    public class BlendState
    {
        public static readonly BlendState AlphaBlend = new BlendState();
    }

    public class SamplerState { }
    public class DepthStencilState { }
    public class RasterizerState { }
    public class Effect { }

    /// <summary>
    /// Draws each sprite at once onto the back buffer, through the matrix given to Begin.
    /// </summary>
    public class SpriteBatch
    {
        readonly GraphicsDevice device;
        System.Drawing.Graphics graphics;
        System.Drawing.Drawing2D.Matrix transform;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            device = graphicsDevice;
        }

        public void Begin(SpriteSortMode sortMode, BlendState blendState, SamplerState samplerState, DepthStencilState depthStencilState, RasterizerState rasterizerState, Effect effect, Matrix transformMatrix)
        {
            graphics = System.Drawing.Graphics.FromImage(device.BackBuffer);
            graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
            graphics.PixelOffsetMode = PixelOffsetMode.Half;
            transform = new System.Drawing.Drawing2D.Matrix(transformMatrix.M11, transformMatrix.M12, transformMatrix.M21, transformMatrix.M22, transformMatrix.M41, transformMatrix.M42);
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            Draw(texture, position, null, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Draws the source cell (the whole texture when null) with its origin at position, scaled, rotated
        /// about that origin and flipped in place. Only white is drawn as the colour: it leaves the texture as it is.
        /// </summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Rectangle source = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            graphics.Transform = transform;
            graphics.TranslateTransform(position.X, position.Y);
            graphics.RotateTransform(rotation * 180f / (float)Math.PI);
            graphics.ScaleTransform(scale, scale);
            graphics.TranslateTransform(-origin.X, -origin.Y);
            graphics.ScaleTransform((effects & SpriteEffects.FlipHorizontally) != 0 ? -1 : 1, (effects & SpriteEffects.FlipVertically) != 0 ? -1 : 1);
            graphics.TranslateTransform((effects & SpriteEffects.FlipHorizontally) != 0 ? -source.Width : 0, (effects & SpriteEffects.FlipVertically) != 0 ? -source.Height : 0);
            graphics.DrawImage(texture.Bitmap, new System.Drawing.Rectangle(0, 0, source.Width, source.Height), source.X, source.Y, source.Width, source.Height, GraphicsUnit.Pixel);
        }

        public void End()
        {
            graphics.Dispose();
            transform.Dispose();
        }
    }
}
