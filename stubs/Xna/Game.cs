// Stands in for the XNA Framework 4.0 (Game, its window and loop, the device manager and game time),
// built on Windows Forms and System.Drawing.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphicsDeviceManager;
        Form form;
        Timer timer;
        Exception failure;

        public Game()
        {
            Content = new ContentManager();
        }

        public ContentManager Content { get; private set; }
        public GraphicsDevice GraphicsDevice { get; internal set; }
        public GameWindow Window { get; private set; }

        /// <summary>
        /// Creates the game window, then runs Update and Draw sixty times a second on this thread until Exit.
        /// The window is not shown: here the game presents into another control, and a window manager would
        /// map a shown window again after Game1 hides it.
        /// </summary>
        public void Run()
        {
            form = new Form { ClientSize = new System.Drawing.Size(graphicsDeviceManager.PreferredBackBufferWidth, graphicsDeviceManager.PreferredBackBufferHeight) };
            Window = new GameWindow(form);
            Mouse.window = form;
            InputMessages input = new InputMessages();
            Application.AddMessageFilter(input);
            Initialize();
            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan last = TimeSpan.Zero;
            timer = new Timer { Interval = 1000 / 60 };
            timer.Tick += delegate
            {
                GameTime gameTime = new GameTime(clock.Elapsed - last);
                last = clock.Elapsed;
                try
                {
                    Update(gameTime);
                    Draw(gameTime);
                }
                catch (Exception e)
                {
                    // An exception from Update or Draw ends the loop and leaves Run wrapped in
                    // InvalidOperationException, whereas XNA lets it leave Run as thrown.
                    failure = e;
                    Exit();
                }
            };
            timer.Start();
            Application.Run();
            Application.RemoveMessageFilter(input);
            UnloadContent();
            if (failure != null)
                throw new InvalidOperationException("The game loop failed.", failure);
        }

        public void Exit()
        {
            timer.Stop();
            form.Close();
            Application.ExitThread();
        }

        protected virtual void Initialize()
        {
            LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }

        public void Dispose()
        {
            if (form != null)
                form.Dispose();
            Mouse.window = null;
        }
    }

    public class GameWindow
    {
        readonly Form form;

        internal GameWindow(Form form)
        {
            this.form = form;
        }

        public IntPtr Handle { get { return form.Handle; } }

        public Rectangle ClientBounds
        {
            get { return new Rectangle(form.Left, form.Top, form.ClientSize.Width, form.ClientSize.Height); }
        }
    }

    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
            game.graphicsDeviceManager = this;
            // The device exists as soon as the manager is built in this stub, while XNA creates it
            // only once Run starts.
            game.GraphicsDevice = new GraphicsDevice(game);
        }

        /// <summary>
        /// Both sizes default to zero in this stub, unlike XNA's 800 by 480, so the game must set
        /// them before Run builds its window.
        /// </summary>
        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool PreferMultiSampling { get; set; }
    }

    public class GameTime
    {
        public GameTime(TimeSpan elapsedGameTime)
        {
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime { get; private set; }
    }

    /// <summary>
    /// Only player one exists here; XNA's PlayerIndex also has Two, Three and Four.
    /// </summary>
    public enum PlayerIndex { One }
}
