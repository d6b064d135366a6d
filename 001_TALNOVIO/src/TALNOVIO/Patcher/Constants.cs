/*
 * Holds the file extension used to name patch files.
 */
namespace TALNOVIO.Patcher
{
	internal class Constants
	{
		public const string PatchFileExtension = ".NCPATCH";
		
		public Constants()
		{
		}
	}
}
