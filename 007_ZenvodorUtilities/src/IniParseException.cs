/*
 * Reports a malformed INI line: IniDocument.Read throws it through the two-argument constructor,
 * passing a message that gives the line number along with the raw line text, which Line exposes.
 */
using System;
using System.Runtime.Serialization;

namespace Zenvodor.Utilities
{
   [Serializable]
   public class IniParseException : Exception
   {
      #region Properties

      public string Line
      {
         get;
         set;
      }

      #endregion

      #region Constructors

      public IniParseException()
         : base()
      {
      }

      public IniParseException(string message)
         : base(message)
      {
      }

      /// <summary>
      /// Only this constructor sets Line; the others leave it null.
      /// </summary>
      public IniParseException(string message, string line)
         : base(message)
      {
         this.Line = line;
      }

      public IniParseException(string message, Exception innerException)
         : base(message, innerException)
      {
      }

      protected IniParseException(SerializationInfo info, StreamingContext context)
         : base(info, context)
      {
      }

      #endregion
   }
}
