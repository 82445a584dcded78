using System;
using System.IO;
using System.Collections.Generic;

namespace Zenvodor.Utilities
{
   /// <summary>
   /// Represents an INI formatted document.
   /// </summary>
   public class IniDocument
   {
      #region Private Fields

      private string fileName;
      private IniGroupTable groups = new IniGroupTable();
      private FileLocation location = FileLocation.AppData;

      #endregion

      #region Public Constructors

      /// <summary>
      /// Initialises a default instance of <see cref="IniDocument"/>.
      /// </summary>
      public IniDocument()
      {
      }

      /// <summary>
      /// Initialises an instance of <see cref="IniDocument"/> to the given file.
      /// </summary>
      /// <param name="fileName">The file name of the INI file represented by this document.</param>
      public IniDocument(string fileName)
      {
         this.fileName = fileName;
      }

      #endregion

      #region Public Properties
      
      /// <summary>
      /// Gets the groups contained in this document.
      /// </summary>
      public IniGroupTable Groups
      {
         get { return this.groups; }
      }

      /// <summary>
      /// Gets or sets the file name that this document represents.
      /// </summary>
      public string FileName
      {
         get { return this.fileName; }
         set { this.fileName = value; }
      }

      /// <summary>
      /// Gets or sets the location where the INI file is stored.
      /// </summary>
      public FileLocation Location
      {
         get { return this.location; }
         set { this.location = value; }
      }

      #endregion

      #region Public Methods

      /// <summary>
      /// Sets a default value in case the given setting does not exist.
      /// </summary>
      /// <param name="group">The name of the group containing the setting.</param>
      /// <param name="key">The name of the setting.</param>
      /// <param name="value">The value to assign if the setting is not already set.</param>
      public void SetDefault(string group, string key, string value)
      {
         // Reading a missing key through the indexers adds the group and the key with a null
         // value, so the check also creates them.
         if (groups[group][key] == null)
         {
            groups[group][key] = value;
         }
      }

      /// <summary>
      /// Reads an INI file.
      /// </summary>
      /// <param name="fileName">The name of the INI file.</param>
      public void Read(string fileName)
      {
         this.fileName = fileName;
         Read();
      }

      /// <summary>
      /// Reads an INI file.
      /// </summary>
      public void Read()
      {
         // The path is resolved through Path.GetFullPath with the document's Location, so the
         // containing folder is created before the file is opened; a missing file still throws
         // from the StreamReader.
         using (StreamReader reader = new StreamReader(Path.GetFullPath(this.fileName, this.location)))
         {
            // Existing groups are cleared only after the file opened, so a failed open leaves the
            // previous contents in place, but a parse error part-way leaves the table partly
            // filled.
            groups.Clear();

            // Declare loop variables.
            string line;
            string name = null;
            IniGroup group = null;
            int lineNum = 0;

            // Read lines.
            while ((line = reader.ReadLine()) != null)
            {
               lineNum++;
               // Only lines whose first character is '#' count as comments; an indented '#' line
               // is parsed as a setting or rejected.
               if (!line.StartsWith("#", StringComparison.Ordinal) && line.Trim() != string.Empty)
               {
                  if (line.StartsWith("[", StringComparison.Ordinal))
                  {
                     // Add section to groups.
                     if (name != null && group != null)
                     {
                        // Each group is stored only when the next header or the end of the file is
                        // reached, so a repeated group name makes Dictionary.Add throw.
                        groups.Add(name, group);
                     }

                     // Read header.
                     int i = line.LastIndexOf(']');
                     // LastIndexOf lets the group name contain ']' characters, for example "[a]b]"
                     // gives the name "a]b".
                     if (i == -1)
                     {
                        // Group end tag missing.
                        throw new IniParseException("A Group start tag was found, but the end tag is missing on line " + lineNum + ".", line);
                     }

                     // Determine group name.
                     name = line.Substring(1, i - 1).Trim();
                     // An empty header such as "[ ]" clears the name, so any setting that follows
                     // is rejected as being outside a group.
                     if (name == string.Empty)
                     {
                        // Default group.
                        name = null;
                     }
                     else
                     {
                        // A fresh group is made only for a named header; the previous group object
                        // has already been stored in the table.
                        group = new IniGroup();
                     }
                  }
                  else if (line.Contains("="))
                  {
                     // Section header not found, but setting is defined.
                     if (name == null || group == null)
                     {
                        // Settings before the first header, or after an empty header, are rejected
                        // rather than placed in an unnamed group.
                        throw new IniParseException("A Settings line was found outside any groups on line " + lineNum + ".", line);
                     }

                     // Read property.
                     string[] pair = line.Split(new char[] { '=' }, 2);
                     // Splitting into at most two parts keeps '=' inside values, for example
                     // "a=b=c" gives key "a" and value "b=c"; a repeated key makes Add throw.
                     group.Add(pair[0].Trim(), pair[1].Trim());
                  }
                  else
                  {
                     // Neither a section header nor a setting.
                     throw new IniParseException("Unrecognized format in line " + lineNum + ".", line);
                  }
               }
            }

            // Add last section to groups.
            if (name != null && group != null)
            {
               groups.Add(name, group);
            }
         }
      }

      /// <summary>
      /// Saves the INI file.
      /// </summary>
      public void Write()
      {
         // The file is overwritten, so comments and layout from a file that was read are not kept.
         using (StreamWriter writer = new StreamWriter(Path.GetFullPath(this.fileName, this.location)))
         {
            foreach (KeyValuePair<string, IniGroup> group in groups)
            {
               // Write section header.
               writer.WriteLine("[{0}]", group.Key);

               // Write section
               foreach (KeyValuePair<string, string> setting in group.Value)
               {
                  // Values are written as they stand; a null value set through SetDefault or a
                  // lookup is written as an empty value.
                  writer.WriteLine("{0}={1}", setting.Key, setting.Value);
               }
               // A blank line separates groups and is skipped again when read.
               writer.WriteLine();
            }
         }
      }

      #endregion
   }
}
