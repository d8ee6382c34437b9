/*
 * Builds an installer package from a tree of files and directories plus a list of file extensions,
 * and can unpack such a package into a chosen folder to test it. Tree nodes whose text begins with
 * a backslash are directories; every other node is a file whose Tag holds its source path.
 * mnuBuild_Click writes the signature, the project name, the root files and then each directory
 * through WriteDirectory, WriteFile and WriteName, which put a length byte before every name and a
 * 4-byte length before every file. mnuTest_Click walks the same layout back with a running offset
 * and writes the files under the chosen folder through PathInside.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace InstallMaker
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Top of the tree; every walk up from a selected node ends here at the latest, since its
        /// text starts with a backslash.
        /// </summary>
        TreeNode nodeRootDir;
        /// <summary>
        /// Node for the main PE, null until one is chosen; Remove is disabled for it and Remove All
        /// skips it.
        /// </summary>
        TreeNode nodePrimaryPE;

        public frmMain()
        {
            InitializeComponent();

            // The leading backslash makes the root count as a directory in every prefix test
            // below.
            nodeRootDir = new TreeNode("\\Install Directory\\");
            trvStruct.Nodes.Add(nodeRootDir);
        }

        private void btnBrowsePE_Click(object sender, EventArgs e)
        {
            OFD.Title = "Select Primary Application PE";
            OFD.Filter = "PE Files (*.PE)|*.PE";
            OFD.Multiselect = false;

            if (OFD.ShowDialog() == DialogResult.Cancel)
                return;

            // IndexOf greater than zero means the chosen path contains a Debug folder segment;
            // answering No leaves the current selection unchanged.
            if (OFD.FileName.IndexOf(Path.DirectorySeparatorChar + "Debug" + Path.DirectorySeparatorChar) > 0)
                if (MessageBox.Show("It appears you are using the Debug PE.\r\nAre you sure you wish to continue?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

            // Same confirmation for a path that contains a be folder segment.
            if (OFD.FileName.IndexOf(Path.DirectorySeparatorChar + "be" + Path.DirectorySeparatorChar) > 0)
                if (MessageBox.Show("It appears you are using the Big Endian PE.\r\nAre you sure you wish to continue?", Application.ProductName, MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

            txtPE.Text = OFD.FileName;

            // The first pick adds a node under the root, and later picks rename and repoint that
            // same node, so there is only one primary node. The display name swaps a lowercase .pe
            // for .pxe, so app.pe becomes app.pxe, while Tag keeps the real path.
            if (nodePrimaryPE == null)
            {
                nodePrimaryPE = new TreeNode(Path.GetFileName(txtPE.Text).Replace(".pe", ".pxe"));
                nodePrimaryPE.Tag = txtPE.Text;
                nodeRootDir.Nodes.Add(nodePrimaryPE);
                nodeRootDir.Expand();
            }
            else
            {
                nodePrimaryPE.Text = Path.GetFileName(txtPE.Text).Replace(".pe", ".pxe");
                nodePrimaryPE.Tag = txtPE.Text;
            }
        }

        private void btnBrowseDIR_Click(object sender, EventArgs e)
        {
            FBD.Description = "Select a Build Directory";

            if (FBD.ShowDialog() == DialogResult.Cancel)
                return;

            txtOutput.Text = FBD.SelectedPath;
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            OFD.Title = "Select Primary Application PE";
            OFD.Filter = "All Files (*.*)|*.*|PE Files (*.PE)|*.PE|Images|*.bmp;*.jpg;*.jpeg;*.jpe;*.gif;*.wmf;*.png;*.ico";
            OFD.Multiselect = true;

            if (OFD.ShowDialog() == DialogResult.Cancel)
                return;

            // New files go into the selected node if it is a directory, otherwise into the nearest
            // directory above it, or into the root when nothing is selected.
            TreeNode parentNode = trvStruct.SelectedNode;

            if (parentNode == null)
                parentNode = nodeRootDir;
            else if (parentNode.Text.Substring(0, 1) != "\\")
                while (parentNode.Text.Substring(0, 1) != "\\")
                    parentNode = parentNode.Parent;

            for (int i = 0; i < OFD.FileNames.Length; i++)
            {
                TreeNode node = new TreeNode(Path.GetFileName(OFD.FileNames[i]));
                // Tag keeps the full source path that WriteFile later reads; the node text is only
                // the file name.
                node.Tag = OFD.FileNames[i];

                parentNode.Nodes.Add(node);
            }

            parentNode.Expand();

            btnRemAll.Enabled = true;
        }

        private void btnAddDir_Click(object sender, EventArgs e)
        {
            InputBoxResult ibResult = InputBox.Show("Please provide a name for your directory:", "Add Directory", string.Empty, null);

            // Both Cancel and an empty name add nothing.
            if (ibResult.OK != true || ibResult.Text == string.Empty)
                return;

            TreeNode parentNode = trvStruct.SelectedNode;

            if (parentNode == null)
                parentNode = nodeRootDir;
            else if (parentNode.Text.Substring(0, 1) != "\\")
                while (parentNode.Text.Substring(0, 1) != "\\")
                    parentNode = parentNode.Parent;

            // Directory nodes are wrapped in backslashes, so Docs becomes \Docs\, and this is how
            // the rest of the form tells them from files.
            TreeNode childNode = new TreeNode("\\" + ibResult.Text + "\\");
            parentNode.Nodes.Add(childNode);
            parentNode.Expand();
            // Selecting the new directory makes the next Add File or Add Directory go inside it.
            trvStruct.SelectedNode = childNode;

            btnRemAll.Enabled = true;
        }

        private void btnRem_Click(object sender, EventArgs e)
        {
            // Removes the node together with all its children; CheckRemAll then checks whether
            // anything removable is left.
            trvStruct.SelectedNode.Remove();

            CheckRemAll();
        }

        private void btnRemAll_Click(object sender, EventArgs e)
        {
            TreeNode node;
            bool Removed;

            // Each removal shifts the child indexes, so the scan stops after one removal and
            // starts again until a full pass removes nothing; the primary PE node stays.
            do
            {
                Removed = false;

                for (int i = 0; i < nodeRootDir.Nodes.Count; i++)
                {
                    node = nodeRootDir.Nodes[i];

                    if (node != nodePrimaryPE)
                    {
                        node.Remove();
                        Removed = true;
                        break;
                    }
                }
            }
            while (Removed == true);

            btnRemAll.Enabled = false;
        }

        void trvStruct_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The root and the primary PE cannot be removed, so Remove is disabled while either of
            // them is selected.
            if (e.Node == null || e.Node == nodePrimaryPE || e.Node == nodeRootDir)
                btnRem.Enabled = false;
            else
                btnRem.Enabled = true;
        }

        /// <summary>
        /// Enables Remove All while the root has any direct child besides the primary PE; every
        /// other node sits under one of those children.
        /// </summary>
        void CheckRemAll()
        {
            TreeNode node;
            for (int i = 0; i < nodeRootDir.Nodes.Count; i++)
            {
                node = nodeRootDir.Nodes[i];

                if (node != nodePrimaryPE)
                {
                    btnRemAll.Enabled = true;
                    return;
                }
            }
            btnRemAll.Enabled = false;
        }

        private void btnAddAssoc_Click(object sender, EventArgs e)
        {
            InputBoxResult ibResult = InputBox.Show("What extension would you like to associate with this application?", "Add Association", string.Empty, null);

            if (ibResult.OK != true || ibResult.Text == string.Empty)
                return;

            // Extensions are stored with a leading dot, so txt becomes .txt; duplicates are added
            // as separate entries.
            if (!ibResult.Text.StartsWith("."))
                ibResult.Text = "." + ibResult.Text;

            lstAssoc.Items.Add(ibResult.Text);

            btnRemAllAssoc.Enabled = true;
        }

        private void txtPE_TextChanged(object sender, EventArgs e)
        {
            // Build is available only while the PE path, the output folder and the project name
            // are all non-empty; the same test runs whenever any of the three changes.
            mnuBuild.Enabled = txtPE.Text != string.Empty && txtOutput.Text != string.Empty && txtProject.Text != string.Empty;
        }

        private void txtOutput_TextChanged(object sender, EventArgs e)
        {
            mnuBuild.Enabled = txtPE.Text != string.Empty && txtOutput.Text != string.Empty && txtProject.Text != string.Empty;
        }

        void lstAssoc_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnRemAssoc.Enabled = lstAssoc.SelectedItem != null;
        }

        private void btnRemAssoc_Click(object sender, EventArgs e)
        {
            lstAssoc.Items.Remove(lstAssoc.SelectedItem);

            // Remove All stays enabled while any entry is left.
            btnRemAllAssoc.Enabled = lstAssoc.Items.Count > 0;
        }

        private void btnRemAllAssoc_Click(object sender, EventArgs e)
        {
            lstAssoc.Items.Clear();

            btnRemAssoc.Enabled = false;
            btnRemAllAssoc.Enabled = false;
        }

        private void txtProject_TextChanged(object sender, EventArgs e)
        {
            mnuBuild.Enabled = txtPE.Text != string.Empty && txtOutput.Text != string.Empty && txtProject.Text != string.Empty;
        }

        private void mnuBuild_Click(object sender, EventArgs e)
        {
            // The package path is the output folder plus the project name in lower case with
            // spaces removed, so C:\Out and My App give C:\Out\myapp.pie.
            string tmpPath = ForceSlash(txtOutput.Text) + txtProject.Text.ToLower().Replace(" ", "") + ".pie";
            int i;

            // The form stays disabled for the whole build and is enabled again on both the success
            // path and the error path.
            this.Enabled = false;
            this.Text = "InstallMaker - Building";

            // An existing package is deleted first because FileMode.CreateNew throws when the file
            // exists.
            if (File.Exists(tmpPath))
                File.Delete(tmpPath);

            FileStream fs = new FileStream(tmpPath, FileMode.CreateNew, FileAccess.Write);

            try
            {
                //write header for file format
                //.pie = signature 'pie_'
                fs.Write(new byte[4] { (byte)'p', (byte)'i', (byte)'e', (byte)'_' }, 0, 4);

                //write displayname length and value (allows for linebreaks)
                WriteName(txtProject.Text, fs);

                //write root to file (no directory name and no sub directories)
            
                //count actual files in root
                i = FilesInNode(nodeRootDir);
                // A single count byte; FilesInNode throws above 255, so the cast cannot wrap.
                fs.Write(new byte[1] { (byte)i }, 0, 1);


                //now write one file at a time
                i = 0;
                string tmpPEPath = "";

                // Root files come first. The stored name is the node text: source C:\b\app.pe
                // shown as app.pxe becomes outputName C:\b\app.pxe, and WriteFile keeps only
                // app.pxe.
                for (; i < nodeRootDir.Nodes.Count; i++)
                    if (nodeRootDir.Nodes[i].Text.Substring(0, 1) != "\\")
                    {
                        tmpPEPath = (string)nodeRootDir.Nodes[i].Tag;
                        WriteFile(tmpPEPath, tmpPEPath.Replace(Path.GetFileName(tmpPEPath), nodeRootDir.Nodes[i].Text), fs);
                    }

                //Write all non-root folders and files
                i = 0;
                string dirPath;
                // Then each top-level directory follows, and each one writes its whole subtree
                // before the next one starts.
                for (; i < nodeRootDir.Nodes.Count; i++)
                    if (nodeRootDir.Nodes[i].Text.Substring(0, 1) == "\\")
                    {
                        dirPath = "\\";
                        WriteDirectory(dirPath, nodeRootDir.Nodes[i], fs);
                    }

                //Write 0 value to say no more dirs
                fs.Write(new byte[1] { 0 }, 0, 1);

                //Write associations to end of file...
                fs.Write(new byte[1] { (byte)lstAssoc.Items.Count }, 0, 1);

                // Each association is written like a name, as a length byte followed by ASCII
                // text, after the count byte taken from the list size.
                for (i = 0; i < lstAssoc.Items.Count; i++)
                    WriteName((string)lstAssoc.Items[i], fs);

                //write service value
                fs.Write(new byte[1] { chkService.Checked ? (byte)1 : (byte)0 }, 0, 1);
            }
            catch (Exception ex)
            {
                fs.Close();

                this.Text = "InstallMaker";
                MessageBox.Show(ex.Message);
                this.Enabled = true;
                return;
            }

            fs.Close();

            this.Text = "InstallMaker";
            MessageBox.Show("Your project has been built.");
            this.Enabled = true;
        }

        /// <summary>
        /// Resolves basePath plus name to a full path and throws IOException unless it stays under
        /// the resolved base, with case ignored. For example, base C:\Inst\ with name ..\x resolves
        /// to C:\x and is refused; mnuTest_Click catches this and reports Install failed.
        /// </summary>
        private string PathInside(string basePath, string name)
        {
            string root = ForceSlash(Path.GetFullPath(basePath));
            string full = Path.GetFullPath(basePath + name);

            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Path '" + name + "' lies outside the install directory.");

            return full;
        }

        /// <summary>
        /// Appends the platform separator unless it is already there, so names can be joined on
        /// directly; C:\Out becomes C:\Out\.
        /// </summary>
        string ForceSlash(string path)
        {
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                return path;

            return path + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Writes one byte holding the character count, then the ASCII bytes, so Docs becomes 4, D,
        /// o, c, s; Encoding.ASCII turns characters outside ASCII into question marks. Names over
        /// 255 characters throw because the length must fit in that one byte.
        /// </summary>
        void WriteName(string name, FileStream fs)
        {
            if (name.Length > 255)
                throw new Exception("Directory or filename too long!\r\n255 character max, including parent directory name(s).");
            
            Byte[] barFNLen = new Byte[name.Length + 1];
            barFNLen[0] = (byte)name.Length;
            Array.Copy(Encoding.ASCII.GetBytes(name), 0, barFNLen, 1, barFNLen.Length-1);
            fs.Write(barFNLen, 0, barFNLen.Length);
        }

        /// <summary>
        /// Counts only file children, meaning text that does not start with a backslash, and leaves
        /// subdirectories out. Throws above 255 because the result is written as one byte.
        /// </summary>
        byte FilesInNode(TreeNode topNode)
        {
            int count = 0;

            for (int i = 0; i < topNode.Nodes.Count; i++)
                if (topNode.Nodes[i].Text.Substring(0, 1) != "\\")
                    count++;

            if (count > 255)
                throw new Exception("Too many files in directory '" + topNode.Text + "!\r\n255 files/directories allowed per directory.");

            return (byte)count;
        }

        void WriteDirectory(string root, TreeNode topNode, FileStream fs)
        {
            // The node text without its wrapping backslashes is appended to root, so \Docs\ under
            // root \ is written as \Docs. Subdirectories get root plus the full parent text, so
            // \Img\ under \Docs\ is written as \\Docs\Img.
            this.Text = "InstallMaker - Building (" + root + topNode.Text.Substring(1, topNode.Text.Length -2) + "\\)";

            //write directory name
            WriteName(root + topNode.Text.Substring(1, topNode.Text.Length - 2), fs);

            //write all files with this directory
            //count actual files in this node
            int i = FilesInNode(topNode);
            fs.Write(new byte[1] { (byte)i }, 0, 1);

            // The files of this directory come first, then its subdirectories recursively, each as
            // its own directory record, which is the order mnuTest_Click reads them back.
            for (i = 0; i < topNode.Nodes.Count; i++)
                if (topNode.Nodes[i].Text.Substring(0, 1) != "\\")
                    WriteFile((string)topNode.Nodes[i].Tag, fs);

            //check for subdirectories
            for (i = 0; i < topNode.Nodes.Count; i++)
                if (topNode.Nodes[i].Text.Substring(0, 1) == "\\")
                    WriteDirectory(root + topNode.Text, topNode.Nodes[i], fs);
        }

        /// <summary>
        /// Writes a file under its own file name.
        /// </summary>
        void WriteFile(string file, FileStream fs)
        {
            WriteFile(file, file, fs);
        }

        void WriteFile(string file, string outputName, FileStream fs)
        {
            Byte[] barFileLen = new Byte[4];
            long fileLen = new FileInfo(file).Length;

            this.Text = "InstallMaker - Building (" + file + ")";

            WriteName(Path.GetFileName(outputName), fs);

            //write file length in 4-byte header (little endian format)
            barFileLen[0] = (byte)(fileLen);
            // Each shift takes the next byte of the length, so 70000 (0x11170) is written as 0x70,
            // 0x11, 0x01, 0x00.
            barFileLen[1] = (byte)(fileLen >> 8);
            barFileLen[2] = (byte)(fileLen >> 16);
            barFileLen[3] = (byte)(fileLen >> 24);
            fs.Write(barFileLen, 0, 4);

            //write actual file content
            fs.Write(File.ReadAllBytes(file), 0, (int)fileLen);
        }

        private void mnuTest_Click(object sender, EventArgs e)
        {
            byte[] barData, tmpData;

            OFD.Title = "Select an installer to test";
            OFD.Filter = "InstallMaker Files|*.pie";
            OFD.Multiselect = false;

            if (OFD.ShowDialog() == DialogResult.Cancel)
                return;

            barData = File.ReadAllBytes(OFD.FileName);

            // Fewer than five bytes cannot hold the four-byte signature and the name length byte
            // that is read next.
            if (barData.Length < 5)
            {
                MessageBox.Show("Invalid file length!");
                return;
            }

            //check header
            if (barData[0] != 'p' || barData[1] != 'i' || barData[2] != 'e' || barData[3] != '_')
            {
                MessageBox.Show("Invalid header!");
                return;
            }

            this.Text = "InstallMaker - Testing";

            long offset = 4;

            // A name is a length byte followed by that many characters; the stored length minus
            // one is the last loop index, so byte 5 followed by Hello reads five characters.
            int fileLen = barData[offset++] - 1;
            string proName = string.Empty;

            for (int i = 0; i <= fileLen; i++)
                proName += (char)barData[offset++];

            // The project name is used only to label the folder dialog.
            FBD.Description = "Select an Install Directory for " + proName;

            if (FBD.ShowDialog() == DialogResult.Cancel)
                return;

            string InstallPath = ForceSlash(FBD.SelectedPath);

            string name, dirPath;
            int cnt;
            FileStream fs;

            try
            {
                //files in the root of the install directory
                cnt = barData[offset++];

                // After the root file count byte come that many records, each holding a name, a
                // 4-byte little-endian length and the content.
                for (int j = 0; j < cnt; j++)
                {
                    name = string.Empty;

                    fileLen = barData[offset++] - 1;

                    for (int i = 0; i <= fileLen; i++)
                        name += (char)barData[offset++];

                    Text = "InstallMaker - Testing [" + name + "]";

                    // Rebuilds the little-endian length, so bytes 0x70, 0x11, 0x01, 0x00 give
                    // 70000.
                    fileLen = (barData[offset + 3] << 24) + (barData[offset + 2] << 16) + (barData[offset + 1] << 8) + barData[offset + 0];
                    offset += 4;

                    // Every target is resolved through PathInside, so a name that leads outside
                    // the install folder throws and ends in Install failed.
                    string target = PathInside(InstallPath, name);

                    // An existing file is deleted first because FileMode.CreateNew throws if the
                    // file exists.
                    if (File.Exists(target))
                        File.Delete(target);

                    tmpData = new Byte[fileLen];
                    Array.Copy(barData, offset, tmpData, 0, fileLen);
                    fs = new FileStream(target, FileMode.CreateNew, FileAccess.Write);
                    fs.Write(tmpData, 0, tmpData.Length);
                    fs.Close();

                    // Skips past the content to the start of the next record.
                    offset += fileLen;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Install failed!");

                Text = "InstallMaker";
                return;
            }

            try
            {
                while (true)
                {
                    name = string.Empty;

                    fileLen = barData[offset++] - 1;

                    // A zero length byte, which the builder writes after the last directory, reads
                    // as -1 here and ends the loop.
                    if (fileLen == -1) //no more directories
                        break;

                    for (int i = 0; i <= fileLen; i++)
                        name += (char)barData[offset++];

                    // Directory names get a trailing separator, and backslashes become the
                    // platform separator before the name is resolved under the install folder.
                    if (!name.EndsWith("\\"))
                        name = name + "\\";

                    name = name.Replace('\\', Path.DirectorySeparatorChar);

                    // ForceSlash keeps the resolved directory ending in a separator so that
                    // PathInside can append file names to it.
                    dirPath = ForceSlash(PathInside(InstallPath, name));

                    //this is a directory name
                    #region Create Directories
                    if (!Directory.Exists(dirPath))
                        Directory.CreateDirectory(dirPath);
                    #endregion

                    Text = "InstallMaker - Testing [" + dirPath + "]";

                    //carry on, we've created the dir and can now process files
                    cnt = barData[offset++];

                    // The files of this directory use the same record layout as root files but are
                    // resolved against dirPath.
                    for (int j = 0; j < cnt; j++)
                    {
                        name = string.Empty;

                        fileLen = barData[offset++] - 1;

                        for (int i = 0; i <= fileLen; i++)
                            name += (char)barData[offset++];

                        Text = "InstallMaker - Testing [" + name + "]";

                        fileLen = (barData[offset + 3] << 24) + (barData[offset + 2] << 16) + (barData[offset + 1] << 8) + barData[offset + 0];
                        offset += 4;

                        string target = PathInside(dirPath, name);

                        if (File.Exists(target))
                            File.Delete(target);

                        tmpData = new Byte[fileLen];
                        Array.Copy(barData, offset, tmpData, 0, fileLen);
                        fs = new FileStream(target, FileMode.CreateNew, FileAccess.Write);
                        fs.Write(tmpData, 0, tmpData.Length);
                        fs.Close();

                        offset += fileLen;
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Install failed!");

                Text = "InstallMaker";
                return;
            }

            MessageBox.Show("Install completed OK");

            Text = "InstallMaker";
        }
    }
}
