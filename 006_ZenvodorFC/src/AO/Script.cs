/*
 * Script passes both constructors straight to ScriptFile and hides its static List so that the
 * path goes through Prefs.GetBasePath first.
 */
using System.IO;
using System.Collections.Generic;
using Zenvodor.Utilities;

namespace Zenvodor.FC.AO
{
	public class Script : ScriptFile
	{
		// ============================================================
		public Script(FileInfo file) : base(file)
		{
		}
		
		// ============================================================
		public Script(string path, string script) : base(path, script)
		{
		}

		// ============================================================
		public new static List<ScriptFile> List(string path)
		{
			// A null or empty path yields null, not an empty list, so callers must check for null.
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			// The base listing receives the resolved path.
			return ScriptFile.List(Prefs.GetBasePath(path));
		}

	} // class Script
} // namespace Zenvodor.FC.AO
