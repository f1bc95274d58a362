/*
 * Gives each test a fresh start and a running editor to drive. EditorState resets the static temp
 * and LevelData state in its constructor and owns a temporary texture folder, which Dispose
 * deletes. Editor subclasses Game1 and counts Update calls. Play runs the game loop on the test
 * thread and the script on a pool thread. Frames, X, MoveTo, Drag and Pixel let the script wait
 * for frames, send xdotool input and read what was drawn, and Ui carries reads and writes over to
 * the form's thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using DrawingColor = System.Drawing.Color;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FoxLevelEditor.Tests
{
    /// <summary>
    /// Starts each test from the editor's state at program start, beside a folder of textures that the test writes.
    /// </summary>
    public abstract class EditorState : IDisposable
    {
        /// <summary>
        /// This is a unique folder under the temp path. It ends with a separator so that Folder +
        /// name + ".png" forms a file path.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts from these reset static
        /// values.
        /// </summary>
        protected EditorState()
        {
            Directory.CreateDirectory(Folder);
            temp.AssetName = temp.listveiwpath = "";
            temp.AssetPicked = temp.changflag = temp.mouseOverGameScreen = false;
            temp.x = temp.y = temp.SelectedLevelNumberShow = 0;
            temp.CurrentLevelNumber = 1;
            temp.SelectedObjectIndex = -1;
            temp.DragOffset = Vector2.Zero;
            temp.CourseTexture = null;
            temp.AssetNameList.Clear();
            temp.LevelList.Clear();
            LevelData.texture = new List<Texture2D>();
            LevelData.position = new List<Vector2>();
            LevelData.effects = new List<SpriteEffects>();
            LevelData.Physics = new List<LevelData.PhysicsMode>();
        }

        /// <summary>
        /// Writes a PNG of one solid colour named name.png into Folder.
        /// </summary>
        protected void WriteTexture(string name, int width, int height, DrawingColor color)
        {
            using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
                    graphics.Clear(color);
                bitmap.Save(Folder + name + ".png", ImageFormat.Png);
            }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// The real editor: Run() on the test's thread while a script drives it from another with xdotool.
    /// </summary>
    sealed class Editor : Game1
    {
        int frames;
        internal FoxLevelEditor Form;

        protected override void Initialize()
        {
            base.Initialize();
            // The form is taken after base.Initialize. Ui and every helper that reads panel1 need
            // it set.
            Form = Application.OpenForms.OfType<FoxLevelEditor>().Last();
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The count is incremented with Interlocked because Frames reads it from the script's
            // thread.
            Interlocked.Increment(ref frames);
        }

        /// <summary>
        /// Run blocks until the game exits, so the script runs on a pool thread. Ten frames pass
        /// first so the form and loop are up. The finally block clears changflag and closes the
        /// form if the script did not, so closing does not ask and Run returns. A script exception
        /// is kept and rethrown after Run ends.
        /// </summary>
        internal void Play(Action script)
        {
            Exception failure = null;
            Task driving = Task.Run(() =>
            {
                try
                {
                    Frames(10);
                    script();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                finally
                {
                    if (!Form.IsDisposed)
                        Ui(() =>
                        {
                            temp.changflag = false;
                            Form.Close();
                        });
                }
            });
            Run();
            driving.Wait();
            if (failure != null)
                throw new Exception("The script failed.", failure);
        }

        /// <summary>
        /// Waits until count more Update calls have run after the call began. It checks every 5 ms
        /// and throws after 60 seconds if the frame count stops rising.
        /// </summary>
        internal void Frames(int count)
        {
            int target = Volatile.Read(ref frames) + count;
            Stopwatch clock = Stopwatch.StartNew();
            while (Volatile.Read(ref frames) < target)
            {
                if (clock.Elapsed.TotalSeconds > 60)
                    throw new TimeoutException("The game loop stopped.");
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// Invoke runs the delegate on the form's thread and waits for its result, so controls and
        /// game state are only touched there.
        /// </summary>
        internal T Ui<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        internal void Ui(Action act)
        {
            Form.Invoke(act);
        }

        /// <summary>
        /// Runs xdotool with the arguments, then lets a few frames pass so that Update sees the change.
        /// </summary>
        internal void X(string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false }))
                process.WaitForExit();
            Frames(3);
        }

        /// <summary>
        /// Moves the mouse to a point of panel1.
        /// </summary>
        internal void MoveTo(int x, int y)
        {
            System.Drawing.Point point = Ui(() => Form.panel1.PointToScreen(new System.Drawing.Point(x, y)));
            X("mousemove " + point.X + " " + point.Y);
        }

        /// <summary>
        /// The mouse passes through the integer midpoint, which gives Update a frame with the
        /// button down partway. For example, (110,110) to (610,210) passes through (360,160).
        /// </summary>
        internal void Drag(int fromX, int fromY, int toX, int toY, string button = "1")
        {
            MoveTo(fromX, fromY);
            X("mousedown " + button);
            MoveTo((fromX + toX) / 2, (fromY + toY) / 2);
            MoveTo(toX, toY);
            X("mouseup " + button);
        }

        internal DrawingColor Pixel(int x, int y)
        {
            // The read runs on the form's thread through Ui.
            return Ui(() => GraphicsDevice.BackBuffer.GetPixel(x, y));
        }
    }
}
