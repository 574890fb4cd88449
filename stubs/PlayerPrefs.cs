// Replacement for the PreviewLabs PlayerPrefs plugin (the variant this game uses: Serialize,
// serializedOutput and Deserialize(string) are public; the serialized text is the cloud-save payload).
// A working typed store: values live in memory, Flush and Serialize write them to
// Application.persistentDataPath/PlayerPrefs.txt, and the file is read back on first use.
// Format: one entry a line, "<type>:<key>=<value>" with type int, long or bool; in the key '\' is
// written "\\", a line break "\n" and a carriage return "\r". The type ends at the first ':' and the
// value starts after the last '=', so ':', '=' and ';' need no escape.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		public const string FILE_NAME = "PlayerPrefs.txt";

		/// <summary>The whole store as text, set by Serialize.</summary>
		public static string serializedOutput = "";

		private static Dictionary<string, object> prefs;

		private static string FilePath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, FILE_NAME); } }

		private static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						Deserialize(File.ReadAllText(FilePath));
				}
				return prefs;
			}
		}

		/// <summary>Drops the loaded values, so the next use reads the file again (for a host that
		/// changes persistentDataPath).</summary>
		public static void Reset() { prefs = null; serializedOutput = ""; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetLong(string key, long value) { Prefs[key] = value; }
		public static void SetBool(string key, bool value) { Prefs[key] = value; }

		public static int GetInt(string key, int defaultValue) { object v; return Prefs.TryGetValue(key, out v) ? (int)v : defaultValue; }
		public static long GetLong(string key, long defaultValue) { object v; return Prefs.TryGetValue(key, out v) ? (long)v : defaultValue; }
		public static long GetLong(string key) { return GetLong(key, 0L); }
		public static bool GetBool(string key, bool defaultValue) { object v; return Prefs.TryGetValue(key, out v) ? (bool)v : defaultValue; }

		/// <summary>Writes the store to disk.</summary>
		public static void Flush() { Serialize(); }

		/// <summary>Fills serializedOutput with the whole store and writes it out to disk.</summary>
		public static void Serialize()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> entry in Prefs)
			{
				string type = entry.Value is int ? "int" : entry.Value is long ? "long" : "bool";
				string key = entry.Key.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r");
				sb.Append(type).Append(':').Append(key).Append('=').Append(Convert.ToString(entry.Value, CultureInfo.InvariantCulture)).Append('\n');
			}
			serializedOutput = sb.ToString();
			Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
			File.WriteAllText(FilePath, serializedOutput);
		}

		/// <summary>Replaces the whole store with the values in text written by Serialize.</summary>
		public static void Deserialize(string text)
		{
			Dictionary<string, object> loaded = new Dictionary<string, object>();
			foreach (string line in text.Split('\n'))
			{
				int colon = line.IndexOf(':'), equals = line.LastIndexOf('=');
				if (colon < 0 || equals < colon)
					continue;
				StringBuilder key = new StringBuilder();
				for (int i = colon + 1; i < equals; i++)
				{
					char c = line[i];
					if (c == '\\' && i + 1 < equals)
					{
						c = line[++i];
						c = c == 'n' ? '\n' : c == 'r' ? '\r' : c;
					}
					key.Append(c);
				}
				string type = line.Substring(0, colon), value = line.Substring(equals + 1);
				if (type == "int")
					loaded[key.ToString()] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (type == "long")
					loaded[key.ToString()] = long.Parse(value, CultureInfo.InvariantCulture);
				else
					loaded[key.ToString()] = bool.Parse(value);
			}
			prefs = loaded;
		}
	}
}
