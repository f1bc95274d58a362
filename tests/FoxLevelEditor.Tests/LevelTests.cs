/*
 * Checks the editor's parts directly, without X input. One test stores a level and loads it back.
 * Others cover sprite-sheet animation, the camera matrix, listing and picking textures from a
 * folder, switching levels, and saving and opening a pack. The last parses pack files. Place fills
 * the four LevelData lists the editor keeps side by side, Load builds named textures from the PNGs
 * that WriteTexture puts in Folder, and the tests check both the static temp state and the form's
 * controls.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using DrawingColor = System.Drawing.Color;

namespace FoxLevelEditor.Tests
{
    public class LevelTests : EditorState
    {
        /// <summary>
        /// The texture's Name is set to the file name without extension. Stored levels refer to
        /// textures by this Name, as the &lt;Name&gt;brick&lt;/Name&gt; element in the level text
        /// shows.
        /// </summary>
        Texture2D Load(Game1 game, string name)
        {
            using (Stream stream = File.OpenRead(Folder + name + ".png"))
            {
                Texture2D texture = Texture2D.FromStream(game.GraphicsDevice, stream);
                texture.Name = name;
                return texture;
            }
        }

        /// <summary>
        /// Adds one entry to each of the four lists, so the same index describes one object in all
        /// of them.
        /// </summary>
        void Place(Texture2D texture, int x, int y, SpriteEffects effect, LevelData.PhysicsMode physics)
        {
            LevelData.texture.Add(texture);
            LevelData.position.Add(new Vector2(x, y));
            LevelData.effects.Add(effect);
            LevelData.Physics.Add(physics);
        }

        [Fact]
        public void StoredLevelLoadsBackWithTheSameObjects()
        {
            WriteTexture("brick", 32, 32, DrawingColor.Red);
            WriteTexture("grass", 16, 8, DrawingColor.Green);
            Game1 game = new Game1();
            // The folder is set so that loading the level can find the textures by name.
            temp.listveiwpath = Folder;
            Place(Load(game, "brick"), 10, 20, SpriteEffects.None, LevelData.PhysicsMode.Static);
            Place(Load(game, "grass"), -30, 40, SpriteEffects.FlipHorizontally | SpriteEffects.FlipVertically, LevelData.PhysicsMode.Dynamic);
            Place(Load(game, "brick"), 50, 60, SpriteEffects.FlipHorizontally, LevelData.PhysicsMode.Free);
            Place(Load(game, "grass"), 70, 80, SpriteEffects.FlipVertically, LevelData.PhysicsMode.Static);
            // An empty slot 0 and CurrentLevelNumber 0 make AddToLevelList store the placed
            // objects as the first level's text.
            temp.LevelList.Add("");
            temp.CurrentLevelNumber = 0;
            temp.AddToLevelList();
            LevelData.texture.Clear();
            LevelData.position.Clear();
            LevelData.effects.Clear();
            LevelData.Physics.Clear();

            // This rebuilds all four lists from the level text. The next line opens brick.png with
            // FileShare.None, so loading must leave no handle open on the file.
            game.LevelTexturetable(temp.LevelList[0]);
            File.Open(Folder + "brick.png", FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

            Assert.Equal(new[] { "brick", "grass", "brick", "grass" }, LevelData.texture.Select(t => t.Name));
            Assert.Equal(new[] { 32, 16, 32, 16 }, LevelData.texture.Select(t => t.Width));
            Assert.Equal(new[] { new Vector2(10, 20), new Vector2(-30, 40), new Vector2(50, 60), new Vector2(70, 80) }, LevelData.position);
            Assert.Equal(new[] { SpriteEffects.None, SpriteEffects.FlipHorizontally | SpriteEffects.FlipVertically, SpriteEffects.FlipHorizontally, SpriteEffects.FlipVertically }, LevelData.effects.ToArray());
            Assert.Equal(new[] { LevelData.PhysicsMode.Static, LevelData.PhysicsMode.Dynamic, LevelData.PhysicsMode.Free, LevelData.PhysicsMode.Static }, LevelData.Physics.ToArray());
        }

        [Fact]
        public void AnimationAdvancesWithGameTimeWrapsAndDrawsTheCurrentCellCentred()
        {
            // This draws four 10×10 cells on a 30×30 sheet: red at (0,0), lime at (15,0), blue at
            // (0,20) and yellow at (15,20).
            using (System.Drawing.Bitmap sheet = new System.Drawing.Bitmap(30, 30))
            {
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(sheet))
                {
                    graphics.FillRectangle(System.Drawing.Brushes.Red, 0, 0, 10, 10);
                    graphics.FillRectangle(System.Drawing.Brushes.Lime, 15, 0, 10, 10);
                    graphics.FillRectangle(System.Drawing.Brushes.Blue, 0, 20, 10, 10);
                    graphics.FillRectangle(System.Drawing.Brushes.Yellow, 15, 20, 10, 10);
                }
                sheet.Save(Folder + "sheet.png", System.Drawing.Imaging.ImageFormat.Png);
            }
            Game1 game = new Game1();
            SpriteBatch batch = new SpriteBatch(game.GraphicsDevice);
            AnimateTexture animation = new AnimateTexture();
            animation.LoadSprite(Load(game, "sheet"), 50, 50, 3, 10, 10, 5, 10, 10);
            // Updates the animation to the given time and draws it on a cornflower-blue clear. It
            // then checks that (44,44) is still background and returns the colour at (46,54),
            // which lies inside the drawn cell.
            Func<double, DrawingColor> drawnAfter = seconds =>
            {
                animation.Update(new GameTime(TimeSpan.FromSeconds(seconds)));
                game.GraphicsDevice.Clear(Color.CornflowerBlue);
                batch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, Camera.CameraMatrix(0, 0, 1));
                animation.Draw(batch);
                batch.End();
                Assert.Equal(System.Drawing.Color.CornflowerBlue.ToArgb(), game.GraphicsDevice.BackBuffer.GetPixel(44, 44).ToArgb());
                return game.GraphicsDevice.BackBuffer.GetPixel(46, 54);
            };

            // The cells are expected red, lime, then blue. The fourth call wraps back to red, and
            // yellow never appears.
            Assert.Equal(DrawingColor.Red.ToArgb(), drawnAfter(0.05).ToArgb());
            Assert.Equal(DrawingColor.Lime.ToArgb(), drawnAfter(0.06).ToArgb());
            Assert.Equal(DrawingColor.Blue.ToArgb(), drawnAfter(0.1).ToArgb());
            Assert.Equal(DrawingColor.Red.ToArgb(), drawnAfter(0.1).ToArgb());
        }

        [Fact]
        public void CameraMatrixTranslatesThenScalesThenRotates()
        {
            // The translation is scaled: (10,20) × 2 gives (20,40), so the translation is applied
            // before the scale.
            Matrix plain = Camera.CameraMatrix(10, 20, 2);
            Assert.Equal(new[] { 2f, 0f, 0f, 2f, 20f, 40f }, new[] { plain.M11, plain.M12, plain.M21, plain.M22, plain.M41, plain.M42 });

            // Rotating 90° after scaling turns (20,40) into (20·0 − 40·1, 20·1 + 40·0) = (−40,20),
            // and the scale rows into (0,2) and (−2,0). The values are compared to 4 decimal
            // places because cos 90° in float is not exactly 0.
            Matrix turned = Camera.CameraMatrix(10, 20, 2, MathHelper.ToRadians(90));
            float[] expected = { 0f, 2f, -2f, 0f, -40f, 20f };
            float[] actual = { turned.M11, turned.M12, turned.M21, turned.M22, turned.M41, turned.M42 };
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], actual[i], 4);
        }

        [Fact]
        public void OpeningAnAssetFolderListsItsTexturesAndClickingOnePicksIt()
        {
            WriteTexture("brick", 32, 32, DrawingColor.Red);
            WriteTexture("grass", 16, 8, DrawingColor.Green);
            File.WriteAllText(Folder + "notes.txt", "not a texture");
            FoxLevelEditor form = new FoxLevelEditor();

            // The folder is passed without its trailing separator, and listveiwpath gets it back.
            // Only the PNGs are listed, without extensions, and notes.txt is skipped.
            form.OpenAssets(Folder.TrimEnd(Path.DirectorySeparatorChar));
            Assert.NotEqual(IntPtr.Zero, form.TexturesListView.Handle); // Mono's ListView selects only once its window exists
            form.TexturesListView.Items[1].Selected = true;
            // Clicking the selected row stores that texture's full path and marks the asset as
            // picked.
            form.TexturesListView_Click(form.TexturesListView, EventArgs.Empty);

            Assert.Equal(Folder, temp.listveiwpath);
            Assert.Equal(new[] { "brick", "grass" }, temp.AssetNameList);
            Assert.Equal(new[] { "brick", "grass" }, form.TexturesListView.Items.Cast<System.Windows.Forms.ListViewItem>().Select(item => item.Text));
            Assert.Equal(Folder + "grass.png", temp.AssetName);
            Assert.True(temp.AssetPicked);
        }

        [Fact]
        public void SwitchingToAnAddedLevelStoresTheShownOne()
        {
            WriteTexture("brick", 32, 32, DrawingColor.Red);
            FoxLevelEditor form = new FoxLevelEditor();
            // Level slot 0 is current, holding one brick at (10,20).
            temp.CurrentLevelNumber = 0;
            Place(Load(new Game1(), "brick"), 10, 20, SpriteEffects.None, LevelData.PhysicsMode.Static);

            // Selecting the added second level stores the shown objects as level 1's text in
            // LevelList[0]. The new level stays an empty string, and SelectedLevelNumberShow
            // becomes the zero-based index 1.
            form.AddLevelButton_Click(null, EventArgs.Empty);
            form.LevelListBox.SelectedIndex = 1;
            form.LevelListBox_Click(form.LevelListBox, EventArgs.Empty);

            Assert.Equal(new[] { "Level 1", "Level 2" }, form.LevelListBox.Items.Cast<string>());
            Assert.Equal(new[] { "<Level1><Name>brick</Name><PositionX>10</PositionX><PositionY>20</PositionY><Effect>None</Effect><PhysicMode>Static</PhysicMode></Level1>", "" }, temp.LevelList);
            Assert.Equal(1, temp.SelectedLevelNumberShow);
        }

        [Fact]
        public void SavedPackOpensWithTheSameLevelsNamesAndFolder()
        {
            WriteTexture("brick", 32, 32, DrawingColor.Red);
            WriteTexture("grass", 16, 8, DrawingColor.Green);
            FoxLevelEditor form = new FoxLevelEditor();
            form.OpenAssets(Folder.TrimEnd(Path.DirectorySeparatorChar));
            temp.CurrentLevelNumber = 0;
            Place(Load(new Game1(), "grass"), 5, 6, SpriteEffects.FlipVertically, LevelData.PhysicsMode.Free);
            form.AddLevelButton_Click(null, EventArgs.Empty);
            temp.changflag = true;

            // The pack is saved under .xml but reopened as pack.FoxPack, so SavePack is expected
            // to write with that extension. The state is cleared and SelectedLevelNumberShow set
            // to 1 before opening, so every value checked afterwards must come from the file.
            form.SavePack(Folder + "pack.xml");
            string level = temp.LevelList[0];
            temp.AssetNameList.Clear();
            temp.LevelList.Clear();
            temp.listveiwpath = "";
            temp.SelectedLevelNumberShow = 1;
            FoxLevelEditor reopened = new FoxLevelEditor();
            reopened.OpenPack(Folder + "pack.FoxPack");

            Assert.False(temp.changflag);
            Assert.Equal(new[] { "brick", "grass" }, temp.AssetNameList);
            Assert.Equal(Folder, temp.listveiwpath);
            // The empty second level comes back as <Level2></Level2>.
            Assert.Equal(new[] { level, "<Level2></Level2>" }, temp.LevelList);
            Assert.Equal(0, temp.SelectedLevelNumberShow);
            Assert.Equal(2, reopened.TexturesListView.Items.Count);
            Assert.Equal(2, reopened.LevelListBox.Items.Count);
        }

        [Fact]
        public void LoadPackReadsNamesBetweenDashesTheFolderAndLevelsNumberedFromOne()
        {
            // Writes the text as ASCII with each byte XORed with 0xFF, the encoding LoadPack is
            // expected to read.
            Action<string> writePack = text => File.WriteAllBytes(Folder + "test.FoxPack", Encoding.ASCII.GetBytes(text).Select(b => (byte)(b ^ 0xFF)).ToArray());

            // Names sit between dashes and the folder between # marks, followed by the levels.
            // Level3 is missing, so only Level1 and Level2 are read and Level4 is not.
            // CurrentLevelNumber becomes 1.
            writePack("-a-bb-#/some/dir/#<Level1><Name>a</Name></Level1><Level2></Level2><Level4></Level4>");
            new LevelData().LoadPack(Folder + "test.FoxPack");
            Assert.Equal(new[] { "a", "bb" }, temp.AssetNameList);
            Assert.Equal("/some/dir/", temp.listveiwpath);
            Assert.Equal(new[] { "<Level1><Name>a</Name></Level1>", "<Level2></Level2>" }, temp.LevelList);
            Assert.Equal(1, temp.CurrentLevelNumber);

            // A pack with no dashes gives an empty name list. The lists are replaced rather than
            // added to, so only this one level remains.
            writePack("#other#<Level1></Level1>");
            new LevelData().LoadPack(Folder + "test.FoxPack");
            Assert.Empty(temp.AssetNameList);
            Assert.Equal("other", temp.listveiwpath);
            Assert.Equal(new[] { "<Level1></Level1>" }, temp.LevelList);
        }
    }
}
