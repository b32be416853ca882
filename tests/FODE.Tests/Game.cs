/*
 * Builds a throwaway Fallout 2 install for each test and drives the editor's main window as a user
 * would. The constructor writes the configuration and two DAT2 archives from the byte builders
 * further down, sets the registry keys, and then opens Form1. A timer on the UI thread records and
 * closes any message box, and Dispose fails the test if one was recorded and not cleared. Menu,
 * list, grid and picture helpers act on controls found by name or text, and Answer timers reply to
 * modal dialogs from inside their loops. Tests run one at a time because they share this folder
 * and the registry keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FODE.Tests
{
    // A small Fallout 2 folder made in code (fallout2.cfg, master.dat, critter.dat, data\),
    // remembered in the registry as Project > Select Configuration File leaves it, and Form1 started on it.
    class Game : IDisposable
    {
        // One folder for every game, made anew each time and left for the next: Mono's file dialog reopens
        // the last folder it was in (~/.mono/mwf_config) and refuses to open a file while that folder is missing.
        public readonly String Root = Path.Combine(Path.GetTempPath(), "fode-tests");
        public Form1 Form;
        public readonly List<String> Messages = new List<String>();
        readonly Timer MessageWatch = new Timer();

        public Game()
        {
            // Deleting the whole folder first clears loose files and saves that an earlier test
            // left under data, which would otherwise take the place of the DATs' entries.
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
            Directory.CreateDirectory(Path.Combine(Root, "data"));
            // Both the master and critter patch folders point at data, the folder that loose files
            // are read from and that Save Files writes to in the save tests.
            File.WriteAllText(Path.Combine(Root, "fallout2.cfg"), Lines("[system]", "master_dat=master.dat", "master_patches=data",
                "critter_dat=critter.dat", "critter_patches=data"));
            // Entry names use backslashes, as inside a DAT. The .lst files give each folder's
            // order, so frame index 0 in a prototype means the first line of art\items\items.lst,
            // jacket.frm.
            WriteDat(Path.Combine(Root, "master.dat"), new Dictionary<String, byte[]> {
                { "color.pal", Pal() },
                { "proto\\items\\items.lst", Text("00000001.pro", "00000002.pro") },
                { "proto\\items\\00000001.pro", Pro(0, 1, 100, 0, new byte[33]) },
                { "proto\\items\\00000002.pro", Pro(0, 2, 200, 1, new byte[33]) },
                { "proto\\tiles\\tiles.lst", Text("00000001.pro") },
                { "proto\\tiles\\00000001.pro", Pro(4, 1, 100, 0, Cat(Be(3, 4), new byte[] { 1 })) },
                { "proto\\critters\\critters.lst", Text("00000001.pro") },
                { "proto\\critters\\00000001.pro", Critter() },
                { "text\\english\\game\\pro_item.msg", Text("{100}{}{Leather Jacket}", "{200}{}{Stimpak}") },
                { "text\\english\\game\\pro_tile.msg", Text("{100}{}{Sand Tile}") },
                { "text\\english\\game\\pro_crit.msg", Text("{100}{}{Raider}") },
                { "text\\english\\game\\proto.msg", Text("{103}{}{Wood}", "{401}{}{Quadruped}", "{1452}{}{Kill type 2}") },
                { "text\\english\\dialog\\abel.msg", Text("{100}{}{Hello there.}", "{101}{}{Go away.}", "{102}{}{Café}") },
                { "text\\english\\dialog\\readme.txt", Text("not a message file") },
                { "art\\items\\items.lst", Text("jacket.frm", "stimpak.frm") },
                { "art\\items\\jacket.frm", Frm(1, 12, 8) },
                { "art\\items\\stimpak.frm", Frm(1, 6, 10) },
                { "art\\backgrnd\\backgrnd.lst", Text("desert.frm") },
                { "art\\backgrnd\\desert.frm", Frm(3, 40, 30) },
                { "art\\heads\\heads.lst", Text("elder,1,2,3") },
                { "art\\heads\\elderbp.frm", Frm(4, 20, 20) },
                { "art\\heads\\eldernf2.frm", Frm(2, 22, 21) },
                { "art\\tiles\\tiles.lst", Text("sand.frm") },
                { "art\\tiles\\sand.frm", Frm(1, 16, 8) },
                { "art\\splash\\splash0.rix", Rix(16, 10) },
            });
            // hmjmps keeps each animation in one file holding six directions; hanpwr is stored as
            // one file per direction instead.
            Dictionary<String, byte[]> critter = new Dictionary<String, byte[]> {
                { "art\\critters\\critters.lst", Text("hmjmps,11,1", "hanpwr,13,1") },
                { "art\\critters\\hmjmpsaa.frm", Frm(4, 10, 16, 6) },
                { "art\\critters\\hmjmpsab.frm", Frm(8, 11, 16, 6) },
                { "art\\critters\\hmjmpsba.frm", Frm(5, 16, 10, 6) },
            };
            // Direction d of hanpwraa is 12 + d pixels wide, so the width shows which direction is
            // on screen: 12 for .fr0, and 13 for .fr1 after one turn.
            for (int d = 0; d < 6; d++)
                critter.Add("art\\critters\\hanpwraa.fr" + d, Frm(3, 12 + d, 18));
            WriteDat(Path.Combine(Root, "critter.dat"), critter);

            // The keys are set before Form1 is made, so the new window starts on this folder and
            // file.
            Application.UserAppDataRegistry.SetValue("FODE_Folder", Root);
            Application.UserAppDataRegistry.SetValue("FODE_CFG", "fallout2.cfg");
            Form = new Form1();
            Form.Show();

            // A message box would wait for a user: note its text and close it; Dispose fails on an unexpected one.
            MessageWatch.Interval = 50;
            // Ticks run on the UI thread, including inside a modal box's own loop. ToList copies
            // the matches before they are closed, because closing changes OpenForms. Matching by
            // type name picks out the message boxes of the Windows Forms implementation in use.
            MessageWatch.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    Messages.Add(MessageText(box));
                    box.Close();
                }
            };
            MessageWatch.Start();
        }

        public static String MessageText(Form Box)
        {
            // msgbox_text is a non-public field of that message box class; if it is absent,
            // GetField returns null and the call throws.
            return (String)Box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Box);
        }

        public void Dispose()
        {
            // The watch timer stops first so it can't tick while the window is torn down. The
            // assertion comes last, so a message nobody cleared fails the test only after cleanup.
            MessageWatch.Dispose();
            Form.Dispose();
            Xunit.Assert.Empty(Messages);
        }

        public void Click(params String[] MenuPath)
        {
            // PerformClick runs the item's handler before returning, so a modal dialog that the
            // handler opens must be answered by a timer started beforehand.
            Item(Form, MenuPath).PerformClick();
        }

        static ToolStripMenuItem Item(Form Form, params String[] MenuPath)
        {
            ToolStripItemCollection items = Form.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (String name in MenuPath)
            {
                // Each name is matched with the mnemonic marks removed, so "Data" finds "&Data".
                // The walk goes down one drop-down level per name, and Single throws when no item,
                // or more than one, has that text.
                item = items.OfType<ToolStripMenuItem>().Single(m => m.Text.Replace("&", "") == name);
                items = item.DropDownItems;
            }
            return item;
        }

        // Opens the menus to the item and posts the mouse's left click on it to the message loop, as a user clicks.
        public static void Post(Form Form, params String[] MenuPath)
        {
            ToolStripMenuItem item = Item(Form, MenuPath);
            // Each parent menu is opened, from the item's own up to the top one, so the item is
            // laid out and its Bounds are real.
            for (ToolStripMenuItem owner = item.OwnerItem as ToolStripMenuItem; owner != null; owner = owner.OwnerItem as ToolStripMenuItem)
                owner.ShowDropDown();
            // The lParam packs the point as (y << 16) | x in the owning drop-down's coordinates,
            // two pixels inside the item: Bounds at (0, 24) gives 26 << 16 | 2.
            IntPtr at = (IntPtr)((item.Bounds.Y + 2) << 16 | (item.Bounds.X + 2));
            // Msg and XplatUI are non-public types of the Windows Forms assembly, reached by
            // reflection. PostMessage only queues the messages, so the click happens when a
            // running message loop dispatches them, not during this call.
            Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            MethodInfo post = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
                BindingFlags.NonPublic | BindingFlags.Static, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
            // wParam is 1 only with the button-down message, as the left-button flag.
            foreach (int message in new[] { 0x200, 0x201, 0x202 })     // mouse move, left button down, up
                post.Invoke(null, new object[] { item.Owner.Handle, Enum.ToObject(msg, message), (IntPtr)(message == 0x201 ? 1 : 0), at });
        }

        public T Find<T>(String Name) where T : Control
        {
            // Searches all nested controls; Single requires exactly one control with that name.
            return (T)Form.Controls.Find(Name, true).Single();
        }

        /// <summary>
        /// Each property searches afresh, so it still works after a test replaces Form.
        /// </summary>
        public ListBox List { get { return Find<ListBox>("ItemListBox"); } }
        public ListBox SubList { get { return Find<ListBox>("ItemSubListBox"); } }
        public DataGridView Grid { get { return Find<DataGridView>("DataView"); } }
        public PictureBox Pic { get { return Find<PictureBox>("DataPic"); } }

        public static String[] Items(ListBox Box)
        {
            return Box.Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        public static void Pick(ListBox Box, String Item)
        {
            // Setting SelectedIndex raises SelectedIndexChanged, as a user's pick does. A missing
            // item makes IndexOf return -1, which clears the selection.
            Box.SelectedIndex = Box.Items.IndexOf(Item);
        }

        // The grid's value for a field, as shown (text or combo cell).
        public String Field(String Name)
        {
            // Column 0 holds a field's name and column 1 its value; Single throws when the name is
            // missing or repeated.
            return Grid.Rows.Cast<DataGridViewRow>().Single(r => Name.Equals(r.Cells[0].Value)).Cells[1].Value.ToString();
        }

        // Types a new value into a field's cell, as a user ends an edit.
        public void Edit(String Name, String Value)
        {
            DataGridViewRow row = Grid.Rows.Cast<DataGridViewRow>().Single(r => Name.Equals(r.Cells[0].Value));
            // Making the cell current and beginning the edit gives it an editing control whose
            // text is then replaced; EndEdit commits the value through the grid's usual
            // end-of-edit events.
            Grid.CurrentCell = row.Cells[1];
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = Value;
            Grid.EndEdit();
        }

        // Runs the message loop a while, as the window does between a user's clicks (AniTimer).
        public static void Pump(int Milliseconds)
        {
            // DoEvents every 5 ms lets timers and posted messages run while the test waits, for at
            // least the given time.
            DateTime end = DateTime.Now.AddMilliseconds(Milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(5);
            }
        }

        public void ClickPicture(MouseButtons Button)
        {
            // OnMouseClick is protected, so it is called by reflection to raise MouseClick with
            // one click at (2, 2), with no real mouse involved.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Pic, new object[] { new MouseEventArgs(Button, 1, 2, 2, 0) });
        }

        // Answers the next modal window (file dialog, message box) from inside the loop it runs.
        public static Timer Answer(Action<Form> Answer)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                // The newest visible modal form is taken; until one appears, the timer keeps
                // ticking.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null) return;
                // Stopping before answering makes each timer answer only one dialog. The returned
                // timer lets a caller dispose it when no dialog comes.
                timer.Stop();
                Answer(dialog);
            };
            timer.Start();
            return timer;
        }

        // Types a file name into the next file dialog and presses Open (once this tick is over: a click
        // inside a timer's tick can hang Mono's dialog).
        public static void AnswerFileDialog(String FileName)
        {
            Answer(dialog =>
            {
                // The file name box is taken to be the first drop-down-style combo box in the
                // dialog.
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = FileName;
                Button open = dialog.Controls.OfType<Button>().First(b => b.Text == "Open");
                dialog.BeginInvoke((Action)(() => open.PerformClick()));
            });
        }

        // Sets or clears the immutable attribute: a file that not even root can open for writing, as in a read-only install.
        public static void ReadOnly(bool On, params String[] Files)
        {
            foreach (String f in Files)
            {
                // chattr needs root or the matching capability. The exit code is asserted so that
                // a failed attribute change stops the test at once.
                System.Diagnostics.ProcessStartInfo chattr = new System.Diagnostics.ProcessStartInfo("chattr", (On ? "+i \"" : "-i \"") + f + "\"");
                chattr.UseShellExecute = false;
                using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(chattr))
                {
                    p.WaitForExit();
                    Xunit.Assert.Equal(0, p.ExitCode);
                }
            }
        }

        public static byte[] Be(int Value, int Size)
        {
            byte[] b = new byte[Size];
            // Bytes are filled from the last one backwards, so the lowest byte comes last, and any
            // bits above Size bytes are dropped: Be(513, 2) gives {2, 1}.
            for (int i = Size - 1; i >= 0; i--, Value >>= 8)
                b[i] = (byte)Value;
            return b;
        }

        public static byte[] Cat(params byte[][] Parts)
        {
            return Parts.SelectMany(p => p).ToArray();
        }

        public static String Lines(params String[] Lines)
        {
            // Every line ends in CRLF, including the last, so Lines("a") is "a\r\n".
            return String.Join("\r\n", Lines) + "\r\n";
        }

        public static byte[] Text(params String[] Lines)
        {
            // Code page 1252 keeps the é in "Café" as a single byte.
            return Encoding.GetEncoding(1252).GetBytes(Game.Lines(Lines));
        }

        // FRM: 62 byte header, then each direction's frames (big-endian).
        public static byte[] Frm(int Frames, int Width, int Height, int Dirs = 1)
        {
            // Each frame is width, height and pixel count, then four zero bytes, then width *
            // height pixels; Frm(1, 12, 8) gives 108 body bytes and 170 in all.
            List<byte> body = new List<byte>();
            List<byte> offsets = new List<byte>();
            for (int d = 0; d < 6; d++)
            {
                // The offset is taken before a direction's frames are added, so it is where they
                // start; directions past Dirs get offset 0 and no frames. For Frm(4, 10, 16, 6)
                // each frame takes 172 bytes, so direction d starts at 688 * d.
                offsets.AddRange(Be(d < Dirs ? body.Count : 0, 4));
                for (int f = 0; d < Dirs && f < Frames; f++)
                {
                    body.AddRange(Cat(Be(Width, 2), Be(Height, 2), Be(Width * Height, 4), new byte[4]));
                    // Pixel values run from 1 to 228 and shift with frame and direction, so the
                    // frames of one animation differ.
                    for (int p = 0; p < Width * Height; p++)
                        body.Add((byte)(1 + (p + f * 7 + d) % 228));
                }
            }
            // The header holds 4, 10 and 0, the frame count, 24 zero bytes, the six direction
            // offsets and the body size, which makes 62 bytes before the body.
            return Cat(Be(4, 4), Be(10, 2), Be(0, 2), Be(Frames, 2), new byte[24], offsets.ToArray(), Be(body.Count, 4), body.ToArray());
        }

        public static byte[] Pro(int Type, int ID, int Desc, int Frame, byte[] Rest)
        {
            // The fixed part is 24 bytes: type and ID, the description number, then type and frame
            // index. After these come 8, 65536 and 0x20, and then Rest. The tests read the 8 as
            // Light Distance, and a saved edit of it shows at bytes 12-15.
            return Cat(Be(Type, 1), new byte[1], Be(ID, 2), Be(Desc, 4), Be(Type, 1), new byte[1], Be(Frame, 2),
                Be(8, 4), Be(65536, 4), Be(0x20, 4), Rest);
        }

        static byte[] Critter()
        {
            // Rest brings the critter to 416 bytes. The values below are written big-endian over
            // its zeros; 328 + 4 * 3 is the fourth 4-byte value from 328.
            byte[] pro = Pro(1, 1, 100, 0, new byte[416 - 24]);
            Array.Copy(Be(7, 4), 0, pro, 48, 4);      // Base Strength
            Array.Copy(Be(35, 4), 0, pro, 328 + 4 * 3, 4);   // Unarmed
            Array.Copy(Be(1, 4), 0, pro, 400, 4);     // body type 401
            Array.Copy(Be(2, 4), 0, pro, 408, 4);     // kill type 1452
            return pro;
        }

        // color.pal: 256 colours of 6 bits, then the 32x32x32 colour table.
        public static byte[] Pal()
        {
            // Each of the 768 colour bytes is i % 64, so colour 5 (bytes 15-17) is (15, 16, 17);
            // the 32768-byte table stays zero.
            byte[] pal = new byte[768 + 32768];
            for (int i = 0; i < 768; i++)
                pal[i] = (byte)(i % 64);
            return pal;
        }

        public static byte[] Rix(int Width, int Height)
        {
            // After "RIX3" come width and height as little-endian shorts. The 768-byte palette and
            // the pixels follow the 10-byte header.
            byte[] rix = Cat(Encoding.ASCII.GetBytes("RIX3"), BitConverter.GetBytes((short)Width), BitConverter.GetBytes((short)Height),
                new byte[] { 0xaf, 0 }, new byte[768 + Width * Height]);
            // From byte 10 on, both palette and pixels are filled with i % 64.
            for (int i = 10; i < rix.Length; i++)
                rix[i] = (byte)(i % 64);
            return rix;
        }

        // DAT2: the entries (every other one zlib-packed), the tree, tree size, file size.
        public static void WriteDat(String FileName, Dictionary<String, byte[]> Files)
        {
            List<byte> data = new List<byte>();
            // The tree starts with the entry count. Each entry then holds name length, name,
            // packed flag, real size, stored size and offset from the file's start, all
            // little-endian on a little-endian host.
            List<byte> tree = new List<byte>(BitConverter.GetBytes(Files.Count));
            int n = 0;
            foreach (KeyValuePair<String, byte[]> f in Files)
            {
                // Entries 0, 2, 4 and so on are packed, so the first entry of any archive is
                // compressed.
                bool packed = n++ % 2 == 0;
                byte[] stored = packed ? zlib.compress(f.Value, f.Value.Length + 100) : f.Value;
                tree.AddRange(Cat(BitConverter.GetBytes(f.Key.Length), Encoding.ASCII.GetBytes(f.Key), new byte[] { (byte)(packed ? 1 : 0) },
                    BitConverter.GetBytes(f.Value.Length), BitConverter.GetBytes(stored.Length), BitConverter.GetBytes(data.Count)));
                data.AddRange(stored);
            }
            // The last two integers are the tree's size (its count included) and the whole file's
            // size, data + tree + these 8 bytes.
            File.WriteAllBytes(FileName, Cat(data.ToArray(), tree.ToArray(), BitConverter.GetBytes(tree.Count),
                BitConverter.GetBytes(data.Count + tree.Count + 8)));
        }
    }
}
