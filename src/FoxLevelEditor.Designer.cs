namespace FoxLevelEditor
{
    partial class FoxLevelEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.OpenAssetsButton = new System.Windows.Forms.ToolStripButton();
            this.OpenPackButton = new System.Windows.Forms.ToolStripButton();
            this.SaveButton = new System.Windows.Forms.ToolStripButton();
            this.AddLevelButton = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.MousPosLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.SidePanel = new System.Windows.Forms.Panel();
            this.TexturesListView = new System.Windows.Forms.ListView();
            this.LevelListBox = new System.Windows.Forms.ListBox();
            this.FlipPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.Nonebut = new System.Windows.Forms.RadioButton();
            this.HorizonalBut = new System.Windows.Forms.RadioButton();
            this.VerticalBut = new System.Windows.Forms.RadioButton();
            this.HorizvertBut = new System.Windows.Forms.RadioButton();
            this.RandomRBtn = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SidePanel.SuspendLayout();
            this.FlipPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenAssetsButton,
            this.OpenPackButton,
            this.SaveButton,
            this.AddLevelButton});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // OpenAssetsButton
            // 
            this.OpenAssetsButton.Name = "OpenAssetsButton";
            this.OpenAssetsButton.Text = "Open Assets";
            this.OpenAssetsButton.Click += new System.EventHandler(this.OpenAssetsButton_Click);
            // 
            // OpenPackButton
            // 
            this.OpenPackButton.Name = "OpenPackButton";
            this.OpenPackButton.Text = "Open Pack";
            this.OpenPackButton.Click += new System.EventHandler(this.OpenPackButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // AddLevelButton
            // 
            this.AddLevelButton.Name = "AddLevelButton";
            this.AddLevelButton.Text = "Add Level";
            this.AddLevelButton.Click += new System.EventHandler(this.AddLevelButton_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.MousPosLbl});
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Text = "Level Count = 1 this Level Number = 1";
            // 
            // MousPosLbl
            // 
            this.MousPosLbl.Name = "MousPosLbl";
            // 
            // SidePanel
            // 
            this.SidePanel.Controls.Add(this.TexturesListView);
            this.SidePanel.Controls.Add(this.LevelListBox);
            this.SidePanel.Controls.Add(this.FlipPanel);
            this.SidePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.SidePanel.Name = "SidePanel";
            this.SidePanel.Size = new System.Drawing.Size(200, 700);
            // 
            // TexturesListView
            // 
            this.TexturesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TexturesListView.MultiSelect = false;
            this.TexturesListView.Name = "TexturesListView";
            this.TexturesListView.View = System.Windows.Forms.View.List;
            this.TexturesListView.Click += new System.EventHandler(this.TexturesListView_Click);
            // 
            // LevelListBox
            // 
            this.LevelListBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LevelListBox.Name = "LevelListBox";
            this.LevelListBox.Size = new System.Drawing.Size(200, 120);
            this.LevelListBox.Click += new System.EventHandler(this.LevelListBox_Click);
            // 
            // FlipPanel
            // 
            this.FlipPanel.Controls.Add(this.Nonebut);
            this.FlipPanel.Controls.Add(this.HorizonalBut);
            this.FlipPanel.Controls.Add(this.VerticalBut);
            this.FlipPanel.Controls.Add(this.HorizvertBut);
            this.FlipPanel.Controls.Add(this.RandomRBtn);
            this.FlipPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FlipPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.FlipPanel.Name = "FlipPanel";
            this.FlipPanel.Size = new System.Drawing.Size(200, 130);
            // 
            // Nonebut
            // 
            this.Nonebut.Checked = true;
            this.Nonebut.Name = "Nonebut";
            this.Nonebut.Size = new System.Drawing.Size(180, 20);
            this.Nonebut.Text = "No flip";
            // 
            // HorizonalBut
            // 
            this.HorizonalBut.Name = "HorizonalBut";
            this.HorizonalBut.Size = new System.Drawing.Size(180, 20);
            this.HorizonalBut.Text = "Flip horizontally";
            // 
            // VerticalBut
            // 
            this.VerticalBut.Name = "VerticalBut";
            this.VerticalBut.Size = new System.Drawing.Size(180, 20);
            this.VerticalBut.Text = "Flip vertically";
            // 
            // HorizvertBut
            // 
            this.HorizvertBut.Name = "HorizvertBut";
            this.HorizvertBut.Size = new System.Drawing.Size(180, 20);
            this.HorizvertBut.Text = "Flip both ways";
            // 
            // RandomRBtn
            // 
            this.RandomRBtn.Name = "RandomRBtn";
            this.RandomRBtn.Size = new System.Drawing.Size(180, 20);
            this.RandomRBtn.Text = "Random flip";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            // 
            // FoxLevelEditor
            // 
            this.ClientSize = new System.Drawing.Size(1200, 780);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.SidePanel);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FoxLevelEditor";
            this.Text = "Fox Level Editor";
            this.Shown += new System.EventHandler(this.FoxLevelEditor_ShownOrActivated);
            this.Activated += new System.EventHandler(this.FoxLevelEditor_ShownOrActivated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FoxLevelEditor_FormClosing);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.SidePanel.ResumeLayout(false);
            this.FlipPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton OpenAssetsButton;
        private System.Windows.Forms.ToolStripButton OpenPackButton;
        private System.Windows.Forms.ToolStripButton SaveButton;
        private System.Windows.Forms.ToolStripButton AddLevelButton;
        private System.Windows.Forms.StatusStrip statusStrip1;
        public System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel;
        public System.Windows.Forms.ToolStripStatusLabel MousPosLbl;
        private System.Windows.Forms.Panel SidePanel;
        internal System.Windows.Forms.ListView TexturesListView;
        internal System.Windows.Forms.ListBox LevelListBox;
        private System.Windows.Forms.FlowLayoutPanel FlipPanel;
        public System.Windows.Forms.RadioButton Nonebut;
        public System.Windows.Forms.RadioButton HorizonalBut;
        public System.Windows.Forms.RadioButton VerticalBut;
        public System.Windows.Forms.RadioButton HorizvertBut;
        public System.Windows.Forms.RadioButton RandomRBtn;
        public System.Windows.Forms.Panel panel1;
    }
}
