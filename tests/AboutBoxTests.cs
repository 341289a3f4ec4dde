/*
 * Drives AboutBox through Show, Close, its OK button and RunAsAdmin. Before each run, Default.ini
 * and Config.ini are set through IniHelper and Product so the dialog reads known values. These are
 * the real files the program uses, so values persist between tests, and the first test sets
 * software type 1 again at its end. RunAsAdmin is exercised with a shell script, so that test
 * needs sh and chmod.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WelviVio.Controls;
using WelviVio.LIB;
using Xunit;

namespace WelviVio.Tests
{
    public class AboutBoxTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            // Find searches nested controls too. Single throws unless exactly one control has the
            // name, so a missing or duplicated name fails the test here.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void SetProduct(string key, string value)
        {
            IniHelper.WriteSetting("Product", key, value, Product.DefaultConfigFile);
        }

        [Fact]
        public void OpeningShowsTheProductEditionAndSavedChoices()
        {
            // With Architecture and software type 1, the box is expected to show Standard Edition,
            // a countdown holding the 12 saved days, and both loading check boxes set as saved.
            SetProduct("Type", "Architecture");
            SetProduct("Name", "Test Product");
            SetProduct("BuildVersion", "2.3.4.5");
            Product.SaveSoftWareType(1);
            Product.SaveTrialExpirationType(1);
            Product.SaveTrialExecutionDays(12);
            Product.SaveStartingAtTheSameTime(false);
            Product.SaveJustStarting(true);
            using (AboutBox box = new AboutBox())
            {
                box.Show();
                // The expected text puts the Name, a line break, then the label with BuildVersion,
                // so Version is not what this line shows.
                Assert.Equal("Test Product\r\n版本 2.3.4.5", Find<TextBox>(box, "textBoxVersion").Text);
                Assert.Equal("Standard Edition", Find<ComboBox>(box, "textBoxLeyBand").Text);
                TextBox countdown = Find<TextBox>(box, "textBoxCurrentV");
                Assert.True(countdown.Visible);
                // The spaces around 12 stop a number such as 112 or 120 from satisfying the check.
                Assert.Contains(" 12 ", countdown.Text);
                CheckBox start = Find<CheckBox>(box, "cb_StartingAtTheSameTime");
                CheckBox just = Find<CheckBox>(box, "cb_JustStarting");
                Assert.True(start.Visible && just.Visible);
                Assert.False(start.Checked);
                Assert.True(just.Checked);
                Assert.NotNull(Find<PictureBox>(box, "pictureBox1").BackgroundImage);
                Assert.NotNull(box.Icon);
            }

            // With Tunnel and software type 2, the box is expected to show Licensed Edition and
            // hide the countdown and both check boxes.
            SetProduct("Type", "Tunnel");
            Product.SaveSoftWareType(2);
            using (AboutBox box = new AboutBox())
            {
                box.Show();
                Assert.Equal("Licensed Edition", Find<ComboBox>(box, "textBoxLeyBand").Text);
                Assert.False(Find<TextBox>(box, "textBoxCurrentV").Visible);
                Assert.False(Find<CheckBox>(box, "cb_StartingAtTheSameTime").Visible);
                Assert.False(Find<CheckBox>(box, "cb_JustStarting").Visible);
            }
            Product.SaveSoftWareType(1);
        }

        [Fact]
        public void ClosingSavesTheChoicesAndPlacesTheAddIns()
        {
            string source = Path.Combine(Product.InstallLocation, "AddIn");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "Tools.addin"), "tools");
            File.WriteAllText(Path.Combine(source, "Spec.addin"), "spec");
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string[] platforms = { Path.Combine(root, "2016"), Path.Combine(root, "2018") };
            foreach (string platform in platforms)
            {
                Directory.CreateDirectory(platform);
            }
            SetProduct("Type", "Architecture");
            // The list ends with a folder that is never created. GetPlatformAllAddInFolders drops
            // it, so only the two real folders receive files.
            IniHelper.WriteSetting("AddIn", "Folders", string.Join(";", platforms) + ";" + Path.Combine(root, "missing"), Product.DefaultConfigFile);
            IniHelper.WriteSetting("AddIn", "Spec", "Spec.addin", Product.DefaultConfigFile);

            using (AboutBox box = new AboutBox())
            {
                box.Show();
                Find<CheckBox>(box, "cb_StartingAtTheSameTime").Checked = false;
                Find<CheckBox>(box, "cb_JustStarting").Checked = true;
                // Closing is expected to save both check boxes and to start copying every add-in
                // into each platform folder.
                box.Close();
            }
            Assert.False(Product.BeStartingAtTheSameTime());
            Assert.True(Product.BeJustStarting());
            // The solution's add-ins are copied on a thread of their own.
            string[] all = { "Spec.addin", "Tools.addin" };
            // Polls up to 100 times at 50 ms, about five seconds, until every platform folder has
            // both files. The assertion below fails if they never arrive.
            for (int wait = 0; wait < 100 && !platforms.All(platform => all.All(file => File.Exists(Path.Combine(platform, file)))); wait++)
            {
                Thread.Sleep(50);
            }
            // The sorted names must equal exactly the two add-ins, so any extra file in a platform
            // folder fails the test.
            Assert.All(platforms, platform => Assert.Equal(all, Directory.GetFiles(platform).Select(Path.GetFileName).OrderBy(name => name)));

            // This box is not wrapped in using because clicking OK is expected to dispose it,
            // which the IsDisposed assertion checks.
            AboutBox okBox = new AboutBox();
            okBox.Show();
            Find<CheckBox>(okBox, "cb_StartingAtTheSameTime").Checked = true;
            Find<Button>(okBox, "buttonOK").PerformClick();
            Assert.True(okBox.IsDisposed);
            Assert.True(Product.BeStartingAtTheSameTime());
            // After OK only Spec.addin remains, the result CopySpecAddInFile gives: every solution
            // add-in deleted, then the Spec one copied back.
            Assert.All(platforms, platform => Assert.Equal(new[] { "Spec.addin" }, Directory.GetFiles(platform).Select(Path.GetFileName)));
        }

        [Fact]
        public void RunAsAdminStartsTheGivenFile()
        {
            string script = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string marker = script + ".ran";
            // The script only creates the marker file, so the marker's existence shows that
            // RunAsAdmin started it.
            File.WriteAllText(script, "#!/bin/sh\ntouch '" + marker + "'\n");
            // The execute bit lets the script be started directly by its path.
            Process.Start("chmod", "+x " + script).WaitForExit();
            using (AboutBox box = new AboutBox())
            {
                Assert.True(box.RunAsAdmin(script));
            }
            // The script runs in its own process, so the test polls for the marker for up to about
            // five seconds.
            for (int wait = 0; wait < 100 && !File.Exists(marker); wait++)
            {
                Thread.Sleep(50);
            }
            Assert.True(File.Exists(marker));
            Assert.True(File.Exists(script));
        }
    }
}
