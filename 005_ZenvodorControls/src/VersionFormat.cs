/*
 * Names three version formats: full, simple and detailed.
 */
namespace Zenvodor.Controls
{
	public enum VersionFormat
	{
		Full,
		Simple,
		Detailed
	}
}
