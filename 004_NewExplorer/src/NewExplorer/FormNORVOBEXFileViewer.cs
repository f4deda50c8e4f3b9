using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using MyControlEx;
using NORVOBEX;
using NORVOBEXLib2;
using util;
using FileInfos = NORVOBEX.FileInfos;

namespace NewExplorer
{
    /// <summary>
    /// Opens a .galralix package as GALRALIXFileWriter.Sync lays it out, checks it and its
    /// limits, lists its documents and opens them, one at a time, from the temp folder.
    /// </summary>
    public partial class FormNORVOBEXFileViewer : MyForm
    {
        // the header before the tables of offsets, lengths and CRCs
        private const int FixedHeaderLength = 232;

        /// <summary>
        /// The whole package in memory; Slice and Table read from it. It is null after a refusal.
        /// </summary>
        private byte[] _package;
        private byte[] _keys;
        private uint[] _offsets;
        private uint[] _lengths;
        private uint[] _crcs;

        public FormNORVOBEXFileViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The package to open once the window shows.
        /// </summary>
        public string ODCedFilePath { get; set; }

        /// <summary>
        /// Opening waits for Shown, so a refusal's message box has a visible owner.
        /// </summary>
        private void FormNORVOBEXFileViewer_Shown(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ODCedFilePath))
                OpenPackage(ODCedFilePath);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // With a document selected the button opens it; otherwise it picks another package.
            if (lvDocs.SelectedIndices.Count > 0)
            {
                OpenDocument(lvDocs.SelectedIndices[0]);
                return;
            }
            string ext = GALRALIXFileWriter.OUTPUT_FILE_Extension;
            using (var dialog = new OpenFileDialog { Filter = "外发文件 (*" + ext + ")|*" + ext, FileName = ODCedFilePath })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    OpenPackage(dialog.FileName);
            }
        }

        private void lvDocs_DoubleClick(object sender, EventArgs e)
        {
            if (lvDocs.SelectedIndices.Count > 0)
                OpenDocument(lvDocs.SelectedIndices[0]);
        }

        internal void OpenPackage(string path)
        {
            ODCedFilePath = path;
            lvDocs.Items.Clear();
            lbOwner.Text = string.Empty;
            lbWaterMark.Text = string.Empty;
            // Assigned before Check, since Check reads header fields through Slice, which reads
            // _package.
            _package = File.ReadAllBytes(path);
            string refusal = Check(_package);
            if (refusal != null)
            {
                _package = null;
                MyMessageBox.Show(this, refusal);
                return;
            }

            // Byte 44 holds the document count, already bounded by Check against the file length.
            int count = (int)BitConverter.ToUInt32(_package, 44);
            // The 20 bytes just before the tables, 212 to 231, hold the XOR keys.
            _keys = Slice(FixedHeaderLength - 20, 20);
            // Three tables of count uints follow the header back to back: offsets, lengths, CRCs.
            // With count 2 they start at 232, 240 and 248.
            _offsets = Table(0, count);
            _lengths = Table(1, count);
            _crcs = Table(2, count);
            lbOwner.Text = "所有者：" + HeaderText(146, 50);
            // The watermark line shows only when byte 52 is 1.
            if (_package[52] == 1)
                lbWaterMark.Text = "水印：" + HeaderText(106, 40);
            for (int i = 0; i < count; i++)
            {
                // A document's first MAX_FILEPATH_LENGTH bytes hold its name, so the size shown
                // leaves them out.
                lvDocs.AddItem(DocumentName(Plain(i, FileInfos.MAX_FILEPATH_LENGTH)), FileHelper.GetFileSizeKB(_lengths[i] - FileInfos.MAX_FILEPATH_LENGTH));
            }
        }

        /// <summary>
        /// Why the package may not be read here, or null when it may.
        /// </summary>
        private string Check(byte[] p)
        {
            // Below 232 bytes the count is taken as 0, and the length test then refuses the file
            // without reading past its end.
            long count = p.Length < FixedHeaderLength ? 0 : BitConverter.ToUInt32(p, 44);
            // Computed in long, so a huge count cannot wrap. Count 3 needs at least 232 + 36 + 16
            // = 284 bytes: header, tables and MD5.
            if (p.Length < FixedHeaderLength + 12 * count + 16)
                return "文件已被修改，无法打开";
            int tables = FixedHeaderLength + 12 * (int)count;
            // Any changed byte in the header or tables fails here; document bytes are checked one
            // by one by CRC when opened.
            if (!MD5.Create().ComputeHash(p, 0, tables).SequenceEqual(p.Skip(tables).Take(16)))
                return "文件已被修改，无法打开";

            // Compared with local time, to the minute.
            if (p[49] == 1)
            {
                DateTime start = Time(p, 4), till = Time(p, 24);
                if (DateTime.Now < start || DateTime.Now > till)
                    return "不在允许阅读的时间内：" + start + " 至 " + till;
            }
            // Bit 2 binds to a computer: some MAC address must hash to bytes 74 to 89. Bit 1 binds
            // to a USB disk the same way, against bytes 58 to 73.
            if ((p[50] & 2) != 0 && !NetworkHelper.GetMacAddresses().Any(mac => BindHash(mac).SequenceEqual(Slice(74, 16))))
                return "该文件只能在指定的计算机上阅读";
            if ((p[50] & 1) != 0 && !UsbSerials().Any(serial => BindHash(serial).SequenceEqual(Slice(58, 16))))
                return "该文件只能在指定的U盘上阅读";
            // The password comes from the box, so it must be typed before the package is opened;
            // an empty box gets its own message.
            if (p[51] == 1 && !MD5.Create().ComputeHash(Encoding.Default.GetBytes(tbPassword.Text)).SequenceEqual(Slice(90, 16)))
                return tbPassword.Text.Length == 0 ? "请输入阅读密码后重新打开" : "阅读密码错误，请输入正确的阅读密码后重新打开";
            // Checked last, so a refusal above never uses up an opening; each pass uses one before
            // any document is opened. A stored value that does not parse counts as 0.
            if (p[53] == 1)
            {
                // the openings used are kept under the header's MD5
                string key = BitConverter.ToString(Slice(tables, 16)).Replace("-", "");
                int used;
                int.TryParse(RegAccess.GetRegistValue(key), out used);
                if (used >= BitConverter.ToInt32(p, 54))
                    return "该文件的打开次数已用完";
                RegAccess.WriteRegistData(key, (used + 1).ToString());
            }
            return null;
        }

        private static DateTime Time(byte[] p, int offset)
        {
            // Five ints of 4 bytes each: year, month, day, hour, minute; seconds are 0.
            int[] v = Enumerable.Range(0, 5).Select(i => BitConverter.ToInt32(p, offset + 4 * i)).ToArray();
            return new DateTime(v[0], v[1], v[2], v[3], v[4], 0);
        }

        /// <summary>
        /// MD5 of the text XORed with 0x67, as GALRALIXFileArgs stores a binding.
        /// </summary>
        private static byte[] BindHash(string text)
        {
            // XORed after hashing, so the stored 16 bytes differ from a plain MD5.
            return MD5.Create().ComputeHash(Encoding.Default.GetBytes(text)).Select(b => (byte)(b ^ 0x67)).ToArray();
        }

        private static IEnumerable<string> UsbSerials()
        {
            try
            {
                return DiskHelper.AvaliableUSBDisk.Select(DiskHelper.GetSerialnumberOfDriver).ToList();
            }
            catch (NotImplementedException)
            {
                // no WMI (under Mono): no USB disk can be told
                return new string[0];
            }
        }

        private byte[] Slice(int offset, int length)
        {
            byte[] part = new byte[length];
            Array.Copy(_package, offset, part, 0, length);
            return part;
        }

        private uint[] Table(int table, int count)
        {
            // Entry i of table t lies at 232 + 4 * (t * count + i).
            return Enumerable.Range(0, count).Select(i => BitConverter.ToUInt32(_package, FixedHeaderLength + 4 * (table * count + i))).ToArray();
        }

        private string HeaderText(int offset, int length)
        {
            return Encoding.Default.GetString(Slice(offset, length)).TrimEnd('\0');
        }

        /// <summary>
        /// The first length bytes of document i with the XOR of the stored keys undone: its name,
        /// then its bytes.
        /// </summary>
        private byte[] Plain(int i, int length)
        {
            // The key index starts at 0 at each document's offset, so each document is undone on
            // its own.
            byte[] data = Slice((int)_offsets[i], length);
            for (int j = 0; j < data.Length; j++)
                data[j] ^= _keys[j % 19];
            return data;
        }

        /// <summary>
        /// The name stored in a document's first FileInfos.MAX_FILEPATH_LENGTH bytes.
        /// </summary>
        private static string DocumentName(byte[] plain)
        {
            string name = Encoding.Default.GetString(plain, 0, FileInfos.MAX_FILEPATH_LENGTH);
            return name.Substring(0, name.IndexOf('\0'));
        }

        internal void OpenDocument(int i)
        {
            var crc = new zssCrc32();
            // The CRC covers the stored, still XORed bytes, name included, so it is checked before
            // Plain.
            crc.Crc(Slice((int)_offsets[i], (int)_lengths[i]));
            if (crc.crc != _crcs[i])
            {
                MyMessageBox.Show(this, "文档已损坏，无法打开");
                return;
            }
            byte[] data = Plain(i, (int)_lengths[i]);
            // Only the file name is kept, so folders in the stored name are dropped and the file
            // lands directly in the cache folder.
            string name = Path.GetFileName(DocumentName(data));
            bool open;
            try
            {
                open = FileUtility.IsFileOpen(name);
            }
            catch (TypeLoadException)
            {
                // no user32, or none with FindWindow, on this machine: no window of an office
                // application can be open
                open = false;
            }
            if (open)
            {
                MyMessageBox.Show(this, "该文档已经打开");
                return;
            }

            // The folder is deleted when the window closes, so it is made again before each write.
            Directory.CreateDirectory(DirUtility.TMP_FILE_CACHE_DIR);
            string file = Path.GetFullPath(DirUtility.TMP_FILE_CACHE_DIR + name);
            using (var stream = new FileStream(file, FileMode.Create))
            {
                stream.Write(data, FileInfos.MAX_FILEPATH_LENGTH, data.Length - FileInfos.MAX_FILEPATH_LENGTH);
            }
            string app = ApplicationOf(name);
            // With no known application the shell opens the file by its extension.
            if (string.IsNullOrEmpty(app))
                Process.Start(file);
            else
                Process.Start(app, "\"" + file + "\"");
        }

        private static string ApplicationOf(string name)
        {
            int type = FileTypes.GetFileType(name);
            if (type == FileTypes.PDF)
                return utils.GetPathOfAdobeReader();
            if (type == FileTypes.WORD)
                return utils.GetPathOfMSWord();
            if (type == FileTypes.PPT)
                return utils.GetPathOfMSPPT();
            if (type == FileTypes.Excel)
                return utils.GetPathOfMsExcel();
            if (type == FileTypes.IMG)
                return utils.GetPathOfMSPaint();
            return string.Empty;
        }

        private void FormNORVOBEXFileViewer_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Every document written while reading goes with the folder.
                if (Directory.Exists(DirUtility.TMP_FILE_CACHE_DIR))
                    Directory.Delete(DirUtility.TMP_FILE_CACHE_DIR, true);
            }
            catch (IOException)
            {
                // a reader application still holds a document
            }
        }
    }
}
