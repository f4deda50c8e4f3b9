using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MyControlEx;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test works in its own temp folder, _dir, from TempFolderTests.
    /// </summary>
    public class MyControlExTests : TempFolderTests
    {
        [Fact]
        public void MyForm_paints_the_purple_caption_and_the_gradient_background()
        {
            using (var form = new MyForm { Text = "skin", ClientSize = new Size(200, 120) })
            using (var bitmap = new Bitmap(200, 120))
            {
                form.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 120));
                // never shown, so never active: the caption has the inactive purple
                Assert.Equal(Color.FromArgb(171, 41, 177).ToArgb(), bitmap.GetPixel(60, 3).ToArgb());
                // The background is a gradient that darkens downward. Both samples stay near
                // white, so the upper red channel must be the larger and both must be high.
                Color top = bitmap.GetPixel(100, 26), bottom = bitmap.GetPixel(100, 115);
                Assert.True(top.R > bottom.R && top.R >= 245 && bottom.R >= 235, top + " " + bottom);
                // Column x 0 is the form's outer edge. It has a darker purple than the inactive
                // caption.
                Assert.Equal(Color.FromArgb(113, 28, 118).ToArgb(), bitmap.GetPixel(0, 60).ToArgb());
            }
        }

        /// <summary>
        /// Shows a MyMessageBox with the given button set and clicks the button captioned caption.
        /// It returns the box's result and, through shown, the captions of the visible buttons from
        /// left to right.
        /// </summary>
        private static DialogResult Click(MessageBoxButtons buttons, string caption, out string[] shown)
        {
            DialogResult result = DialogResult.None;
            string[] captions = null;
            Ui.Answer(
                () => result = MyMessageBox.Show(null, "文字", "标题", buttons, MessageBoxIcon.None),
                form =>
                {
                    // Ordered by Left, so the assertion checks the order the user sees, not the
                    // order of the Controls collection.
                    captions = Ui.All(form).OfType<Button>().Where(b => b.Visible).OrderBy(b => b.Left).Select(b => b.Text).ToArray();
                    Assert.Equal("标题", form.Text);
                    Assert.Contains("文字", Ui.Labels(form));
                    Ui.Button(form, caption).PerformClick();
                });
            shown = captions;
            return result;
        }

        [Fact]
        public void MyMessageBox_gives_the_result_of_each_button_of_each_set()
        {
            string[] shown;
            Assert.Equal(DialogResult.OK, Click(MessageBoxButtons.OK, "确定", out shown));
            // The captions are asserted once for each set. Every click of a set sees the same
            // buttons.
            Assert.Equal(new[] { "确定" }, shown);
            Assert.Equal(DialogResult.OK, Click(MessageBoxButtons.OKCancel, "确定", out shown));
            Assert.Equal(DialogResult.Cancel, Click(MessageBoxButtons.OKCancel, "取消", out shown));
            Assert.Equal(new[] { "确定", "取消" }, shown);
            Assert.Equal(DialogResult.Yes, Click(MessageBoxButtons.YesNo, "是", out shown));
            Assert.Equal(DialogResult.No, Click(MessageBoxButtons.YesNo, "否", out shown));
            Assert.Equal(DialogResult.Retry, Click(MessageBoxButtons.RetryCancel, "重试", out shown));
            Assert.Equal(DialogResult.Cancel, Click(MessageBoxButtons.RetryCancel, "取消", out shown));
            Assert.Equal(DialogResult.Yes, Click(MessageBoxButtons.YesNoCancel, "是", out shown));
            Assert.Equal(DialogResult.No, Click(MessageBoxButtons.YesNoCancel, "否", out shown));
            Assert.Equal(DialogResult.Cancel, Click(MessageBoxButtons.YesNoCancel, "取消", out shown));
            Assert.Equal(new[] { "是", "否", "取消" }, shown);
            Assert.Equal(DialogResult.Abort, Click(MessageBoxButtons.AbortRetryIgnore, "终止", out shown));
            Assert.Equal(DialogResult.Retry, Click(MessageBoxButtons.AbortRetryIgnore, "重试", out shown));
            Assert.Equal(DialogResult.Ignore, Click(MessageBoxButtons.AbortRetryIgnore, "忽略", out shown));

            // a message of five lines grows the box and ends above its buttons
            int textBottom = 0, buttonTop = 0;
            // Five lines are too tall for the box's smallest text area. The label's bottom must
            // still end above the OK button's top.
            Ui.Answer(() => MyMessageBox.Show(null, "1\n2\n3\n4\n5", "标题", MessageBoxButtons.OK, MessageBoxIcon.None), form =>
            {
                textBottom = Ui.All(form).OfType<Label>().Single(l => l.Text.StartsWith("1")).Bottom;
                buttonTop = Ui.Button(form, "确定").Top;
                Ui.Button(form, "确定").PerformClick();
            });
            Assert.True(textBottom < buttonTop, textBottom + " >= " + buttonTop);
        }

        [Fact]
        public void MyListView_lists_files_once_and_removes_the_selected_ones()
        {
            // a.pdf is 1025 bytes, one more than 1 KB, so its size column must read "2 KB". Sizes
            // round up to whole kilobytes.
            string a = Path.Combine(_dir, "a.pdf"), b = Path.Combine(_dir, "b.doc"), c = Path.Combine(_dir, "c.jpg");
            File.WriteAllBytes(a, new byte[1025]);
            File.WriteAllBytes(b, new byte[1]);
            File.WriteAllBytes(c, new byte[1]);
            var form = new Form();
            var list = new MyListView(true);
            form.Controls.Add(list);
            form.Show();
            list.Files = new[] { a, b, c };
            Assert.Equal(new[] { a, b, c }, list.Files);
            Assert.True(list.IsFileAdded(b));
            // IsFileAdded compares paths by exact case, so "B.doc" is not taken as b.doc.
            Assert.False(list.IsFileAdded(Path.Combine(_dir, "B.doc")));
            // The subitems are name, size, type description and containing folder.
            Assert.Equal(new[] { "a.pdf", "2 KB", "PDF 文件", _dir }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

            list.Items[0].Selected = true;
            list.Items[2].Selected = true;
            // Items 0 and 2 are a and c, so only b may remain.
            list.RmSelectedFiles();
            Assert.Equal(new[] { b }, list.Files);

            // Assigning Files replaces the list rather than adding to it.
            list.Files = new[] { c };
            Assert.Equal(new[] { c }, list.Files);
            form.Dispose();
        }
    }
}
