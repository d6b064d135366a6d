using System.IO;
using System.Xml;
using Altova.Types;
using XmlPreprocess;
using Xunit;
using ZalteTix;

namespace TALNOVIO.Tests
{
	public class XmlTests
	{
		const string Manifest =
			"<Patch PatchName='P1' ProductName='Game' TargetVersion='1.0.0.1' IsRollback='0'>" +
			"<PatchApplication Atomic='true'><PatchNotes URL='http://127.0.0.1/notes.html'/>" +
			"<Steps><ApplyFileGroup GroupName='Main' TargetDirectory='game'/></Steps></PatchApplication>" +
			"<PatchFileGroup Name='Main'><FileAdd Path='a.dat' Length='10' Hash='aa'/>" +
			"<FileUnchanged Path='b.dat' Length='5' Hash='bb'/></PatchFileGroup></Patch>";

		static PatchType Load(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			return new PatchType(doc);
		}

		[Fact]
		public void ManifestReadsThroughBindings()
		{
			PatchType patch = Load(Manifest);
			Assert.Equal("P1", patch.PatchName.ToString());
			Assert.False(patch.IsRollback.BoolValue());
			// An absent IsRepair reports Has false and reads as false.
			Assert.False(patch.HasIsRepair());
			Assert.False(patch.IsRepair.Value);
			Assert.True(patch.PatchApplication.Atomic.Value);
			Assert.Equal("http://127.0.0.1/notes.html", patch.PatchApplication.PatchNotes.URL.ToString());
			Assert.Equal("Main", patch.PatchApplication.Steps.ApplyFileGroup.GroupName.ToString());
			long total = 0;
			foreach (PatchFileGroupType group in patch.MyPatchFileGroups)
			{
				Assert.Equal("Main", group.Name.ToString());
				foreach (FileAddType file in group.MyFileAdds) total += file.Length.Value;
				foreach (FileUnchangedType file in group.MyFileUnchangeds) total += file.Length.Value;
			}
			// 10 from a.dat plus 5 from b.dat.
			Assert.Equal(15, total);
		}

		[Fact]
		public void RollbackDocumentFromNewNodesSavesAndReloads()
		{
			PatchType original = Load(Manifest);
			var document = new ZalteTixDoc();
			// The root element is Patch, with no namespace.
			document.SetRootElementName("", "Patch");
			var root = new PatchType();
			root.AddPatchName(new SchemaString("P1_Rollback"));
			root.AddIsRollback(new SchemaBoolean(true));
			root.AddPatchApplication(new PatchApplicationType());
			root.PatchApplication.AddSteps(new ApplicationStepsType());
			// The ApplyFileGroup node is deep-cloned and then wrapped as UnApplyFileGroup.
			root.PatchApplication.Steps.AddUnApplyFileGroup(new FileGroupOperationType2(
				original.PatchApplication.Steps.ApplyFileGroup.getDOMNode().CloneNode(true)));
			// Groups are added from the original document, which still has one group afterwards,
			// as the last assertion checks.
			foreach (PatchFileGroupType group in original.MyPatchFileGroups)
				root.AddPatchFileGroup(group);

			var output = new StringWriter();
			using (var writer = new XmlTextWriter(output))
				document.Save(writer, root);
			PatchType reloaded = Load(output.ToString());

			Assert.Equal("Patch", reloaded.getDOMNode().Name);
			Assert.Equal("P1_Rollback", reloaded.PatchName.ToString());
			Assert.True(reloaded.IsRollback.BoolValue());
			Assert.Equal("Main", reloaded.PatchApplication.Steps.UnApplyFileGroup.GroupName.ToString());
			Assert.False(reloaded.PatchApplication.Steps.HasApplyFileGroup());
			// FileAdd and FileUnchanged. The writer does not indent, so there are no whitespace
			// nodes.
			Assert.Equal(2, reloaded.PatchFileGroup.getDOMNode().ChildNodes.Count);
			Assert.Equal(1, original.PatchFileGroupCount);
		}

		[Fact]
		public void PreprocessorReplacesPropertiesAndReportsUnknownOnes()
		{
			string input = Path.GetTempFileName(), settings = Path.GetTempFileName();
			File.WriteAllText(input, "<a dir='${_LauncherGameInstallDirectory}' exe='${Exe}' x='${Unknown}'/>");
			File.WriteAllText(settings, "<settings><property name='_LauncherGameInstallDirectory'>file</property><property name='Exe'>game.exe</property></settings>");
			var bag = new PropertyBag();
			// Highest precedence overrides the settings file's "file" value, giving /games/one.
			bag.Add("_LauncherGameInstallDirectory", "/games/one", PropertyPrecedence.Highest);
			try
			{
				var output = new MemoryStream();
				XmlPreprocessor.Preprocess(input, output, new[] { settings }, bag);
				// An unknown property is replaced by an empty string. With the extra true argument
				// it throws and names the property instead.
				Assert.Equal("<a dir='/games/one' exe='game.exe' x=''/>", System.Text.Encoding.UTF8.GetString(output.ToArray()));
				var error = Assert.Throws<XmlPreprocessException>(() => XmlPreprocessor.Preprocess(input, new MemoryStream(), new[] { settings }, bag, true));
				Assert.Contains("Unknown", error.Message);
			}
			finally
			{
				File.Delete(input);
				File.Delete(settings);
			}
		}
	}
}
