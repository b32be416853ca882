/*
 * Browses and edits game data files. A menu choice sets a relative folder in CurPath and loads a
 * list into ItemListBox, and selecting an entry opens it through OpenFileData and shows its
 * attributes in DataView. Picture attributes are drawn in DataPic and animated by AniTimer. Every
 * lookup checks the master and critter patch folders named by the loaded config, then the master
 * and critter archives, and consults WaitList first so edited but unsaved objects stay visible.
 * Saving writes each queued object into the master patch folder. Every lookup throws until a
 * config is loaded into CurConfig.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace FODE
{
    public partial class Form1 : Form
    {
        #region Standard Form Code
        /// <summary>
        /// Restores the last config from the two registry values that
        /// selectFolderToolStripMenuItem_Click writes. Any failure is swallowed and leaves
        /// CurConfig null, so the first data lookup later reports that no config is specified.
        /// </summary>
        public Form1()
        {
            String Path = (String)Application.UserAppDataRegistry.GetValue("FODE_Folder");
            String FileN = (String)Application.UserAppDataRegistry.GetValue("FODE_CFG");
            try
            {
                // If either registry value is missing, the string concatenation still produces a
                // path, and the failed read lands in the empty catch.
                String Target = Path + "\\" + FileN;
                byte[] newFILE = FileHandler.OpenFile(Target);

                CurConfig = new CFGList( newFILE);
               }
            catch { }
            // The config is loaded before InitializeComponent, so the try block above must not
            // touch any control.
            InitializeComponent();
        }

        private void DataView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void DataCombo_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Lets the user pick a cfg file, parses it into CurConfig and stores its folder and name
        /// in the registry. That folder becomes the root that every relative config path is joined
        /// to.
        /// </summary>
        private void selectFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                String Path = (String)Application.UserAppDataRegistry.GetValue("FODE_Folder");
                String FileN = (String)Application.UserAppDataRegistry.GetValue("FODE_CFG");


                OpenFileDialog ofd = new OpenFileDialog();
                ofd.CheckFileExists = true;
                ofd.CheckPathExists = true;
                ofd.Filter = "Config File (*.cfg)|*.CFG";
                ofd.InitialDirectory = Path;
                ofd.Multiselect = false;
                ofd.RestoreDirectory = false;
                ofd.Title = "Open Fallout Configuration File";
                ofd.ValidateNames = true;

                if (ofd.ShowDialog().Equals(DialogResult.OK))
                {
                    // Splits the chosen path into folder and file name, with the +1 skipping the
                    // separator. For example, C:\Game\a.cfg gives the folder C:\Game and the name
                    // a.cfg.
                    CurPath = System.IO.Path.GetDirectoryName(ofd.FileName);
                    FileN = ofd.FileName.Substring(CurPath.Length + 1);
                    try
                    {
                        String Target = CurPath + "\\" + FileN;
                        byte[] newFILE = FileHandler.OpenFile(Target);

                        CurConfig = new CFGList( newFILE);
                    }

                    catch (Exception Err)
                    {
                        MessageBox.Show(Err.Message);
                    }
                    // Both registry values are stored even when parsing failed, so the constructor
                    // retries the same file on the next start.
                    Application.UserAppDataRegistry.SetValue("FODE_Folder", CurPath);
                    Application.UserAppDataRegistry.SetValue("FODE_CFG", FileN);

                }

            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
            }
        }

        private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void prototypesToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void toolStripComboBox1_Click(object sender, EventArgs e)
        {

        }


        private void DataStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        #endregion


        /// <summary>
        /// The object whose attributes fill DataView. ChangeValue edits it and queues it in
        /// WaitList under CurFile.
        /// </summary>
        private FODE_Formats CurItem = null;
        /// <summary>
        /// Relative folder of the current list, for example PROTO\ITEMS. It is joined to list
        /// entries to form lookup names and is stored in queued objects for saving.
        /// </summary>
        private String CurPath = String.Empty;
        private CFGList CurConfig = null;
        /// <summary>
        /// Registry root plus CurPath plus the selected entry. ChangeValue uses it as the WaitList
        /// key, so a second edit to the same file replaces the earlier queued entry.
        /// </summary>
        private String CurFile = String.Empty;
        /// <summary>
        /// Popup window for the current frame. AniTimer_Tick, SetImage and AniTimer's palette steps
        /// refresh it only while it is visible.
        /// </summary>
        private PopupPic curPic = new PopupPic();

        /// <summary>
        /// Archive readers, opened lazily the first time a lookup misses both patch folders and
        /// then reused by every later lookup and listing.
        /// </summary>
        private DATHandler Master = null;
        private DATHandler Critter = null;

        /// <summary>
        /// Edited objects not yet written. Lookups return these before reading from disk, and
        /// SaveItems drops each one that saves.
        /// </summary>
        private List<ModObj> WaitList = new List<ModObj>();
        /// <summary>
        /// Counter from 0 to 29 that AniTimer_Tick tests with modulo to run the frame step and each
        /// palette rotation at its own rate.
        /// </summary>
        private int Tick = 0;
        /// <summary>
        /// Palette being cycled by AniTimer_Tick. A null value turns palette animation off.
        /// </summary>
        private ColorPalette curPalette = null;
        /// <summary>
        /// Four brightness variants built in AddImage. Index 0 keeps the image palette, and indexes
        /// 1 to 3 scale the lower entries.
        /// </summary>
        private ColorPalette[] fullPalette = new ColorPalette[4];
        /// <summary>
        /// Selected variant in fullPalette. It stays within 0 to 3 because SetPalIdx disables the
        /// buttons at both ends.
        /// </summary>
        private int curPalIdx = 3;

        /// <summary>
        /// Frames indexed as [rotation][frame]. A non-null value enables frame stepping, the popup
        /// on left click and the rotate button.
        /// </summary>
        private FODE_Image[][] CurrentPictureFile = null;
        private int CurrentPictureIndex = 0;
        private int CurrentPictureRot = 0;
        /// <summary>
        /// Lookup paths parallel to the items of ItemSubListBox, so the selected index maps
        /// straight to its file.
        /// </summary>
        private List<String> SubItemFileList = new List<string>();

        /// <summary>
        /// Fallback palette read from color.pal on the first frm or rix access, or an empty PAL if
        /// that throws. AddNewPic and NewRIX do nothing while it is null.
        /// </summary>
        private PAL BasePal = null;


        /// <summary>
        /// Tells whether FileName can be found, checking the same four places in the same order as
        /// GetLocationFileData without reading any data. A name with no dot counts as found,
        /// because GetLocationFileData builds such files from the name itself.
        /// </summary>
        private bool GetFileLocation(String FileName)
        {
            if (CurConfig == null) throw new Exception("No Config File Specified");
            String RootFolder = (String)Application.UserAppDataRegistry.GetValue("FODE_Folder");

            // The four locations come from the system section of the config; the patch folders are
            // checked before the archives.
            String MresFolder = CurConfig.GetData("master_patches", "system").Value;
            String CresFolder = CurConfig.GetData("critter_patches", "system").Value;
            String MData = CurConfig.GetData("master_dat", "system").Value;
            String CData = CurConfig.GetData("critter_dat", "system").Value;

            // A value whose second character is not a colon is taken as relative to the registry
            // folder. For example, data\patches becomes Root\data\patches, while C:\data stays
            // unchanged. Values of length 0 or 1 are kept as they are.
            if (MresFolder.Length > 1 && MresFolder[1] != ':')
                MresFolder = RootFolder + "\\" + MresFolder;
            if (CresFolder.Length > 1 && CresFolder[1] != ':')
                CresFolder = RootFolder + "\\" + CresFolder;
            if (MData.Length > 1 && MData[1] != ':')
                MData = RootFolder + "\\" + MData;
            if (CData.Length > 1 && CData[1] != ':')
                CData = RootFolder + "\\" + CData;


            if (File.Exists(MresFolder + "\\" + FileName))
            {
                return true;
            }
            else if (File.Exists(CresFolder + "\\" + FileName))
            {
                return true;
            }
            else
            {
                // The archive is opened only when both patch folders miss, and it is then cached
                // in Master.
                if (Master == null && File.Exists(MData)) Master = new DATHandler(MData);
                if (Master != null && Master.DoesFileExist(FileName))
                {
                    return true;
                }
                else
                {
                    if (Critter == null && File.Exists(CData)) Critter = new DATHandler(CData);
                    if (Critter != null && Critter.DoesFileExist(FileName))
                    {
                        return true;
                    }
                    else
                    {
                        // Dotless names are multi-file specs handled by ParseMultiFileName, so
                        // they are reported as present without a search.
                        if (FileName.Split('.').Length < 2)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns FileName's bytes from the first place that has it: the master patch folder, the
        /// critter patch folder, the master archive, then the critter archive. Loose patch files
        /// therefore override archive contents.
        /// </summary>
        public byte[] GetLocationFileData(String FileName)
        {
            if (CurConfig == null) throw new Exception("No Config File Specified");
            String RootFolder = (String)Application.UserAppDataRegistry.GetValue("FODE_Folder");

            String MresFolder = CurConfig.GetData("master_patches", "system").Value;
            String CresFolder = CurConfig.GetData("critter_patches", "system").Value;
            String MData = CurConfig.GetData("master_dat", "system").Value;
            String CData = CurConfig.GetData("critter_dat", "system").Value;

            if (MresFolder.Length > 1 && MresFolder[1] != ':')
                MresFolder = RootFolder + "\\" + MresFolder;
            if (CresFolder.Length > 1 && CresFolder[1] != ':')
                CresFolder = RootFolder + "\\" + CresFolder;
            if (MData.Length > 1 && MData[1] != ':')
                MData = RootFolder + "\\" + MData;
            if (CData.Length > 1 && CData[1] != ':')
                CData = RootFolder + "\\" + CData;

            byte[] OutFile = null;
            if (File.Exists(MresFolder + "\\" + FileName))
            {
                OutFile = FileHandler.OpenFile(MresFolder + "\\" + FileName);
            }
            else if (File.Exists(CresFolder + "\\" + FileName))
            {
                OutFile = FileHandler.OpenFile(CresFolder + "\\" + FileName);
            }
            else
            {
                if (Master == null && File.Exists(MData)) Master = new DATHandler(MData);
                if (Master != null && Master.DoesFileExist(FileName))
                {
                    OutFile = Master.ReadFile(FileName);
                }
                else
                {
                    if (Critter == null && File.Exists(CData)) Critter = new DATHandler(CData);
                    if (Critter != null && Critter.DoesFileExist(FileName))
                    {
                        OutFile = Critter.ReadFile(FileName);

                    }
                    else
                    {
                        if (FileName.Split('.').Length < 2)
                        {
                            // A dotless name found nowhere is treated as a spec, and list text is
                            // built from it. If that returns null, the exception below names the
                            // file.
                            OutFile = ParseMultiFileName(FileName);
                        }
                        if (OutFile == null)
                            throw new Exception("File " + FileName + " was not found in any data locations.");
                    }
                }
            }
            return OutFile;
        }



        /// <summary>
        /// Reads a file and returns its attribute list, choosing the parser from the text after the
        /// first dot; LoadDataList uses it to fill the item list. Unknown extensions return null,
        /// and any exception is shown in a message box and also returns null, so callers need only
        /// a null check.
        /// </summary>
        private List<FODE_Attribute> GetFileData(String FileName)
        {
            try
            {
                byte[] FILE = GetLocationFileData(FileName);

                String[] exten = FileName.Split('.');

                // Dotless names carry list text built by ParseMultiFileName, so they are parsed as
                // a FileList.
                if (exten.Length < 2)
                {
                    FileList fl = new FileList(FILE);
                    return fl.GetData();
                }


                // Frame and rix images need BasePal as a fallback, so it is loaded here the first
                // time either kind is read.
                if (exten[1].ToLower().Trim().Equals("frm") || exten[1].ToLower().Trim().Equals("rix"))
                {
                    try
                    {
                        if (BasePal == null) BasePal = (PAL)OpenFileData("color.pal");
                    }
                    catch
                    {
                        BasePal = new PAL();
                    }
                }
                switch (exten[1].ToLower().Trim())
                {
                    case "pro":
                        Prototype pro = new Prototype(FILE);
                        return pro.GetData();

                    case "lst":
                        FileList fl = new FileList(FILE);
                        return fl.GetData();
                    case "msg":
                        MSGList msg = new MSGList(FILE);
                        return msg.GetData();
                    case "frm":
                        FRM frm;
                        try
                        {
                            // An frm first tries a palette with the same base name, so
                            // ART\X\ABC.frm tries ART\X\ABC.pal. If that lookup or parse throws,
                            // BasePal is used.
                            PAL pFRM = new PAL(GetLocationFileData(exten[0] + ".pal"));
                            frm = new FRM(FILE, pFRM);
                        }
                        catch
                        {
                            frm = new FRM(FILE, BasePal);
                        }

                        return frm.GetData();
                    case "rix":
                        RIX rix = new RIX(FILE);
                        return rix.GetData();
                    case "pal":
                        PAL pal = new PAL(FILE);
                        return pal.GetData();
                    default:
                        return null;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }


        /// <summary>
        /// Returns the parsed object for FileName, preferring a queued edited copy from WaitList.
        /// Unlike GetFileData, it also handles cfg and frx and returns the object itself, so
        /// callers can edit it, read its pictures or follow its references. Failures are shown in a
        /// message box and return null.
        /// </summary>
        private FODE_Formats OpenFileData(string FileName)
        {
            foreach (ModObj i in WaitList)
            {
                // A queued entry matches when its stored name equals FileName, or when its folder
                // equals the part of FileName before the last backslash and FileName equals the
                // last segment of the stored name. Math.Max turns a missing backslash into an
                // empty folder instead of a negative length.
                if ((FileName == i.FileName) || (i.FilePath == FileName.Substring(0, Math.Max(0, FileName.LastIndexOf('\\'))) && (FileName == i.FileName.Split('\\')[i.FileName.Split('\\').Length - 1])))
                {
                    return i.Item;
                }
            }

            try
            {
                byte[] FILE;
                // frx names are never read from disk here; FRMSet receives the name and this form
                // instead of bytes.
                if (!FileName.EndsWith(".frx", StringComparison.CurrentCultureIgnoreCase))
                    FILE = GetLocationFileData(FileName);
                else
                    FILE = null;
                String[] exten = FileName.Split('.');

                if (exten.Length < 2)
                {
                    return new FileList(FILE);
                }


                if (exten[1].ToLower().Trim().Equals("frm") || exten[1].ToLower().Trim().Equals("rix"))
                {
                    try
                    {
                        // Loading color.pal recurses into this method through the pal case.
                        if (BasePal == null) BasePal = (PAL)OpenFileData("color.pal");
                    }
                    catch
                    {
                        BasePal = new PAL();
                    }
                }
                switch (exten[1].ToLower().Trim())
                {
                    case "pro":
                        return new Prototype(FILE);

                    case "lst":
                        return new FileList(FILE);
                    case "msg":
                        return new MSGList(FILE);
                    case "frm":
                        try
                        {
                            PAL pFRM = new PAL(GetLocationFileData(exten[0] + ".pal"));
                            return new FRM(FILE, pFRM);
                        }
                        catch
                        {
                            return new FRM(FILE, BasePal);
                        }
                    case "cfg":
                        return new CFGList(FILE);
                    case "rix":
                        return new RIX(FILE);
                    case "frx":
                        // Passing this lets FRMSet call back into the form's public lookup
                        // methods.
                        return new FRMSet(FileName, this);
                    case "pal":
                        return new PAL(FILE);
                    default:
                        return null;
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message);
                return null;
            }
        }

        /// <summary>
        /// Resets both lists and hides the grid and picture, then adds one line per attribute of
        /// the list file. Only the text before the first semicolon of each value is shown, so
        /// 'abc.pro ; note' shows abc.pro. A null result leaves the lists empty.
        /// </summary>
        private void LoadDataList(String FileName)
        {
            ItemListBox.Items.Clear();
            ItemSubListBox.Items.Clear();
            SubItemFileList.Clear();
            DataView.Hide();
            DataPic.Hide();

            List<FODE_Attribute> Attribs = GetFileData(FileName);
            if (Attribs == null) return;

            foreach (FODE_Attribute i in Attribs)
            {
                ItemListBox.Items.Add(i.Value.Split(';')[0].Trim());
            }
        }

        /// <summary>
        /// Each prototype menu sets CurPath to the folder before loading, because
        /// ItemListBox_SelectedIndexChanged joins CurPath with the chosen entry to open it.
        /// </summary>
        private void itemsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "PROTO\\ITEMS";
            LoadDataList("PROTO\\ITEMS\\ITEMS.LST");
        }

        private void crittersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "PROTO\\CRITTERS";
            LoadDataList("PROTO\\CRITTERS\\CRITTERS.LST");
        }

        private void sceneryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "PROTO\\SCENERY";
            LoadDataList("PROTO\\SCENERY\\SCENERY.LST");
        }

        private void wallsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "PROTO\\WALLS";
            LoadDataList("PROTO\\WALLS\\WALLS.LST");
        }

        private void tilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "PROTO\\TILES";
            LoadDataList("PROTO\\TILES\\TILES.LST");
        }

        private void miscToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "PROTO\\MISC";
            LoadDataList("PROTO\\MISC\\MISC.LST");
        }

        /// <summary>
        /// Opens the selected list entry. It clears the sub list and grid, takes the object from
        /// WaitList or OpenFileData, records CurFile and adds one DataView row per attribute.
        /// GenerateRow may add sub items and images while the rows are built.
        /// </summary>
        private void ItemListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveItemsIfNeeded();
            ItemSubListBox.Items.Clear();
            SubItemFileList.Clear();
            DataView.Rows.Clear();
            CurItem = null;
            CurFile = String.Empty;

            if (ItemListBox.SelectedItem == null) return;
            // A blank entry hides both views, and nothing is opened.
            if (ItemListBox.SelectedItem.ToString().Trim().Length == 0)
            {
                DataView.Hide();
                DataPic.Hide();
            }
            else
            {
                foreach (ModObj i in WaitList)
                {
                    // Uses the same matching as OpenFileData, applied to CurPath plus the entry;
                    // when several entries match, the loop keeps the last one.
                    if ((CurPath + "\\" + ItemListBox.SelectedItem.ToString() == i.FileName) || (CurPath == i.FilePath && (ItemListBox.SelectedItem.ToString() == i.FileName.Split('\\')[i.FileName.Split('\\').Length - 1])))
                    {
                        CurItem = i.Item;
                    }
                }

                if (CurItem == null) CurItem = OpenFileData(CurPath + "\\" + ItemListBox.SelectedItem.ToString());
                if (CurItem == null) return;

                // CurFile includes the registry root, unlike the relative names used for lookups,
                // and ChangeValue keys WaitList by it.
                CurFile = (String)Application.UserAppDataRegistry.GetValue("FODE_Folder") + "\\" + CurPath + "\\" + ItemListBox.SelectedItem.ToString();

                if (DataPic.Visible) DataPic.Hide();
                if (!DataView.Visible) DataView.Show();

                List<FODE_Attribute> fAttribs = CurItem.GetData();
                foreach (FODE_Attribute i in fAttribs)
                {
                    DataGridViewRow Row = GenerateRow(i, CurItem, CurPath + "\\" + ItemListBox.SelectedItem.ToString());
                    if (Row != null) DataView.Rows.Add(Row);
                }

                // With exactly one sub file, it is selected at once, so its picture shows without
                // another click.
                if (ItemSubListBox.Items.Count == 1) ItemSubListBox.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// Builds a grid row with the name, value and type, then acts on the kind, which is the
        /// text of Item.Type before ':'. The text after ':' names the table passed to GetEnum,
        /// GetEnumValue or GetRef. Some kinds add images or sub items as a side effect, and ref
        /// returns a different row built from the referenced file.
        /// </summary>
        private DataGridViewRow GenerateRow(FODE_Attribute Item, FODE_Formats ItemToUse, String ParentName)
        {
            DataGridViewRow NewItem = new DataGridViewRow();
            NewItem.CreateCells(DataView);
            NewItem.Cells[0].Value = Item.Name;
            NewItem.Cells[1].Value = Item.Value;
            NewItem.Cells[2].Value = Item.Type;

            switch (Item.Type.Split(':')[0])
            {
                case "enum":
                    DataGridViewComboBoxCell iCombo = new DataGridViewComboBoxCell();
                    iCombo.Items.AddRange(ItemToUse.GetEnum(Item.Type.Split(':')[1]));
                    // GetEnumValue gives the value's index in the enum list, so the combo shows
                    // the matching text.
                    iCombo.Value = iCombo.Items[ItemToUse.GetEnumValue(Item.Value, Item.Type.Split(':')[1])];
                    NewItem.Cells.RemoveAt(1);
                    // The plain text cell in column 1 is swapped for the combo, and the other
                    // cells stay as they are.
                    NewItem.Cells.Insert(1, iCombo);

                    String EnumSubType = ItemToUse.GetEnumSubType(Item.Value, Item.Type.Split(':')[1]);
                    if (EnumSubType != null) GenerateRow(new FODE_Attribute(Item.Name, Item.Value, EnumSubType), ItemToUse, ParentName);
                    break;
                // The row shows the attribute found under Item.Value in the referenced file,
                // relabelled with this row's name. If that file or attribute is missing, the row
                // keeps the raw value.
                case "ref":
                    String NewPath = ItemToUse.GetRef(Item.Type.Split(':')[1]);
                    FODE_Formats SubItemFile = OpenFileData(NewPath);

                    if (SubItemFile != null)
                    {
                        FODE_Attribute temp = SubItemFile.GetData(Item.Value);
                        if (temp != null)
                        {
                            temp.Name = Item.Name;
                            return GenerateRow(temp, SubItemFile, NewPath);
                        }
                    }

                    break;
                case "file":
                    // The sub file path is the parent's folder plus the value, so the parent
                    // PROTO\ITEMS\a.pro gives PROTO\ITEMS\ followed by the value.
                    AddSubItem(Item.Value, Item.Name, ParentName.Substring(0, ParentName.LastIndexOf('\\')));
                    break;
                // picture enables both frame and palette animation; static below shows the first
                // frame with no animation.
                case "picture":
                    AddImage(Item.Type, ItemToUse.GetPicture(Item.Value), true, true);
                    break;

                case "static":
                    AddImage(Item.Type, ItemToUse.GetPicture(Item.Value), false, false);
                    break;
                default:
                    break;
            }

            return NewItem;
        }

        /// <summary>
        /// Each art menu sets CurPath first and then loads that folder's list file.
        /// </summary>
        private void backgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\BACKGRND";
            LoadDataList(CurPath + "\\BACKGRND.LST");
        }

        private void intrfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\INTRFACE";
            LoadDataList(CurPath + "\\INTRFACe.LST");
        }

        private void headsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\HEADS";
            LoadDataList(CurPath + "\\HEADS.LST");
        }

        private void inventoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\INVEN";
            LoadDataList(CurPath + "\\INVEN.LST");
        }

        private void itemsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\ITEMS";
            LoadDataList(CurPath + "\\ITEMS.LST");
        }

        private void miscToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\MISC";
            LoadDataList(CurPath + "\\MISC.LST");
        }

        private void sceneryToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\SCENERY";
            LoadDataList(CurPath + "\\SCENERY.LST");
        }

        private void skilldexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\SKILLDEX";
            LoadDataList(CurPath + "\\SKILLDEX.LST");
        }

        private void splashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\SPLASH";
            LoadDataList(CurPath + "\\SPLASH.LST");
        }

        private void tilesToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\TILES";
            LoadDataList(CurPath + "\\TILES.LST");
        }

        private void wallsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\WALLS";
            LoadDataList(CurPath + "\\WALLS.LST");
        }

        private void crittersToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CurPath = "ART\\CRITTERS";
            LoadDataList(CurPath + "\\CRITTERS.LST");
        }



        /// <summary>
        /// A left click opens the popup on the current frame, and a right click offers saving the
        /// shown image.
        /// </summary>
        private void DataPic_MouseClick(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    // Does nothing when no frame set is active, for example after static or new
                    // rix images.
                    if (CurrentPictureFile == null) break;
                    curPic.LoadImage(CurrentPictureFile[CurrentPictureRot][CurrentPictureIndex]);
                    curPic.Show();
                    curPic.BringToFront();
                    break;
                case MouseButtons.Right:
                    ContextMenu cm = new ContextMenu();
                    cm.MenuItems.Add("&Save", new EventHandler(ncm_SaveItem));
                    cm.Show(DataPic, new Point(e.X, e.Y));
                    break;
            }
        }

        /// <summary>
        /// FilterIndex is 1-based, so 1 to 5 match the five filter pairs in order. The TIFF option
        /// saves a new Bitmap copy of the shown image.
        /// </summary>
        private void ncm_SaveItem(Object sender, EventArgs e)
        {
            SaveFileDialog diag = new SaveFileDialog();
            diag.AddExtension = true;
            diag.OverwritePrompt = true;
            diag.ValidateNames = true;
            diag.Filter = "Bitmap|*.bmp|JPG|*.JPG|GIF|*.GIF|PNG|*.PNG|TIFF|*.TIF";
            diag.FilterIndex = 0;

            if (diag.ShowDialog() == DialogResult.OK)
            {
                switch (diag.FilterIndex)
                {
                    case 1:
                        DataPic.Image.Save(diag.FileName, ImageFormat.Bmp);
                        break;
                    case 2:
                        DataPic.Image.Save(diag.FileName, ImageFormat.Jpeg);
                        break;
                    case 3:
                        DataPic.Image.Save(diag.FileName, ImageFormat.Gif);
                        break;
                    case 4:
                        DataPic.Image.Save(diag.FileName, ImageFormat.Png);
                        break;
                    case 5:
                        new Bitmap(DataPic.Image).Save(diag.FileName, ImageFormat.Tiff);
                        break;
                    default:
                        MessageBox.Show("Unsupported Format Selected: " + diag.FilterIndex);
                        break;
                }
            }
        }


        /// <summary>
        /// Lists the files under folder FileName in all four places and merges them as lowercased
        /// file names without duplicates. Unlike file lookup, it does not stop at the first place
        /// that has the folder. For example, Foo.MSG in a patch folder and foo.msg in an archive
        /// give one entry, foo.msg.
        /// </summary>
        private List<String> GetLocationPathData(String FileName)
        {
            if (CurConfig == null) throw new Exception("No Config File Specified");
            String RootFolder = (String)Application.UserAppDataRegistry.GetValue("FODE_Folder");
            List<String> Files = new List<string>();
            String MresFolder = CurConfig.GetData("master_patches", "system").Value;
            String CresFolder = CurConfig.GetData("critter_patches", "system").Value;
            String MData = CurConfig.GetData("master_dat", "system").Value;
            String CData = CurConfig.GetData("critter_dat", "system").Value;

            if (MresFolder.Length > 1 && MresFolder[1] != ':')
                MresFolder = RootFolder + "\\" + MresFolder;
            if (CresFolder.Length > 1 && CresFolder[1] != ':')
                CresFolder = RootFolder + "\\" + CresFolder;
            if (MData.Length > 1 && MData[1] != ':')
                MData = RootFolder + "\\" + MData;
            if (CData.Length > 1 && CData[1] != ':')
                CData = RootFolder + "\\" + CData;

            List<String> FilesOut = new List<string>();

            if (Directory.Exists(MresFolder + "\\" + FileName))
            {
                Files.AddRange(Directory.GetFiles(MresFolder + "\\" + FileName));
            }
            if (Directory.Exists(CresFolder + "\\" + FileName))
            {
                Files.AddRange(Directory.GetFiles(CresFolder + "\\" + FileName));
            }
            // The archives are opened lazily here too and shared with the file lookups.
            if (Master == null && File.Exists(MData)) Master = new DATHandler(MData);
            if (Master != null && Master.DoesPathExist(FileName))
            {
                Files.AddRange(Master.GetFilesByPath(FileName));
            }
            if (Critter == null && File.Exists(CData)) Critter = new DATHandler(CData);
            if (Critter != null && Critter.DoesPathExist(FileName))
            {
                Files.AddRange(Critter.GetFilesByPath(FileName));
            }

            foreach (String i in Files)
            {
                // Names are compared after trimming and lowercasing, so the first spelling seen
                // decides nothing.
                if (!FilesOut.Contains(Path.GetFileName(i).Trim().ToLower()))
                {
                    FilesOut.Add(Path.GetFileName(i).Trim().ToLower());
                }
            }

            return FilesOut;
        }

        /// <summary>
        /// Shows every merged file name in the folder as an item, clearing both lists first.
        /// </summary>
        private void LoadDataPath(String PathName)
        {
            ItemListBox.Items.Clear();
            ItemSubListBox.Items.Clear();
            DataView.Hide();
            DataPic.Hide();

            List<String> Files = GetLocationPathData(PathName);

            foreach (String i in Files)
            {
                ItemListBox.Items.Add(i);
            }
        }


        /// <summary>
        /// Keeps only names ending with Exten, ignoring case. Unlike the other overload, it does
        /// not clear ItemSubListBox.
        /// </summary>
        private void LoadDataPath(String PathName, String Exten)
        {
            ItemListBox.Items.Clear();
            DataView.Hide();
            DataPic.Hide();

            List<String> Files = GetLocationPathData(PathName);

            foreach (String i in Files)
            {
                if (i.Trim().EndsWith(Exten, StringComparison.CurrentCultureIgnoreCase))
                    ItemListBox.Items.Add(i);
            }
        }

        /// <summary>
        /// Message folders have no list file, so their msg files are listed from the folder itself.
        /// </summary>
        private void dialogueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = @"text\english\dialog";
            LoadDataPath(CurPath, ".msg");
        }

        private void gameDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = @"text\english\game";
            LoadDataPath(CurPath, ".msg");
        }

        /// <summary>
        /// Splash images are listed from the folder rather than a list file, so every file there
        /// appears.
        /// </summary>
        private void splashesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CurPath = @"art\splash";
            LoadDataPath(@"art\splash");
        }





        /// <summary>
        /// Runs on each AniTimer tick at the 33 ms interval set on the timer. Every third tick
        /// steps to the next frame of the current rotation, wrapping to 0, and passes that frame to
        /// the popup. When palette animation is on, it also rotates fixed index ranges of the
        /// chosen variant at their own rates and reassigns the palette.
        /// </summary>
        private void AniTimer_Tick(object sender, EventArgs e)
        {
            if (Tick % 3 == 0)
                if (CurrentPictureFile != null)
                {
                    CurrentPictureIndex++;
                    if (CurrentPictureIndex == CurrentPictureFile[CurrentPictureRot].Length) CurrentPictureIndex = 0;
                    DataPic.Image = CurrentPictureFile[CurrentPictureRot][CurrentPictureIndex].Picture;
                    curPic.ReLoadImage(CurrentPictureFile[CurrentPictureRot][CurrentPictureIndex]);
                }

            if (curPalette != null)
            {
                // The variant chosen by the up and down buttons is taken again on every tick. The
                // rotations below change it in place, so the cycling carries on from tick to tick.
                curPalette = fullPalette[curPalIdx];

                //Animate the water

                if (Tick % 6 == 0)
                {
                    // Every sixth tick, each color in entries 229 to 232 moves up one index, and
                    // the color in 232 wraps to 229.
                    Color Buffer = curPalette.Entries[232];
                    curPalette.Entries[232] = curPalette.Entries[231];
                    curPalette.Entries[231] = curPalette.Entries[230];
                    curPalette.Entries[230] = curPalette.Entries[229];
                    curPalette.Entries[229] = Buffer;
                }
                if (Tick % 6 == 0)
                {
                    // The same one-step rotation, every sixth tick, over entries 248 to 253.
                    Color Buffer = curPalette.Entries[253];
                    curPalette.Entries[253] = curPalette.Entries[252];
                    curPalette.Entries[252] = curPalette.Entries[251];
                    curPalette.Entries[251] = curPalette.Entries[250];
                    curPalette.Entries[250] = curPalette.Entries[249];
                    curPalette.Entries[249] = curPalette.Entries[248];
                    curPalette.Entries[248] = Buffer;
                }
                if (Tick % 6 == 0)
                {
                    // The same rotation, every sixth tick, over entries 238 to 242.
                    Color Buffer = curPalette.Entries[242];
                    curPalette.Entries[242] = curPalette.Entries[241];
                    curPalette.Entries[241] = curPalette.Entries[240];
                    curPalette.Entries[240] = curPalette.Entries[239];
                    curPalette.Entries[239] = curPalette.Entries[238];

                    curPalette.Entries[238] = Buffer;
                }

                if (Tick % 4 == 0)
                {
                    // Every fourth tick, entries 243 to 247 rotate the same way.
                    Color Buffer = curPalette.Entries[247];
                    curPalette.Entries[247] = curPalette.Entries[246];
                    curPalette.Entries[246] = curPalette.Entries[245];
                    curPalette.Entries[245] = curPalette.Entries[244];
                    curPalette.Entries[244] = curPalette.Entries[243];

                    curPalette.Entries[243] = Buffer;
                }

                if (Tick % 3 == 0)
                {
                    //Animate the swirly things

                    Color Buffer = curPalette.Entries[237];
                    curPalette.Entries[237] = curPalette.Entries[236];
                    curPalette.Entries[236] = curPalette.Entries[235];
                    curPalette.Entries[235] = curPalette.Entries[234];
                    curPalette.Entries[234] = curPalette.Entries[233];

                    curPalette.Entries[233] = Buffer;
                }



                // Entry 254 gets a fixed constant added to its packed ARGB integer on every tick.
                Color c = Color.FromArgb(curPalette.Entries[254].ToArgb() + 16515072);
                curPalette.Entries[254] = c;

                // The changed palette is assigned back to the image, and to the popup when it is
                // shown, so the new colors appear.
                DataPic.Image.Palette = curPalette;
                if (curPic.Visible) curPic.ChangePalette(curPalette);
            }

            // Without frame animation nothing else redraws the picture, so palette-only images are
            // refreshed here.
            if (CurrentPictureFile == null)
            {
                DataPic.Refresh();
            }

            // Tick runs 0 to 29 and then starts again at 0.
            Tick++;
            if (Tick == 30) Tick = 0;

        }

        private void DataPic_VisibleChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sizes DataPic to the picture, scaling down to fit 378 by 166 by the smaller ratio so the
        /// aspect is kept. A 756 by 166 picture gives sx 0.5 and sy 1.0, so it is drawn at 378 by
        /// 83; smaller pictures keep their own size. The popup reloads only if it is already
        /// visible.
        /// </summary>
        private void SetImage(FODE_Image SrcImg)
        {
            if (SrcImg.Picture.Size.Width > 378 || SrcImg.Picture.Size.Height > 166)
            {
                float sx = 378f / SrcImg.Picture.Size.Width;
                float sy = 166f / SrcImg.Picture.Size.Height;
                if (sx < sy)
                {
                    DataPic.SetBounds(DataPic.Location.X, DataPic.Location.Y,
                        (int)(SrcImg.Picture.Size.Width * sx), (int)(SrcImg.Picture.Size.Height * sx));
                }
                else
                {
                    DataPic.SetBounds(DataPic.Location.X, DataPic.Location.Y,
                        (int)(SrcImg.Picture.Size.Width * sy), (int)(SrcImg.Picture.Size.Height * sy));
                }
            }
            else
            {
                DataPic.SetBounds(DataPic.Location.X, DataPic.Location.Y,
                    SrcImg.Picture.Size.Width, SrcImg.Picture.Size.Height);
            }

            DataPic.Image = SrcImg.Picture;
            if (curPic.Visible) curPic.LoadImage(SrcImg);
        }

        /// <summary>
        /// Shows frame [0][0] of SrcImg and sets up the requested animation. The timer is turned
        /// off first and turned back on only if frame or palette animation is wanted. A null SrcImg
        /// leaves the timer off and the picture unchanged, and FrameAnimate false keeps the
        /// previous CurrentPictureFile.
        /// </summary>
        private void AddImage(String ImageType, FODE_Image[][] SrcImg, bool FrameAnimate, bool PalleteAnimate)
        {
            AniTimer.Enabled = false;

            if (SrcImg == null) return;

            SetImage(SrcImg[0][0]);

            if (PalleteAnimate)
            {
                fullPalette[0] = DataPic.Image.Palette;
                fullPalette[1] = DataPic.Image.Palette;
                fullPalette[2] = DataPic.Image.Palette;
                fullPalette[3] = DataPic.Image.Palette;
                // Variants 1 to 3 multiply every channel of entries 0 to 228 by 2, 3 and 4,
                // wrapping at 256. The entries cycled by AniTimer_Tick are left as they are. For
                // example, red 100 gives 200 in variant 1 and 44 (300 mod 256) in variant 2.
                for (int i = 1; i < 4; i++)
                    for (int j = 0; j < 229; j++)
                    {
                        int ItensitySelector = i + 1;
                        fullPalette[i].Entries[j] =
                            Color.FromArgb(fullPalette[i].Entries[j].A,
                            fullPalette[i].Entries[j].R * ItensitySelector % 256,
                            fullPalette[i].Entries[j].G * ItensitySelector % 256,
                            fullPalette[i].Entries[j].B * ItensitySelector % 256);
                    }

                // Starts on variant 3 and updates the buttons, which disables the up button.
                curPalette = fullPalette[3];
                DataPic.Image.Palette = curPalette;
                SetPalIdx(3);
            }
            else { curPalette = null; }

            // Frame playback restarts at rotation 0, frame 0 for the new picture set.
            if (FrameAnimate)
            {
                CurrentPictureFile = SrcImg;
                CurrentPictureIndex = 0;
                CurrentPictureRot = 0;
            }

            DataPic.Show();

            if (FrameAnimate || PalleteAnimate) AniTimer.Enabled = true;
        }

        /// <summary>
        /// Builds list text for a dotless name whose last path segment is a comma-separated spec.
        /// With 2 or 3 parts, the first part is a base name, and each two-letter suffix is probed
        /// in CurPath as .frm or else .fr0, listed as .frx; each hit becomes a labelled line. With
        /// 4 parts, the first is a base name and the other three are fidget counts. Any other count
        /// returns null.
        /// </summary>
        public byte[] ParseMultiFileName(String FileName)
        {
            if (FileName == null) return null;
            String[] MultiFile = FileName.Split('\\');
            FileName = MultiFile[MultiFile.Length - 1];
            MultiFile = FileName.Split(',');

            String OutFile = String.Empty;
            switch (MultiFile.Length)
            {
                case 2:
                case 3:
                    String genFile = MultiFile[0];
                    String FileExt = String.Empty;
                    // band runs from a to r and Direct from a to u, which is 18 by 21, so up to
                    // 378 names are checked through GetFileLocation.
                    for (char band = 'a'; band < 's'; band++)
                        for (char Direct = 'a'; Direct < 'v'; Direct++)
                        {

                            bool isFrmSet = false;
                            bool isFrm = false;
                            if (GetFileLocation(CurPath + "\\" + genFile + band.ToString() + Direct.ToString() + ".frm"))
                            {
                                FileExt = ".frm";
                                isFrm = true;
                            }
                            else if (GetFileLocation(CurPath + "\\" + genFile + band.ToString() + Direct.ToString() + ".fr0"))
                            {
                                isFrmSet = true;
                                FileExt = ".frx";
                            }

                            if (isFrm || isFrmSet)
                            {
                                // Band letters with no case below keep the Unknown label with both
                                // letters.
                                String band_str = "Unknown:" + band.ToString() + Direct.ToString();
                                switch (band.ToString())
                                {
                                    case "a":
                                        band_str = "Unarmed";
                                        break;
                                    case "d":
                                        band_str = "Knife";
                                        break;
                                    case "e":
                                        band_str = "Melee";
                                        break;
                                    case "f":
                                        band_str = "Hammer";
                                        break;
                                    case "g":
                                        band_str = "Spear";
                                        break;
                                    case "h":
                                        band_str = "Pistol";
                                        break;
                                    case "i":
                                        band_str = "SMG";
                                        break;
                                    case "j":
                                        band_str = "Rifle";
                                        break;
                                    case "k":
                                        band_str = "Heavy Weapon";
                                        break;
                                    case "l":
                                        band_str = "Minigun";
                                        break;
                                    case "m":
                                        band_str = "Rocket";
                                        break;
                                    case "n":
                                        band_str = "Targeting Pic";
                                        break;
                                    case "b":
                                        band_str = "Dying";
                                        break;
                                    case "r":
                                        band_str = "Dead";
                                        break;
                                }

                                // Band n gets no action suffix; bands b and r use the death table
                                // below, and all others use the action table.
                                if (band != 'n')
                                {
                                    if ((band == 'b') || (band == 'r'))
                                    {
                                        switch (Direct.ToString())
                                        {
                                            case "a":
                                                band_str += " Fall Back";
                                                break;
                                            case "b":
                                                band_str += " Falling Forward";
                                                break;
                                            case "c":
                                                band_str += " (?)";
                                                break;
                                            case "d":
                                                band_str += " Hole in Body";
                                                break;
                                            case "e":
                                                band_str += " Burned Back";
                                                break;
                                            case "f":
                                                band_str += " Ripped Apart";
                                                break;
                                            case "g":
                                                band_str += " Perforated";
                                                break;
                                            case "h":
                                                band_str += " Electric Burned Back";
                                                break;
                                            case "i":
                                                band_str += " Sliced in Two";
                                                break;
                                            case "j":
                                                band_str += " Burned";
                                                break;
                                            case "k":
                                                band_str += " Burned to Ashes";
                                                break;
                                            case "l":
                                                band_str += " Explode";
                                                break;
                                            case "m":
                                                band_str += " Melt";
                                                break;
                                            case "n":
                                                band_str += " Burn Dance";
                                                break;
                                            case "o":
                                                band_str += " Blood Back";
                                                break;
                                            case "p":
                                                band_str += " Blood Front";
                                                break;

                                        }

                                    }
                                    else
                                    {
                                        switch (Direct.ToString())
                                        {
                                            case "a":
                                                band_str += " Idle";
                                                break;
                                            case "b":
                                                band_str += " Walk";
                                                break;
                                            case "c":
                                                band_str += " Pull Out";
                                                break;
                                            case "d":
                                                band_str += " Put Back";
                                                break;
                                            case "e":
                                                // For band a only, e and k map to different actions
                                                // than for the other bands.
                                                if (band == 'a')
                                                {
                                                    band_str += " Climb";
                                                    break;
                                                }
                                                band_str += " Dodge";
                                                break;
                                            case "f":
                                                band_str += " Thrust";
                                                break;
                                            case "g":
                                                band_str += " Use";
                                                break;
                                            case "h":
                                                band_str += " Aim";
                                                break;
                                            case "i":
                                                band_str += " After Fire";
                                                break;
                                            case "j":
                                                band_str += " Shoot";
                                                break;
                                            case "k":
                                                if (band == 'a')
                                                {
                                                    band_str += " Pick Up";
                                                    break;
                                                }
                                                band_str += " Burst";
                                                break;
                                            case "l":
                                                band_str += " Use";
                                                break;
                                            case "m":
                                                band_str += " Throw";
                                                break;
                                            case "n":
                                                band_str += " Dodge";
                                                break;
                                            case "o":
                                                band_str += " Front Hit";
                                                break;
                                            case "p":
                                                band_str += " Back Hit";
                                                break;
                                            case "q":
                                                band_str += " Punch";
                                                break;
                                            case "r":
                                                band_str += " Kick";
                                                break;
                                            case "s":
                                                band_str += " Throw";
                                                break;
                                            case "t":
                                                band_str += " Run";
                                                break;
                                            case "u":
                                                band_str += " (?)";
                                                break;
                                        }
                                    }
                                }

                                // Each line is the label in parentheses followed by the file name.
                                // For example, base abc with band h and Direct j found as .frm
                                // gives (Pistol Shoot)abchj.frm.
                                OutFile += "(" + band_str + ")" + genFile + band.ToString() + Direct.ToString() + FileExt + Environment.NewLine;
                            }
                        }
                    break;
                case 4:
                    // The counts feed the good, neutral and bad groups in that order: part 1 sets
                    // the good fidgets, part 2 the neutral and part 3 the bad. So abc,1,2,3 lists
                    // three bad, two neutral and one good fidget frame. int.Parse throws on
                    // non-numeric parts.
                    int[] FidgetCounts = new int[] { int.Parse(MultiFile[1]), int.Parse(MultiFile[2]), int.Parse(MultiFile[3]) };

                    OutFile += "(Bad Phonemes)" + MultiFile[0] + "bp.frm" + Environment.NewLine;
                    OutFile += "(Bad to Neutral)" + MultiFile[0] + "bn.frm" + Environment.NewLine;
                    for (int i = 1; i <= FidgetCounts[2]; i++)
                        OutFile += "(Bad Fidget " + i.ToString() + ")" + MultiFile[0] + "bf" + i.ToString() + ".frm" + Environment.NewLine;

                    OutFile += "(Neutral Phonemes)" + MultiFile[0] + "np.frm" + Environment.NewLine;
                    OutFile += "(Neutral to Bad)" + MultiFile[0] + "nb.frm" + Environment.NewLine;
                    OutFile += "(Neutral to Good)" + MultiFile[0] + "ng.frm" + Environment.NewLine;
                    for (int i = 1; i <= FidgetCounts[1]; i++)
                        OutFile += "(Neutral Fidget " + i.ToString() + ")" + MultiFile[0] + "nf" + i.ToString() + ".frm" + Environment.NewLine;

                    OutFile += "(Good Phonemes)" + MultiFile[0] + "gp.frm" + Environment.NewLine;
                    OutFile += "(Good to Neutral)" + MultiFile[0] + "gn.frm" + Environment.NewLine;
                    for (int i = 1; i <= FidgetCounts[0]; i++)
                        OutFile += "(Good Fidget" + i.ToString() + ")" + MultiFile[0] + "gf" + i.ToString() + ".frm" + Environment.NewLine;
                    break;
                default:
                    return null;
            }

            // Each character is cast to a byte, keeping its low 8 bits, so FileList receives one
            // byte per character.
            byte[] retVal = new byte[OutFile.Length];
            for (int i = 0; i < OutFile.Length; i++)
            {
                retVal[i] = (byte)OutFile[i];
            }
            return retVal;

        }

        /// <summary>
        /// Keeps SubItemFileList and ItemSubListBox in step, so the path for list entry i is at
        /// index i.
        /// </summary>
        private void AddSubItem(String FileN, String ItemN, String PathN)
        {
            SubItemFileList.Add(PathN + "\\" + FileN);
            ItemSubListBox.Items.Add(ItemN);
        }

        /// <summary>
        /// Loads the selected sub file and passes each picture attribute to AddImage; each call
        /// replaces the last, so the final picture stays shown. Entries without a dot are ignored.
        /// rix pictures get frame animation but no palette animation.
        /// </summary>
        private void ItemSubListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SaveItemsIfNeeded();
            if (ItemSubListBox.SelectedItem == null) return;
            if (ItemSubListBox.SelectedItem.ToString().Trim().Length == 0)
            {
                DataPic.Hide();
            }
            else
            {
                String file = SubItemFileList[ItemSubListBox.SelectedIndex];
                if (file.Split('.').Length == 1)
                    return;
                FODE_Formats Item = OpenFileData(SubItemFileList[ItemSubListBox.SelectedIndex]);
                if (Item == null) return;
                if (DataPic.Visible) DataPic.Hide();

                List<FODE_Attribute> fAttribs = Item.GetData();
                foreach (FODE_Attribute i in fAttribs)
                {
                    if (i.Type.Split(':')[0].ToLower().Equals("picture"))
                        AddImage(i.Type, Item.GetPicture(i.Value), true, !(Item is RIX));
                }

            }
        }

        private void rotate_Image_Click(object sender, EventArgs e)
        {
            if (CurrentPictureFile == null) return;
            // Moves to the next rotation, or wraps to 0 when the next one is absent, null or has
            // no picture in frame 0. The frame index is kept as it is.
            if (CurrentPictureRot + 1 >= CurrentPictureFile.Length || CurrentPictureFile[CurrentPictureRot + 1] == null || CurrentPictureFile[CurrentPictureRot + 1][0].Picture == null)
                CurrentPictureRot = 0;
            else
                CurrentPictureRot++;
        }


        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// No range check is needed here, because SetPalIdx disables this button at 3 and the down
        /// button at 0.
        /// </summary>
        private void PALIDXUP_Click(object sender, EventArgs e)
        {
            SetPalIdx(curPalIdx + 1);
        }

        private void PALIDXDN_Click(object sender, EventArgs e)
        {
            SetPalIdx(curPalIdx - 1);
        }

        /// <summary>
        /// Stores the index and sets both buttons' enabled state. AniTimer_Tick picks up the new
        /// variant on its next palette step.
        /// </summary>
        private void SetPalIdx(int Idx)
        {
            curPalIdx = Idx;
            if (curPalIdx == 3)
                PALIDXUP.Enabled = false;
            else
                PALIDXUP.Enabled = true;
            if (curPalIdx == 0)
                PALIDXDN.Enabled = false;
            else
                PALIDXDN.Enabled = true;
        }

        /// <summary>
        /// Shows an image file from disk as one frame with palette animation. It does nothing
        /// unless BasePal has been loaded by an earlier frm or rix access. A load failure, or a
        /// file that is not a Bitmap, shows a message and stops.
        /// </summary>
        private void AddNewPic_Click(object sender, EventArgs e)
        {
            if (BasePal != null)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "All File (*.*)|*.*";

                if (ofd.ShowDialog().Equals(DialogResult.OK))
                {
                    Bitmap NewImg = null;
                    try
                    {
                        NewImg = (Bitmap)Bitmap.FromFile(ofd.FileName);
                    }
                    catch
                    {
                        MessageBox.Show("Invalid Image Selected");
                        return;
                    }

                    FODE_Image fbuff = new FODE_Image();
                    fbuff.Picture = NewImg;
                    fbuff.xOff = 0;
                    fbuff.yOff = 0;
                    AddImage("FRM", new FODE_Image[][] { new FODE_Image[] { fbuff } }, true, true);
                }
            }

        }

        /// <summary>
        /// Builds a RIX from the chosen bitmap and shows its Image picture without animation. It
        /// needs BasePal, as AddNewPic does.
        /// </summary>
        private void NewRIX_Click(object sender, EventArgs e)
        {
            if (BasePal != null)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "All File (*.*)|*.*";

                if (ofd.ShowDialog().Equals(DialogResult.OK))
                {
                    Bitmap NewImg = null;
                    try
                    {
                        NewImg = (Bitmap)Bitmap.FromFile(ofd.FileName);
                    }
                    catch
                    {
                        MessageBox.Show("Invalid Image Selected");
                        return;
                    }

                    RIX NewRIX = new RIX(NewImg);

                    AddImage("FRM", new FODE_Image[][] { new FODE_Image[] { NewRIX.GetPicture("Image")[0][0] } }, false, false);
                }
            }
        }

        private void DataView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Sends the edited row's name and its data text to ChangeValue; for enum combos that
            // text is the chosen option.
            ChangeValue(DataView.CurrentRow.Cells[0].Value.ToString(), DataView.CurrentRow.Cells[1].Value.ToString());
        }

        /// <summary>
        /// Applies a grid edit to CurItem according to the attribute's kind, then queues CurItem
        /// under CurFile. Enum text is stored as its index, so choosing the third option stores 2.
        /// File and picture kinds only show a message but still queue the item. It always returns
        /// true.
        /// </summary>
        private bool ChangeValue(String Name, String NewValue)
        {
            FODE_Attribute temp = CurItem.GetData(Name);

            switch (temp.Type.Split(':')[0])
            {
                case "enum":
                    CurItem.SetData(Name, CurItem.GetEnumValue(NewValue, temp.Type.Split(':')[1]).ToString());
                    break;
                case "ref":
                    // The ref target is resolved from the type's table name, and the old value is
                    // passed so the referenced entry can be found.
                    ChangeRefValue(Name, CurItem.GetData(Name).Value, NewValue, CurItem.GetRef(temp.Type.Split(':')[1]));
                    break;
                case "file":
                    MessageBox.Show("File Name Changes not yet supported");
                    break;
                case "picture":
                    MessageBox.Show("Picture Changing Not supported Yet.");
                    break;
                case "static":
                    MessageBox.Show("Picture Changing Not supported Yet.");
                    break;
                default:
                    CurItem.SetData(Name, NewValue);
                    break;
            }

            // Drops any earlier entry with the same key, so each file is queued once with its
            // latest object.
            for (int i = 0; i < WaitList.Count; i++)
                if (WaitList[i].FileName == CurFile)
                {
                    WaitList.RemoveAt(i);
                    break;
                }
            ModObj obj = new ModObj();
            obj.Item = CurItem;
            obj.FileName = CurFile;
            obj.FilePath = CurPath;
            WaitList.Add(obj);

            return true;
        }

        /// <summary>
        /// Handles an edit to a value shown from another file. It finds RefFileName in WaitList,
        /// ignoring case, or opens it, then asks GetDataForExternalEnum whether NewValue maps to an
        /// entry there. If it does, CurItem's attribute gets that index; otherwise the entry found
        /// by OldValue is renamed to NewValue and the referenced file is queued. It returns false
        /// only when the referenced file cannot be opened.
        /// </summary>
        private bool ChangeRefValue(String Name, String OldValue, String NewValue, String RefFileName)
        {
            int i = 0;
            // After the loop, i equals WaitList.Count when nothing matched, and the branches below
            // test for that.
            for (i = 0; i < WaitList.Count; i++)
            {
                if (WaitList[i].FileName.Equals(RefFileName, StringComparison.CurrentCultureIgnoreCase))
                {
                    break;
                }
            }

            FODE_Formats RefItem = null;

            if (i < WaitList.Count)
            {
                RefItem = WaitList[i].Item;
            }
            else
            {
                RefItem = OpenFileData(RefFileName);

            }

            if (RefItem == null) return false;
            String RefIndex = RefItem.GetDataForExternalEnum(NewValue, OldValue);

            if (RefIndex == null)
            {
                FODE_Attribute RefAttribute = RefItem.GetData(OldValue);

                RefItem.SetData(RefAttribute.Name, NewValue);
                if (i < WaitList.Count)
                {
                    // ModObj is a struct, so the copy is updated, the old entry removed and the
                    // copy added at the end.
                    ModObj newobj = WaitList[i];
                    newobj.Item = RefItem;
                    WaitList.RemoveAt(i);
                    WaitList.Add(newobj);
                }
                else
                {
                    ModObj obj;

                    obj.Item = RefItem;
                    obj.FileName = RefFileName;
                    // An empty FilePath makes SaveItem write to RefFileName as it stands.
                    obj.FilePath = "";
                    WaitList.Add(obj);
                }
            }
            else
            {
                CurItem.SetData(Name, RefIndex);
            }
            return true;


        }

        public void SaveItemsIfNeeded()
        {
        }

        /// <summary>
        /// RemoveAll calls SaveItem on each queued object and drops the ones for which it returns
        /// true, so only failed writes stay queued.
        /// </summary>
        public void SaveItems()
        {
            WaitList.RemoveAll(SaveItem);
        }

        /// <summary>
        /// Returns true when the item can leave the queue: after a successful write, and also when
        /// the format returns no bytes, which only shows a message.
        /// </summary>
        private bool SaveItem(ModObj ItemToSave)
        {
            byte[] FILE = ItemToSave.Item.GetFileData();
            if (FILE == null)
            {
                MessageBox.Show("Saving of " + ItemToSave.FileName + " not yet supported.");
            }
            else
            {
                bool Success;
                // With a stored folder, the file is written under that folder using just its file
                // name.
                if (ItemToSave.FilePath == "" || ItemToSave.FilePath == null)
                {
                    Success = WriteLocationFileData(ItemToSave.FileName, FILE);
                }
                else
                {
                    Success = WriteLocationFileData(ItemToSave.FileName, ItemToSave.FilePath, FILE);
                }
                if (!Success)
                {
                    MessageBox.Show("Saving of " + ItemToSave.FileName + " failed.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For example, FileName C:\Root\PROTO\ITEMS\a.pro with FilePath PROTO\ITEMS gives
        /// PROTO\ITEMS\a.pro, taken relative to the master patch folder.
        /// </summary>
        public bool WriteLocationFileData(String FileName, String FilePath, byte[] DataFileData)
        {
            String[] FileParts = FileName.Split('\\');
            return WriteLocationFileData( FilePath + "\\" + FileParts[ FileParts.Length-1 ], DataFileData);
        }

        /// <summary>
        /// Every write goes to the master patch folder, whose relative config value is resolved as
        /// in the lookups, and missing folders are created. Any I/O exception returns false, while
        /// a missing config throws instead.
        /// </summary>
        public bool WriteLocationFileData(String FileName, byte[] DataFileData)
        {
            if (CurConfig == null) throw new Exception("No Config File Specified");
            String RootFolder = (String)Application.UserAppDataRegistry.GetValue("FODE_Folder");

            String MresFolder = CurConfig.GetData("master_patches", "system").Value;

            if (MresFolder.Length > 1 && MresFolder[1] != ':')
                MresFolder = RootFolder + "\\" + MresFolder;

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(MresFolder + "\\" + FileName));
                File.WriteAllBytes(MresFolder + "\\" + FileName, DataFileData);
            }
            catch { return false; }

            return true;
        }

        private void operationsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void saveFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveItems();
        }

        /// <summary>
        /// A queued edit holds the object, the key it was queued under and the relative folder used
        /// when saving.
        /// </summary>
        private struct ModObj
        {
            public FODE_Formats Item;
            public String FileName;
            public String FilePath;
        }
    }
}
