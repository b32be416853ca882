using System;
using System.Drawing;
using System.IO;
using System.Linq;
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
                Assert.Equal(new[] { "&Project", "&Data", "&Files" }, game.Form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
                game.Click("Data", "Prototypes", "Items");
                Assert.Equal(new[] { "00000001.pro", "00000002.pro", "" }, Game.Items(game.List));
            }
        }

        [Fact]
        public void ConfigurationFile_IsReadBySectionAndKey()
        {
            CFGList cfg = new CFGList(Game.Text("[system]", "master_dat=master.dat", "", "[sound]", "music_volume=22524", "master_dat=other"));
            Assert.Equal("master.dat", cfg.GetData("MASTER_DAT", "system").Value);
            Assert.Equal("other", cfg.GetData("master_dat", "sound").Value);
            Assert.Equal("22524", cfg.GetData("music_volume", "sound").Value);
            Assert.Null(cfg.GetData("music_volume", "system"));
        }

        [Fact]
        public void Dat_ReadsStoredAndPackedEntries()
        {
            String dat = Path.GetTempFileName();
            byte[] stored = Encoding.ASCII.GetBytes("stored entry");
            byte[] packed = Enumerable.Range(0, 5000).Select(i => (byte)(i % 7)).ToArray();
            Game.WriteDat(dat, new System.Collections.Generic.Dictionary<String, byte[]> { { "a\\packed.bin", packed }, { "stored.txt", stored } });
            DATHandler handler = new DATHandler(dat);
            Assert.True(handler.FileList[0].Compressed);
            Assert.Equal(packed, handler.ReadFile("A\\PACKED.BIN"));
            Assert.Equal(stored, handler.ReadFile("stored.txt"));
            Assert.Null(handler.ReadFile("missing.txt"));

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
                game.Click("Data", "Art", "Items");
                Assert.Equal(new[] { "jacket.frm", "stimpak.frm", "" }, Game.Items(game.List));
                Game.Pick(game.List, "stimpak.frm");
                Assert.Equal(new Size(6, 10), game.Pic.Image.Size);
                // color.pal's colour 5 is (15, 16, 17), shown at the brightest step (x4)
                Assert.Equal(Color.FromArgb(60, 64, 68).ToArgb(), game.Pic.Image.Palette.Entries[5].ToArgb());
            }
        }
    }
}
