using System;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.AutoWash.FileEditor
{
    public partial class AutoWashProgramEditorForm : Form
    {
        private string filePath;
        public AutoWashProgram WashProgram { get; set; }

        public AutoWashProgramEditorForm()
        {
            InitializeComponent();
            // Starts from the default program so the list shows valid steps before any file is
            // opened.
            WashProgram = new AutoWashProgram();
            LoadData(-1);
        }

        public bool OpenWashProgram(string path)
        {
            try
            {
                // Only ArgumentException is caught. On failure the previous program and path stay
                // as they were.
                WashProgram = new AutoWashProgram(path);
            }
            catch (ArgumentException e)
            {
                MessageBox.Show("Error loading wash program file: " + e.Message, Application.ProductName);
                return false;
            }
            // The path is kept only after a successful load, so Save overwrites the opened file
            // without asking.
            filePath = path;
            LoadData(-1);
            return true;
        }

        /// <summary>
        /// Lists one row a step, its columns in the order of the step editor's pages, and selects
        /// the row at selectedIndex if there is one.
        /// </summary>
        private void LoadData(int selectedIndex)
        {
            listView_Steps.BeginUpdate();
            listView_Steps.Items.Clear();
            foreach (AutoWashProgramStep step in WashProgram.Program)
            {
                listView_Steps.Items.Add(new ListViewItem(new[] { step.GetHeaderString(), step.GetOutputString(), step.GetM2BusString() }));
            }
            if (selectedIndex >= 0 && selectedIndex < listView_Steps.Items.Count)
            {
                listView_Steps.Items[selectedIndex].Selected = true;
            }
            listView_Steps.EndUpdate();
        }

        private int SelectedIndex
        {
            get { return listView_Steps.SelectedIndices.Count > 0 ? listView_Steps.SelectedIndices[0] : -1; }
        }

        private void button_Add_Click(object sender, EventArgs e)
        {
            WashProgram.Program.Add(new AutoWashProgramStep());
            LoadData(WashProgram.Program.Count - 1);
        }

        private void button_Insert_Click(object sender, EventArgs e)
        {
            // The new step goes before the selected one, or first when none is selected.
            int index = Math.Max(SelectedIndex, 0);
            WashProgram.Program.Insert(index, new AutoWashProgramStep());
            LoadData(index);
        }

        private void button_Delete_Click(object sender, EventArgs e)
        {
            int index = SelectedIndex;
            if (index < 0)
            {
                return;
            }
            WashProgram.Program.RemoveAt(index);
            LoadData(Math.Min(index, WashProgram.Program.Count - 1));
        }

        private void button_MoveUp_Click(object sender, EventArgs e)
        {
            MoveStep(SelectedIndex, SelectedIndex - 1);
        }

        private void button_MoveDown_Click(object sender, EventArgs e)
        {
            MoveStep(SelectedIndex, SelectedIndex + 1);
        }

        private void MoveStep(int from, int to)
        {
            if (from < 0 || to < 0 || to >= WashProgram.Program.Count)
            {
                return;
            }
            AutoWashProgramStep step = WashProgram.Program[from];
            WashProgram.Program.RemoveAt(from);
            WashProgram.Program.Insert(to, step);
            LoadData(to);
        }

        private void button_Edit_Click(object sender, EventArgs e)
        {
            EditStep(SelectedIndex, AutoWashStepEditorPage.Condition);
        }

        private void listView_Steps_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The column that was double-clicked picks the page the step editor opens on.
            ListViewHitTestInfo hit = listView_Steps.HitTest(e.Location);
            if (hit.Item != null)
            {
                EditStep(hit.Item.Index, (AutoWashStepEditorPage)Math.Max(hit.Item.SubItems.IndexOf(hit.SubItem), 0));
            }
        }

        private void EditStep(int index, AutoWashStepEditorPage page)
        {
            if (index < 0)
            {
                return;
            }
            // The step editor works on a copy, so Cancel leaves the program as it was.
            using (AutoWashProgramStepEditorForm editor = new AutoWashProgramStepEditorForm(WashProgram.Program[index].Clone(), page))
            {
                if (editor.ShowDialog(this) == DialogResult.OK)
                {
                    WashProgram.Program[index] = editor.Step;
                    LoadData(index);
                }
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                OpenWashProgram(openFileDialog.FileName);
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A program that was never opened or saved asks for a path, and later saves reuse it.
            if (filePath == null)
            {
                saveAsToolStripMenuItem_Click(sender, e);
                return;
            }
            WashProgram.Save(filePath);
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            filePath = saveFileDialog.FileName;
            WashProgram.Save(filePath);
        }

        private void washSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog_Settings.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            using (AutoWashSettingsEditorForm editor = new AutoWashSettingsEditorForm())
            {
                if (editor.OpenSettings(openFileDialog_Settings.FileName))
                {
                    editor.ShowDialog(this);
                }
            }
        }

        private void m2BusSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The M2Bus settings are also *.dat files; this editor has no Open of its own.
            if (openFileDialog_Settings.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            using (AutoWashMeridianSettingsEditorForm editor = new AutoWashMeridianSettingsEditorForm())
            {
                if (editor.OpenSettings(openFileDialog_Settings.FileName))
                {
                    editor.ShowDialog(this);
                }
            }
        }
    }
}
