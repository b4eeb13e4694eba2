/*
 * Watches a chosen folder tree and records each file move as an old/new pair of paths relative to
 * that folder, held in lMoved and mirrored row for row in the grid. Moves come from rename events
 * and from a delete event followed by a create event. Watcher events run off the UI thread, so
 * grid and checklist updates are marshalled back with Invoke. The text of bWatch serves as the
 * mode flag: idle, watching, or dependency mode, where the user adds single files instead.
 * Stopping a watch or pressing the button in dependency mode hands lMoved and the settings to
 * WorkingForm, and the settings are saved when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace L3DDateiOrg
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Relative path from the latest delete event, waiting for a create event to pair it into a
        /// move; an empty string means no delete is pending.
        /// </summary>
        private string lastDeleted = "";

        /// <summary>
        /// Settings must be loaded before the controls are filled, because FillExtList and the
        /// control handlers read and write settings.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            lMoved = new List<Pair<string, string>>();
            dataGridView1.AllowUserToOrderColumns = false;
            settings = Settings.Load();
            tLoksimPath.Text = settings.L3dPath;
            checkAsk.Checked = settings.Ask;
            tBackUp.Text = settings.BackUp;
            FillExtList();
            lVersion.Text = "Version: " + Application.ProductVersion;
        }

        private delegate void FillExtListDel();
        private delegate void DataGridRefreshCallback();
        private delegate void DataGridAddCallback(String col1, String col2);

        /// <summary>
        /// Rebuilds the checklist in the same order as settings.FileExtensions, so an item index
        /// equals a list index (cExtensions_ItemCheck relies on this).
        /// </summary>
        private void FillExtList()
        {
            if (cExtensions.InvokeRequired)
            {
                cExtensions.Invoke(new FillExtListDel(FillExtList));
                return;
            }
            cExtensions.Items.Clear();
            foreach (var ext in settings.FileExtensions)
                cExtensions.Items.Add(ext.first, ext.second);

        }

        FileSystemWatcher watcher;
        List<Pair<string, string>> lMoved;
        Settings settings;

        /// <summary>
        /// If the button reads "Abhängigkeiten zeigen", WorkingForm opens in dependency mode.
        /// Otherwise, a null watcher means idle, so a watch starts, but only with a non-empty
        /// L3dPath. A live watcher means stop: unhook, dispose, then open WorkingForm on the
        /// collected moves.
        /// </summary>
        private void bWatch_Click(object sender, EventArgs e)
        {
            if (bWatch.Text == "Abhängigkeiten zeigen")
            {
                new WorkingForm(lMoved, settings, true).ShowDialog();
                return;
            }
            if (watcher == null)
            {
                if (settings.L3dPath != null && settings.L3dPath != "")
                {
                    watcher = new FileSystemWatcher(settings.L3dPath);
                    watcher.EnableRaisingEvents = true;
                    watcher.IncludeSubdirectories = true;
                    watcher.Renamed += watcher_Renamed;
                    watcher.Created += watcher_Created;
                    // Deletes go to watcher_Created, which tells them apart by ChangeType.
                    watcher.Deleted += watcher_Created;
                    bWatch.Text = "Starten";
                }
                else
                    MessageBox.Show("Bitte geben Sie einen Loksim3D Pfad ein!");
            }
            else
            {
                watcher.Renamed -= watcher_Renamed;
                watcher.Created -= watcher_Created;
                watcher.Deleted -= watcher_Created;
                watcher.Dispose();
                watcher = null;
                bWatch.Text = "Überwachen";
                new WorkingForm(lMoved, settings).ShowDialog();
            }
        }

        /// <summary>
        /// Set while the grid is rebuilt from lMoved, so the RowsRemoved and CellValueChanged
        /// handlers don't write those changes back into lMoved.
        /// </summary>
        private bool autoChanges = false;

        private void DataGridRefresh()
        {
            if (dataGridView1.InvokeRequired)
            {
                DataGridRefreshCallback d = new DataGridRefreshCallback(DataGridRefresh);
                dataGridView1.Invoke(d);
                return;
            }
            autoChanges = true;
            dataGridView1.Rows.Clear();
            foreach (var item in lMoved)
                DataGridAdd(item.first, item.second);
            autoChanges = false;
        }

        /// <summary>
        /// A null second value adds a one-cell row, which fits the single-column grid of dependency
        /// mode.
        /// </summary>
        private void DataGridAdd(string col1, string col2)
        {
            if (dataGridView1.InvokeRequired)
            {
                DataGridAddCallback d = new DataGridAddCallback(DataGridAdd);
                dataGridView1.Invoke(d, col1, col2);
                return;
            }
            if (col2 == null)
                dataGridView1.Rows.Add(col1);
            else
                dataGridView1.Rows.Add(col1, col2);
        }

        /// <summary>
        /// Example: deleting "a\x.l3dobj" stores "\a\x.l3dobj"; a following create of "b\x.l3dobj"
        /// records ("\a\x.l3dobj", "\b\x.l3dobj"). A create with no pending delete is ignored, and
        /// each create clears the pending delete.
        /// </summary>
        private void watcher_Created(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType == WatcherChangeTypes.Deleted)
            {
                // Names are relative to the watched root; a leading backslash and backslash
                // separators give the same form as rename events.
                lastDeleted = "\\" + e.Name.Replace(Path.DirectorySeparatorChar, '\\');
                return;
            }

            if (lastDeleted != "" && !AddMoved(new Pair<string, string>(lastDeleted, "\\" + e.Name.Replace(Path.DirectorySeparatorChar, '\\'))))
                System.Media.SystemSounds.Beep.Play();
            lastDeleted = "";
        }

        /// <summary>
        /// Chains moves: an existing pair whose target equals the new source gets the new target in
        /// place, so (A,B) and then (B,C) become (A,C) and the grid is redrawn. Otherwise the pair
        /// is appended as a new row. After any change, the extension list is recomputed from
        /// lMoved. Returns false only on the early exit, which the watcher callers signal with a
        /// beep.
        /// </summary>
        private bool AddMoved(Pair<string, string> newPair)
        {
            bool refresh = false;
            foreach (var pair in lMoved)
            {
                if (pair.first == newPair.first && pair.second == newPair.first)
                    return false;
                else if (pair.second == newPair.first)
                {
                    pair.second = newPair.second;
                    refresh = true;
                }
            }

            // Every matching pair is updated; the new pair is added only if none matched.
            if (!refresh)
                lMoved.Add(newPair);

            settings.AutoExt(lMoved);
            FillExtList();

            if (!refresh)
                DataGridAdd(newPair.first, newPair.second);
            else
                DataGridRefresh();
            return true;
        }

        private void watcher_Renamed(object sender, RenamedEventArgs e)
        {
            if (!AddMoved(new Pair<string, string>("\\" + e.OldName.Replace(Path.DirectorySeparatorChar, '\\'), "\\" + e.Name.Replace(Path.DirectorySeparatorChar, '\\'))))
				System.Media.SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Row index equals the list index because rows are appended in lMoved order; the range
        /// check skips rows that have no list entry, such as after lMoved.Clear in
        /// checkDependencies_CheckedChanged.
        /// </summary>
        private void dataGridView1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            if (!autoChanges)
            {
                if (e.RowIndex < lMoved.Count && e.RowIndex >= 0)
                    lMoved.RemoveAt(e.RowIndex);
                settings.AutoExt(lMoved);
                FillExtList();
            }
        }

        /// <summary>
        /// Column 0 edits the source and any other column edits the target of the pair at the same
        /// index.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!autoChanges && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                if (e.ColumnIndex == 0)
                    lMoved[e.RowIndex].first = (String)dataGridView1[e.ColumnIndex, e.RowIndex].Value;
                else
                    lMoved[e.RowIndex].second = (String)dataGridView1[e.ColumnIndex, e.RowIndex].Value;
                settings.AutoExt(lMoved);
                FillExtList();
            }
        }

        /// <summary>
        /// The settings changed by the controls are written only here.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            settings.Save();
        }

        private void bPath_Click(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog();
            try
            {
                // Starts the browser at the parent folder of the first '|'-separated entry of a
                // registry value; any failure here, such as a missing value, leaves the dialog at
                // its default folder.
                dialog.SelectedPath = Path.GetDirectoryName(((String)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\SOFTWARE\Loksim-Group\Install\", "Paths", "")).Split('|')[0]);
            }
            catch (Exception) { }
            dialog.Description = "Bitte wählen Sie den Loksim3D Pfad aus!";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                settings.L3dPath = dialog.SelectedPath;
                tLoksimPath.Text = settings.L3dPath;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog();
            dialog.Description = "Bitte wählen Sie den Sicherungs Pfad aus!";
            // TextChanged hands the chosen folder on to settings.BackUp.
            if (dialog.ShowDialog() == DialogResult.OK)
                tBackUp.Text = dialog.SelectedPath;
        }

        /// <summary>
        /// NewValue is used because the item's checked state has not changed yet when ItemCheck
        /// fires.
        /// </summary>
        private void cExtensions_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            settings.FileExtensions[e.Index].second = e.NewValue == CheckState.Checked;
        }

        private void checkAsk_CheckedChanged(object sender, EventArgs e)
        {
            settings.Ask = checkAsk.Checked;
        }

        private void tBackUp_TextChanged(object sender, EventArgs e)
        {
            settings.BackUp = tBackUp.Text;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(linkLabel1.Text);
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(new FileInfo(Application.ExecutablePath).DirectoryName + "\\Readme.pdf");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Öffnen der Hilfe: " + ex.Message, "Hilfe nicht gefunden", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads back after assigning, so the box shows the value as the setting holds it.
        /// </summary>
        private void tLoksimPath_Leave(object sender, EventArgs e)
        {
            settings.L3dPath = tLoksimPath.Text;
            tLoksimPath.Text = settings.L3dPath;
        }

        /// <summary>
        /// Dependency mode can be entered only while idle; otherwise the box is unchecked again,
        /// which re-enters this handler and falls through without effect. Entering clears the moves
        /// and drops the target column; leaving restores them.
        /// </summary>
        private void checkDependencies_CheckedChanged(object sender, EventArgs e)
        {
            if (checkDependencies.Checked && bWatch.Text != "Überwachen")
                checkDependencies.Checked = false;
            else if (checkDependencies.Checked)
            {
                bWatch.Text = "Abhängigkeiten zeigen";
                lMoved.Clear();
                dataGridView1.Rows.Clear();
                dataGridView1.Columns.Remove(Nach);
                dataGridView1.Columns[0].HeaderText = "Dateien";
                bAddFile.Enabled = true;
            }
            else
            {
                if (bWatch.Text == "Abhängigkeiten zeigen")
                {
                    lMoved.Clear();
                    dataGridView1.Rows.Clear();
                    bAddFile.Enabled = false;
                    bWatch.Text = "Überwachen";
                    dataGridView1.Columns.Add(Nach);
                    dataGridView1.Columns[0].HeaderText = "Von";
                }
            }
        }

        /// <summary>
        /// Strips the L3dPath prefix to make paths relative, e.g. "C:\L3D\Objekte\a.l3dobj" with
        /// L3dPath "C:\L3D" becomes "\Objekte\a.l3dobj". If the dialog is cancelled, FileNames is
        /// empty and nothing is added.
        /// </summary>
        private void bAddFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openDialog = new OpenFileDialog())
            {
                openDialog.InitialDirectory = settings.L3dPath;
                openDialog.ValidateNames = true;
                openDialog.Multiselect = true;
                openDialog.ShowDialog();
                foreach (var item in openDialog.FileNames)
                    AddMoved(new Pair<string, string>(item.Substring(settings.L3dPath.Length).Replace(Path.DirectorySeparatorChar, '\\'), null));
            }
        }
    }
}
