using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using WelviVio.Public.Encrypt;

namespace WelviVio.LIB
{
    /// <summary>
    /// INI files with the rules of Windows' Get/WritePrivateProfileString: section and key names
    /// match without regard to case, values are trimmed, a missing file, section or key gives the
    /// default, and a write changes or adds one key and keeps the rest of the file.
    /// </summary>
    public static class IniHelper
    {
        public static HYStringEncryptUtility encrypt = new HYStringEncryptUtility();

        public static string GetSetting(string section, string key, string file, string defValue)
        {
            if (!File.Exists(file))
            {
                return defValue;
            }
            List<string> lines = new List<string>(File.ReadAllLines(file, Encoding.Default));
            int sectionEnd;
            int index = FindKey(lines, section, key, out sectionEnd);
            if (index < 0)
            {
                return defValue;
            }
            return lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// A value that is not a whole number gives the default.
        /// </summary>
        public static int GetIntSetting(string section, string key, string file, int defValue)
        {
            int value;
            if (int.TryParse(GetSetting(section, key, file, string.Empty), out value))
            {
                return value;
            }
            return defValue;
        }

        /// <summary>
        /// Creates the file, with its folder, and the section or key when they are missing.
        /// </summary>
        public static void WriteSetting(string section, string key, string value, string file)
        {
            List<string> lines = new List<string>();
            if (File.Exists(file))
            {
                lines.AddRange(File.ReadAllLines(file, Encoding.Default));
            }
            int sectionEnd;
            int index = FindKey(lines, section, key, out sectionEnd);
            string entry = key + "=" + value;
            if (index >= 0)
            {
                lines[index] = entry;
            }
            else if (sectionEnd >= 0)
            {
                lines.Insert(sectionEnd, entry);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            string folder = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            File.WriteAllLines(file, lines.ToArray(), Encoding.Default);
        }

        public static void WriteSetting(string section, string key, int value, string file)
        {
            WriteSetting(section, key, value.ToString(), file);
        }

        /// <summary>
        /// Gives the line of key in section, or -1. sectionEnd is the line after the section's
        /// last entry, or -1 when the file has no such section.
        /// </summary>
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (inSection && line.Length > 0)
                {
                    int equals = line.IndexOf('=');
                    if (equals > 0 && string.Equals(line.Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                    sectionEnd = i + 1;
                }
            }
            return -1;
        }
    }
}
