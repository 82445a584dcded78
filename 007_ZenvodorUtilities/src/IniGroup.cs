using System.Collections.Generic;

namespace Zenvodor.Utilities
{
   /// <summary>
   /// Represents a group in an INI file.
   /// </summary>
   public class IniGroup : IniSection
   {
   }

   /// <summary>
   /// Represents a group (section) in an INI file, as handed to the game modes.
   /// </summary>
   public class IniSection : Dictionary<string, string>
   {
      /// <summary>
      /// Sets a value only where the key has none.
      /// </summary>
      public void SetDefault(string key, string value)
      {
         if (this[key] == null)
         {
            this[key] = value;
         }
      }

      #region Public Properties

      /// <summary>
      /// Gets or sets a value in the group.
      /// </summary>
      /// <param name="key">The name of the value being retrieved.</param>
      /// <returns>The value associated with the name <paramref name="key"/>.</returns>
      /// <remarks>
      /// If a value does not exist with the given name, it is added with a
      /// null value and a null reference is returned. Setting a value that
      /// does not exist with the given name will assign that value instead.
      /// </remarks>
      public new string this[string key]
      {
         get
         {
            // Reading an absent key adds it with a null value, so every lookup grows the
            // dictionary and later shows up when enumerating or writing.
            if (!this.ContainsKey(key))
            {
               this.Add(key, null);
            }

            return base[key];
         }
         set
         {
            // The getter runs first, so assigning to a new key first adds it as null and then
            // stores the value.
            if (this[key] != value)
            {
               base[key] = value;
            }
         }
      }

      #endregion
   }
}
