using System.Collections.Generic;

namespace Zenvodor.Utilities
{
   /// <summary>
   /// A collection of <see cref="IniGroup"/> objects indexed by name.
   /// </summary>
   public class IniGroupTable : Dictionary<string, IniGroup>
   {
      #region Public Properties

      /// <summary>
      /// Gets or sets values to a group in the collection.
      /// </summary>
      /// <param name="name">The name of the group being retrieved.</param> 
      /// <returns>The <see cref="IniGroup"/> associated with the name <paramref name="name"/>.</returns> 
      /// <remarks>
      /// If a group does not exist with the given name, a new empty group 
      /// is added and returned. Setting a value will add that group to 
      /// the collection if it does not exist.
      /// </remarks> 
      public new IniGroup this[string name]
      {
         get
         {
            // Reading an unknown name adds an empty group, which Write will then save as an empty
            // header.
            if (!this.ContainsKey(name))
            {
               this.Add(name, new IniGroup());
            }

            return base[name];
         }
         set
         {
            // Comparison is by reference; the getter first adds an empty group for a new name,
            // which the assignment then replaces.
            if (this[name] != value)
            {
               base[name] = value;
            }
         }
      }

      #endregion
   }
}
