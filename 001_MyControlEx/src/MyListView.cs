/*
 * File list built on FileListView. Each row holds a file's name, its size in KB, its type and its
 * directory, and the full path is rebuilt by joining the directory and name sub-items. AddFile and
 * the Files setter fill rows from paths on disk; IsFileAdded and the Files getter read the paths
 * back through GetFilePath. Both constructors apply the same colors, but only the bool constructor
 * given true creates the four columns. Pressing the mouse over a selected row turns on LabelEdit,
 * while OnAfterLabelEdit cancels every edit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using util.wfUtil;
using System.Drawing;
using System.IO;

namespace MyControlEx
{
    public class MyListView:FileListView
    {
        public MyListView(bool fileList)
        {
            if (fileList)
            {
                // Column order must match the sub-item order in AddFile: 0 name, 1 size, 2 type, 3
                // directory.
                this.Columns.Add("名称", 100, HorizontalAlignment.Left);
                this.Columns.Add("大小", 50, HorizontalAlignment.Right);
                this.Columns.Add("类型", 100, HorizontalAlignment.Left);
                this.Columns.Add("路径", 290, HorizontalAlignment.Left);
                this.Columns[1].TextAlign = HorizontalAlignment.Right;
            }

            // 初始化颜色
            this.HeadColor = Color.FromArgb(218, 223, 229);
            this.HeadColor1 = Color.FromArgb(244, 244, 244);
            this.HeadColor2 = Color.FromArgb(216, 221, 227);
            this.BorderColor = Color.FromArgb(163, 163, 163);
            this.InnerBorder = Color.FromArgb(163, 163, 163);
            this.RowBackColor1 = Color.FromArgb(216, 221, 227);
            this.RowBackColor2 = Color.FromArgb(245, 246, 248);
            this.SelectedColor = Color.FromArgb(113, 28, 118);
            this.FullRowSelect = true;
        }

        public MyListView()
        {
            // 初始化颜色
            this.HeadColor = Color.FromArgb(218, 223, 229);
            this.HeadColor1 = Color.FromArgb(244, 244, 244);
            this.HeadColor2 = Color.FromArgb(216, 221, 227);
            this.BorderColor = Color.FromArgb(163, 163, 163);
            this.InnerBorder = Color.FromArgb(163, 163, 163);
            this.RowBackColor1 = Color.FromArgb(216, 221, 227);
            this.RowBackColor2 = Color.FromArgb(245, 246, 248);
            this.SelectedColor = Color.FromArgb(113, 28, 118);
            this.FullRowSelect = true;
        }

        /// <summary>
        /// Linear scan using ordinal, case-sensitive string Equals, so "C:\a.txt" and "c:\A.txt"
        /// count as different files.
        /// </summary>
        public bool IsFileAdded(string filePath)
        {
            foreach (ListViewItem lvi in Items)
            {
                if (GetFilePath(lvi).Equals(filePath))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the length from disk, so the file must exist. The directory is stored as sub-item
        /// 3 so GetFilePath can rejoin it.
        /// </summary>
        public void AddFile(string filePath)
        {
            string name = Path.GetFileName(filePath);
            string path = Path.GetDirectoryName(filePath);
            long l = new System.IO.FileInfo(filePath).Length;
            // Rounds up to whole KB: 1 byte gives 1 KB, 1025 bytes give 2 KB, 0 bytes give 0 KB,
            // and 1048576 bytes give 1,024 KB using the current culture's group separator.
            string len = (Math.Ceiling((l * 1.0) / 1024)).ToString("N0")+" KB";
            string type = GetFileType(filePath);

            var item = this.Items.Add(name, GetImageKeyByName(name));
            item.SubItems.Add(len);
            item.SubItems.Add(type);
            item.SubItems.Add(path);
        }

        /// <summary>
        /// Takes a size string already formatted by the caller and never touches the disk. Rows
        /// added here carry only name, size and type, with no directory sub-item, and the new row
        /// is returned.
        /// </summary>
        public ListViewItem AddItem(string path, string len)
        {
            string name = Path.GetFileName(path);
            string image = GetImageKeyByName(name);
            string type = GetFileType(name);

            var item = this.Items.Add(name, image);
            item.SubItems.Add(len);
            item.SubItems.Add(type);
            return item;
        }

        public void RmSelectedFiles()
        {
            // Removes the first selected row until none remain, instead of iterating SelectedItems
            // while removal changes it.
            while (SelectedItems.Count > 0)
            {
                Items.Remove(SelectedItems[0]);
            }
        }

        /// <summary>
        /// The getter returns paths in row order. The setter clears all rows and then calls AddFile
        /// for each path, so a missing file throws after the earlier paths have already been added.
        /// </summary>
        public string[] Files
        {
            get {
                List<string> f = new List<string>();
                foreach (ListViewItem lvi in Items)
                {
                    f.Add(GetFilePath(lvi));
                }
                return f.ToArray();
            }
            set
            {
                this.Items.Clear();
                foreach (string file in value)
                {
                    AddFile(file);
                }
            }
        }

        private string GetFilePath(ListViewItem lvi)
        {
            // Reverses the split in AddFile: "C:\docs" and "a.txt" give "C:\docs\a.txt".
            return Path.Combine(lvi.SubItems[3].Text, lvi.SubItems[0].Text);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            var item = GetItemAt(e.X, e.Y);
            if (item != null && item.Selected)
            {
                LabelEdit = true;
            }
        }

        protected override void OnAfterLabelEdit(LabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            // The edited text is discarded, so the item keeps its label whatever the user typed.
            e.CancelEdit = true;
        }
    }
}
