/*
 * Wraps one file in a "scripts" subfolder of a given base path, with lazy reading, writing and
 * deletion of its text. GetPath supplies that subfolder for the name-based constructor, both
 * IsValid checks except the instance one, and List. Content is read from disk on first access and
 * cached in a field that Save writes back, so setting Content and then calling Save replaces the
 * file. Equality, hashing and ordering all go by the file name alone, not the full path.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Zenvodor.FC
{
    /// <summary>
    /// Represents a script file.
    /// </summary>
    public class ScriptFile : IEquatable<ScriptFile>, IComparable<ScriptFile>
    {
        private FileInfo file;
        /// <summary>
        /// Null means not yet read; ReadContent fills it, and the Content setter replaces it.
        /// </summary>
        private string content;

        /// <summary>
        /// Takes the file as given, without adding the scripts folder.
        /// </summary>
        public ScriptFile(FileInfo file)
        {
            this.file = file;
        }

        public ScriptFile(string path, string name)
        {
            // The name is placed under GetPath(path), the scripts subfolder, not under path
            // itself.
            this.file = new FileInfo(Path.Combine(GetPath(path), name));
        }

        public bool IsValid()
        {
            return file.Exists;
        }

        public static bool IsValid(string path, string script)
        {
            return File.Exists(Path.Combine(GetPath(path), script));
        }

        public void Save()
        {
            // Creates the scripts folder if needed, so saving works under a fresh base path.
            if (!file.Directory.Exists)
            {
                file.Directory.Create();
            }

            // Append is false, so any existing file is overwritten.
            using (StreamWriter sw = new StreamWriter(file.FullName, false))
            {
                sw.Write(content);
                sw.Flush();
                sw.Close();
            }
        }

        public void Delete()
        {
            file.Delete();
        }

        /// <summary>
        /// Returns a list of scripts in i.e. "../Settings/scripts".
        /// </summary>
        public static List<ScriptFile> List(string path)
        {
            // Returns null, not an empty list, for an empty path, a missing folder or a folder
            // with no files, so callers must check for null.
            if (String.IsNullOrEmpty(path)) return null;

            DirectoryInfo dir = new DirectoryInfo(GetPath(path));
            if (!dir.Exists) return null;

            // Takes every file in the folder, whatever its extension, without descending into
            // subfolders.
            FileInfo[] files = dir.GetFiles();
            if (files.Length > 0)
            {
                List<ScriptFile> list = new List<ScriptFile>();
                foreach (FileInfo file in files)
                {
                    ScriptFile script = new ScriptFile(file);
                    list.Add(script);
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Returns the path to where scripts are. i.e. c:/Zenvodor/Settings/scripts
        /// Note: Additional path can be sent in.
        /// </summary>
        public static string GetPath(string path)
        {
            return Path.Combine(path, "scripts");
        }

        /// <summary>
        /// Returns the script name.
        /// </summary>
        public string Name
        {
            get { return file.Name; }
        }

        /// <summary>
        /// Gets the content broken into lines.
        /// </summary>
        public string[] Lines
        {
            // Splits on '\n' only, so text with CRLF endings keeps a trailing '\r' on each line;
            // reading Lines triggers the lazy read.
            get { return Content.Split('\n'); }
        }

        /// <summary>
        /// Gets or sets the content. Will read it if it was not read yet.
        /// </summary>
        public string Content
        {
            get
            {
                if (this.content == null)
                {
                    ReadContent();
                }
                return content;
            }
            set { content = value; }
        }

        public void ReadContent()
        {
            // A missing file gives an empty string, which is non-null, so Content will not try the
            // disk again unless ReadContent is called.
            if (!file.Exists)
            {
                content = String.Empty;
                return;
            }

            using (StreamReader sr = new StreamReader(file.FullName))
            {
                // Replaces any unsaved value set through Content.
                content = sr.ReadToEnd();
            }
        }

        #region Interfaces
        public override string ToString()
        {
            if (String.IsNullOrEmpty(this.Name)) return base.ToString();
            return this.Name;
        }

        public override int GetHashCode()
        {
            // Hashes the name so the hash agrees with Equals; two scripts with the same file name
            // in different folders count as equal.
            return Name.GetHashCode();
        }

        public bool Equals(ScriptFile other)
        {
            if (other == null) return false;
            return this.Name.Equals(other.Name);
        }

        public override bool Equals(object obj)
        {
            ScriptFile script = obj as ScriptFile;
            return (script != null && this.Equals(script));
        }

        /// <summary>
        /// The reference check covers both being null; a single null is unequal; otherwise Equals
        /// compares names.
        /// </summary>
        public static bool operator ==(ScriptFile script1, ScriptFile script2)
        {
            if (Object.ReferenceEquals(script1, script2))
            {
                return true;
            }

            if (Object.ReferenceEquals(script1, null))
            {
                return false;
            }

            if (Object.ReferenceEquals(script2, null))
            {
                return false;
            }

            return script1.Equals(script2);
        }

        public static bool operator !=(ScriptFile script1, ScriptFile script2)
        {
            if (Object.ReferenceEquals(script1, script2))
            {
                return false;
            }

            if (Object.ReferenceEquals(script1, null))
            {
                return true;
            }

            if (Object.ReferenceEquals(script2, null))
            {
                return true;
            }

            return !script1.Equals(script2);
        }

        public int CompareTo(ScriptFile other)
        {
            // string.CompareTo compares using the current culture, so the sort order can vary by
            // culture.
            return this.Name.CompareTo(other.Name);
        }
        #endregion Interfaces
    }
}
