/*
 * Checks the editor end to end. Most tests build a Game, click its menus, pick list entries and
 * read the grid and picture the window shows, and their using blocks make Game's Dispose fail on
 * any message box the test did not expect and clear. A few tests check single parts directly: the
 * configuration reader, little-endian field reads, prototype edits and DAT archives. One test runs
 * the program's own Main loop instead of a Game.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace FODE.Tests
{
    public class JobTests
    {
        [Fact]
        public void Start_OpensTheWindowOnTheRememberedConfiguration()
        {
            using (Game game = new Game())
            {
                Assert.Equal("FODE III", game.Form.Text);
                // Menu texts keep their & marks here; Click strips them.
                Assert.Equal(new[] { "&Project", "&Data", "&Files" }, game.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                game.Click("Data", "Prototypes", "Items");
                // Prototype and art lists are expected to end with an empty entry after the file
                // names.
                Assert.Equal(new[] { "00000001.pro", "00000002.pro", "" }, Game.Items(game.List));

                // a read-only install: the configuration, the DATs and a loose file are read all the same
                String[] files = new[] { "fallout2.cfg", "master.dat", "critter.dat", "data/PROTO/ITEMS/ITEMS.LST" }.Select(f => Path.Combine(game.Root, f)).ToArray();
                // A loose ITEMS.LST naming only the second prototype takes the place of the DAT's
                // list, which is why the reopened list holds one file.
                Directory.CreateDirectory(Path.GetDirectoryName(files[3]));
                File.WriteAllBytes(files[3], Game.Text("00000002.pro"));
                // The finally clears the attribute, because the next Game deletes this folder and
                // cannot remove immutable files.
                Game.ReadOnly(true, files);
                try
                {
                    // A new Form1 reads the configuration and archives again, now that they are
                    // read-only.
                    game.Form.Dispose();
                    game.Form = new Form1();
                    game.Form.Show();
                    game.Click("Data", "Prototypes", "Items");
                    Assert.Equal(new[] { "00000002.pro", "" }, Game.Items(game.List));
                    Game.Pick(game.List, "00000002.pro");
                    Assert.Equal("Stimpak", game.Field("Description"));
                }
                finally
                {
                    Game.ReadOnly(false, files);
                }
            }
        }

        [Fact]
        public void Start_AnErrorLeavingAClickIsShownAndTheWindowGoesOn()
        {
            // No Game is made here, so the missing configuration is named in the registry
            // directly; each Game constructor sets the key back.
            Application.UserAppDataRegistry.SetValue("FODE_CFG", "none.cfg");
            System.Collections.Generic.List<String> shown = new System.Collections.Generic.List<String>();
            bool clicked = false;
            Timer user = new Timer();
            user.Interval = 50;
            // a user, through FODE_Main's message loop: Data > Messages > Dialogue with no configuration, OK, then close
            user.Tick += (s, e) =>
            {
                // Each tick does one thing. A modal box is recorded and closed; otherwise the
                // first tick posts the menu click, a later one closes the window and so ends Main.
                // The click is posted, not performed, so Main's own loop dispatches it.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                Form1 main = Application.OpenForms.OfType<Form1>().Single();
                if (box != null) { shown.Add(Game.MessageText(box)); box.Close(); }
                else if (!clicked) { clicked = true; Game.Post(main, "Data", "Messages", "Dialogue"); }
                else main.Close();
            };
            user.Start();
            // Main is non-public and static; Invoke blocks until its message loop ends.
            typeof(FODE_Main).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            user.Dispose();
            // Exactly one box is expected, with that text.
            Assert.Equal(new[] { "No Config File Specified" }, shown);
        }

        [Fact]
        public void ConfigurationFile_IsReadBySectionAndKey()
        {
            // Comment, blank and spaces-only lines sit between entries, and master_dat appears in
            // two sections.
            CFGList cfg = new CFGList(Game.Text("[system]", "; paths", "master_dat=master.dat", "", "  ", "[sound]", "music_volume=22524", "master_dat=other"));
            // The key matches in any case, and each section keeps its own master_dat.
            Assert.Equal("master.dat", cfg.GetData("MASTER_DAT", "system").Value);
            Assert.Equal("other", cfg.GetData("master_dat", "sound").Value);
            Assert.Equal("22524", cfg.GetData("music_volume", "sound").Value);
            // A key that exists only in another section gives null.
            Assert.Null(cfg.GetData("music_volume", "system"));
        }

        [Fact]
        public void Fields_AreReadAtAnyOffsetAndAChangeIsReported()
        {
            // Two bytes at offset 3, {1, 2}, read little-endian: 1 + 2 * 256 = 513.
            Assert.Equal("513", Utils.GetLittleData(new byte[] { 9, 9, 9, 1, 2 }, 3, 2));
            // The prototype's ID is 1, so setting 7 is a change, and SetData is expected to return
            // true.
            Assert.True(new Prototype(Game.Pro(0, 1, 100, 0, new byte[33])).SetData("ID", "7"));
        }

        [Fact]
        public void Dat_ReadsStoredAndPackedEntries()
        {
            String dat = Path.GetTempFileName();
            byte[] stored = Encoding.ASCII.GetBytes("stored entry");
            byte[] packed = Enumerable.Range(0, 5000).Select(i => (byte)(i % 7)).ToArray();
            // "a\\packed.bin" is the first entry, so WriteDat compresses it; its 5000 bytes repeat
            // every 7.
            Game.WriteDat(dat, new System.Collections.Generic.Dictionary<String, byte[]> { { "a\\packed.bin", packed }, { "stored.txt", stored } });
            DATHandler handler = new DATHandler(dat);
            Assert.True(handler.FileList[0].Compressed);
            // Names match in any case, and a name not in the archive gives null.
            Assert.Equal(packed, handler.ReadFile("A\\PACKED.BIN"));
            Assert.Equal(stored, handler.ReadFile("stored.txt"));
            Assert.Null(handler.ReadFile("missing.txt"));

            // One appended byte makes the file longer than the size stored at its end, so the
            // constructor rejects it; Assert.Throws wants exactly Exception.
            File.AppendAllText(dat, "x");
            Assert.Equal("DAT File Length Does not Match", Assert.Throws<Exception>(() => new DATHandler(dat)).Message);
            File.Delete(dat);
        }

        [Fact]
        public void PrototypesItems_FillsTheGridAndShowsTheFrame()
        {
            using (Game game = new Game())
            {
                game.Click("Data", "Prototypes", "Items");
                // Pro(0, 1, 100, 0) reads back as type Items, ID 1, pro_item.msg {100}, and frame
                // 0, the first line of art\items\items.lst; jacket.frm is 12 by 8.
                Game.Pick(game.List, "00000001.pro");
                Assert.Equal("Items", game.Field("Type"));
                Assert.Equal("1", game.Field("ID"));
                Assert.Equal("Leather Jacket", game.Field("Description"));
                Assert.Equal("jacket.frm", game.Field("Frame"));
                Assert.Equal("8", game.Field("Light Distance"));
                Assert.Equal(new[] { "Frame" }, Game.Items(game.SubList));
                Assert.True(game.Pic.Visible);
                Assert.Equal(new Size(12, 8), game.Pic.Image.Size);
            }
        }

        [Fact]
        public void ArtItems_ShowsTheFrmWithColorPal()
        {
            using (Game game = new Game())
            {
                // an edit waiting to be saved does not keep color.pal from being found
                game.Click("Data", "Messages", "Dialogue");
                // The Dialogue edit is still unsaved when Art > Items is opened.
                Game.Pick(game.List, "abel.msg");
                game.Edit("101", "Leave now.");
                game.Click("Data", "Art", "Items");
                Assert.Equal(new[] { "jacket.frm", "stimpak.frm", "" }, Game.Items(game.List));
                Game.Pick(game.List, "stimpak.frm");
                Assert.Equal(new Size(6, 10), game.Pic.Image.Size);
                // color.pal's colour 5 is (15, 16, 17), shown at the brightest step (x4)
                Assert.Equal(Color.FromArgb(60, 64, 68).ToArgb(), game.Pic.Image.Palette.Entries[5].ToArgb());
            }
        }
        [Fact]
        public void SelectConfigurationFile_IsRememberedForTheNextStart()
        {
            using (Game game = new Game())
            {
                // The registry is pointed elsewhere first, so both keys asserted below must have
                // been written by the menu command from the chosen file.
                Application.UserAppDataRegistry.SetValue("FODE_Folder", Path.GetTempPath());
                Application.UserAppDataRegistry.SetValue("FODE_CFG", "none.cfg");
                // The answer timer starts before the click because the dialog is modal, and Click
                // returns only after it closes.
                Game.AnswerFileDialog(Path.Combine(game.Root, "fallout2.cfg"));
                game.Click("Project", "Select Configuration File");
                Assert.Equal(game.Root, Application.UserAppDataRegistry.GetValue("FODE_Folder"));
                Assert.Equal("fallout2.cfg", Application.UserAppDataRegistry.GetValue("FODE_CFG"));
                game.Click("Data", "Prototypes", "Items");
                Assert.Equal(new[] { "00000001.pro", "00000002.pro", "" }, Game.Items(game.List));

                // a wrong file: the error is shown and the window goes on with the configuration it had
                File.WriteAllText(Path.Combine(game.Root, "wrong.cfg"), Game.Lines("[system", "master_dat=master.dat"));
                // "[system" lacks its closing bracket; the test expects the resulting error text
                // in a message box.
                Game.AnswerFileDialog(Path.Combine(game.Root, "wrong.cfg"));
                game.Click("Project", "Select Configuration File");
                // The message loop has to run for Game's watch timer to note and close the box;
                // clearing Messages keeps Dispose from failing on it.
                Game.Pump(200);
                Assert.Equal(new[] { "Length cannot be less than zero.\nParameter name: length" }, game.Messages);
                game.Messages.Clear();
                // The art list still comes from the DATs, so the earlier configuration is still in
                // use.
                game.Click("Data", "Art", "Items");
                Assert.Equal(new[] { "jacket.frm", "stimpak.frm", "" }, Game.Items(game.List));
            }
        }

        [Fact]
        public void PrototypesCrittersAndTiles_ShowTheirOwnFieldsWithProtoMsgNames()
        {
            using (Game game = new Game())
            {
                game.Click("Data", "Prototypes", "Critters");
                Game.Pick(game.List, "00000001.pro");
                Assert.Equal("Critter", game.Field("Type"));
                Assert.Equal("Raider", game.Field("Description"));
                // Critter() put 7 at offset 48 and 35 at offset 340. Body type 1 and kill type 2
                // are shown by their proto.msg lines {401} and {1452}.
                Assert.Equal("7", game.Field("Base Strength"));
                Assert.Equal("35", game.Field("Unarmed"));
                Assert.Equal("Quadruped", game.Field("BodyType"));
                Assert.Equal("Kill type 2", game.Field("Kill Type"));

                game.Click("Data", "Prototypes", "Tiles");
                Game.Pick(game.List, "00000001.pro");
                // Type 4 shows as Tile. Material 3, the first value after the 24-byte header,
                // shows as proto.msg {103}, Wood.
                Assert.Equal("Tile", game.Field("Type"));
                Assert.Equal("Sand Tile", game.Field("Description"));
                Assert.Equal("Wood", game.Field("Material"));
            }
        }

        [Fact]
        public void SaveFiles_WritesEditedFieldsDescriptionAndFrameUnderMasterPatches()
        {
            using (Game game = new Game())
            {
                game.Click("Data", "Prototypes", "Items");
                Game.Pick(game.List, "00000001.pro");
                game.Edit("Light Distance", "5");
                game.Edit("Description", "Old Jacket");
                // stimpak.frm is the second line of art\items\items.lst, so the saved frame index
                // is 1.
                game.Edit("Frame", "stimpak.frm");

                // a file that cannot be written keeps its edit for the next Save Files
                String msg = Path.Combine(game.Root, "data", "text", "english", "game", "pro_item.msg");
                // A directory at the message file's path makes writing it fail; after the
                // directory is removed, the second save writes the file.
                Directory.CreateDirectory(msg);
                game.Click("Files", "Save Files");
                Assert.Equal(new[] { "Saving of text\\english\\game\\pro_item.msg failed." }, game.Messages);
                game.Messages.Clear();
                Directory.Delete(msg);
                game.Click("Files", "Save Files");

                // The prototype is written under data with PROTO\ITEMS in capitals and the message
                // file under lower-case folders. On a case-sensitive file system these exact paths
                // are required.
                byte[] pro = File.ReadAllBytes(Path.Combine(game.Root, "data", "PROTO", "ITEMS", "00000001.pro"));
                // Bytes 10-11 hold the frame index 1, and bytes 12-15 the Light Distance 5.
                Assert.Equal(Game.Be(1, 2), pro.Skip(10).Take(2));
                Assert.Equal(Game.Be(5, 4), pro.Skip(12).Take(4));
                Assert.Contains("{100}{}{Old Jacket}", File.ReadAllText(Path.Combine(game.Root, "data", "text", "english", "game", "pro_item.msg")));

                // Reopening the list reads the saved files back from data, so the picture is now
                // stimpak.frm, 6 by 10.
                game.Click("Data", "Prototypes", "Items");
                Game.Pick(game.List, "00000001.pro");
                Assert.Equal("5", game.Field("Light Distance"));
                Assert.Equal("Old Jacket", game.Field("Description"));
                Assert.Equal("stimpak.frm", game.Field("Frame"));
                Assert.Equal(new Size(6, 10), game.Pic.Image.Size);
            }
        }

        [Fact]
        public void ArtCritters_ListsTheAnimationsAndTurnsTheirDirections()
        {
            using (Game game = new Game())
            {
                game.Click("Data", "Art", "Critters");
                // hmjmps has files aa, ab and ba, listed as these three animations; Unarmed Walk
                // (ab) is 11 by 16 and Dying Fall Back (ba) 16 by 10.
                Game.Pick(game.List, "hmjmps,11,1");
                Assert.Equal(new[] { "Unarmed Idle", "Unarmed Walk", "Dying Fall Back", "" }, Game.Items(game.SubList));
                Game.Pick(game.SubList, "Unarmed Walk");
                Assert.Equal(new Size(11, 16), game.Pic.Image.Size);
                Game.Pick(game.SubList, "Dying Fall Back");
                Assert.Equal(new Size(16, 10), game.Pic.Image.Size);

                // .fr0-.fr5: a file a direction
                Game.Pick(game.List, "hanpwr,13,1");
                Assert.Equal(new[] { "Unarmed Idle", "" }, Game.Items(game.SubList));
                Game.Pick(game.SubList, "Unarmed Idle");
                Assert.Equal(new Size(12, 18), game.Pic.Image.Size);
                // Rotating moves from hanpwraa.fr0 (12 wide) to .fr1 (13 wide), and the new
                // picture appears only once the message loop has run.
                game.Find<Button>("rotate_Image").PerformClick();
                Game.Pump(300);
                Assert.Equal(new Size(13, 18), game.Pic.Image.Size);
            }
        }

        [Fact]
        public void ArtHeads_ListsPhonemesTransitionsAndEachMoodsFidgets()
        {
            using (Game game = new Game())
            {
                game.Click("Data", "Art", "Heads");
                Game.Pick(game.List, "elder,1,2,3");
                // The test expects exactly this list and order, including "Good Fidget1" without a
                // space.
                Assert.Equal(new[] { "Bad Phonemes", "Bad to Neutral", "Bad Fidget 1", "Bad Fidget 2", "Bad Fidget 3",
                    "Neutral Phonemes", "Neutral to Bad", "Neutral to Good", "Neutral Fidget 1", "Neutral Fidget 2",
                    "Good Phonemes", "Good to Neutral", "Good Fidget1", "" }, Game.Items(game.SubList));
                Game.Pick(game.SubList, "Neutral Fidget 2");
                // Neutral Fidget 2 shows eldernf2.frm, the only frame that is 22 by 21.
                Assert.Equal(new Size(22, 21), game.Pic.Image.Size);
            }
        }

        [Fact]
        public void Picture_LeftClickOpensTheFullSizeWindowThatFollowsAnimationAndPalette()
        {
            using (Game game = new Game())
            {
                game.Click("Data", "Art", "Background");
                Game.Pick(game.List, "desert.frm");
                // The popup takes desert.frm's 40 by 30 size as its client area.
                game.ClickPicture(MouseButtons.Left);
                PopupPic popup = Application.OpenForms.OfType<PopupPic>().Single(p => p.Visible);
                PictureBox full = popup.Controls.OfType<PictureBox>().Single();
                Assert.Equal(new Size(40, 30), popup.ClientSize);
                Image first = full.Image;
                // desert.frm has three frames. After 400 ms of running the loop the picture has
                // moved on, and the popup shows the very same Image object as the main picture.
                Game.Pump(400);
                Assert.NotSame(first, full.Image);
                Assert.Same(game.Pic.Image, full.Image);

                Color brightest = full.Image.Palette.Entries[5];
                game.Find<Button>("PALIDXDN").PerformClick();
                Game.Pump(100);
                // One step down shows colour 5 at x3, so (15, 16, 17) becomes (45, 48, 51); one
                // step up brings back the x4 colours.
                Assert.Equal(Color.FromArgb(45, 48, 51).ToArgb(), full.Image.Palette.Entries[5].ToArgb());
                game.Find<Button>("PALIDXUP").PerformClick();
                Game.Pump(100);
                Assert.Equal(brightest.ToArgb(), full.Image.Palette.Entries[5].ToArgb());

                // Close() counts as the user closing, so the popup is only hidden, and a new left
                // click shows the same window again. It still exists, so it is disposed here.
                popup.Close();
                Assert.False(popup.Visible);
                game.ClickPicture(MouseButtons.Left);
                Assert.True(popup.Visible);
                popup.Dispose();
            }
        }

        [Fact]
        public void MessagesDialogue_ListsShowsEditsAndSavesALine()
        {
            using (Game game = new Game())
            {
                game.Click("Data", "Messages", "Dialogue");
                Assert.Equal(new[] { "abel.msg" }, Game.Items(game.List));
                Game.Pick(game.List, "abel.msg");
                Assert.Equal("Hello there.", game.Field("100"));
                Assert.Equal("Go away.", game.Field("101"));
                // The é survives the read through code page 1252.
                Assert.Equal("Café", game.Field("102"));

                game.Edit("101", "Leave now.");
                game.Click("Files", "Save Files");
                // The saved file goes under data and is read as 1252, so Café is unchanged on
                // disk; after the save the list still shows abel.msg only once.
                Assert.Contains("{102}{}{Café}", File.ReadAllText(Path.Combine(game.Root, "data", "text", "english", "dialog", "abel.msg"), Encoding.GetEncoding(1252)));
                game.Click("Data", "Messages", "Dialogue");
                Assert.Equal(new[] { "abel.msg" }, Game.Items(game.List));
                Game.Pick(game.List, "abel.msg");
                Assert.Equal("Leave now.", game.Field("101"));
            }
        }

        [Fact]
        public void MessagesGameDataAndSplashes_ListTheFolderInTheDat()
        {
            using (Game game = new Game())
            {
                game.Click("Data", "Messages", "Game Data");
                // Game Data lists the .msg files of text\english\game in archive order; the
                // Dialogue list leaves out readme.txt.
                Assert.Equal(new[] { "pro_item.msg", "pro_tile.msg", "pro_crit.msg", "proto.msg" }, Game.Items(game.List));

                game.Click("Data", "Art", "Splashes");
                Assert.Equal(new[] { "splash0.rix" }, Game.Items(game.List));
                Game.Pick(game.List, "splash0.rix");
                // splash0.rix is read as 16 by 10.
                Assert.Equal(new Size(16, 10), game.Pic.Image.Size);
            }
        }

        [Fact]
        public void AddNewPicAndNewRix_ShowAnImageFileOnceAPaletteIsLoaded()
        {
            using (Game game = new Game())
            {
                String bmp = Path.Combine(game.Root, "new.bmp");
                new Bitmap(9, 7, PixelFormat.Format8bppIndexed).Save(bmp, ImageFormat.Bmp);

                bool asked = false;
                // With no art picked, neither button is expected to open a dialog; the guard
                // closes any modal form that shows up and records it.
                Timer guard = Game.Answer(dialog => { asked = true; dialog.Close(); });
                game.Find<Button>("AddNewPic").PerformClick();
                game.Find<Button>("NewRIX").PerformClick();
                Game.Pump(200);
                guard.Dispose();
                Assert.False(asked);
                Assert.False(game.Pic.Visible);

                game.Click("Data", "Art", "Items");
                // Picking an FRM first loads color.pal. After that, both buttons are expected to
                // open a file dialog, here answered with the 9 by 7 bitmap.
                Game.Pick(game.List, "jacket.frm");
                Game.AnswerFileDialog(bmp);
                game.Find<Button>("AddNewPic").PerformClick();
                Assert.Equal(new Size(9, 7), game.Pic.Image.Size);
                Image added = game.Pic.Image;

                Game.AnswerFileDialog(bmp);
                game.Find<Button>("NewRIX").PerformClick();
                // NewRIX loads the same bitmap as a new Image object of the same size.
                Assert.NotSame(added, game.Pic.Image);
                Assert.Equal(new Size(9, 7), game.Pic.Image.Size);
            }
        }
    }
}
