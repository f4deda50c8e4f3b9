// Example of MyControlEx: a themed window with its controls; the files named on the command
// line fill the list, and the button asks a question in a MyMessageBox.
using System;
using System.Drawing;
using System.Windows.Forms;
using MyControlEx;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var form = new MyForm { Text = "MyControlEx", ClientSize = new Size(520, 330) };
        var list = new MyListView(true) { Location = new Point(10, 32), Size = new Size(500, 150) };
        list.Files = args;
        var name = new MyTextBox { Location = new Point(10, 192), Width = 160, Text = "text" };
        var check = new MyCheckBox { Location = new Point(180, 192), Text = "check", Checked = true };
        var combo = new MyComboBox { Location = new Point(280, 192), Width = 120 };
        combo.Items.AddRange(new object[] { "one", "two" });
        combo.SelectedIndex = 0;
        var box = new MyListBox { Location = new Point(10, 222), Size = new Size(160, 60) };
        box.Items.AddRange(new object[] { "first", "second", "third" });
        var ask = new MyButton { Location = new Point(410, 290), Size = new Size(100, 26), Text = "Ask" };
        ask.Click += (s, e) =>
            Console.WriteLine(MyMessageBox.Show(form, "Remove the selected files?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question));
        var remove = new MyButton { Location = new Point(300, 290), Size = new Size(100, 26), Text = "Remove" };
        remove.Click += (s, e) => list.RmSelectedFiles();
        form.Controls.AddRange(new Control[] { list, name, check, combo, box, ask, remove });
        Application.Run(form);
    }
}
