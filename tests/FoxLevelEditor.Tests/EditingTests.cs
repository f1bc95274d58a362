/*
 * Drives the running editor through X mouse and key events to check its editing and navigation
 * jobs. Each test writes textures, starts an Editor, and runs a script through Play on a second
 * thread. The script sends input with Pick, Hold, Drag and MoveTo, then checks the shared static
 * state in LevelData and temp, the form's labels or back-buffer pixels. The state is read right
 * after each input because every X call waits three frames before it returns.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace FoxLevelEditor.Tests
{
    /// <summary>
    /// The editing jobs in the running editor, under real X input.
    /// </summary>
    public class EditingTests : EditorState
    {
        /// <summary>
        /// Clicks a row of the textures list. The row's bounds are read on the form's thread
        /// through Ui and turned into a screen point five pixels in from the row's left edge and
        /// halfway down it. xdotool then moves the mouse there and clicks button 1.
        /// </summary>
        void Pick(Editor editor, int index)
        {
            System.Drawing.Point point = editor.Ui(() =>
            {
                System.Drawing.Rectangle bounds = editor.Form.TexturesListView.Items[index].Bounds;
                return editor.Form.TexturesListView.PointToScreen(new System.Drawing.Point(bounds.X + 5, bounds.Y + bounds.Height / 2));
            });
            editor.X("mousemove " + point.X + " " + point.Y + " click 1");
        }

        /// <summary>
        /// Holds the given keys down while act runs. The keys are released in finally, so a failed
        /// assertion inside act does not leave them pressed for the steps that follow.
        /// </summary>
        void Hold(Editor editor, string keys, System.Action act)
        {
            editor.X("keydown " + keys);
            try
            {
                act();
            }
            finally
            {
                editor.X("keyup " + keys);
            }
        }

        [Fact]
        public void PlaceMoveCopyDeleteTagAndUndo()
        {
            // The assertions below show the list's order: index 0 holds bkgsky and index 1 holds
            // brick.
            WriteTexture("brick", 32, 32, System.Drawing.Color.Red);
            WriteTexture("bkgsky", 32, 32, System.Drawing.Color.Blue);
            WriteTexture("z", 32, 32, System.Drawing.Color.Green);
            using (Editor editor = new Editor())
            editor.Play(() =>
            {
                editor.Ui(() => editor.Form.OpenAssets(Folder.TrimEnd('/')));
                Pick(editor, 2);
                // A press and release at one point places one object of the picked texture at that
                // point. Here it lands at (700,100).
                editor.Drag(700, 100, 700, 100);
                // Pressing p and r drops the picked asset (checked at 83–84), so the clicks that
                // follow act on placed objects rather than placing new ones.
                Hold(editor, "p r", () => { });
                // With c held, the drag copies the object under the press and leaves the copy at
                // (750,100). With d held, the next click deletes that copy.
                Hold(editor, "c", () => editor.Drag(710, 110, 760, 110));
                Hold(editor, "d", () => editor.Drag(760, 110, 760, 110));
                // A plain drag moves the object by the mouse's offset: (700,100) plus (10,0) gives
                // (710,100).
                editor.Drag(710, 110, 720, 110);
                Assert.Equal(new[] { new Vector2(710, 100) }, LevelData.position);
                Hold(editor, "d", () => editor.Drag(720, 110, 720, 110));
                Assert.Empty(LevelData.position);
                Pick(editor, 1);
                // A drag with a texture picked fills a grid from the press point in steps of the
                // texture's size, 32 here. The x values 100, 132 and 164 fit within 170, and the y
                // values 100 and 132 fit within 140, so six objects are placed.
                editor.Drag(100, 100, 170, 140);
                Assert.Equal(new[] { new Vector2(100, 100), new Vector2(132, 100), new Vector2(164, 100), new Vector2(100, 132), new Vector2(132, 132), new Vector2(164, 132) }, LevelData.position);
                Assert.All(LevelData.texture, texture => Assert.Equal("brick", texture.Name));
                Assert.All(LevelData.effects, effect => Assert.Equal(SpriteEffects.None, effect));
                Assert.All(LevelData.Physics, physics => Assert.Equal(LevelData.PhysicsMode.Static, physics));

                // Each flip button places one object whose effect is i+1. That gives
                // FlipHorizontally (1), then FlipVertically (2), then both flags (3).
                RadioButton[] buttons = { editor.Form.HorizonalBut, editor.Form.VerticalBut, editor.Form.HorizvertBut };
                for (int i = 0; i < buttons.Length; i++)
                {
                    editor.Ui(() => buttons[i].Checked = true);
                    editor.Drag(300 + 40 * i, 300, 300 + 40 * i, 300);
                    Assert.Equal((SpriteEffects)(i + 1), LevelData.effects.Last());
                }
                editor.Ui(() => editor.Form.RandomRBtn.Checked = true);
                // The drag places two objects at x 300 and 332, at indices 9 and 10. Each gets a
                // random effect.
                editor.Drag(300, 400, 340, 400);
                Assert.NotEqual(LevelData.effects[9], LevelData.effects[10]);
                editor.Ui(() => editor.Form.Nonebut.Checked = true);
                Pick(editor, 0);
                editor.Drag(500, 100, 500, 100);
                // Index 0 (bkgsky) adds a twelfth object at (500,100).
                Assert.Equal(12, LevelData.texture.Count);
                Assert.Equal(12, LevelData.effects.Count);

                Hold(editor, "p r", () => { });
                Assert.Null(temp.CourseTexture);
                Assert.Equal("", temp.AssetName);

                // The press at (110,110) hits object 0 at (100,100). The drag moves it by
                // (500,100) to (600,200).
                editor.Drag(110, 110, 610, 210);
                Assert.Equal(new Vector2(600, 200), LevelData.position[0]);

                // The copy of object 1 at (132,100) goes to (132,500) and is added at index 12.
                // The original stays in place.
                Hold(editor, "c", () => editor.Drag(142, 110, 142, 510));
                Assert.Equal(new Vector2(132, 100), LevelData.position[1]);
                Assert.Equal(new Vector2(132, 500), LevelData.position[12]);

                // The first press deletes the object at (164,100), going from 13 objects to 12.
                // The count stays 12 after the second press, so the bkgsky object is left in place
                // and shifts from index 11 to 10.
                Hold(editor, "d", () => editor.Drag(174, 110, 174, 110));
                Hold(editor, "d", () => editor.Drag(510, 110, 510, 110));
                Assert.Equal(12, LevelData.position.Count);
                Assert.DoesNotContain(new Vector2(164, 100), LevelData.position);
                Assert.Equal("bkgsky", LevelData.texture[10].Name);

                // Right-clicking (button 3) with d, f or s held sets object 0's physics mode. The
                // pixel at (607,207) then shows the Dynamic or Static overlay, or the plain red of
                // the brick for Free.
                Hold(editor, "d", () => editor.Drag(610, 210, 610, 210, "3"));
                Assert.Equal(LevelData.PhysicsMode.Dynamic, LevelData.Physics[0]);
                Assert.Equal(editor.Dynamictx.Bitmap.GetPixel(0, 0), editor.Pixel(607, 207));
                Hold(editor, "f", () => editor.Drag(610, 210, 610, 210, "3"));
                Assert.Equal(LevelData.PhysicsMode.Free, LevelData.Physics[0]);
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), editor.Pixel(607, 207).ToArgb());
                Hold(editor, "s", () => editor.Drag(610, 210, 610, 210, "3"));
                Assert.Equal(LevelData.PhysicsMode.Static, LevelData.Physics[0]);
                Assert.Equal(editor.Statictx.Bitmap.GetPixel(0, 0), editor.Pixel(607, 207));

                // Ctrl+Z pressed while button 1 is down over the copy at (132,500) undoes the last
                // addition. The three lists drop from 12 to 11 entries together.
                editor.MoveTo(142, 510);
                editor.X("mousedown 1");
                Hold(editor, "ctrl z", () => { });
                editor.X("mouseup 1");
                Assert.Equal(11, LevelData.texture.Count);
                Assert.Equal(11, LevelData.effects.Count);
                Assert.Equal(11, LevelData.Physics.Count);
                Assert.DoesNotContain(new Vector2(132, 500), LevelData.position);
            });
        }

        [Fact]
        public void CameraAxisLockLevelKeysAndLeavingAsksFirst()
        {
            WriteTexture("brick", 32, 32, System.Drawing.Color.Red);
            using (Editor editor = new Editor())
            editor.Play(() =>
            {
                // The game window's client area has to cover panel1 exactly. Only then do panel
                // coordinates, mouse positions and pixel reads all share one frame of reference.
                Assert.Equal(editor.Ui(() => new[] { editor.Form.panel1.PointToScreen(System.Drawing.Point.Empty).X, editor.Form.panel1.PointToScreen(System.Drawing.Point.Empty).Y, editor.Form.panel1.Width, editor.Form.panel1.Height }),
                    editor.Ui(() => new[] { editor.Window.ClientBounds.X, editor.Window.ClientBounds.Y, editor.Window.ClientBounds.Width, editor.Window.ClientBounds.Height }));
                Assert.Equal(System.Drawing.Color.CornflowerBlue.ToArgb(), editor.Pixel(903, 300).ToArgb());

                editor.MoveTo(400, 300);
                // Arrow keys move the camera while held. Five frames of Left Up must raise both
                // temp.x and temp.y to at least 10, and thirty frames of Right Down must push them
                // to -10 or below.
                Hold(editor, "Left Up", () => editor.Frames(5));
                Assert.True(temp.x >= 10 && temp.y >= 10);
                Hold(editor, "Right Down", () => editor.Frames(30));
                Assert.True(temp.x <= -10 && temp.y <= -10);
                // The label shows the camera as the negated temp.x and temp.y.
                Assert.Equal("Mouse:[ 400 , 300 ] >-< Camera:[ " + -temp.x + " , " + -temp.y + " ]", editor.Ui(() => editor.Form.MousPosLbl.Text));
                Hold(editor, "c r", () => { });
                Assert.Equal(0, temp.x + temp.y);

                // Range(300, 400) covers x from 300 to 699 along row 300. While x is held, no
                // grid-line colour may appear there; after release, some must.
                Hold(editor, "x", () => Assert.Equal(0, Enumerable.Range(300, 400).Count(x => editor.Pixel(x, 300) == editor.GridLine.Bitmap.GetPixel(0, 0))));
                Assert.NotEqual(0, Enumerable.Range(300, 400).Count(x => editor.Pixel(x, 300) == editor.GridLine.Bitmap.GetPixel(0, 0)));

                // Holding ctrl keeps the mouse's y at 300 while it moves, and holding shift then
                // keeps its x at 450.
                Hold(editor, "ctrl", () => editor.MoveTo(450, 380));
                Assert.Equal(new[] { 450, 300 }, editor.Ui(() => new[] { Mouse.GetState().X, Mouse.GetState().Y }));
                Hold(editor, "shift", () => editor.MoveTo(500, 350));
                Assert.Equal(new[] { 450, 350 }, editor.Ui(() => new[] { Mouse.GetState().X, Mouse.GetState().Y }));

                // Once an asset is picked, putting the mouse 10 pixels from an edge scrolls the
                // camera. The sign of the change is +1 at the left and top edges and -1 at the
                // right and bottom.
                editor.Ui(() => { temp.AssetName = Folder + "brick.png"; temp.AssetPicked = true; });
                editor.Frames(3);
                int width = editor.Ui(() => editor.Form.panel1.Width), height = editor.Ui(() => editor.Form.panel1.Height);
                int[][] edges = { new[] { 10, 300, 1, 0 }, new[] { width - 10, 300, -1, 0 }, new[] { 400, 10, 0, 1 }, new[] { 400, height - 10, 0, -1 } };
                foreach (int[] edge in edges)
                {
                    int x = temp.x, y = temp.y;
                    editor.MoveTo(edge[0], edge[1]);
                    Assert.Equal(new[] { edge[2], edge[3] }, new[] { System.Math.Sign(temp.x - x), System.Math.Sign(temp.y - y) });
                }

                // With a second level added, l with Prior or Next steps between the levels. A
                // second press at either end shows the refusal text instead.
                editor.Ui(() => editor.Form.AddLevelButton_Click(null, null));
                string[] texts = { "Level Count = 2 this Level Number = 2", "Don't Move UP ", "Level Count = 2 this Level Number = 1", "Don't Move Down" };
                string[] keys = { "Prior", "Prior", "Next", "Next" };
                for (int i = 0; i < texts.Length; i++)
                {
                    Hold(editor, "l " + keys[i], () => { });
                    Assert.Equal(texts[i], editor.Ui(() => editor.Form.toolStripStatusLabel.Text));
                }

                // With changflag set, closing asks first. BeginInvoke returns at once, so this
                // thread can find the question form and answer it with Return while the form's
                // thread waits. Invoke would block until the dialog closed.
                editor.Ui(() => temp.changflag = true);
                editor.Form.BeginInvoke((System.Action)editor.Form.Close);
                editor.Frames(10);
                System.Drawing.Rectangle question = editor.Ui(() => Application.OpenForms.Cast<Form>().Single(form => form != editor.Form).Bounds);
                System.Diagnostics.Process.Start("xdotool", "mousemove " + (question.X + question.Width / 2) + " " + (question.Y + question.Height / 2) + " key Return").WaitForExit();
                Assert.True(System.Threading.SpinWait.SpinUntil(() => editor.Form.IsDisposed, 60000));
            });
        }
    }
}
