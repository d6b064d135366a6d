using System.IO;
using Xunit;

namespace TALNOVIO.Tests
{
	public class ModifyPermissionsTests
	{
		[Theory]
		[InlineData("grant")]
		[InlineData("change /tmp")]
		public void WrongUsageExitsOne(string arguments)
		{
			string error;
			Assert.Equal(1, Programs.Run("ModifyPermissions.exe", arguments, out error));
			Assert.Contains("Incorrect Usage", error);
		}

		[Fact]
		public void MissingPathExitsTwo()
		{
			string error;
			string missing = Path.Combine(Path.GetTempPath(), "no-such-folder-" + System.Guid.NewGuid());
			// Quoted so that a temp path containing spaces stays one argument.
			Assert.Equal(2, Programs.Run("ModifyPermissions.exe", "grant \"" + missing + "\"", out error));
			Assert.Contains("Path doesn't exist", error);
		}

		[Fact]
		public void GrantOnExistingFolderEndsInThreeWithoutAclSupport()
		{
			// Mono on Linux has no ACLs: GetAccessControl throws, and the catch gives exit 3.
			string error;
			Assert.Equal(3, Programs.Run("ModifyPermissions.exe", "grant \"" + Path.GetTempPath() + "\"", out error));
		}
	}
}
