using System;
using System.IO;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

namespace Zenvodor.Utilities
{
   /// <summary>
   /// Represents the supported file storage locations.
   /// </summary>
   public enum FileLocation
   {
      /// <summary>
      /// The file does not reside in a specific folder.
      /// </summary>
      Absolute,
      /// <summary>
      /// The file resides in the local folder of the application.
      /// </summary>
      Local,
      /// <summary>
      /// The file resides in the <see cref="Environment.SpecialFolder.ApplicationData"/>
      /// folder using the companyname and entry assembly of the application.
      /// </summary>
      AppData
   }

   /// <summary>
   /// Extends the <see cref="Path"/> class.
   /// </summary>
   public static class Path
   {
      #region Public Methods

      /// <summary>
      /// Joins the given parts into one path; no folder is created.
      /// </summary>
      public static string Combine(params string[] paths)
      {
         string path = paths[0];
         for (int i = 1; i < paths.Length; i++)
         {
            path = System.IO.Path.Combine(path, paths[i]);
         }
         return path;
      }

      /// <summary>
      /// Gets the LocalApplicationData folder joined with the company and product names; the
      /// folder is not created.
      /// </summary>
      public static string GetLocalAppDataPath(string company, string product)
      {
         return Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), company, product);
      }

      /// <summary>
      /// Gets a deterministic name, safe to use as a folder name, for the given path.
      /// </summary>
      public static string GetHash(string path)
      {
         using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
         {
            byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(path));
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
         }
      }

      /// <summary>
      /// Gets the path to a specifed file with the given storage location.
      /// </summary>
      /// <param name="fileName">The name of the file to get the path to.</param>
      /// <param name="location">A <see cref="FileLocation"/> value that describes where the file is stored.</param>
      /// <returns>The path to the specified file.</returns>
      [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
      public static string GetFullPath(string fileName, FileLocation location)
      {
         string path = null;
         string file = null;
         // The entry assembly is used, so Local and AppData resolve against the program that
         // launched the process rather than this library.
         Assembly asm = Assembly.GetEntryAssembly();

         switch (location)
         {
            case FileLocation.Absolute:
               // Absolute paths are resolved against the current working directory when relative.
               path = System.IO.Path.GetFullPath(fileName);
               break;
            case FileLocation.Local:
               // Local places the file beside the entry assembly's file.
               path = System.IO.Path.GetDirectoryName(asm.Location);
               path = System.IO.Path.Combine(path, fileName);
               break;
            case FileLocation.AppData:
               path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
               // Requires an AssemblyCompanyAttribute on the entry assembly; without one the
               // indexer throws, and the folder becomes
               // ApplicationData\Company\AssemblyName\fileName.
               string company = (asm.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false)[0] as AssemblyCompanyAttribute).Company;
               path = System.IO.Path.Combine(path, company);
               path = System.IO.Path.Combine(path, asm.GetName().Name);
               path = System.IO.Path.Combine(path, fileName);
               break;
         }

         // The path is split so that the folder part can be created, even when fileName includes
         // subfolders.
         file = System.IO.Path.GetFileName(path);
         path = System.IO.Path.GetDirectoryName(path);

         // The folder is created as a side effect of resolving a path, even when only reading.
         if (!Directory.Exists(path))
         {
            Directory.CreateDirectory(path);
         }

         return System.IO.Path.Combine(path, file);
      }

      #endregion
   }
}
