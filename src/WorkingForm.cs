using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace L3DDateiOrg
{
    /// <summary>
    /// Führt die aufgezeichneten Verschiebungen aus oder sucht die Abhängigkeiten
    /// </summary>
    public partial class WorkingForm : Form
    {
        /// <summary>
        /// Set only on the UI thread, in WorkDone; until then closing the window is refused and
        /// bAction aborts instead of closing.
        /// </summary>
        WorkerClass worker;
        bool dependencies;
        bool finished = false;

        /// <summary>
        /// Serializes the questions, which arrive from several worker threads at once.
        /// </summary>
        readonly object askLock = new object();

        /// <summary>
        /// What FileChanged reports, until timer1 moves it into the list.
        /// </summary>
        readonly ConcurrentQueue<string> messages = new ConcurrentQueue<string>();

        /// <summary>
        /// With dependencies set, DoWork runs FindDependencies instead of Start. AcceptChanges is
        /// handed to the worker as the callback that asks the user before a change is written.
        /// </summary>
        public WorkingForm(List<Pair<string, string>> list, Settings settings, bool dependencies = false)
        {
            InitializeComponent();
            this.dependencies = dependencies;
            worker = new WorkerClass(list, settings, AcceptChanges);
            worker.ProgressChanged += worker_ProgressChanged;
            worker.FileChanged += worker_FileChanged;
        }

        private void WorkingForm_Shown(object sender, EventArgs e)
        {
            // Started on Shown rather than in the constructor, because the Invoke calls from the
            // worker need the window handle to exist. As a background thread it does not keep the
            // process alive after the window is gone.
            new Thread(DoWork) { IsBackground = true }.Start();
        }

        void DoWork()
        {
            Dictionary<string, IList<string>> result = null;
            try
            {
                if (dependencies)
                    result = worker.FindDependencies();
                else
                    worker.Start();
            }
            catch (Exception ex)
            {
                // A failure becomes one error line with an empty file name. WorkDone still runs,
                // and since result stays null no dependency dialog opens.
                worker_FileChanged("", ex);
            }
            // Invoke is synchronous: this thread waits until WorkDone returns, including while the
            // dependency dialog is open.
            Invoke(new Action(() => WorkDone(result)));
        }

        void WorkDone(Dictionary<string, IList<string>> result)
        {
            finished = true;
            bAction.Text = "Schließen";
            if (result != null)
                new ShowDependencies(result).ShowDialog(this);
        }

        void worker_ProgressChanged(int progress)
        {
            // Values above Maximum are clamped, because the ProgressBar throws on them. The worker
            // thread blocks until the bar is updated.
            Invoke(new Action(() => progressBar1.Value = Math.Min(progress, progressBar1.Maximum)));
        }

        void worker_FileChanged(string fileName, Exception error)
        {
            // Runs on worker threads, so it only enqueues and never touches controls; timer1 moves
            // the text into lFiles.
            messages.Enqueue(error == null ? "Geändert: " + fileName : "Fehler: " + fileName + " - " + error.Message);
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Added in batches: one by one, thousands of files make the list the slowest part.
            List<string> batch = new List<string>();
            string text;
            while (messages.TryDequeue(out text))
                batch.Add(text);
            // Most ticks find nothing, and the list is then left untouched.
            if (batch.Count == 0)
                return;
            lFiles.BeginUpdate();
            lFiles.Items.AddRange(batch.ToArray());
            lFiles.EndUpdate();
        }

        /// <summary>
        /// Fragt auf dem UI Thread, ob die Änderung geschrieben werden soll
        /// </summary>
        bool AcceptChanges(string fileName, string oldText, string newText)
        {
            // While one modal dialog runs, its message loop would still process another thread's
            // Invoke and open a second dialog on top of it; the lock lets only one question be
            // pending at a time.
            lock (askLock)
            {
                return (bool)Invoke(new Func<bool>(() => Ask(fileName, oldText, newText)));
            }
        }

        /// <summary>
        /// Only "Ja" or Enter accept. Escape, "Nein" and closing the dialog all give a result other
        /// than Yes and count as refusal.
        /// </summary>
        bool Ask(string fileName, string oldText, string newText)
        {
            using (Form dialog = new Form())
            {
                dialog.Text = "Änderung übernehmen?";
                dialog.ClientSize = new Size(700, 500);
                dialog.StartPosition = FormStartPosition.CenterScreen;
                TableLayoutPanel table = new TableLayoutPanel();
                table.Dock = DockStyle.Fill;
                table.ColumnCount = 2;
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
                // Rows: file name, headings, the two texts taking all remaining height, buttons.
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
                table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                Label lFile = new Label() { Text = fileName, AutoSize = true };
                table.Controls.Add(lFile, 0, 0);
                table.SetColumnSpan(lFile, 2);
                table.Controls.Add(new Label() { Text = "Vorher", AutoSize = true }, 0, 1);
                table.Controls.Add(new Label() { Text = "Nachher", AutoSize = true }, 1, 1);
                table.Controls.Add(new TextBox() { Text = oldText, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill }, 0, 2);
                table.Controls.Add(new TextBox() { Text = newText, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill }, 1, 2);
                Button bYes = new Button() { Text = "Ja", DialogResult = DialogResult.Yes };
                Button bNo = new Button() { Text = "Nein", DialogResult = DialogResult.No };
                table.Controls.Add(bYes, 0, 3);
                table.Controls.Add(bNo, 1, 3);
                dialog.Controls.Add(table);
                dialog.AcceptButton = bYes;
                dialog.CancelButton = bNo;
                return dialog.ShowDialog(this) == DialogResult.Yes;
            }
        }

        private void WorkingForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window's own close button acts as bAction while the work runs: the workers
            // still report to this form until they have ended.
            if (!finished)
            {
                // Cancelled after aborting: the window stays open until WorkDone sets finished.
                worker.Abort();
                e.Cancel = true;
            }
        }

        private void bAction_Click(object sender, EventArgs e)
        {
            // While the work runs the button aborts it; afterwards it closes the dialog.
            if (finished)
                Close();
            else
                worker.Abort();
        }
    }
}
