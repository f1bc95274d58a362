/*
 * An XNA-based level editor whose Update loop turns mouse and keyboard input into edits on the
 * four parallel lists in LevelData (texture, position, effects, Physics) and whose Draw renders
 * those lists into a panel of a separate Windows Forms editor window. The XNA window itself is
 * kept hidden and positioned over that panel. Levels arrive as XML strings in temp.LevelList, and
 * a level is rebuilt whenever temp.SelectedLevelNumberShow differs from temp.CurrentLevelNumber.
 * Screen mouse coordinates are turned into level coordinates throughout by subtracting the camera
 * offset temp.x and temp.y. Every edit that adds, removes or changes an object also sets
 * temp.changflag.
 */
using System;
using System.Linq;
using System.Xml; 
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Keys = Microsoft.Xna.Framework.Input.Keys;
using ButtonState = Microsoft.Xna.Framework.Input.ButtonState;

namespace FoxLevelEditor
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        TextureBox txbox;
        /// <summary>
        /// The game's own window form, which Initialize keeps hidden, borderless and fully
        /// transparent while sizing and placing it over MForm.panel1.
        /// </summary>
        System.Windows.Forms.Form gform;
        /// <summary>
        /// The visible editor form; its panel1 is the surface Draw presents into, and its radio
        /// buttons choose the flip effect for placed tiles.
        /// </summary>
        FoxLevelEditor MForm;
        public Texture2D tex, grid, Cursor, Statictx, Dynamictx, GridLine, GridSide;
        /// <summary>
        /// Keyboard and mouse state from the end of the previous Update, compared with the current
        /// state so hotkeys and clicks fire once per press instead of every frame.
        /// </summary>
        KeyboardState PrevKey;
        MouseState prevbutton;
        int tempIndex = 0;
        int tx = 0;
        int ty = 0;
        System.Drawing.Point temppos;
        /// <summary>
        /// Screen position where a left press began while an asset was chosen; on release it walks
        /// across the dragged rectangle one tile at a time.
        /// </summary>
        int xStart = 0;
        int yStart = 0;
        /// <summary>
        /// Scale passed to the camera matrix: Update sets it to 0.35 while X is held and Draw
        /// resets it to 1 afterwards, so it only zooms out for frames with X down.
        /// </summary>
        float zoom = 1f;
        /// <summary>
        /// rand is the last random flip choice from 1 to 4, and randTemp is the one before it, used
        /// to avoid picking the same flip twice in a row; rand starts at 0, which matches no case.
        /// </summary>
        int rand = 0, randTemp = 1;
        /// <summary>
        /// Mouse position saved on frames where neither LeftControl nor LeftShift is held, used by
        /// Draw to lock one mouse axis while one of them is down.
        /// </summary>
        int YPos = Mouse.GetState().Y, XPos = Mouse.GetState().X; 

        /// <summary>
        /// Requests a 1024 by 720 multisampled back buffer and sets the content root used by
        /// LoadContent.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = 1024;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferMultiSampling = true;
            txbox = new TextureBox();
        }

       
        /// <summary>
        /// Calls base.Initialize first, which in XNA runs LoadContent, then creates the level lists
        /// and wires the hidden game window to the editor form.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();     
            // The four lists are parallel: entry i of each describes the same object, so every add
            // or remove in this class touches all four together.
            LevelData.texture = new List<Texture2D>();
            LevelData.position = new List<Vector2>();
            LevelData.effects = new List<SpriteEffects>();
            LevelData.Physics = new List<LevelData.PhysicsMode>();
            // Obtains the Windows Forms form behind the XNA window so it can be hidden; the Shown
            // handler hides it again should it be shown later.
            gform = Control.FromHandle(Window.Handle) as System.Windows.Forms.Form;
            gform.Shown += gform_Shown;
            gform.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            gform.Hide();
            gform.Opacity = 0;
            // The editor form's events keep the hidden game window matched to panel1 and end the
            // game when the editor's handle is destroyed.
            MForm = new FoxLevelEditor();   
            MForm.HandleDestroyed += new System.EventHandler(MForm_HandleDestroyed);
            MForm.SizeChanged += new System.EventHandler(MForm_SizeChanged);
            MForm.LocationChanged += new System.EventHandler(MForm_LocationChanged);
            MForm.Show();
            graphics.PreferredBackBufferWidth = 1024;
            // The back buffer height is matched to the editor panel's height at startup.
            graphics.PreferredBackBufferHeight = MForm.panel1.Height;
        }

        /// <summary>
        /// Closing the editor destroys its handle, which ends the XNA game loop.
        /// </summary>
        private void MForm_HandleDestroyed(object sender, EventArgs e)
        {
            Exit();

        }
        /// <summary>
        /// Resizes the game window to the panel, then repositions it, because a resize can also
        /// move the panel's screen position.
        /// </summary>
        private void MForm_SizeChanged(object sender, EventArgs e)
        {
            gform.Size = MForm.panel1.Size;
            MForm_LocationChanged(sender, e);
        }

        /// <summary>
        /// Places the game window's top-left corner at the screen position of panel1's top-left
        /// corner.
        /// </summary>
        void MForm_LocationChanged(object sender, EventArgs e)
        {
            gform.Location = MForm.panel1.PointToScreen(new System.Drawing.Point(0, 0));
        }

        /// <summary>
        /// Hides whichever form raised Shown, keeping the XNA window out of sight.
        /// </summary>
        void gform_Shown(object sender, EventArgs e)
        {
            ((System.Windows.Forms.Form)sender).Hide();
        }

       
        /// <summary>
        /// Loads the editor's own sprites: the cursor, the Static and Dynamic markers drawn over
        /// tagged objects, and the grid line sprites.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Cursor = Content.Load<Texture2D>("Editorcursor");
            Statictx = Content.Load<Texture2D>("Static");
            Dynamictx = Content.Load<Texture2D>("Dynamic");
            GridLine = Content.Load<Texture2D>("Gline");
            GridSide = Content.Load<Texture2D>("Gside");
        }
    
        #region load Level structure
        /// <summary>
        /// Loads a PNG from disk rather than through the content pipeline; the file opened is
        /// temp.AssetName, and Name is used only when temp.AssetName is empty, so callers clear
        /// temp.AssetName first when they want Name loaded. With no graphics device it returns
        /// null, and the texture is also stored in the public tex field.
        /// </summary>
        public Texture2D loadTexture(string Name)
        {
            if (temp.AssetName == "")
                temp.AssetName = Name;
            if (GraphicsDevice != null)
            using (Stream stream = File.OpenRead(temp.AssetName))
                return tex = Texture2D.FromStream(GraphicsDevice, stream);
            return null;
        }

        /// <summary>
        /// Parses a level XML string and appends its objects to the LevelData lists. The root's
        /// children are read in records of five consecutive nodes: texture name, X, Y, flip effect
        /// text and physics mode text. For example, children "rock", "64", "128", "FlipVertically",
        /// "Static" add one rock at (64,128), flipped vertically, tagged Static.
        /// </summary>
        public void LevelTexturetable(string Leveldata)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Leveldata);
            XmlNode nodes = doc.DocumentElement;
            XmlNodeList xlist = nodes.ChildNodes;
            // The child count is expected to be a multiple of five; a partial final record would
            // index past the end of xlist.
            for (int i = 0; i < nodes.ChildNodes.Count; i += 5)
            {
                // Clearing AssetName makes loadTexture open the path built from temp.listveiwpath
                // and the record's name instead of the currently chosen asset.
                temp.AssetName = "";
                LevelData.texture.Add(loadTexture(temp.listveiwpath + xlist[i].InnerText + ".png"));
                // The texture's Name is set to the bare record name; the "bkg" prefix checks in
                // Update read this name.
                LevelData.texture[LevelData.texture.Count - 1].Name = xlist[i].InnerText;
                // X and Y go through int.Parse, so they have to be whole numbers.
                LevelData.position.Add(new Vector2(int.Parse(xlist[i + 1].InnerText), int.Parse(xlist[i + 2].InnerText)));
                // The effect text has to be one of these four strings exactly; any other text adds
                // no entry, and effects would then be shorter than the other lists.
                switch (xlist[i + 3].InnerText)
                {
                    case "None":
                        LevelData.effects.Add(SpriteEffects.None);
                        break;
                    case "FlipHorizontally":
                        LevelData.effects.Add(SpriteEffects.FlipHorizontally);
                        break;
                    case "FlipVertically":
                        LevelData.effects.Add(SpriteEffects.FlipVertically);
                        break;
                    case "FlipHorizontally, FlipVertically":
                        LevelData.effects.Add(SpriteEffects.FlipHorizontally | SpriteEffects.FlipVertically);
                        break;
                }
                // Likewise the physics text has to be Free, Static or Dynamic for Physics to gain
                // an entry.
                switch (xlist[i + 4].InnerText)
                {
                    case "Free":
                        LevelData.Physics.Add(LevelData.PhysicsMode.Free);
                        break;
                    case "Static":
                        LevelData.Physics.Add(LevelData.PhysicsMode.Static);
                        break;
                    case "Dynamic":
                        LevelData.Physics.Add(LevelData.PhysicsMode.Dynamic);
                        break;
                }
            }
        }
        #endregion
       
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Each frame handles, in order: edge scrolling and arrow-key panning, loading a newly
        /// selected level, hotkeys, delete, physics tagging, select and drag, copy, tile placement
        /// and asset pickup, then saves the input state for next frame's edge checks.
        /// </summary>
        protected override void Update(GameTime gameTime)

        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                this.Exit();
            #region Drag to screen Function
            // When the mouse is flagged as over the game screen while an asset is held, coming
            // within 30 pixels of an edge pans the camera and shifts the mouse by the same amount
            // so the cursor stays over the same level position; the flag is then cleared.
            if (temp.mouseOverGameScreen)
            {
                // Near the left or top edge the shift is half a texture dimension; near the right
                // or bottom edge it is a full one. With a 64-pixel-wide texture, the left edge
                // pans by 32 and the right edge by 64.
                if (Mouse.GetState().X < 30 && temp.CourseTexture != null)
                {
                    temp.x += temp.CourseTexture.Width / 2;
                    int x = Mouse.GetState().X + temp.CourseTexture.Width / 2;
                    Mouse.SetPosition(x, Mouse.GetState().Y);
                }
                else if (Mouse.GetState().X > Window.ClientBounds.Width - 30 && temp.CourseTexture != null)
                {
                    temp.x -= temp.CourseTexture.Width;
                    int x = Mouse.GetState().X - temp.CourseTexture.Width;
                    Mouse.SetPosition(x, Mouse.GetState().Y);
                }
                if (Mouse.GetState().Y > Window.ClientBounds.Height - 30 && temp.CourseTexture != null)
                {
                    temp.y -= temp.CourseTexture.Height;
                    int y = Mouse.GetState().Y - temp.CourseTexture.Height;
                    Mouse.SetPosition(Mouse.GetState().X, y);
                }
                else if (Mouse.GetState().Y < 30 && temp.CourseTexture != null)
                {
                    temp.y += temp.CourseTexture.Height / 2;
                    int y = Mouse.GetState().Y + temp.CourseTexture.Height / 2;
                    Mouse.SetPosition(Mouse.GetState().X, y);
                }
                temp.mouseOverGameScreen = false;
            }
            // Arrow keys pan 2 pixels per frame; Left raises temp.x, and the status label shows
            // the camera as the negated offset.
            if (Keyboard.GetState().IsKeyDown(Keys.Left))
            {

                temp.x += 2;
            }
            else if (Keyboard.GetState().IsKeyDown(Keys.Right))
            {
                temp.x -= 2;
            }
            if (Keyboard.GetState().IsKeyDown(Keys.Down))
            {
                temp.y -= 2;
            }
            else if (Keyboard.GetState().IsKeyDown(Keys.Up))
            {

                temp.y += 2;
            }
            #endregion

            #region Level Listview Select

            // Rebuilds the lists from the selected level's XML only when the selection changed and
            // is in range; setting CurrentLevelNumber afterwards stops the rebuild from repeating
            // every frame.
            if (temp.LevelList.Count > 0 && temp.LevelList.Count > temp.SelectedLevelNumberShow && temp.CurrentLevelNumber != temp.SelectedLevelNumberShow)
            {
                MForm.toolStripStatusLabel.Text = "Level Count = " + temp.LevelList.Count + " this Level Number = " + (temp.SelectedLevelNumberShow + 1);
                LevelData.texture.Clear();
                LevelData.position.Clear();
                LevelData.Physics.Clear();
                LevelData.effects.Clear();
                // An empty level string leaves the cleared lists empty.
                if (temp.LevelList[temp.SelectedLevelNumberShow] != "")
                {
                    LevelTexturetable(temp.LevelList[temp.SelectedLevelNumberShow]);
                }
                // Clears the chosen asset so it does not override the paths LevelTexturetable
                // builds for later loads.
                temp.AssetName = "";
                temp.CurrentLevelNumber = temp.SelectedLevelNumberShow;
            }
            #endregion

            #region Hotkey
            // L with a fresh PageUp press moves to the next level: temp.AddToLevelList runs before
            // the lists are cleared, and the raised SelectedLevelNumberShow triggers the reload
            // block on the next Update.
            if (Keyboard.GetState().IsKeyDown(Keys.L) && Keyboard.GetState().IsKeyDown(Keys.PageUp) && PrevKey.IsKeyUp(Keys.PageUp))//Level Level Number UP
            {
                if (temp.LevelList.Count > temp.SelectedLevelNumberShow + 1)
                {
                    temp.AddToLevelList();      
                    LevelData.texture.Clear();
                    LevelData.position.Clear();
                    LevelData.Physics.Clear();
                    LevelData.effects.Clear();
                    temp.SelectedLevelNumberShow++;
                 
                }
                else 
                    MForm.toolStripStatusLabel.Text = "Don't Move UP " ;
            }
            // L with a fresh PageDown press moves to the previous level the same way, refused at
            // index 0.
            if (Keyboard.GetState().IsKeyDown(Keys.L) && Keyboard.GetState().IsKeyDown(Keys.PageDown) && PrevKey.IsKeyUp(Keys.PageDown))//Level Level Number DOWN
            {
                if (0 <= temp.SelectedLevelNumberShow - 1)
                {
                    temp.AddToLevelList();
                    LevelData.texture.Clear();
                    LevelData.position.Clear();
                    LevelData.Physics.Clear();
                    LevelData.effects.Clear();
                    temp.SelectedLevelNumberShow--;
                 
                }
                else 
                    MForm.toolStripStatusLabel.Text = "Don't Move Down"; 
            }
            // C with R snaps the camera offset back to the origin.
            if (Keyboard.GetState().IsKeyDown(Keys.C) && Keyboard.GetState().IsKeyDown(Keys.R))//Set Camera Position 0,0
            {
                temp.x = 0;
                temp.y = 0;
            }
            // P with R drops the held asset so clicks select objects again instead of placing
            // tiles.
            if (Keyboard.GetState().IsKeyDown(Keys.P) && Keyboard.GetState().IsKeyDown(Keys.R))//Deselect Texture
            {
                temp.CourseTexture = null;
                temp.AssetName = "";
            }
            // Ctrl+Z removes the most recently appended object from all four lists; a held Z does
            // not repeat because the previous frame's Z state is checked.
            if(Keyboard.GetState().IsKeyDown(Keys.LeftControl)&& Keyboard.GetState().IsKeyDown(Keys.Z)&& !PrevKey.IsKeyDown(Keys.Z))// Undo
            {
                if (LevelData.texture.Count > 0 && LevelData.position.Count > 0)
                {
                    temp.changflag = true;
                    LevelData.position.RemoveAt(LevelData.position.Count - 1);
                    LevelData.texture.RemoveAt(LevelData.texture.Count - 1);
                    LevelData.effects.RemoveAt(LevelData.effects.Count - 1);
                    LevelData.Physics.RemoveAt(LevelData.Physics.Count - 1);
                    // If the removed object was the selected one, the selection is cleared so the
                    // drag code does not index past the shortened list.
                    if (temp.SelectedObjectIndex == LevelData.position.Count) temp.SelectedObjectIndex = -1;
                }
            }
            #endregion 

            #region delete Object
            // D with a fresh left click deletes the topmost object under the cursor. Scanning from
            // the last index down finds the object drawn last, which appears on top.
            if (Keyboard.GetState().IsKeyDown(Keys.D)&& Mouse.GetState().LeftButton == ButtonState.Pressed && prevbutton.LeftButton == ButtonState.Released)
            {
                MouseState ms=Mouse.GetState();
                for (int i = LevelData.position.Count()-1; i >= 0; i--)
                {
                    if (ms.X - temp.x >= LevelData.position[i].X &&
                        ms.X - temp.x <= LevelData.position[i].X + LevelData.texture[i].Width &&
                        ms.Y - temp.y >= LevelData.position[i].Y &&
                        ms.Y - temp.y <= LevelData.position[i].Y + LevelData.texture[i].Height)
                    {
                        // Objects whose texture name starts with "bkg" are passed over by delete,
                        // select and copy; the scan continues to objects underneath.
                        if (!LevelData.texture[i].Name.StartsWith("bkg"))
                        {
                            temp.changflag = true;
                            LevelData.texture.RemoveAt(i);
                            LevelData.position.RemoveAt(i);
                            LevelData.effects.RemoveAt(i);
                            LevelData.Physics.RemoveAt(i);
                            break;
                        }
                    }
                }
            }
            #endregion
            #region Set Tag Function
            // Right click with S, D or F tags the topmost object under the cursor as Static,
            // Dynamic or Free. These checks ignore the "bkg" prefix.
            if (Mouse.GetState().RightButton == ButtonState.Pressed && prevbutton.RightButton == ButtonState.Released && Keyboard.GetState().IsKeyDown(Keys.S))
            {
                MouseState ms = Mouse.GetState();
                for (int i = LevelData.position.Count() - 1; i >= 0; i--)
                {
                    if (ms.X - temp.x >= LevelData.position[i].X &&
                        ms.X - temp.x <= LevelData.position[i].X + LevelData.texture[i].Width &&
                        ms.Y - temp.y >= LevelData.position[i].Y &&
                        ms.Y - temp.y <= LevelData.position[i].Y + LevelData.texture[i].Height)
                    {
                        temp.changflag = true;
                        LevelData.Physics[i] = LevelData.PhysicsMode.Static;
                        break;
                    }
                }
            }
            if (Mouse.GetState().RightButton == ButtonState.Pressed && prevbutton.RightButton == ButtonState.Released && Keyboard.GetState().IsKeyDown(Keys.D))
            {
                MouseState ms = Mouse.GetState();
                for (int i = LevelData.position.Count() - 1; i >= 0; i--)
                {
                    if (ms.X - temp.x >= LevelData.position[i].X &&
                        ms.X - temp.x <= LevelData.position[i].X + LevelData.texture[i].Width &&
                        ms.Y - temp.y >= LevelData.position[i].Y &&
                        ms.Y - temp.y <= LevelData.position[i].Y + LevelData.texture[i].Height)
                    {
                        temp.changflag = true;
                        LevelData.Physics[i] = LevelData.PhysicsMode.Dynamic;
                        break;
                    }
                }
            }
            if (Mouse.GetState().RightButton == ButtonState.Pressed && prevbutton.RightButton == ButtonState.Released && Keyboard.GetState().IsKeyDown(Keys.F))
            {
                MouseState ms = Mouse.GetState();
                for (int i = LevelData.position.Count() - 1; i >= 0; i--)
                {
                    if (ms.X - temp.x >= LevelData.position[i].X &&
                        ms.X - temp.x <= LevelData.position[i].X + LevelData.texture[i].Width &&
                        ms.Y - temp.y >= LevelData.position[i].Y &&
                        ms.Y - temp.y <= LevelData.position[i].Y + LevelData.texture[i].Height)
                    {
                        temp.changflag = true;
                        LevelData.Physics[i] = LevelData.PhysicsMode.Free;
                        break;
                    }
                }
            }
            #endregion
            #region SelectedObject & Move Function
            // A fresh left click picks the topmost non-"bkg" object under the cursor for dragging,
            // only when no drag is active and no asset is held.
            if (Mouse.GetState().LeftButton == ButtonState.Pressed & prevbutton.LeftButton == ButtonState.Released)
            {
                MouseState ms = Mouse.GetState();
                temp.SelectedObjectIndex = -1;
                for (int i = LevelData.position.Count() - 1; i >= 0; i--)
                {
                    if (temp.DragOffset == Vector2.Zero &&
                        temp.CourseTexture == null &&
                        ms.X - temp.x >= LevelData.position[i].X &&
                        ms.X - temp.x <= LevelData.position[i].X + LevelData.texture[i].Width &&
                        ms.Y - temp.y >= LevelData.position[i].Y &&
                        ms.Y - temp.y <= LevelData.position[i].Y + LevelData.texture[i].Height)
                    {
                        if (!LevelData.texture[i].Name.StartsWith("bkg"))
                        {
                            // DragOffset is the grab point relative to the object's corner. An
                            // object at (100,50) clicked at level point (110,60) gets offset
                            // (10,10); moving the mouse to (200,80) places it at (190,70), keeping
                            // the grab point under the cursor.
                            temp.DragOffset = new Vector2(ms.X - temp.x, ms.Y - temp.y) - LevelData.position[i];
                            temp.SelectedObjectIndex = i;
                            break;
                        }
                    }
                    else temp.SelectedObjectIndex = -1;
                }
            }
            // While the button stays down, the selected object follows the mouse every frame;
            // releasing resets DragOffset so the next click can select again.
            if (Mouse.GetState().LeftButton == ButtonState.Pressed)
            {
                MouseState ms = Mouse.GetState();
                if (temp.SelectedObjectIndex != -1)
                {
                    temp.changflag = true;
                    LevelData.position[temp.SelectedObjectIndex] = new Vector2(ms.X - temp.x, ms.Y - temp.y) - temp.DragOffset;
                }
            }
            else if (Mouse.GetState().LeftButton == ButtonState.Released)
            {
                temp.DragOffset = Vector2.Zero;
            }
            #endregion
            #region Copy
            // C with a fresh left click appends a copy of the topmost non-"bkg" object at the same
            // position and selects it. The drag offset computed for the original fits the copy
            // too, so holding the button drags the copy away.
            if (Keyboard.GetState().IsKeyDown(Keys.C) && Mouse.GetState().LeftButton == ButtonState.Pressed && prevbutton.LeftButton == ButtonState.Released)
            {
                MouseState ms = Mouse.GetState();
                for (int i = LevelData.position.Count() - 1; i >= 0; i--)
                {
                    if (temp.CourseTexture == null &&
                        ms.X - temp.x >= LevelData.position[i].X &&
                        ms.X - temp.x <= LevelData.position[i].X + LevelData.texture[i].Width &&
                        ms.Y - temp.y >= LevelData.position[i].Y &&
                        ms.Y - temp.y <= LevelData.position[i].Y + LevelData.texture[i].Height)
                    {
                        if (!LevelData.texture[i].Name.StartsWith("bkg"))
                        {
                            LevelData.texture.Add(LevelData.texture[i]);
                            LevelData.position.Add(LevelData.position[i]);
                            LevelData.effects.Add(LevelData.effects[i]);
                            LevelData.Physics.Add(LevelData.Physics[i]);
                            temp.SelectedObjectIndex = LevelData.position.Count() - 1;
                            break;
                        }
                    }
                }
            }
            #endregion
            #region Add Object to Screen
            // With an asset chosen, a left press records where a tile-fill drag starts.
            if (temp.AssetName != "" && Mouse.GetState().LeftButton == ButtonState.Pressed && prevbutton.LeftButton == ButtonState.Released)
            {
                xStart = Mouse.GetState().X;
                yStart = Mouse.GetState().Y;
            }
            // On release, the dragged rectangle is filled with copies of the held texture, one per
            // texture-sized cell, stepping from the start point toward the release point.
            if (temp.CourseTexture != null && temp.AssetName != "" && Mouse.GetState().LeftButton == ButtonState.Released && prevbutton.LeftButton == ButtonState.Pressed)
            {

                // Integer division truncates the cell counts and negatives are flipped, then one
                // is added by the loops. Dragging 100 pixels right with a 32-pixel texture gives
                // 3, so four columns; dragging 100 pixels left gives four columns stepping
                // leftward.
                int width = Mouse.GetState().X - xStart;
                int height = Mouse.GetState().Y - yStart;
                int x = width / temp.CourseTexture.Width;
                int y = height / temp.CourseTexture.Height;
                if (x < 0) x *= -1;
                if (y < 0) y *= -1;
                int rowStart = xStart;
                for (int j = 0; j < y + 1; j++)
                {
                    for (int k = 0; k < x + 1; k++)
                    {
                        temp.changflag = true;
                        // Positions are stored in level coordinates by subtracting the camera
                        // offset.
                        LevelData.position.Add(new Vector2(xStart - temp.x, yStart - temp.y));
                        // Because temp.AssetName is non-empty here, loadTexture opens
                        // temp.AssetName and loads a separate texture for each tile; only the Name
                        // uses the argument.
                        LevelData.texture.Add(loadTexture(Path.GetFileNameWithoutExtension(temp.AssetName)));
                        LevelData.texture[LevelData.texture.Count - 1].Name = Path.GetFileNameWithoutExtension(temp.AssetName);
                        LevelData.Physics.Add(LevelData.PhysicsMode.Static);
                        if (MForm.Nonebut.Checked)
                        {
                            LevelData.effects.Add(SpriteEffects.None);
                        }
                        else if (MForm.HorizonalBut.Checked)
                        {
                            LevelData.effects.Add(SpriteEffects.FlipHorizontally);
                        }
                        else if (MForm.VerticalBut.Checked)
                        {
                            LevelData.effects.Add(SpriteEffects.FlipVertically);
                        }
                        else if (MForm.HorizvertBut.Checked)
                        {
                            LevelData.effects.Add(SpriteEffects.FlipVertically | SpriteEffects.FlipHorizontally);
                        }
                        else if (MForm.RandomRBtn.Checked)
                        {
                            // The random mode draws 1 to 4 and redraws until it differs from the
                            // previous choice, so two consecutive tiles never get the same flip
                            // from this mode.
                            Random r = new Random(DateTime.Now.Second * DateTime.Now.Millisecond);
                            do
                            { 
                                rand = r.Next(1, 5);
                               }
                            while (randTemp == rand);
                           
                            switch (rand)
                            {
                                case 1:
                                    LevelData.effects.Add(SpriteEffects.FlipVertically);
                                    break;
                                case 2:
                                    LevelData.effects.Add(SpriteEffects.FlipHorizontally);
                                    break;
                                case 3:
                                    LevelData.effects.Add(SpriteEffects.None);
                                    break;
                                case 4:
                                    LevelData.effects.Add(SpriteEffects.FlipHorizontally | SpriteEffects.FlipVertically);
                                    break;
                               }
                            randTemp = rand;
                        }
                        // Columns step toward the release point's X; after each row, yStart steps
                        // toward the release Y and xStart returns to the row's first column.
                        if (xStart <= Mouse.GetState().X)
                            xStart += temp.CourseTexture.Width;
                        else
                            xStart -= temp.CourseTexture.Width;
                    }                    
                    if (yStart <= Mouse.GetState().Y)
                        yStart += temp.CourseTexture.Height;
                    else
                        yStart -= temp.CourseTexture.Height;
                    xStart = rowStart;
                }
            }

            // When an asset has just been picked, its texture becomes the held one used for
            // previews, edge scrolling and tile sizes; the flag is cleared so this load happens
            // once per pick.
            if (temp.AssetName != "" && temp.AssetPicked == true)
            {
                temp.CourseTexture = loadTexture(temp.AssetName);
                temp.AssetPicked = false;
            }
            #endregion
            MForm.MousPosLbl.Text = "Mouse:[ " + Mouse.GetState().X + " , " + Mouse.GetState().Y + " ] >-< Camera:[ " + temp.x * -1 + " , " + temp.y * -1 + " ]";
            // Saving input state here, after every edge check above, is what makes the next
            // frame's "fresh press" tests work.
            prevbutton = Mouse.GetState();
            PrevKey = Keyboard.GetState();
            if (Keyboard.GetState().IsKeyDown(Keys.X))
            {
                zoom = 0.35f;
            }
            
            base.Update(gameTime);
        }
        
        /// <summary>
        /// Renders all level objects with their flips and physics markers, then the held-asset
        /// preview, the grid and the cursor, then presents the frame into the editor panel.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            

            // Immediate sort mode draws sprites in call order, so later objects cover earlier
            // ones, matching the top-down hit tests in Update.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, Camera.CameraMatrix(temp.x, temp.y,zoom));            

            for (int i = 0; i < LevelData.texture.Count; i++)
            {
                spriteBatch.Draw(LevelData.texture[i], LevelData.position[i], null, Color.White, 0f, Vector2.Zero, 1, LevelData.effects[i], 0f);

                // Static and Dynamic objects get a marker 5 pixels inside their corner; Free
                // objects get none.
                if (LevelData.Physics[i] == LevelData.PhysicsMode.Static)
                {
                    spriteBatch.Draw(Statictx, LevelData.position[i] + new Vector2(5, 5), Color.White);
                }
                else if (LevelData.Physics[i] == LevelData.PhysicsMode.Dynamic)
                {
                    spriteBatch.Draw(Dynamictx, LevelData.position[i] + new Vector2(5, 5), Color.White);
                }                
            }
            // Holding LeftControl pins the mouse Y, and holding LeftShift pins the X, to the
            // position saved on the last frame where neither key was held, for drawing straight
            // lines of tiles.
            if (Keyboard.GetState().IsKeyDown(Keys.LeftControl))
            {
                Mouse.SetPosition(Mouse.GetState().X, YPos);
            }
            else if (Keyboard.GetState().IsKeyDown(Keys.LeftShift))
            {
                Mouse.SetPosition(XPos, Mouse.GetState().Y);
            }
            if (Keyboard.GetState().IsKeyUp(Keys.LeftShift) && Keyboard.GetState().IsKeyUp(Keys.LeftControl))
            {
                YPos = Mouse.GetState().Y;
                XPos = Mouse.GetState().X;
            }
            // The preview shows the held texture at the cursor with the flip selected in the
            // editor. In random mode it shows the flip last chosen; before any random placement
            // rand is 0 and no preview is drawn.
            if (temp.CourseTexture != null)
            {
                if (MForm.Nonebut.Checked)
                    spriteBatch.Draw(temp.CourseTexture, new Vector2(Mouse.GetState().X - temp.x, Mouse.GetState().Y - temp.y), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0f);
                else if (MForm.HorizonalBut.Checked)
                    spriteBatch.Draw(temp.CourseTexture, new Vector2(Mouse.GetState().X - temp.x, Mouse.GetState().Y - temp.y), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0f);
                else if (MForm.VerticalBut.Checked)
                    spriteBatch.Draw(temp.CourseTexture, new Vector2(Mouse.GetState().X - temp.x, Mouse.GetState().Y - temp.y), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipVertically, 0f);
                else if (MForm.HorizvertBut.Checked)
                    spriteBatch.Draw(temp.CourseTexture, new Vector2(Mouse.GetState().X - temp.x, Mouse.GetState().Y - temp.y), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally | SpriteEffects.FlipVertically, 0f);
                else if (MForm.RandomRBtn.Checked)
                {
                    switch (rand)
                    {
                        case 1:
                            spriteBatch.Draw(temp.CourseTexture, new Vector2(Mouse.GetState().X - temp.x, Mouse.GetState().Y - temp.y), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipVertically, 0f);
                            break;
                        case 2:
                            spriteBatch.Draw(temp.CourseTexture, new Vector2(Mouse.GetState().X - temp.x, Mouse.GetState().Y - temp.y), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0f);
                            break;
                        case 3:
                            spriteBatch.Draw(temp.CourseTexture, new Vector2(Mouse.GetState().X - temp.x, Mouse.GetState().Y - temp.y), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0f);
                            break;
                        case 4:
                            spriteBatch.Draw(temp.CourseTexture, new Vector2(Mouse.GetState().X - temp.x, Mouse.GetState().Y - temp.y), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally | SpriteEffects.FlipVertically, 0f);
                            break;
                    }
                }

            }
            #region Draw Grid

            // Draws 130 vertical and 130 horizontal lines, each spaced the line sprite's width
            // plus 5 pixels, the horizontal ones by rotating the same sprite 90 degrees.
            for (int i = 0; i < 130; i++)
            {
                //Vertical
                spriteBatch.Draw(GridLine, new Vector2(i * (GridLine.Width + 5), 0), Color.White);
                //Horizontal
                spriteBatch.Draw(GridLine, new Vector2(0, i * (GridLine.Width + 5)), null, Color.White, MathHelper.ToRadians(90), Vector2.Zero, 1f, SpriteEffects.None, 0);
            }
            #endregion
            // The custom cursor is drawn last so it sits above every object and the grid.
            spriteBatch.Draw(Cursor, new Vector2(Mouse.GetState().X - temp.x, Mouse.GetState().Y - temp.y), Color.White);
            spriteBatch.End();
            // Resetting zoom here means Update must set it again for every frame that should be
            // zoomed out.
            zoom = 1f;
            temppos = MForm.panel1.AutoScrollPosition;
            base.Draw(gameTime);
            // Presenting to panel1's handle shows the frame inside the editor form instead of the
            // hidden game window.
            GraphicsDevice.Present(null, null, MForm.panel1.Handle);
            
        }
    }
}
