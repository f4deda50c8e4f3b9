using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace util
{
    /// <summary>
    /// [section] key=value files. Sections and keys match without case, as in Windows; the file
    /// is read, or read and written, on every call.
    /// </summary>
    public class IniHelper
    {
        private readonly string _path;

        public IniHelper(string path)
        {
            _path = path;
        }

        public string ReadString(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            if (index < 0)
                return defaultValue;
            string line = lines[index];
            // Everything after the first '=' is the value, so "a = b=c" gives "b=c".
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// A missing key, or a value that is not a whole number, gives defaultValue.
        /// </summary>
        public int ReadInt(string section, string key, int defaultValue)
        {
            int value;
            if (int.TryParse(ReadString(section, key, null), out value))
                return value;
            return defaultValue;
        }

        /// <summary>
        /// Creates the file and the section when they are missing.
        /// </summary>
        public void WriteString(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            string line = key + "=" + value;
            int index = FindKey(lines, section, key);
            if (index >= 0)
            {
                // With duplicate keys, only the first in the section is read, replaced or deleted.
                lines[index] = line;
            }
            else
            {
                int start = FindSection(lines, section);
                if (start < 0)
                {
                    // A new section goes at the end of the file.
                    lines.Add("[" + section + "]");
                    lines.Add(line);
                }
                else
                {
                    // Inserted just before the next section's header, after any blank lines that
                    // end this one.
                    lines.Insert(SectionEnd(lines, start), line);
                }
            }
            // The whole file is rewritten in the ANSI code page it is read in; nothing keeps
            // another writer out between the read and the write.
            File.WriteAllLines(_path, lines.ToArray(), Encoding.Default);
        }

        public void WriteInt(string section, string key, int value)
        {
            WriteString(section, key, value.ToString());
        }

        public void DelKey(string section, string key)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            if (index < 0)
                return;
            lines.RemoveAt(index);
            File.WriteAllLines(_path, lines.ToArray(), Encoding.Default);
        }

        private List<string> ReadLines()
        {
            // A missing file reads as empty, so every read gives its default.
            if (!File.Exists(_path))
                return new List<string>();
            return new List<string>(File.ReadAllLines(_path, Encoding.Default));
        }

        private static int FindSection(List<string> lines, string section)
        {
            string header = "[" + section + "]";
            // Only the first of repeated sections is found.
            return lines.FindIndex(l => l.Trim().Equals(header, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The index of the next section's header, or the end of the file.
        /// </summary>
        private static int SectionEnd(List<string> lines, int start)
        {
            int i = start + 1;
            while (i < lines.Count && !lines[i].TrimStart().StartsWith("["))
                i++;
            return i;
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            int start = FindSection(lines, section);
            if (start < 0)
                return -1;
            int end = SectionEnd(lines, start);
            for (int i = start + 1; i < end; i++)
            {
                int pos = lines[i].IndexOf('=');
                // pos > 0 skips lines with no name before '='. Names compare trimmed; lines before
                // the first section belong to none.
                if (pos > 0 && lines[i].Substring(0, pos).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
