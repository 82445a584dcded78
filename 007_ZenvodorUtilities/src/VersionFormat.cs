using System.Diagnostics.CodeAnalysis;

namespace Zenvodor.Utilities
{
   /// <summary>
   /// Represents the format of a version number.
   /// </summary>
   [SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
   public enum VersionFormat
   {
      /// <summary>
      /// A detailed version number is returned. The version number is returned in the Major.Minor.Build.Revision form.
      /// </summary>
      Full = 0,
      /// <summary>
      /// A simple version number is returned. The version number is returned in the Major.Minor form.
      ///</summary>
      Simple = 1,
      /// <summary>
      /// A very detailed version number is returned.
      /// </summary>
      Detailed = 2
   }
}
