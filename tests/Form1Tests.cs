using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace L3DDateiOrg.Tests
{
    /// <summary>
    /// Runs the main window under the X server that xvfb-run provides.
    /// </summary>
    public class Form1Tests : LoksimTree
    {
        /// <summary>
        /// WinForms needs an STA thread. The exception is rethrown with its original stack so xUnit
        /// reports the failed assertion, not this helper.
        /// </summary>
        static void OnUiThread(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // Single fails when the name is missing or occurs twice anywhere in the control tree.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Pumps the form's messages, so that the watcher's Invoke calls get through.
        /// </summary>
        static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Gives up after 10 seconds; the final assertion then turns a timeout into a failure
            // instead of a hang.
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        /// <summary>
        /// A rename(2), as a user's file manager does it.
        /// </summary>
        void Mv(string from, string to)
        {
            // Each path is quoted so that spaces survive, and mv is awaited before the test waits
            // for the grid.
            Process.Start("mv", "\"" + this[from] + "\" \"" + this[to] + "\"").WaitForExit();
        }

        [Fact]
        public void WatchRecordsMovesTicksTheirTypesAndDropsDeletedRows()
        {
            Write(@"Objekte\Alt\haus.l3dobj", new byte[] { 1 });
            Write(@"Objekte\Alt\haus.bmp", new byte[] { 1 });
            Write(@"Sounds\glocke.WAV", new byte[] { 1 });
            Directory.CreateDirectory(this[@"Objekte\Neu"]);
            Directory.CreateDirectory(this[@"Objekte\Neu2"]);
            // Saved so that the window opens with Root as its Loksim path.
            Settings settings = new Settings(true);
            settings.L3dPath = Root;
            settings.Save();

            OnUiThread(() =>
            {
                Form1 form = new Form1();
                form.Show();
                Assert.Equal("L3D Datei Organisation", form.Text);
                DataGridView grid = Find<DataGridView>(form, "dataGridView1");
                CheckedListBox types = Find<CheckedListBox>(form, "cExtensions");
                Func<string[]> ticked = () => types.CheckedItems.Cast<string>().ToArray();
                Assert.NotEmpty(types.Items);

                Find<Button>(form, "bWatch").PerformClick();
                Mv(@"Objekte\Alt\haus.l3dobj", @"Objekte\Neu\haus.l3dobj");
                // Each move is awaited before the next, so rows 0, 1 and 2 correspond to these
                // three files in this order.
                WaitFor(() => grid.Rows.Count == 1);
                Mv(@"Objekte\Alt\haus.bmp", @"Objekte\Neu\haus.bmp");
                WaitFor(() => grid.Rows.Count == 2);
                Mv(@"Sounds\glocke.WAV", @"Sounds\glocke2.WAV");
                WaitFor(() => grid.Rows.Count == 3);
                // A move of an already moved file extends its row.
                Mv(@"Objekte\Neu\haus.l3dobj", @"Objekte\Neu2\haus.l3dobj");
                // The row count stays at 3 here, so the test waits for the To cell instead.
                WaitFor(() => (string)grid[1, 0].Value == @"\Objekte\Neu2\haus.l3dobj");

                Assert.Equal(3, grid.Rows.Count);
                Assert.Equal(@"\Objekte\Alt\haus.l3dobj", grid[0, 0].Value);
                Assert.Equal(@"\Objekte\Neu\haus.bmp", grid[1, 1].Value);
                Assert.Equal(@"\Sounds\glocke2.WAV", grid[1, 2].Value);
                Assert.Equal("Starten", Find<Button>(form, "bWatch").Text);
                // .l3dobj: groups and routes; .bmp: objects among others; .WAV, as .wav: locos, timetables.
                Assert.Contains("*.l3dstr", ticked());
                Assert.Contains("*.l3dobj", ticked());
                Assert.Contains("*.l3dfpl", ticked());

                // The user deletes the .bmp row.
                grid.Rows.RemoveAt(1);
                Assert.DoesNotContain("*.l3dobj", ticked());
                Assert.Contains("*.l3dfpl", ticked());
                // The user edits the Von cell of the .WAV row, now the second.
                grid[0, 1].Value = @"\Sounds\glocke.bmp";
                Assert.Contains("*.l3dobj", ticked());
                Assert.DoesNotContain("*.l3dfpl", ticked());
                form.Close();
            });
        }

        [Fact]
        public void TypedFoldersAreKeptWhenTheWindowCloses()
        {
            // Default settings are saved first so that values from other tests do not show up in
            // the window.
            new Settings(true).Save();

            OnUiThread(() =>
            {
                Form1 form = new Form1();
                form.Show();
                TextBox path = Find<TextBox>(form, "tLoksimPath");
                TextBox backUp = Find<TextBox>(form, "tBackUp");
                // Focus is moved between the boxes as a user would. The assertion below expects
                // the trailing backslash to be gone once focus has gone to tBackUp.
                path.Select();
                path.Text = Root + "\\";
                backUp.Select();
                backUp.Text = Root + "bak";
                Assert.Equal(Root, path.Text);
                form.Close();
            });

            // Read after the UI thread has ended, so only what closing the window saved is
            // checked.
            Settings loaded = Settings.Load();
            Assert.Equal(Root, loaded.L3dPath);
            Assert.Equal(Root + "bak", loaded.BackUp);
        }
    }
}
