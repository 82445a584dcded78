using System;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Zenvodor.Utilities
{
   /// <summary>
   /// Provides functionality to log errors and messages to a file.
   /// </summary>
   public static class Log
   {
      #region Private Enums

      private enum LogLevel
      {
         Debug,
         Information,
         Warning,
         Error,
         Fatal
      }
      #endregion

      #region Private Fields

      /// <summary>
      /// The resolved full path, set by Start; all writes go to this one file.
      /// </summary>
      private static string LogFile;
      private static bool started;

      #endregion

      #region Public Properties

      /// <summary>
      /// Gets a value indicating whether this <see cref="Log"/> has been started.
      /// </summary>
      public static bool Started
      {
         get { return Log.started; }
      }

      #endregion
      
      #region Public Methods

      /// <summary>
      /// Configures this <see cref="Log"/> to use the specified file 
      /// to write log messages to. If the file already exists, it is
      /// discarded, and messages are appended to the new log file.
      /// </summary>
      /// <param name="fileName">The full pathname of the log file.</param>
      public static void Start(string fileName)
      {
         // These overloads default to the AppData location and to truncating any existing file.
         Start(fileName, FileLocation.AppData, true);
      }

      /// <summary>
      /// Configures this <see cref="Log"/> to use the specified file 
      /// to write log messages to. If the file already exists, it is
      /// discarded, and messages are appended to the new log file.
      /// </summary>
      /// <param name="fileName">The full pathname of the log file.</param>
      /// <param name="location">A <see cref="FileLocation"/> value that describes the location that the file is stored in.</param>
      public static void Start(string fileName, FileLocation location)
      {
         Start(fileName, location, true);
      }
      
      /// <summary>
      /// Configures this <see cref="Log"/> to use the specified file 
      /// to write log messages to.
      /// </summary>
      /// <param name="fileName">The full pathname of the log file.</param>
      /// <param name="truncate">If <c>true</c> and the log file exists, it will be deleted.</param>
      public static void Start(string fileName, bool truncate)
      {
         Start(fileName, FileLocation.AppData, truncate);
      }

      /// <summary>
      /// Configures this <see cref="Log"/> to use the specified file 
      /// to write log messages to.
      /// </summary>
      /// <param name="fileName">The full pathname of the log file.</param>
      /// <param name="location">A <see cref="FileLocation"/> value that describes the location that the file is stored in.</param>
      /// <param name="truncate">If <c>true</c> and the log file exists, it will be deleted.</param>
      public static void Start(string fileName, FileLocation location, bool truncate)
      {
         // Resolving the path also creates the containing folder, so the later File.AppendText can
         // create the file.
         Log.LogFile = Path.GetFullPath(fileName, location);

         if (truncate && File.Exists(Log.LogFile))
         {
            File.Delete(Log.LogFile);
         }

         // Started must be set before the first Add, because Add and Show do nothing until then.
         Log.started = true;
         // Started is written through Add only, so starting the log shows no message box.
         Log.Add(LogLevel.Information, "Logger started.");
      }
      #endregion

      #region Private Methods

      /// <summary>
      /// Each entry opens, appends and closes the file, so entries reach the disk at once but every
      /// call costs a file open.
      /// </summary>
      private static void Add(LogLevel level, string message)
      {
         // Calls made before Start are dropped without error.
         if (!Log.started)
         {
            return;
         }

         using (StreamWriter writer = File.AppendText(Log.LogFile))
         {
            // Date and time use the current culture's short formats, so the prefix layout depends
            // on regional settings.
            writer.Write("[{0} {1}] ", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString());
            // Information entries carry no level tag; other levels add one, for example "[Warning]
            // ".
            if (level != LogLevel.Information)
            {
               writer.Write("[{0}] ", level);
            }
            writer.WriteLine(message);
            writer.Flush();
            writer.Close();
         }
      }

      private static void Show(LogLevel level, string message)
      {
         // Message boxes are also suppressed until Start has been called.
         if (!Log.started)
         {
            return;
         }

         MessageBoxIcon icon = MessageBoxIcon.None;
         switch (level)
         {
            case LogLevel.Debug:
               icon = MessageBoxIcon.None;
               break;
            case LogLevel.Information:
               icon = MessageBoxIcon.Asterisk;
               break;
            case LogLevel.Warning:
               icon = MessageBoxIcon.Exclamation;
               break;
            case LogLevel.Error:
               icon = MessageBoxIcon.Exclamation;
               break;
            case LogLevel.Fatal:
               icon = MessageBoxIcon.Hand;
               break;
         }

         // The level name becomes the message box caption, and the call blocks until the user
         // closes the box.
         MessageBox.Show(message, level.ToString(), MessageBoxButtons.OK, icon);
      }

      #endregion

      #region Debug
      /// <summary>
      /// Logs an object in the <see cref="Log"/> prefaced by the specified category.
      /// </summary>
      /// <param name="category">The category of the message.</param>
      /// <param name="value">The object to log.</param>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [Conditional("DEBUG")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Debug(string category, object value)
      {
      }

      /// <summary>
      /// This overload and the object overload have empty bodies, so they log nothing even in DEBUG
      /// builds.
      /// </summary>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [Conditional("DEBUG")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Debug(string category, string format, params object[] args)
      {
      }

      /// <summary>
      /// Logs a message in the <see cref="Log"/> prefaced by the specified category.
      /// </summary>
      /// <param name="category">The category of the message.</param>
      /// <param name="message">The message to log.</param> 
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [Conditional("DEBUG")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Debug(string category, string message)
      {
         // Calls to this method are removed by the compiler unless DEBUG is defined by the
         // caller's build.
         Add(LogLevel.Debug, category + " " + message);
      }

      #endregion

      #region Information
      /// <summary>
      /// Logs an object in the <see cref="Log"/> as an informational message.
      /// </summary>
      /// <param name="value">The object to log.</param>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Information(object value)
      {
         // A null value throws NullReferenceException here before anything is logged.
         Information(value.ToString());
      }

      /// <summary>
      /// Logs an formatted object in the <see cref="Log"/> as an informational message.
      /// </summary>
      /// <param name="format">The format of the message.</param>
      /// <param name="args">An array containing the objects that are to be formatted.</param>
      /// <seealso cref="string.Format()"/>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Information(string format, params object[] args)
      {
         // Braces in the format text must be doubled, or String.Format throws FormatException.
         Information(String.Format(format, args));
      }

      /// <summary>
      /// Logs a message in the <see cref="Log"/> as an informational message.
      /// </summary>
      /// <param name="message">The message to log.</param>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Information(string message)
      {
         // The entry is written to the file before the message box is shown, so it is recorded
         // even if the box is never closed.
         Add(LogLevel.Information, message);
         Show(LogLevel.Information, message);
      }
      #endregion

      #region Warning
      /// <summary>
      /// Logs an object in the <see cref="Log"/> as a warning.
      /// </summary>
      /// <param name="value">The object to log.</param>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Warning(object value)
      {
         Warning(value.ToString());
      }

      /// <summary>
      /// Logs an formatted object in the <see cref="Log"/> as a warning.
      /// </summary>
      /// <param name="format">The format of the message.</param>
      /// <param name="args">An array containing the objects that are to be formatted.</param>
      /// <seealso cref="string.Format()"/>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Warning(string format, params object[] args)
      {
         Warning(String.Format(format, args));
      }

      /// <summary>
      /// Logs a message in the <see cref="Log"/> as a warning.
      /// </summary>
      /// <param name="message">The message to log.</param>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Warning(string message)
      {
         // Warning and Error both use the exclamation icon, so the dialogs differ only by caption.
         Add(LogLevel.Warning, message);
         Show(LogLevel.Warning, message);
      }
      #endregion

      #region Error
      /// <summary>
      /// Logs an object in the <see cref="Log"/> as an error.
      /// </summary>
      /// <param name="value">The object to log.</param>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Error(object value)
      {
         Error(value.ToString());
      }

      /// <summary>
      /// Logs a formatted object in the <see cref="Log"/> as an error.
      /// </summary>
      /// <param name="format">The format of the message.</param>
      /// <param name="args">An array containing the objects that are to be formatted.</param>
      /// <seealso cref="string.Format()"/>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Error(string format, params object[] args)
      {
         Error(String.Format(format, args));
      }

      /// <summary>
      /// Logs a message in the <see cref="Log"/> as an error.
      /// </summary>
      /// <param name="message">The message to log.</param>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      [SuppressMessage("Microsoft.Design", "CA1062:Disposable fields should be disposed")]
      public static void Error(string message)
      {
         Add(LogLevel.Error, message);
         Show(LogLevel.Error, message);
      }
      #endregion

      #region Fatal
      /// <summary>
      /// Logs an object in the <see cref="Log"/> as a fatal error.
      /// </summary>
      /// <param name="value">The object to log.</param>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      public static void Fatal(object value)
      {
         Fatal(value.ToString());
      }

      /// <summary>
      /// Logs a formatted object in the <see cref="Log"/> as a fatal error.
      /// </summary>
      /// <param name="format">The format of the message.</param>
      /// <param name="args">An array containing the objects that are to be formatted.</param>
      /// <seealso cref="string.Format()"/>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      public static void Fatal(string format, params object[] args)
      {
         Fatal(String.Format(format, args));
      }

      /// <summary>
      /// Logs a message in the <see cref="Log"/> as a fatal error and closes the application.
      /// </summary>
      /// <param name="message">The message to log.</param>
      [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
      public static void Fatal(string message)
      {
         // The entry is written and the box is shown even if the application then exits.
         Add(LogLevel.Fatal, message);
         Show(LogLevel.Fatal, message);

         // Application.Exit is called even when the log was never started, though no message is
         // written or shown.
         Application.Exit();
      }
      #endregion
   }
}
