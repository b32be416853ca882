namespace FODE
{
    partial class Form1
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
            this.components = new System.ComponentModel.Container();
            this.DataView = new System.Windows.Forms.DataGridView();
            this.iName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.iType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.projectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DataStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.prototypesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.itemsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crittersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sceneryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wallsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miscToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.artToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crittersToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.headsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.intrfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inventoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.itemsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.miscToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sceneryToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.skilldexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tilesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.wallsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.splashesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dialogueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gameDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ItemListBox = new System.Windows.Forms.ListBox();
            this.DataPic = new System.Windows.Forms.PictureBox();
            this.AniTimer = new System.Windows.Forms.Timer(this.components);
            this.ItemSubListBox = new System.Windows.Forms.ListBox();
            this.rotate_Image = new System.Windows.Forms.Button();
            this.PALIDXDN = new System.Windows.Forms.Button();
            this.PALIDXUP = new System.Windows.Forms.Button();
            this.NewRIX = new System.Windows.Forms.Button();
            this.AddNewPic = new System.Windows.Forms.Button();
            this.operationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.DataView)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataPic)).BeginInit();
            this.SuspendLayout();
            // 
            // DataView
            // 
            this.DataView.AllowUserToAddRows = false;
            this.DataView.AllowUserToDeleteRows = false;
            this.DataView.AllowUserToOrderColumns = true;
            this.DataView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.iName,
            this.iData,
            this.iType});
            this.DataView.Location = new System.Drawing.Point(138, 27);
            this.DataView.Name = "DataView";
            this.DataView.Size = new System.Drawing.Size(378, 225);
            this.DataView.TabIndex = 1;
            this.DataView.Visible = false;
            this.DataView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataView_CellEndEdit);
            this.DataView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataView_CellContentClick);
            // 
            // iName
            // 
            this.iName.HeaderText = "Name";
            this.iName.Name = "iName";
            this.iName.ReadOnly = true;
            // 
            // iData
            // 
            this.iData.HeaderText = "Data";
            this.iData.Name = "iData";
            // 
            // iType
            // 
            this.iType.HeaderText = "Type";
            this.iType.Name = "iType";
            this.iType.ReadOnly = true;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.projectToolStripMenuItem,
            this.DataStripMenuItem1,
            this.operationsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStrip1.Size = new System.Drawing.Size(550, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
            // 
            // projectToolStripMenuItem
            // 
            this.projectToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectFolderToolStripMenuItem});
            this.projectToolStripMenuItem.Name = "projectToolStripMenuItem";
            this.projectToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.projectToolStripMenuItem.Text = "&Project";
            // 
            // selectFolderToolStripMenuItem
            // 
            this.selectFolderToolStripMenuItem.Name = "selectFolderToolStripMenuItem";
            this.selectFolderToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.selectFolderToolStripMenuItem.Text = "&Select Configuration File";
            this.selectFolderToolStripMenuItem.Click += new System.EventHandler(this.selectFolderToolStripMenuItem_Click);
            // 
            // DataStripMenuItem1
            // 
            this.DataStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.prototypesToolStripMenuItem,
            this.artToolStripMenuItem,
            this.messagesToolStripMenuItem});
            this.DataStripMenuItem1.Name = "DataStripMenuItem1";
            this.DataStripMenuItem1.Size = new System.Drawing.Size(42, 20);
            this.DataStripMenuItem1.Text = "&Data";
            this.DataStripMenuItem1.Click += new System.EventHandler(this.DataStripMenuItem1_Click);
            // 
            // prototypesToolStripMenuItem
            // 
            this.prototypesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemsToolStripMenuItem,
            this.crittersToolStripMenuItem,
            this.sceneryToolStripMenuItem,
            this.wallsToolStripMenuItem,
            this.tilesToolStripMenuItem,
            this.miscToolStripMenuItem});
            this.prototypesToolStripMenuItem.Name = "prototypesToolStripMenuItem";
            this.prototypesToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.prototypesToolStripMenuItem.Text = "&Prototypes";
            // 
            // itemsToolStripMenuItem
            // 
            this.itemsToolStripMenuItem.Name = "itemsToolStripMenuItem";
            this.itemsToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.itemsToolStripMenuItem.Text = "Items";
            this.itemsToolStripMenuItem.Click += new System.EventHandler(this.itemsToolStripMenuItem_Click);
            // 
            // crittersToolStripMenuItem
            // 
            this.crittersToolStripMenuItem.Name = "crittersToolStripMenuItem";
            this.crittersToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.crittersToolStripMenuItem.Text = "Critters";
            this.crittersToolStripMenuItem.Click += new System.EventHandler(this.crittersToolStripMenuItem_Click);
            // 
            // sceneryToolStripMenuItem
            // 
            this.sceneryToolStripMenuItem.Name = "sceneryToolStripMenuItem";
            this.sceneryToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.sceneryToolStripMenuItem.Text = "Scenery";
            this.sceneryToolStripMenuItem.Click += new System.EventHandler(this.sceneryToolStripMenuItem_Click);
            // 
            // wallsToolStripMenuItem
            // 
            this.wallsToolStripMenuItem.Name = "wallsToolStripMenuItem";
            this.wallsToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.wallsToolStripMenuItem.Text = "Walls";
            this.wallsToolStripMenuItem.Click += new System.EventHandler(this.wallsToolStripMenuItem_Click);
            // 
            // tilesToolStripMenuItem
            // 
            this.tilesToolStripMenuItem.Name = "tilesToolStripMenuItem";
            this.tilesToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.tilesToolStripMenuItem.Text = "Tiles";
            this.tilesToolStripMenuItem.Click += new System.EventHandler(this.tilesToolStripMenuItem_Click);
            // 
            // miscToolStripMenuItem
            // 
            this.miscToolStripMenuItem.Name = "miscToolStripMenuItem";
            this.miscToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.miscToolStripMenuItem.Text = "Misc";
            this.miscToolStripMenuItem.Click += new System.EventHandler(this.miscToolStripMenuItem_Click);
            // 
            // artToolStripMenuItem
            // 
            this.artToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.backgroundToolStripMenuItem,
            this.crittersToolStripMenuItem1,
            this.headsToolStripMenuItem,
            this.intrfaceToolStripMenuItem,
            this.inventoryToolStripMenuItem,
            this.itemsToolStripMenuItem1,
            this.miscToolStripMenuItem1,
            this.sceneryToolStripMenuItem1,
            this.skilldexToolStripMenuItem,
            this.tilesToolStripMenuItem1,
            this.wallsToolStripMenuItem1,
            this.splashesToolStripMenuItem});
            this.artToolStripMenuItem.Name = "artToolStripMenuItem";
            this.artToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.artToolStripMenuItem.Text = "&Art";
            // 
            // backgroundToolStripMenuItem
            // 
            this.backgroundToolStripMenuItem.Name = "backgroundToolStripMenuItem";
            this.backgroundToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.backgroundToolStripMenuItem.Text = "&Background";
            this.backgroundToolStripMenuItem.Click += new System.EventHandler(this.backgroundToolStripMenuItem_Click);
            // 
            // crittersToolStripMenuItem1
            // 
            this.crittersToolStripMenuItem1.Name = "crittersToolStripMenuItem1";
            this.crittersToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.crittersToolStripMenuItem1.Text = "&Critters";
            this.crittersToolStripMenuItem1.Click += new System.EventHandler(this.crittersToolStripMenuItem1_Click);
            // 
            // headsToolStripMenuItem
            // 
            this.headsToolStripMenuItem.Name = "headsToolStripMenuItem";
            this.headsToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.headsToolStripMenuItem.Text = "&Heads";
            this.headsToolStripMenuItem.Click += new System.EventHandler(this.headsToolStripMenuItem_Click);
            // 
            // intrfaceToolStripMenuItem
            // 
            this.intrfaceToolStripMenuItem.Name = "intrfaceToolStripMenuItem";
            this.intrfaceToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.intrfaceToolStripMenuItem.Text = "&Intrface";
            this.intrfaceToolStripMenuItem.Click += new System.EventHandler(this.intrfaceToolStripMenuItem_Click);
            // 
            // inventoryToolStripMenuItem
            // 
            this.inventoryToolStripMenuItem.Name = "inventoryToolStripMenuItem";
            this.inventoryToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.inventoryToolStripMenuItem.Text = "&Inventory";
            this.inventoryToolStripMenuItem.Click += new System.EventHandler(this.inventoryToolStripMenuItem_Click);
            // 
            // itemsToolStripMenuItem1
            // 
            this.itemsToolStripMenuItem1.Name = "itemsToolStripMenuItem1";
            this.itemsToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.itemsToolStripMenuItem1.Text = "&Items";
            this.itemsToolStripMenuItem1.Click += new System.EventHandler(this.itemsToolStripMenuItem1_Click);
            // 
            // miscToolStripMenuItem1
            // 
            this.miscToolStripMenuItem1.Name = "miscToolStripMenuItem1";
            this.miscToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.miscToolStripMenuItem1.Text = "&Misc";
            this.miscToolStripMenuItem1.Click += new System.EventHandler(this.miscToolStripMenuItem1_Click);
            // 
            // sceneryToolStripMenuItem1
            // 
            this.sceneryToolStripMenuItem1.Name = "sceneryToolStripMenuItem1";
            this.sceneryToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.sceneryToolStripMenuItem1.Text = "&Scenery";
            this.sceneryToolStripMenuItem1.Click += new System.EventHandler(this.sceneryToolStripMenuItem1_Click);
            // 
            // skilldexToolStripMenuItem
            // 
            this.skilldexToolStripMenuItem.Name = "skilldexToolStripMenuItem";
            this.skilldexToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.skilldexToolStripMenuItem.Text = "&Skilldex";
            this.skilldexToolStripMenuItem.Click += new System.EventHandler(this.skilldexToolStripMenuItem_Click);
            // 
            // tilesToolStripMenuItem1
            // 
            this.tilesToolStripMenuItem1.Name = "tilesToolStripMenuItem1";
            this.tilesToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.tilesToolStripMenuItem1.Text = "&Tiles";
            this.tilesToolStripMenuItem1.Click += new System.EventHandler(this.tilesToolStripMenuItem1_Click);
            // 
            // wallsToolStripMenuItem1
            // 
            this.wallsToolStripMenuItem1.Name = "wallsToolStripMenuItem1";
            this.wallsToolStripMenuItem1.Size = new System.Drawing.Size(132, 22);
            this.wallsToolStripMenuItem1.Text = "&Walls";
            this.wallsToolStripMenuItem1.Click += new System.EventHandler(this.wallsToolStripMenuItem1_Click);
            // 
            // splashesToolStripMenuItem
            // 
            this.splashesToolStripMenuItem.Name = "splashesToolStripMenuItem";
            this.splashesToolStripMenuItem.Size = new System.Drawing.Size(132, 22);
            this.splashesToolStripMenuItem.Text = "Splashes";
            this.splashesToolStripMenuItem.Click += new System.EventHandler(this.splashesToolStripMenuItem_Click);
            // 
            // messagesToolStripMenuItem
            // 
            this.messagesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dialogueToolStripMenuItem,
            this.gameDataToolStripMenuItem});
            this.messagesToolStripMenuItem.Name = "messagesToolStripMenuItem";
            this.messagesToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.messagesToolStripMenuItem.Text = "Messages";
            // 
            // dialogueToolStripMenuItem
            // 
            this.dialogueToolStripMenuItem.Name = "dialogueToolStripMenuItem";
            this.dialogueToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.dialogueToolStripMenuItem.Text = "Dialogue";
            this.dialogueToolStripMenuItem.Click += new System.EventHandler(this.dialogueToolStripMenuItem_Click);
            // 
            // gameDataToolStripMenuItem
            // 
            this.gameDataToolStripMenuItem.Name = "gameDataToolStripMenuItem";
            this.gameDataToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.gameDataToolStripMenuItem.Text = "Game Data";
            this.gameDataToolStripMenuItem.Click += new System.EventHandler(this.gameDataToolStripMenuItem_Click);
            // 
            // ItemListBox
            // 
            this.ItemListBox.FormattingEnabled = true;
            this.ItemListBox.Location = new System.Drawing.Point(12, 27);
            this.ItemListBox.Name = "ItemListBox";
            this.ItemListBox.Size = new System.Drawing.Size(115, 225);
            this.ItemListBox.TabIndex = 4;
            this.ItemListBox.SelectedIndexChanged += new System.EventHandler(this.ItemListBox_SelectedIndexChanged);
            // 
            // DataPic
            // 
            this.DataPic.Location = new System.Drawing.Point(137, 258);
            this.DataPic.Name = "DataPic";
            this.DataPic.Size = new System.Drawing.Size(378, 166);
            this.DataPic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.DataPic.TabIndex = 5;
            this.DataPic.TabStop = false;
            this.DataPic.Visible = false;
            this.DataPic.VisibleChanged += new System.EventHandler(this.DataPic_VisibleChanged);
            this.DataPic.MouseClick += new System.Windows.Forms.MouseEventHandler(this.DataPic_MouseClick);
            // 
            // AniTimer
            // 
            this.AniTimer.Interval = 33;
            this.AniTimer.Tick += new System.EventHandler(this.AniTimer_Tick);
            // 
            // ItemSubListBox
            // 
            this.ItemSubListBox.FormattingEnabled = true;
            this.ItemSubListBox.Location = new System.Drawing.Point(12, 258);
            this.ItemSubListBox.Name = "ItemSubListBox";
            this.ItemSubListBox.Size = new System.Drawing.Size(115, 121);
            this.ItemSubListBox.TabIndex = 6;
            this.ItemSubListBox.SelectedIndexChanged += new System.EventHandler(this.ItemSubListBox_SelectedIndexChanged);
            // 
            // rotate_Image
            // 
            this.rotate_Image.Location = new System.Drawing.Point(521, 228);
            this.rotate_Image.Name = "rotate_Image";
            this.rotate_Image.Size = new System.Drawing.Size(28, 30);
            this.rotate_Image.TabIndex = 7;
            this.rotate_Image.Text = "->";
            this.rotate_Image.UseVisualStyleBackColor = true;
            this.rotate_Image.Click += new System.EventHandler(this.rotate_Image_Click);
            // 
            // PALIDXDN
            // 
            this.PALIDXDN.Location = new System.Drawing.Point(521, 192);
            this.PALIDXDN.Name = "PALIDXDN";
            this.PALIDXDN.Size = new System.Drawing.Size(28, 30);
            this.PALIDXDN.TabIndex = 8;
            this.PALIDXDN.Text = "v";
            this.PALIDXDN.UseVisualStyleBackColor = true;
            this.PALIDXDN.Click += new System.EventHandler(this.PALIDXDN_Click);
            // 
            // PALIDXUP
            // 
            this.PALIDXUP.Location = new System.Drawing.Point(521, 156);
            this.PALIDXUP.Name = "PALIDXUP";
            this.PALIDXUP.Size = new System.Drawing.Size(28, 30);
            this.PALIDXUP.TabIndex = 9;
            this.PALIDXUP.Text = "^";
            this.PALIDXUP.UseVisualStyleBackColor = true;
            this.PALIDXUP.Click += new System.EventHandler(this.PALIDXUP_Click);
            // 
            // NewRIX
            // 
            this.NewRIX.Location = new System.Drawing.Point(521, 120);
            this.NewRIX.Name = "NewRIX";
            this.NewRIX.Size = new System.Drawing.Size(28, 30);
            this.NewRIX.TabIndex = 10;
            this.NewRIX.Text = "R";
            this.NewRIX.UseVisualStyleBackColor = true;
            this.NewRIX.Click += new System.EventHandler(this.NewRIX_Click);
            // 
            // AddNewPic
            // 
            this.AddNewPic.Location = new System.Drawing.Point(521, 84);
            this.AddNewPic.Name = "AddNewPic";
            this.AddNewPic.Size = new System.Drawing.Size(28, 30);
            this.AddNewPic.TabIndex = 11;
            this.AddNewPic.Text = "+";
            this.AddNewPic.UseVisualStyleBackColor = true;
            this.AddNewPic.Click += new System.EventHandler(this.AddNewPic_Click);
            // 
            // operationsToolStripMenuItem
            // 
            this.operationsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveFilesToolStripMenuItem});
            this.operationsToolStripMenuItem.Name = "operationsToolStripMenuItem";
            this.operationsToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.operationsToolStripMenuItem.Text = "&Files";
            this.operationsToolStripMenuItem.Click += new System.EventHandler(this.operationsToolStripMenuItem_Click);
            // 
            // saveFilesToolStripMenuItem
            // 
            this.saveFilesToolStripMenuItem.Name = "saveFilesToolStripMenuItem";
            this.saveFilesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveFilesToolStripMenuItem.Text = "&Save Files";
            this.saveFilesToolStripMenuItem.Click += new System.EventHandler(this.saveFilesToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 423);
            this.Controls.Add(this.AddNewPic);
            this.Controls.Add(this.NewRIX);
            this.Controls.Add(this.PALIDXUP);
            this.Controls.Add(this.PALIDXDN);
            this.Controls.Add(this.rotate_Image);
            this.Controls.Add(this.ItemSubListBox);
            this.Controls.Add(this.ItemListBox);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.DataPic);
            this.Controls.Add(this.DataView);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "FODE III";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DataView)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DataPic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView DataView;
        private System.Windows.Forms.DataGridViewTextBoxColumn iName;
        private System.Windows.Forms.DataGridViewTextBoxColumn iData;
        private System.Windows.Forms.DataGridViewTextBoxColumn iType;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem projectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DataStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem prototypesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem itemsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem crittersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sceneryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wallsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miscToolStripMenuItem;
        private System.Windows.Forms.ListBox ItemListBox;
        private System.Windows.Forms.ToolStripMenuItem artToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backgroundToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem headsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem intrfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inventoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem itemsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem miscToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem sceneryToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem skilldexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tilesToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem wallsToolStripMenuItem1;
        private System.Windows.Forms.PictureBox DataPic;
        private System.Windows.Forms.ToolStripMenuItem crittersToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem messagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dialogueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gameDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem splashesToolStripMenuItem;
        private System.Windows.Forms.Timer AniTimer;
        private System.Windows.Forms.ListBox ItemSubListBox;
        private System.Windows.Forms.Button rotate_Image;
        private System.Windows.Forms.Button PALIDXDN;
        private System.Windows.Forms.Button PALIDXUP;
        private System.Windows.Forms.Button NewRIX;
        private System.Windows.Forms.Button AddNewPic;
        private System.Windows.Forms.ToolStripMenuItem operationsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveFilesToolStripMenuItem;
    }
}
