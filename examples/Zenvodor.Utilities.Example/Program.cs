using System;
using System.IO;
using Zenvodor.Utilities;

namespace Zenvodor.Utilities.Example
{
   /// <summary>
   /// Writes an INI file in the program's AppData folder, reads it back and prints it; the log
   /// goes beside the program (FileLocation.Local).
   /// </summary>
   public static class Program
   {
      public static void Main(string[] args)
      {
         Log.Start("example.log", FileLocation.Local);

         IniDocument doc = new IniDocument(args.Length > 0 ? args[0] : "example.ini");
         doc.Groups["AO"]["GamePath"] = "/games/Anarchy Online";
         doc.SetDefault("AoC", "GamePath", "/games/Age of Conan");
         doc.Write();

         IniDocument read = new IniDocument(doc.FileName);
         read.Read();
         Console.WriteLine("Read back from " + Zenvodor.Utilities.Path.GetFullPath(read.FileName, read.Location) + ":");
         foreach (var group in read.Groups)
         {
            Console.WriteLine("[{0}]", group.Key);
            foreach (var setting in group.Value)
            {
               Console.WriteLine("{0}={1}", setting.Key, setting.Value);
            }
         }
         Console.WriteLine("Log: " + Zenvodor.Utilities.Path.GetFullPath("example.log", FileLocation.Local));
      }
   }
}
