using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace InstallMaker.Tests
{
    // Drives frmMain as Program.Main builds it: its own handlers run through the controls' events,
    // and each modal dialog it opens is answered by a timer, one answer a dialog, in order.
    public class frmMainTests : IDisposable
    {
        readonly frmMain form = new frmMain();
        readonly Queue<string> answers = new Queue<string>();
        readonly List<string> unexpected = new List<string>();
        readonly Timer timer = new Timer();
        /// <summary>
        /// Each test gets its own folder, since xUnit builds a new instance, and a new form, for
        /// every test.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "InstallMakerTests", Guid.NewGuid().ToString("N"));

        public frmMainTests()
        {
            // Exceptions thrown in the form's handlers reach the test instead of the WinForms
            // error dialog, which the timer would close and log only as unexpected.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            Directory.CreateDirectory(dir);
            // Mono's file dialog falls back to the desktop folder when its last folder is gone
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            form.Show();

            timer.Interval = 100;
            timer.Tick += delegate
            {
                // The last open form is taken as the dialog on top; while only the main form is
                // open the tick returns without using an answer.
                Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                if (dialog == form)
                    return;

                // "Button" clicks it; "Button|input" first types input, or selects that folder in a folder dialog
                string[] answer = (answers.Count > 0 ? answers.Dequeue() : "").Split('|');
                // Strips mnemonic markers, so "Open" matches a button captioned "&Open".
                Button button = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer[0]);
                if (button == null)
                {
                    unexpected.Add(dialog.Text);
                    dialog.Close();
                    return;
                }
                foreach (Control c in dialog.Controls)
                    if (answer.Length > 1 && (c is TextBox || c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown))
                        c.Text = answer[1];
                    else if (answer.Length > 1 && c is TreeView)
                        Get<FolderBrowserDialog>("FBD").SelectedPath = answer[1];
                // clicked outside this tick, so that the timer still ticks in a dialog that the click opens
                button.BeginInvoke((MethodInvoker)button.PerformClick);
            };
            timer.Start();
        }

        /// <summary>
        /// The timer stops before the form goes, so no tick runs against a disposed form. The
        /// folder is deleted before the asserts so it is removed even when they fail. Leftover
        /// answers mean an expected dialog never opened.
        /// </summary>
        public void Dispose()
        {
            timer.Dispose();
            form.Dispose();
            Directory.Delete(dir, true);
            Assert.Empty(answers);
            Assert.Empty(unexpected);
        }

        T Get<T>(string name)
        {
            // Reads a private designer field by name; renaming the control makes GetField return
            // null and the test throw.
            return (T)typeof(frmMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        void Click(string control, params string[] dialogAnswers)
        {
            // Answers are queued before the click: PerformClick runs the handler at once, and its
            // modal dialog blocks until the timer answers it.
            foreach (string answer in dialogAnswers)
                answers.Enqueue(answer);
            object item = Get<object>(control);
            if (item is Button)
                ((Button)item).PerformClick();
            else
                ((ToolStripMenuItem)item).PerformClick();
        }

        string NewFile(string name, string content)
        {
            string path = Path.Combine(dir, name);
            // Creates subfolders for names such as "src/app.pe".
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            return path;
        }

        TreeNode Root
        {
            get { return Get<TreeView>("trvStruct").Nodes[0]; }
        }

        static string[] Texts(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void MainWindowOpens()
        {
            Assert.Equal("InstallMaker", form.Text);
            Assert.NotNull(form.Icon);
            Assert.Equal("\\Install Directory\\", Root.Text);
            Assert.False(Get<ToolStripMenuItem>("mnuBuild").Enabled);
        }

        [Fact]
        public void BuildIsEnabledOnlyWhenNamePeAndOutputAreFilled()
        {
            ToolStripMenuItem build = Get<ToolStripMenuItem>("mnuBuild");

            Get<TextBox>("txtProject").Text = "My Proj";
            Get<TextBox>("txtPE").Text = "/x/app.pe";
            Assert.False(build.Enabled);

            Get<TextBox>("txtOutput").Text = "/x";
            Assert.True(build.Enabled);

            Get<TextBox>("txtPE").Text = "";
            Assert.False(build.Enabled);
        }

        [Fact]
        public void BrowsePeSetsMainPeAndRenamesItsNode()
        {
            string first = NewFile("app.pe", "1");
            string second = NewFile("other.pe", "2");

            Click("btnBrowsePE", "Open|" + first);
            Assert.Equal(first, Get<TextBox>("txtPE").Text);
            Assert.Equal(new[] { "app.pxe" }, Texts(Root));

            Click("btnBrowsePE", "Open|" + second);
            Assert.Equal(second, Get<TextBox>("txtPE").Text);
            Assert.Equal(new[] { "other.pxe" }, Texts(Root));
        }

        [Fact]
        public void BrowseOutputDirSetsOutputDir()
        {
            Click("btnBrowseDIR", "OK|" + dir);

            Assert.Equal(dir, Get<TextBox>("txtOutput").Text);
        }

        [Fact]
        public void AddFilesGoUnderSelectedDirectoryOrTheDirectoryOfTheSelectedFile()
        {
            string a = NewFile("a.txt", "a"), b = NewFile("b.txt", "b"), c = NewFile("c.txt", "c");

            // A multi-select file name box takes each path in quotes, separated by spaces.
            Click("btnAddFile", "Open|\"" + a + "\" \"" + b + "\"");
            Assert.Equal(new[] { "a.txt", "b.txt" }, Texts(Root));

            Click("btnAddDir", "OK|sub");
            // After a.txt and b.txt the new directory is the third child.
            TreeNode sub = Root.Nodes[2];
            Get<TreeView>("trvStruct").SelectedNode = sub;
            Click("btnAddFile", "Open|" + a);
            Get<TreeView>("trvStruct").SelectedNode = sub.Nodes[0];
            // With a file selected, c.txt goes into that file's directory, not beside the root.
            Click("btnAddFile", "Open|" + c);

            Assert.Equal(new[] { "a.txt", "c.txt" }, Texts(sub));
        }

        [Fact]
        public void AddDirectoryAddsTypedNameUnderSelectedDirectory()
        {
            Click("btnAddDir", "OK|data");
            // The directory just added stays selected, so "sub" lands under "data".
            Click("btnAddDir", "OK|sub");
            Click("btnAddDir", "OK|");
            Click("btnAddDir", "Cancel|other");

            Assert.Equal(new[] { "\\data\\" }, Texts(Root));
            Assert.Equal(new[] { "\\sub\\" }, Texts(Root.Nodes[0]));
        }

        [Fact]
        public void RemoveDropsSelectedNodeAndRemoveAllKeepsOnlyMainPe()
        {
            Click("btnBrowsePE", "Open|" + NewFile("app.pe", "1"));
            Get<TreeView>("trvStruct").SelectedNode = Root;
            Click("btnAddFile", "Open|" + NewFile("a.txt", "a"));
            Click("btnAddDir", "OK|data");
            Click("btnAddDir", "OK|sub");

            Click("btnRem");
            // "sub" was the last added and still selected, so Remove leaves "data" empty.
            Assert.Empty(Root.Nodes[2].Nodes);

            Click("btnRemAll");
            Assert.Equal(new[] { "app.pxe" }, Texts(Root));
            Assert.False(Get<Button>("btnRemAll").Enabled);
        }

        [Fact]
        public void AddAssociationAddsDottedExtensionAndRemoveTakesItOut()
        {
            ListBox list = Get<ListBox>("lstAssoc");

            Click("btnAddAssoc", "OK|txt");
            Click("btnAddAssoc", "OK|.dat");
            Click("btnAddAssoc", "Cancel|doc");
            Assert.Equal(new object[] { ".txt", ".dat" }, list.Items.Cast<object>().ToArray());

            list.SelectedIndex = 0;
            Click("btnRemAssoc");
            Assert.Equal(new object[] { ".dat" }, list.Items.Cast<object>().ToArray());
        }

        [Fact]
        public void RemoveAllAssociationsEmptiesTheList()
        {
            Click("btnAddAssoc", "OK|txt");
            Click("btnAddAssoc", "OK|dat");
            Get<ListBox>("lstAssoc").SelectedIndex = 0;

            Click("btnRemAllAssoc");

            Assert.Empty(Get<ListBox>("lstAssoc").Items);
            Assert.False(Get<Button>("btnRemAssoc").Enabled);
            Assert.False(Get<Button>("btnRemAllAssoc").Enabled);
        }

        // A project with the main PE, a root file, data/d.txt and data/sub/s.txt, ".txt" and the service flag
        string BuildSample(string output)
        {
            Get<TextBox>("txtProject").Text = "My Proj";
            Click("btnBrowsePE", "Open|" + NewFile("src/app.pe", "main program"));
            Click("btnBrowseDIR", "OK|" + output);
            Click("btnAddFile", "Open|" + NewFile("src/readme.txt", "read me"));
            Click("btnAddDir", "OK|data");
            Click("btnAddFile", "Open|" + NewFile("src/d.txt", "data file"));
            Click("btnAddDir", "OK|sub");
            Click("btnAddFile", "Open|" + NewFile("src/s.txt", "sub file"));
            Click("btnAddAssoc", "OK|txt");
            Get<CheckBox>("chkService").Checked = true;
            Click("mnuBuild", "OK");
            // The file name comes from "My Proj" lowercased without the space, giving
            // "myproj.pie".
            return Path.Combine(output, "myproj.pie");
        }

        [Fact]
        public void BuildWritesOnePackageIntoOutputDir()
        {
            string pie = BuildSample(Directory.CreateDirectory(Path.Combine(dir, "out")).FullName);

            byte[] bytes = File.ReadAllBytes(pie);
            string text = Encoding.ASCII.GetString(bytes);
            Assert.StartsWith("pie_", text);
            foreach (string part in new[] { "My Proj", "main program", "read me", "data file", "sub file", ".txt" })
                Assert.Contains(part, text);
            Assert.Equal(1, bytes[bytes.Length - 1]);

            // a source file that is gone: the error is shown, the package is closed and the form usable again
            File.Delete(Path.Combine(dir, "src/readme.txt"));
            Click("mnuBuild", "OK");
            // Opening the package for writing succeeds only if the failed build released its
            // handle.
            new FileStream(pie, FileMode.Open, FileAccess.Write).Close();
            Assert.True(form.Enabled);
            Assert.Equal("InstallMaker", form.Text);
        }

        [Fact]
        public void TestInstallsPackageIntoChosenFolder()
        {
            string pie = BuildSample(dir);
            string inst = Directory.CreateDirectory(Path.Combine(dir, "inst")).FullName;

            // Three dialogs in order: the package to open, the install folder, then the closing
            // message.
            Click("mnuTest", "Open|" + pie, "OK|" + inst, "OK");

            Assert.Equal(new[] { "app.pxe:main program", "data/d.txt:data file", "data/sub/s.txt:sub file", "readme.txt:read me" },
                Directory.GetFiles(inst, "*", SearchOption.AllDirectories).OrderBy(f => f)
                    .Select(f => f.Substring(inst.Length + 1).Replace(Path.DirectorySeparatorChar, '/') + ":" + File.ReadAllText(f)));
        }

        static byte[] Name(string name)
        {
            // One length byte, then the ASCII text: "P" gives { 1, 'P' }. The cast keeps only the
            // low byte, so names stay under 256 characters.
            return new[] { (byte)name.Length }.Concat(Encoding.ASCII.GetBytes(name)).ToArray();
        }

        [Fact]
        public void TestRefusesBadPackagesAndNamesOutsideTheInstallFolder()
        {
            byte[] header = Encoding.ASCII.GetBytes("pie_").Concat(Name("P")).ToArray();
            File.WriteAllBytes(Path.Combine(dir, "short.pie"), new byte[] { (byte)'p', (byte)'i', (byte)'e', (byte)'_' });
            File.WriteAllBytes(Path.Combine(dir, "header.pie"), Encoding.ASCII.GetBytes("zip_ and more"));
            // A file entry whose name climbs out of the install folder through "..".
            File.WriteAllBytes(Path.Combine(dir, "file.pie"), header.Concat(new byte[] { 1 }).Concat(Name(".." + Path.DirectorySeparatorChar + "evil.txt"))
                .Concat(new byte[] { 1, 0, 0, 0, (byte)'x', 0, 0, 0 }).ToArray());
            File.WriteAllBytes(Path.Combine(dir, "dir.pie"), header.Concat(new byte[] { 0 }).Concat(Name("\\..\\esc")).Concat(new byte[] { 0, 0, 0, 0 }).ToArray());
            string inst = Directory.CreateDirectory(Path.Combine(dir, "inst")).FullName;

            // the first two are refused before a folder is asked for: a folder dialog would take the message's OK and leave it unanswered
            Click("mnuTest", "Open|" + Path.Combine(dir, "short.pie"), "OK");
            Click("mnuTest", "Open|" + Path.Combine(dir, "header.pie"), "OK");
            Click("mnuTest", "Open|" + Path.Combine(dir, "file.pie"), "OK|" + inst, "OK");
            Click("mnuTest", "Open|" + Path.Combine(dir, "dir.pie"), "OK|" + inst, "OK");

            Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
            Assert.False(Directory.Exists(Path.Combine(dir, "esc")));
            Assert.Empty(Directory.GetFileSystemEntries(inst));
            Assert.Equal("InstallMaker", form.Text);
        }

        [Fact]
        public void BrowsePeInDebugFolderAsksAndNoLeavesMainPeEmpty()
        {
            // "No" answers the question raised for a PE inside a Debug folder.
            Click("btnBrowsePE", "Open|" + NewFile("Debug/app.pe", "1"), "No");

            Assert.Equal("", Get<TextBox>("txtPE").Text);
            Assert.Empty(Root.Nodes);
        }
    }
}
