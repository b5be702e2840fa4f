/*
 * Settings are kept in a dictionary and round-trip through a text file under
 * Application.persistentDataPath. Save writes each value with its TypeCode name, and Load parses
 * that name back and converts the text with Convert.ChangeType under the invariant culture. For
 * example, a float 0.5 under key vol is written as vol, Single, 0.5 and read back as a float.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace TypingPro
{
    //设置文件: 每行 key<TAB>类型<TAB>值, 读回时还原成存入时的类型
    public class CfgReadWrite
    {
        private Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string key]
        {
            // An absent key gives null. A stored null also gives null, but it still counts for
            // HasKey and is left out of the file.
            get { return values.TryGetValue(key, out object val) ? val : null; }
            set { values[key] = value; }
        }

        public bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        //文件不存在时返回null
        public static CfgReadWrite LoadFromPersistentPath(string name)
        {
            string path = Path.Combine(Application.persistentDataPath, name);
            if (!File.Exists(path))
                return null;

            CfgReadWrite cfg = new CfgReadWrite();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                // Lines without exactly two tabs, or with an unknown type name, are skipped. When
                // a key repeats, the last line's value wins.
                if (parts.Length != 3)
                    continue;
                TypeCode tc;
                if (!Enum.TryParse(parts[1], out tc))
                    continue;
                // Strings were percent-escaped on save, so a tab or newline inside a value cannot
                // split the line.
                string str = tc == TypeCode.String ? Uri.UnescapeDataString(parts[2]) : parts[2];
                cfg.values[parts[0]] = Convert.ChangeType(str, tc, CultureInfo.InvariantCulture);
            }
            return cfg;
        }

        public void SavePersistenPath(string name)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                if (kv.Value == null)
                    continue;
                // An enum reports its underlying type code, so it is saved and read back as a
                // plain number, not as the enum.
                TypeCode tc = Convert.GetTypeCode(kv.Value);
                string str;
                // R keeps enough digits for the float to parse back to the same value.
                if (tc == TypeCode.Single)
                    str = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture);
                else if (tc == TypeCode.String)
                    str = Uri.EscapeDataString((string)kv.Value);
                else    //int, bool... (枚举按其数值保存)
                    str = Convert.ToString(Convert.ChangeType(kv.Value, tc), CultureInfo.InvariantCulture);
                lines.Add(kv.Key + "\t" + tc + "\t" + str);
            }
            // The folder is created first, because File.WriteAllLines does not create missing
            // directories.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(Path.Combine(Application.persistentDataPath, name), lines);
        }
    }
}
