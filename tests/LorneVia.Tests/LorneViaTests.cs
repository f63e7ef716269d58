/*
 * Runs the LorneVia form end to end under xUnit. Each test gets its own temporary folder holding
 * copies of the 1.4 and 1.5 conf sets and a start file that lists their executables.
 * CommonProgramFiles(x86) is pointed at that folder so the form can find the start file there.
 * Tests then build the form, mostly with "-all", drive its controls by name and check the output
 * box, the lookup tables and the files on disk. Parallel runs are turned off because tests change
 * process-wide environment variables and the registry store. Dispose deletes the folder after each
 * test.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorneVia.Tests
{
	/// <summary>
	/// Drives the editor as Program creates it, on copies of the stand-in installations in stubs/
	/// placed in a temporary folder with a start file of the tests' own.
	/// </summary>
	public class LorneViaTests : IDisposable
	{
		static LorneViaTests()
		{
			// Mono picks its registry store at the first registry call, so the tests' store is set first.
			Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewFolder());
		}

		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets a fresh folder and no test
		/// sees another's files.
		/// </summary>
		private string dir = NewFolder();
		private string conf14;
		private string conf15;

		public LorneViaTests()
		{
			// Climbs parent folders from the build output until one holds stubs, so the tests work
			// at any output depth.
			string stubs = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(stubs, "stubs"))) {
				stubs = Path.GetDirectoryName(stubs);
			}
			foreach (string version in new string[] {"1.4", "1.5"}) {
				Directory.CreateDirectory(Path.Combine(dir, version));
				// GetFiles is not recursive, so only the top-level files of each version folder
				// are copied.
				foreach (string file in Directory.GetFiles(Path.Combine(stubs, "stubs", "LM", version))) {
					File.Copy(file, Path.Combine(dir, version, Path.GetFileName(file)));
				}
			}
			conf14 = Path.Combine(dir, "1.4", "velvorio.conf");
			conf15 = Path.Combine(dir, "1.5", "velvorio.conf");
			// Lists both versions, so a form started with "-all" offers 1.4 and 1.5 and opens the
			// higher one.
			WriteStart("1.4", "1.5");
			// Set only after the files exist, so the form's lookup of Galdatia\startaldcs.conf
			// lands in this folder.
			Environment.SetEnvironmentVariable("CommonProgramFiles(x86)", dir);
		}

		public void Dispose()
		{
			// Recursive, so it also removes whatever a test added, such as extra version folders
			// or exported.conf.
			Directory.Delete(dir, true);
		}

		private static string NewFolder()
		{
			// Hex digits only, so the start file's "exe" replacement touches nothing in the path.
			string folder = Path.Combine(Path.GetTempPath(), "lornevia-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Rewrites the whole start file, dropping any earlier list; WriteStart("1.4", "1.5") gives
		/// "[1.4]", "filename=&lt;dir&gt;\1.4\velvorio.exe", "[1.5]",
		/// "filename=&lt;dir&gt;\1.5\velvorio.exe".
		/// </summary>
		private void WriteStart(params string[] versions)
		{
			// Needed on the first call; when the folder already exists it does nothing.
			Directory.CreateDirectory(Path.Combine(dir, "Galdatia"));
			File.WriteAllLines(Path.Combine(dir, "Galdatia", "startaldcs.conf"),
				versions.SelectMany(v => new string[] {"[" + v + "]", "filename=" + Path.Combine(dir, v, "velvorio.exe")}));
		}

		private static T Find<T>(Form form, string name) where T : Control
		{
			// Searches nested controls too; if no control has that name, the index throws and the
			// test fails.
			return (T) form.Controls.Find(name, true)[0];
		}

		private static ToolStripMenuItem FileItem(Form form, string text)
		{
			// Takes the first menu-strip item as the File menu; First throws if no entry has the
			// text.
			ToolStripMenuItem file = (ToolStripMenuItem) Find<MenuStrip>(form, "menuStrip1").Items[0];
			return file.DropDownItems.Cast<ToolStripMenuItem>().First(i => i.Text == text);
		}

		private static ToolStripItem OpenItem(Form form, string version)
		{
			// Uses the base ToolStripItem, so any kind of entry in the Open submenu is matched.
			return FileItem(form, "Open").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == version);
		}

		private static string Output(Form form)
		{
			// The box accumulates messages, so tests check it with Contains rather than equality.
			return Find<TextBox>(form, "outputBox").Text;
		}

		[Fact]
		public void PlainStartWithoutConfBesideProgramLoadsNothing()
		{
			// With no arguments, loading fails on velvorio.conf, which leaves both tables empty
			// and the Open menu hidden.
			using (LorneVia form = new LorneVia(new string[0])) {
				Assert.Contains("Could not find file", Output(form));
				Assert.Contains("velvorio.conf", Output(form));
				Assert.Empty(form.lmiTable);
				Assert.Empty(form.lmeTable);
				Assert.False(FileItem(form, "Open").Available);
			}
		}

		[Fact]
		public void AllStartOpensHighestVersionAndSwitchesThroughOpen()
		{
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				// Each start-file version gets an entry in start-file order, followed by Browse.
				Assert.Equal(new string[] {"1.4", "1.5", "Browse"},
					FileItem(form, "Open").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
				Assert.Contains("Loaded " + conf15, Output(form));
				Assert.Contains("VelvoRio version 1.5: compatible with LMe 6.2B, LMi 7.5G-7.6, and Plugin 8.0.0-8.0.4", Output(form));
				Assert.Equal("7015", Find<TextBox>(form, "ftPortTextBox").Text);

				// Calls the handler directly with the menu item as sender, as a click would, so
				// the handler must pick the version from the sender.
				form.openMenuItemClickHandler(OpenItem(form, "1.4"), EventArgs.Empty);
				Assert.Contains("Loaded " + conf14, Output(form));
				Assert.Equal("7014", Find<TextBox>(form, "ftPortTextBox").Text);
				Assert.True(Find<CheckBox>(form, "clientInitCheckBox").Checked);
				Assert.Equal("lmi-archive.example/6101", form.lmiTable["archive"]);
			}
		}

		[Fact]
		public void StartFileThatCannotBeReadGivesNoVersion()
		{
			// With the start file gone the form still opens, reports the file and loads nothing.
			File.Delete(Path.Combine(dir, "Galdatia", "startaldcs.conf"));
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				Assert.Contains("startaldcs.conf", Output(form));
				Assert.Empty(form.lmiTable);
			}
			WriteStart("1.4", "1.5");
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				// Changed after construction, so parseStartVelvoRioConf reads the variable on each
				// call; the menu keeps the three entries built at start-up.
				Environment.SetEnvironmentVariable("CommonProgramFiles(x86)", Path.Combine(dir, "missing"));
				Assert.Null(form.parseStartVelvoRioConf());
				Assert.Contains("startaldcs.conf", Output(form));
				Assert.Equal(3, FileItem(form, "Open").DropDownItems.Count);

				// With both variables cleared it still returns null rather than throwing.
				Environment.SetEnvironmentVariable("CommonProgramFiles(x86)", null);
				Environment.SetEnvironmentVariable("CommonProgramFiles", null);
				Assert.Null(form.parseStartVelvoRioConf());
			}
		}

		[Fact]
		public void VersionComesFromCompatibilityFileAndRegistry()
		{
			// Only 1.5 and Daily get registry values; 9.9 has none.
			Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Galdatia\LM\1.5", "VelvorioVersion", "1.5");
			Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Galdatia\LM\Daily", "VelvorioVersion", "Daily");
			foreach (string version in new string[] {"Daily", "9.9"}) {
				Directory.CreateDirectory(Path.Combine(dir, version));
				File.Copy(conf15, Path.Combine(dir, version, "velvorio.conf"));
			}
			// Only Daily gets its own compatibility.cfg here; the other new folder gets just a
			// copy of the conf.
			File.WriteAllText(Path.Combine(dir, "Daily", "compatibility.cfg"), "compatibility-code=00.00\n");
			WriteStart("1.5", "Daily", "9.9");

			// "Daily" sorts after the digits, so it is the version the start opens.
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				Assert.Equal("Daily", form.GetConfVersion());
				Assert.Contains("VelvoRio version Daily: compatible with LMe Daily, LMi Daily, and Plugin Daily", Output(form));

				form.openMenuItemClickHandler(OpenItem(form, "1.5"), EventArgs.Empty);
				Assert.Equal("1.5", form.GetConfVersion());

				form.openMenuItemClickHandler(OpenItem(form, "9.9"), EventArgs.Empty);
				// 9.9 has neither a registry value nor a compatibility file written by this test,
				// so no version is found and the printout calls it unknown.
				Assert.Null(form.GetConfVersion());
				form.printVersionInformation();
				Assert.Contains("VelvoRio version 9.9 is unknown", Output(form));
			}

			// 1.10 is higher than 1.9, and its registry key keeps both minor digits.
			Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Galdatia\LM\1.10", "VelvorioVersion", "1.10");
			foreach (string version in new string[] {"1.9", "1.10"}) {
				Directory.CreateDirectory(Path.Combine(dir, version));
				File.Copy(conf15, Path.Combine(dir, version, "velvorio.conf"));
				// For example, "1.10" writes "compatibility-code=01.10" and "1.9" writes
				// "compatibility-code=01.9".
				File.WriteAllText(Path.Combine(dir, version, "compatibility.cfg"), "compatibility-code=0" + version + "\n");
			}
			WriteStart("1.9", "1.10");
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				// An ordinal string sort would pick 1.9, since '9' > '1', so this checks that the
				// minor parts are compared as numbers.
				Assert.Contains("Loaded " + Path.Combine(dir, "1.10", "velvorio.conf"), Output(form));
				Assert.Equal("1.10", form.GetConfVersion());
			}
		}

		[Fact]
		public void SaveRewritesOptionsAndInstancesFromTheForm()
		{
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				// Cleared options are expected back as commented-out lines, such as
				// "#keep-alive=set".
				Find<CheckBox>(form, "keepAliveCheckBox").Checked = false;
				Find<ComboBox>(form, "loggingLevelComboBox").SelectedIndex = 0;
				DataGridView lmi = Find<DataGridView>(form, "LMiDataGridView");
				lmi.Rows[0].Cells[2].Value = "7999";
				// A row with only a name is incomplete, so saving reports it and leaves it out.
				lmi.Rows.Add("partial", null, null);
				FileItem(form, "Save").PerformClick();

				string[] lines = File.ReadAllLines(conf15);
				Assert.Contains("LM(i) server instances table has incomplete rows.", Output(form));
				Assert.Contains("#keep-alive=set", lines);
				foreach (string log in new string[] {"all", "ft", "info", "push", "debug"}) {
					Assert.Contains("#log-" + log + "=set", lines);
				}
				int section = Array.IndexOf(lines, "[LMi-instances]");
				// The section must hold exactly the two full rows, with the edited port 7999,
				// followed by the blank line and the next section's header comment.
				Assert.Equal(new string[] {"ledger=lmi-ledger.example/7999", "payroll=lmi-payroll.example/7102", "", "#LM(e) server instances"},
					lines.Skip(section + 1).Take(4));
				// Saving makes the written values the new baseline for the unsaved check.
				Assert.False(form.HasUnsavedData());
			}
		}

		[Fact]
		public void SaveWithBackchannelKeepsPortCommentedAndReadsBack()
		{
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				// Button.PerformClick raises Click only when the button can be selected, which
				// needs a shown form.
				form.Show();
				Find<CheckBox>(form, "clientInitCheckBox").Checked = true;
				Find<Button>(form, "saveButton").PerformClick();
			}
			string[] lines = File.ReadAllLines(conf15);
			Assert.Contains("client-init-bc=1", lines);
			// With client-init on, the port is kept only as a comment, yet reading it back still
			// fills the disabled port box.
			Assert.Contains("#ft-port=7015", lines);
			Assert.DoesNotContain("ft-port=7015", lines);
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				Assert.True(Find<CheckBox>(form, "clientInitCheckBox").Checked);
				Assert.Equal("7015", Find<TextBox>(form, "ftPortTextBox").Text);
				Assert.False(Find<TextBox>(form, "ftPortTextBox").Enabled);
			}
		}

		[Fact]
		public void ExportWritesEditsToOtherFileOnly()
		{
			string before = File.ReadAllText(conf15);
			string exported = Path.Combine(dir, "exported.conf");
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				Find<CheckBox>(form, "keepAliveCheckBox").Checked = false;
				// Returns true when the export is written, while the file that is open stays
				// untouched.
				Assert.True(form.SaveVelvoRioConf(exported));
			}
			Assert.Contains("#keep-alive=set", File.ReadAllLines(exported));
			Assert.Equal(before, File.ReadAllText(conf15));
		}

		[Fact]
		public void ImportShowsOtherFileAsUnsavedChanges()
		{
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				Hashtable optTbl = new Hashtable(), lmeTbl = new Hashtable(), lmiTbl = new Hashtable();
				// Returns 1 here after filling the three tables from the 1.4 file.
				Assert.Equal(1, form.ReadVelvoRioConf(conf14, optTbl, lmeTbl, lmiTbl));
				// With true, the 1.4 values are shown while the loaded 1.5 file stays the
				// baseline, so they count as unsaved.
				form.BindData(true, optTbl, lmeTbl, lmiTbl);
				Assert.Equal("7014", Find<TextBox>(form, "ftPortTextBox").Text);
				Assert.Equal("lme-north.example", Find<DataGridView>(form, "LMeDataGridView").Rows[0].Cells[1].Value);
				Assert.True(form.HasUnsavedData());
			}
		}

		[Fact]
		public void ResetBringsBackTheFileValues()
		{
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				form.Show();
				DataGridView lme = Find<DataGridView>(form, "LMeDataGridView");
				Find<CheckBox>(form, "keepAliveCheckBox").Checked = false;
				lme.Rows[0].Cells[1].Value = "changed.example";
				// Reset must restore both the option controls and the grid cells from the file.
				Find<Button>(form, "resetButton").PerformClick();
				Assert.True(Find<CheckBox>(form, "keepAliveCheckBox").Checked);
				Assert.Equal("lme-east.example", lme.Rows[0].Cells[1].Value);
				Assert.False(form.HasUnsavedData());
			}
		}

		[Fact]
		public void UnsavedDataFollowsOptionsAndGridCells()
		{
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				TextBox port = Find<TextBox>(form, "ftPortTextBox");
				Assert.False(form.HasUnsavedData());
				port.Text = "7016";
				Assert.True(form.HasUnsavedData());
				// Setting the value back clears the state, so the check compares the controls
				// against the loaded values instead of keeping a dirty flag.
				port.Text = "7015";
				Assert.False(form.HasUnsavedData());
				CheckBox ssl = Find<CheckBox>(form, "sslCheckBox");
				ssl.Checked = false;
				Assert.True(form.HasUnsavedData());
				ssl.Checked = true;
				Find<TextBox>(form, "certificatePathTextBox").Text = "other.pem";
				Assert.True(form.HasUnsavedData());
				Find<DataGridView>(form, "LMiDataGridView").Rows[1].Cells[0].Value = "renamed";
				Assert.True(form.HasUnsavedData());
			}
		}

		[Fact]
		public void OptionCheckBoxesEnableTheirFields()
		{
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				CheckBox ssl = Find<CheckBox>(form, "sslCheckBox");
				ssl.Checked = false;
				Assert.False(Find<TextBox>(form, "certificatePathTextBox").Enabled);
				Assert.False(Find<Button>(form, "certificatePathBrowseButton").Enabled);
				ssl.Checked = true;
				Assert.True(Find<TextBox>(form, "certificatePathTextBox").Enabled);
				Assert.True(Find<Button>(form, "certificatePathBrowseButton").Enabled);

				Find<CheckBox>(form, "clientInitCheckBox").Checked = true;
				Assert.False(Find<TextBox>(form, "ftPortTextBox").Enabled);

				CheckBox vsLog = Find<CheckBox>(form, "VSPluginLogCheckBox");
				TextBox vsLogFile = Find<TextBox>(form, "VSPluginlogFileTextBox");
				vsLog.Checked = false;
				Assert.False(vsLogFile.Enabled);
				// Clearing the file name while the box is off makes re-checking the box fill in
				// the default log path.
				vsLogFile.Text = "";
				vsLog.Checked = true;
				Assert.True(vsLogFile.Enabled);
				Assert.True(Find<Button>(form, "VSPluginlogBrowseButton").Enabled);
				Assert.Equal("%temp%\\lmeignore.log", vsLogFile.Text);
			}
		}

		[Fact]
		public void LinesWithoutEqualsOrSlashAreLeftOut()
		{
			string odd = Path.Combine(dir, "odd.conf");
			File.WriteAllLines(odd, new string[] {"keep-alive=set", "stray words", "[LMi-instances]", "good=lmi.example/1", "bad=lmi.example"});
			using (LorneVia form = new LorneVia(new string[] {"-all"})) {
				Hashtable optTbl = new Hashtable(), lmeTbl = new Hashtable(), lmiTbl = new Hashtable();
				form.ReadVelvoRioConf(odd, optTbl, lmeTbl, lmiTbl);
				// The line with no '=' is dropped while reading.
				Assert.Equal(new string[] {"keep-alive"}, optTbl.Keys.Cast<string>());
				form.BindData(false, optTbl, lmeTbl, lmiTbl);
				// The instance with no '/' survives reading but is reported and removed from the
				// table during binding.
				Assert.Contains("It contains invalid instance:bad=lmi.example", Output(form));
				Assert.Equal(new string[] {"good"}, lmiTbl.Keys.Cast<string>());
			}
		}
	}
}
