/*
 * Checks IniHelper against temporary files: the default on a missing file, section or key,
 * case-insensitive names, rewriting a key in place, and integer parsing. The assembly attribute
 * turns off parallel runs for the whole test assembly, since several tests write the same
 * Default.ini and Config.ini.
 */
using System.IO;
using WelviVio.LIB;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelviVio.Tests
{
    public class IniHelperTests
    {
        [Fact]
        public void MissingFileSectionOrKeyGivesTheDefault()
        {
            string file = Path.GetTempFileName();
            // GetTempFileName creates the file, so it is deleted here to test the missing-file
            // case.
            File.Delete(file);
            Assert.Equal("none", IniHelper.GetSetting("Product", "Name", file, "none"));

            File.WriteAllLines(file, new[] { "[Product]", "Name=Sample" });
            Assert.Equal("none", IniHelper.GetSetting("Other", "Name", file, "none"));
            Assert.Equal("none", IniHelper.GetSetting("Product", "Version", file, "none"));
            Assert.Equal("Sample", IniHelper.GetSetting("product", "NAME", file, "none"));
        }

        [Fact]
        public void WrittenValueReadsBackAndTheOtherKeysStay()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Config.ini");
            IniHelper.WriteSetting("Config", "SoftWareType", 3, file);
            IniHelper.WriteSetting("Config", "JustStarting", "1", file);
            IniHelper.WriteSetting("Other", "Key", "value", file);
            IniHelper.WriteSetting("Config", "SoftWareType", 2, file);

            Assert.Equal(2, IniHelper.GetIntSetting("Config", "SoftWareType", file, 0));
            Assert.Equal("1", IniHelper.GetSetting("Config", "JustStarting", file, ""));
            Assert.Equal("value", IniHelper.GetSetting("Other", "Key", file, ""));
            // Four writes leave five lines: [Config] with SoftWareType and JustStarting, then
            // [Other] with Key. The second SoftWareType write replaces its line instead of adding
            // one.
            Assert.Equal(5, File.ReadAllLines(file).Length);
        }

        [Fact]
        public void IntSettingThatIsNotANumberGivesTheDefault()
        {
            string file = Path.GetTempFileName();
            // "soon" fails int.TryParse, so the given default 7 comes back instead of an
            // exception.
            File.WriteAllLines(file, new[] { "[Config]", "Days=soon" });
            Assert.Equal(7, IniHelper.GetIntSetting("Config", "Days", file, 7));
        }
    }
}
