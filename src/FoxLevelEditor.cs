using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FoxLevelEditor
{
    /// <summary>
    /// The main window: Game1 presents the level into panel1; the side lists hold the textures and the levels.
    /// </summary>
    public partial class FoxLevelEditor : Form
    {
        public FoxLevelEditor()
        {
            InitializeComponent();
            temp.LevelList.Add("");
            ShowLevels();
        }

        /// <summary>
        /// panel1 takes its place on screen only once the window is shown, and under a window manager once that
        /// has framed and activated it: SizeChanged then tells those who follow panel1 (Game1's game window)
        /// where it lies and how large it is.
        /// </summary>
        private void FoxLevelEditor_ShownOrActivated(object sender, EventArgs e)
        {
            OnSizeChanged(e);
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            temp.mouseOverGameScreen = true;
        }

        #region Assets
        private void OpenAssetsButton_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && Directory.Exists(dialog.SelectedPath))
                    OpenAssets(dialog.SelectedPath);
            }
        }

        internal void OpenAssets(string folder)
        {
            temp.listveiwpath = folder + Path.DirectorySeparatorChar;
            temp.AssetNameList.Clear();
            temp.AssetNameList.AddRange(Directory.GetFiles(folder, "*.png").Select(Path.GetFileNameWithoutExtension).OrderBy(name => name));
            ShowAssets();
        }

        private void ShowAssets()
        {
            TexturesListView.Items.Clear();
            foreach (string name in temp.AssetNameList)
                TexturesListView.Items.Add(name);
        }

        internal void TexturesListView_Click(object sender, EventArgs e)
        {
            if (TexturesListView.SelectedItems.Count == 0)
                return;
            temp.AssetName = temp.listveiwpath + TexturesListView.SelectedItems[0].Text + ".png";
            temp.AssetPicked = true;
        }
        #endregion

        #region Levels
        internal void AddLevelButton_Click(object sender, EventArgs e)
        {
            temp.LevelList.Add("");
            ShowLevels();
        }

        private void ShowLevels()
        {
            LevelListBox.Items.Clear();
            for (int i = 1; i <= temp.LevelList.Count; i++)
                LevelListBox.Items.Add("Level " + i);
        }

        internal void LevelListBox_Click(object sender, EventArgs e)
        {
            if (LevelListBox.SelectedIndex < 0 || LevelListBox.SelectedIndex == temp.CurrentLevelNumber)
                return;
            temp.AddToLevelList();
            temp.SelectedLevelNumberShow = LevelListBox.SelectedIndex;
        }
        #endregion

        #region Save and Open
        private void SaveButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Level pack (*.xml)|*.xml", DefaultExt = "xml" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SavePack(dialog.FileName);
            }
        }

        /// <summary>
        /// Writes the asset names as "-a-b-", the folder as "#folder#" and every level, a level never shown
        /// as its empty tags so that LoadPack finds the levels after it, then the .FoxPack beside the file.
        /// </summary>
        internal void SavePack(string path)
        {
            temp.AddToLevelList();
            string names = temp.AssetNameList.Count > 0 ? "-" + string.Join("-", temp.AssetNameList) + "-" : "";
            string levels = string.Concat(temp.LevelList.Select((level, i) => level != "" ? level : "<Level" + (i + 1) + "></Level" + (i + 1) + ">"));
            LevelData.SaveXml(path, names + "#" + temp.listveiwpath + "#" + levels);
            LevelData.saveinbinary(path);
            temp.changflag = false;
        }

        private void OpenPackButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Level pack (*.FoxPack)|*.FoxPack" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenPack(dialog.FileName);
            }
        }

        internal void OpenPack(string path)
        {
            new LevelData().LoadPack(path);
            ShowAssets();
            ShowLevels();
            temp.SelectedLevelNumberShow = 0;
        }
        #endregion

        private void FoxLevelEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = temp.changflag && MessageBox.Show(this, "The level has unsaved changes. Leave without saving?", Text, MessageBoxButtons.YesNo) != DialogResult.Yes;
        }
    }
}
