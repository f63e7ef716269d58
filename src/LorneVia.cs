/*
 * Edits a key=value configuration file through a Windows Forms window that has option controls and
 * two three-column grids of named host/port instances. The constructor picks the file: by default
 * the one beside the executable, or, with the -all argument, the newest version listed in a shared
 * start file, which also fills the Open submenu. ReadVelvoRioConf parses the file into three
 * Hashtables, BindData pushes them into the controls, and UpdateHashTables rebuilds tables from
 * the controls. Saving rewrites the current file line by line from the controls, and closing
 * compares fresh tables built from the controls with the stored ones to decide whether to prompt.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using Microsoft.Win32;

namespace LorneVia
{
  public class LorneVia : System.Windows.Forms.Form
  {
		/// <summary>
		/// Maps a version label to its conf file path; it stays null unless -all led to
		/// parseStartVelvoRioConf, which resetbutton_Click checks before using it.
		/// </summary>
		public SortedDictionary<string, string> confTable = null;
		/// <summary>
		/// The three shared tables hold the last loaded or saved state (instance name to
		/// "host/port" text, option key to value); HasUnsavedData compares the controls against
		/// them.
		/// </summary>
		public Hashtable lmeTable;
		public Hashtable lmiTable;
		public Hashtable options;
		/// <summary>
		/// Template and default target for reads and saves; its directory also locates
		/// compatibility.cfg and the help PDF.
		/// </summary>
		private string curConfFile = null;
		/// <summary>
		/// Version label used as the compatTable key; "unknown" makes printVersionInformation
		/// return without output.
		/// </summary>
		private string curConfVersion = null;
		private bool allVersionsAvailable;

    public LorneVia(string[] args)
    {			
			lmeTable = new Hashtable();
			lmiTable = new Hashtable();
			options = new Hashtable();
			allVersionsAvailable = false;
			// ParseArgs must run first because the branch below depends on allVersionsAvailable,
			// and InitializeComponent must run before any menu item or grid is touched.
			ParseArgs(args);
      InitializeComponent();
			if (!allVersionsAvailable) {
				// Can only support one conf file, so there will be no open
				openToolStripMenuItem.Visible = false;
				// Without -all the conf file is always velvorio.conf in the executable's
				// directory.
				curConfFile = Application.ExecutablePath;
				curConfFile = Path.GetDirectoryName(curConfFile) + "\\velvorio.conf";
				// GetConfVersion reads compatibility.cfg from curConfFile's directory, so
				// curConfFile has to be set just above.
				curConfVersion = GetConfVersion();
				if (curConfVersion == null) {
					curConfVersion = "unknown";
				}
			} else {
				curConfVersion = parseStartVelvoRioConf();
				// If the start file could not be parsed, curConfFile stays null; the read below
				// then fails inside its try, reports the message and leaves the tables empty.
				if (curConfVersion != null) {
					curConfFile = confTable[curConfVersion];
				}
			}
			// A null file name means read curConfFile into the shared tables.
			ReadVelvoRioConf (null, options, lmeTable, lmiTable);
			BindData(true, options, lmeTable, lmiTable);
    }

		/// <summary>
		/// Only "-all", after trimming, is recognized; repeated or other arguments are ignored.
		/// </summary>
		public void ParseArgs(string[] args)
		{
			for (int i = 0; i < args.Length; i++) {
				string arg = args[i];
				if (arg.Trim().Equals("-all")) {
					allVersionsAvailable = true;
				}
			}
		}

		/// <summary>
		/// Takes the text after the first '=' on the first line containing "compatibility-code",
		/// then drops one leading zero: "01.5" becomes "1.5", and "00.00" becomes "0.00" and then
		/// "Daily". A line without '=' yields the whole trimmed line, since IndexOf gives -1 and
		/// the substring starts at 0. Read errors are written to the output box and give null.
		/// </summary>
		public string ExtractVersionFromCompatibilityFile()
		{
			string compatibilityFile = Path.GetDirectoryName(curConfFile);
			compatibilityFile += "\\compatibility.cfg";
			StreamReader reader = null;
			string version = null;
			try {
				reader = new StreamReader(compatibilityFile);
				while (reader.Peek() != -1) {
					string line = reader.ReadLine();
					if (line.Contains("compatibility-code")) {
						version = line.Substring(line.IndexOf("=") + 1).Trim();
						break;
					}
				}
				reader.Close();
			} catch (Exception excep) {
				MessageBoxWrite(excep.Message);
			}

			if ((version != null) && version.StartsWith ("0")) {
				version = version.Substring (1);
			}
			if ((version != null) && version.Equals ("0.00")) {
				version = "Daily";
			}
			return version;
		}
		    
    /// <summary>
    /// Returns the registry VelvorioVersion for the installed version, or null if there is no
    /// compatibility code or no registry value.
    /// </summary>
    public string GetConfVersion()
    {
			string version = ExtractVersionFromCompatibilityFile ();
			if (version == null) {
				return null;
			}

			// Keeps the major version and the digits of the minor version as the registry key name,
			// so "1.5.2" becomes "1.5" and "1.10" stays "1.10". "Daily" is kept whole.
			if ((version.Length > 3) && !version.Equals ("Daily")) {
				// Without a dot IndexOf gives -1, so end starts at 0 and only the leading digits
				// are kept, e.g. "150b" becomes "150".
				int end = version.IndexOf ('.') + 1;
				while ((end < version.Length) && char.IsDigit (version [end])) {
					end++;
				}
				version = version.Substring (0, end);
			}

			string lmKeyLocalMachine = "HKEY_LOCAL_MACHINE\\SOFTWARE\\";

			string lmKeyWow6432Node = "Wow6432Node\\";
			string lmKeyRest = "Galdatia\\LM\\" + version;
			// The Wow6432Node path is tried first and the plain SOFTWARE path only when that gives
			// null; Registry.GetValue returns the null default when the key or value is absent.
			string value = (string) Registry.GetValue (lmKeyLocalMachine + lmKeyWow6432Node + lmKeyRest, "VelvorioVersion", null);
			if (value == null) {
				value = (string) Registry.GetValue (lmKeyLocalMachine + lmKeyRest, "VelvorioVersion", null);
			}
	
			return value;
    }
		
    public void printVersionInformation()
    {
			// No lookup is possible for a missing or "unknown" version.
			if ((curConfVersion == null) || curConfVersion.Equals("unknown")) {
				return;
			}

			// The table is rebuilt on every call; an entry of "NA" marks a program with no
			// compatible version and is left out of the message.
			Dictionary <string, compatProgs> compatTable = new Dictionary <string, compatProgs>();

			compatTable.Add("Daily",
				new compatProgs {  LMe="Daily",
					LMi="Daily",
					Plugin="Daily",
					LMU2 = "NA"});
			compatTable.Add("1.1",
				new compatProgs { LMe="6.1",
					LMi="NA",
					Plugin="NA",
					LMU2 = "NA"});
			compatTable.Add("1.1A",
				new compatProgs { LMe="6.1",
					LMi="NA",
					Plugin="NA",
					LMU2 = "NA"});
			compatTable.Add("1.2",
				new compatProgs { LMe="6.1A",
					LMi="7.6beta",
					Plugin="8.0.0",
					LMU2 = "NA"});
			compatTable.Add("1.3",
				new compatProgs { LMe="6.2",
					LMi="7.6beta",
					Plugin="8.0.0-8.0.1",
					LMU2 = "NA"});
			compatTable.Add("1.4",
				new compatProgs { LMe="6.2A",
					LMi="7.5G-7.6",
					Plugin="8.0.0-8.0.3",
					LMU2 = "NA"});
			compatTable.Add("1.5",
				new compatProgs { LMe="6.2B",
					LMi="7.5G-7.6",
					Plugin="8.0.0-8.0.4",
					LMU2 = "NA"});
			compatTable.Add("1.6",
				new compatProgs { LMe="6.2C",
					LMi="7.5G-7.7",
					Plugin="8.0.0-8.0.5",
					LMU2 = "NA"});
			compatTable.Add("1.7",
				new compatProgs { LMe="6.2D",
					LMi="7.5G-7.7",
					Plugin="8.0.0-8.0.5",
					LMU2="1.0 Alpha"});
			compatTable.Add("1.8",
				new compatProgs { LMe="6.3",
					LMi="7.5G-7.7",
					Plugin="8.0.0-8.0.6",
					LMU2="1.0"});
			compatTable.Add("1.9",
				new compatProgs { LMe="6.3A",
					LMi="7.7-8.0",
					Plugin="8.0.6",
					LMU2 = "1.1"});
			compatTable.Add("1.10",
				new compatProgs { LMe="6.3B",
					LMi="7.7, 8.0, 8.1 & 8.1A (with db2 workgroup and db2 connect)",
					Plugin="8.0.6",
					LMU2="1.2"});
			compatTable.Add("1.11",
				new compatProgs { LMe="6.4",
					LMi="8.1B",
					Plugin="8.0.7",
					LMU2="1.2"});
			compatTable.Add("1.12",
				new compatProgs { LMe="6.5",
					LMi="8.2A",
					Plugin="8.0.8",
					LMU2="2.1"});
			compatTable.Add("1.13",
				new compatProgs { LMe="6.6",
					LMi="8.2B",
					Plugin="8.2.1",
					LMU2="2.2"});
			compatTable.Add("1.14",
				new compatProgs { LMe="6.6A",
					LMi="8.3A",
					Plugin="8.2.4",
					LMU2="2.2"});
			compatTable.Add("1.15",
				new compatProgs { LMe="6.6B",
					LMi="8.4",
					Plugin="8.2.4",
					LMU2="2.2"});
			compatTable.Add("1.16",
				new compatProgs { LMe="6.7",
					LMi="8.5",
					Plugin="8.2.5",
					LMU2="2.2"});


			// Keys match exactly, so a version such as "1.1a" or one missing from the table only
			// produces the unknown message.
			if (!compatTable.ContainsKey(curConfVersion)) {
				MessageBoxWrite ("VelvoRio version " + curConfVersion + " is unknown");
				return;
			}
			compatProgs progs = compatTable[curConfVersion];
			// LMe is always included; the others are appended only when not "NA". For "1.2" the
			// result is "VelvoRio version 1.2: compatible with LMe 6.1A, LMi 7.6beta, and Plugin
			// 8.0.0", with LMU2 skipped.
			string message = "VelvoRio version " + curConfVersion + ": compatible with LMe " + progs.LMe;
			if (!progs.LMi.Equals ("NA")) {
				message = message + ", LMi " + progs.LMi;
			}
			if (!progs.LMU2.Equals ("NA")) {
				message = message + ", LMU2 " + progs.LMU2;
			}
			if (!progs.Plugin.Equals ("NA")) {
				message = message + ", and Plugin " + progs.Plugin;
			}
			MessageBoxWrite (message);
    }
		
    /// <summary>
    /// Returns 1 on success and 0 when the file cannot be read; the tables are cleared first, so a
    /// failed read leaves them empty rather than half filled.
    /// </summary>
    public int ReadVelvoRioConf(string importedFileName, Hashtable optTbl, Hashtable lmeTbl, Hashtable lmiTbl)
    {
			lmeTbl.Clear();
			lmiTbl.Clear();
			optTbl.Clear();
			
			StreamReader reader = null;
			string fileName = curConfFile;
			if (importedFileName != null) {
				fileName = importedFileName;
			}
			try {
				reader = new StreamReader(fileName);
				// Entries go to optTbl unless the current section is "lme" or "lmi"; the "ssl"
				// section set below is stored like options.
				string section = "options";
				do {
					string line = reader.ReadLine();
					// Checked before the comment filter, so the commented "# LME-SSL controls"
					// marker that SaveVelvoRioConf writes still switches the section.
					if (line.IndexOf("LME-SSL controls") != -1) {
						section = "ssl";
						continue;
					}
					// A commented port is reloaded with its leading '#' marks removed, e.g.
					// "##ft-port=5001" becomes "ft-port=5001", because saving with client-init on
					// writes the port commented out. The "ft-port=set" placeholder, commented or
					// not, is skipped, so an empty port stays empty.
					if (line.IndexOf ("ft-port=") != -1) {
						if (line.IndexOf ("ft-port=set") != -1) {
							continue;
						}
						int i = 0;
						while (line [i] == '#') {
							i++;
						}
						line = line.Substring (i, line.Length - i);
					}
					if (line.StartsWith ("#")) {
						continue;
					}
					if (line.Trim() == ("")) {
						continue;
					}

					if (line.IndexOf("[LMe-instances]") != -1) {
						section = "lme";
						continue;
					}
					if (line.IndexOf("[LMi-instances]") != -1) {
						section = "lmi";
						continue;
					}

					// Lines without '=' are skipped, including other bracket headers, which leave
					// the current section unchanged.
					int index = line.IndexOf("=");
					if (index == -1) {
						continue;
					}
					// Key and value split at the first '=' and are trimmed: "A = hostA/5000" gives
					// key "A" and value "hostA/5000".
					string key   = line.Substring (0, index).Trim();
					int    len   = line.Length - index - 1;
					string value = line.Substring (index+1, len).Trim();
					if (section.Equals ("lme")) {
						// When a key repeats, the first occurrence wins in every section.
						if (!lmeTbl.ContainsKey(key)) {
							lmeTbl.Add(key, value);
						}
						continue;
					}
					if (section.Equals ("lmi")) {
						if (!lmiTbl.ContainsKey(key)) {
							lmiTbl.Add(key, value);
						}
						continue;
					}
					if (!optTbl.ContainsKey(key)) {
						optTbl.Add(key, value);
					}

				} while (reader.Peek() != -1);
				// The do-while reads a line before the first Peek check, so the first line is
				// always read.
				MessageBoxWrite("Loaded " + fileName);
      }
			catch (Exception excep) {
				MessageBoxWrite(excep.Message);
				return 0;
      }
			finally {
				if (reader != null)
					reader.Close();
			}
      return 1;
    }

		/// <summary>
		/// The current file is always the template, even when exporting; each of its lines is
		/// copied, rewritten from the controls, or dropped, and the result goes to exportedFileName
		/// or back to curConfFile. Incomplete grid rows only produce a warning, and those rows are
		/// left out. Returns false after writing any exception message to the output box.
		/// </summary>
		public bool SaveVelvoRioConf(string exportedFileName)
		{
			bool successCode = false;
      try {
				if (TableHasEmptyCells(LMeDataGridView)) {
					MessageBoxWrite("LM(e) server instances table has incomplete rows.");
				}
				if (TableHasEmptyCells(LMiDataGridView)) {
					MessageBoxWrite("LM(i) server instances table has incomplete rows.");
				}
				string outputFile = curConfFile;
				if (exportedFileName != null) {
					outputFile = exportedFileName;
				}
				var lines = new ArrayList ();

				StreamReader reader = new StreamReader (curConfFile);
				bool keepAlive = keepAliveCheckBox.Checked;
				bool clientInit = clientInitCheckBox.Checked;
				bool SSL = sslCheckBox.Checked;
				bool VSLog = VSPluginLogCheckBox.Checked;
				string VSLogFile = VSPluginlogFileTextBox.Text;
				string certificatePath = certificatePathTextBox.Text;
				
				string ftPort = ftPortTextBox.Text;
				string logFile = logFileTextBox.Text;
				// BindData always selects index 0 or 1, so SelectedItem is set once data has been
				// bound.
				string loggingLevel = loggingLevelComboBox.SelectedItem.ToString();
				bool atlme = false, atlmi = false;

				// These flags track settings that are on but may have no line in the file; they
				// are cleared once their block is inserted before the first instance section.
				bool needClientInit = clientInit;	// client-init-bc option not explicitly defined
				bool needTLS = SSL;	// TLS option not explicitly defined
				bool needVSLog = VSLog;	// Visual Studio Plugin log messages

				while (reader.Peek() != -1) {
					string line = reader.ReadLine();
					// The space-padded form is excluded so the inserted "# Uncomment SSL=set
					// line..." style comments are kept as they are; the same guard applies to
					// SSL=set below.
					if (line.Contains("VSplugin_log_info=set") &&
						!line.Contains(" VSplugin_log_info=set ")) {
						if (VSLog) {
							line = "VSplugin_log_info=set";
						} else {
							line = "#VSplugin_log_info=set";
						}
						// Clearing VSLog as well keeps the block inserted below from writing a
						// second log setting.
						needVSLog = false;
						VSLog = false;
					}
					if (line.Contains("VSplugin_log_file=")) {
						if (VSLogFile.Trim().Length == 0) {
							line = "VSplugin_log_file=%temp%\\lmeignore.log";
						} else {
							line = "VSplugin_log_file=" + VSLogFile.Trim ();
						}
					}
					// "no-logfile=" also contains "logfile=", so it is excluded here; an empty box
					// writes the line commented out with a default name.
					if (line.Contains("logfile=") &&
					    !line.Contains("no-logfile=")) {
						if (logFile.Trim().Length == 0) {
							line = "#logfile=velvorio.log";
						} else {
							line = "logfile=" + logFile.Trim();
						}
					}
					if (line.Contains("SSL=set") &&
						!line.Contains(" SSL=set ")) {
						if (SSL) {
							line = "SSL=set";
						} else {
							line = "#SSL=set";
						}
					}
					if (line.Contains("SSLTrustStore=")) {
						if (SSL) {
							if (certificatePath.Trim().Length == 0) {
								line = "SSLTrustStore=";
							} else {
								line = "SSLTrustStore=" + certificatePath.Trim();
							}
						} else {
							line = "#SSLTrustStore=";
						}
						// Once a trust store line exists, clearing SSL stops the SSL block below
						// from being inserted a second time.
						SSL = false;
					}
					if (line.Contains("keep-alive=set")) {
						if (keepAlive) {
							line = "keep-alive=set";
						} else {
							line = "#keep-alive=set";
						}
					}
					// Each log-* line is commented out for "Minimal" and uncommented for any other
					// level, so the five keys always move together.
					if (line.Contains ("log-all=set")) {
						if (loggingLevel.Equals ("Minimal")) {
							line = "#log-all=set";
						} else {
							line = "log-all=set";
						}
					}
					if (line.Contains ("log-ft=set")) {
						if (loggingLevel.Equals ("Minimal")) {
							line = "#log-ft=set";
						} else {
							line = "log-ft=set";
						}
					}
					if (line.Contains ("log-info=set")) {
						if (loggingLevel.Equals ("Minimal")) {
							line = "#log-info=set";
						} else {
							line = "log-info=set";
						}
					}
					if (line.Contains ("log-push=set")) {
						if (loggingLevel.Equals ("Minimal")) {
							line = "#log-push=set";
						} else {
							line = "log-push=set";
						}
					}
					if (line.Contains ("log-debug=set")) {
						if (loggingLevel.Equals ("Minimal")) {
							line = "#log-debug=set";
						} else {
							line = "log-debug=set";
						}
					}
					// An empty box writes the "#ft-port=set" placeholder that ReadVelvoRioConf
					// skips; with client-init checked the port is kept but commented, and the
					// reader strips the '#' again on load.
					if (line.Contains("ft-port=")) {
						if (ftPort.Trim().Length == 0) {
							line = "#ft-port=set";
						} else if (clientInitCheckBox.Checked) {
							line = "#ft-port=" + ftPort.Trim();
						} else {
							line = "ft-port=" + ftPort.Trim();
						}
					}

					if (line.Contains("client-init-bc=")) {
						if (clientInit) {
							line = "client-init-bc=1";
							// Clearing clientInit after an existing line is rewritten stops the
							// insertion below from adding another one.
							clientInit = false;
						} else {
							line = "#client-init-bc=0";
						}
					}
					// The first instance-related header line is where settings still missing from
					// the file are added, ahead of that header; the flags are then cleared, so
					// this happens at most once.
					if (needClientInit || needTLS || needVSLog) {
						if (line.Contains("Task Manager server instances") || 
						    line.Contains("[TM-instances]") ||
						    line.Contains("#LM(i) server instances") || 
						    line.Contains("[LMi-instances]") ||
						    line.Contains("#LM(e) server instances") || 
						    line.Contains("[LMe-instances]")) {
							if (clientInit) {
								lines.Add ("client-init-bc=1\n");
							}
							if (SSL) {
								// The marker line "# LME-SSL controls" is what ReadVelvoRioConf
								// uses to switch to its "ssl" section; the trailing "\n" leaves a
								// blank line after the block.
								lines.Add ("# Uncomment SSL=set line to activate SSL");
								lines.Add ("# set SSLTrustStore to the trust certificate in PEM");
								lines.Add ("# LME-SSL controls");
								lines.Add ("SSL=set");
								lines.Add ("SSLTrustStore=" + certificatePath.Trim() + "\n");
							}
							if (needVSLog) {
								if (VSLog) {
									lines.Add ("# Log Visual studio plugin ignore messages");
									lines.Add ("VSplugin_log_info=set");
									lines.Add ("VSplugin_log_file=" + VSLogFile.Trim() + "\n");
								}
							}
							needClientInit = false;
							needTLS = false;
							needVSLog = false;
						}
					}
	
					// Once either instance header is seen, only those two headers are copied;
					// every other original line after that point is dropped, because grid rows
					// replace the section contents.
					if (line.Contains("[LMi-instances]")) {
						lines.Add(line);
						atlmi = true;  atlme = false;
						for (int i = 0; i < LMiDataGridView.Rows.Count; i++) {
							// Rows with any empty cell, including the grid's blank new row, are
							// skipped; a row ("A", "hostA", "5000") is written as "A=hostA/5000".
							if (LMiDataGridView.Rows[i].Cells[0].Value == null || 
									LMiDataGridView.Rows[i].Cells[1].Value == null || 
									LMiDataGridView.Rows[i].Cells[2].Value == null) {
								continue;
							}
							string key   = LMiDataGridView.Rows[i].Cells[0].Value.ToString().Trim();
							string host  = LMiDataGridView.Rows[i].Cells[1].Value.ToString().Trim();
							string port  = LMiDataGridView.Rows[i].Cells[2].Value.ToString().Trim();
							line = key + "=" + host + "/" + port;
							lines.Add(line);
						}
					} else if (line.Contains("[LMe-instances]")) {
						lines.Add("\n#LM(e) server instances");
						lines.Add(line);
						atlmi = false;  atlme = true;
						for (int i = 0; i < LMeDataGridView.Rows.Count; i++) {
							if (LMeDataGridView.Rows[i].Cells[0].Value == null || 
									LMeDataGridView.Rows[i].Cells[1].Value == null || 
									LMeDataGridView.Rows[i].Cells[2].Value == null) {
								continue;
							}
							string key  = LMeDataGridView.Rows[i].Cells[0].Value.ToString();
							string host = LMeDataGridView.Rows[i].Cells[1].Value.ToString();
							string port = LMeDataGridView.Rows[i].Cells[2].Value.ToString();
							line = key + "=" + host + "/" + port;
							lines.Add(line);
						}
					} else if ((atlme == false) && (atlmi == false)) {
						lines.Add(line);
					}
				}
				reader.Close();
				// The template reader is closed before this writer opens, so saving over
				// curConfFile itself works; StreamWriter replaces any existing content.
				StreamWriter writer = new StreamWriter(outputFile);
				foreach (string conf_line in lines) {
					writer.WriteLine(conf_line);
				}
				writer.Close();
				MessageBoxWrite("Saved " + outputFile);
				// Refreshing the shared tables from the controls makes HasUnsavedData report no
				// changes right after a save.
				UpdateHashTables(options, lmeTable, lmiTable);
				successCode = true;
      }
			catch (Exception excep) {
				MessageBoxWrite(excep.Message);
      }
			return successCode;
    }

    /// <summary>
    /// Reads the shared start file, whose bracket lines name a version and whose "filename" lines
    /// give that version's program path, and fills confTable with the matching conf paths. Returns
    /// the highest version label, or null when the file cannot be located or read. The Open submenu
    /// is rebuilt only on success.
    /// </summary>
    public string parseStartVelvoRioConf()
    {
			confTable = new SortedDictionary<string, string>();

			StreamReader startVelvorio = null;
			
			string latestVersion = null;
			try {
				// The (x86) variable is preferred and the plain one is the fallback; with neither
				// set nothing is read.
				string commonProgramFiles = Environment.GetEnvironmentVariable("CommonProgramFiles(x86)");
				if (commonProgramFiles == null) {
					commonProgramFiles = Environment.GetEnvironmentVariable("CommonProgramFiles");
					if (commonProgramFiles == null) {
						Console.WriteLine ("Can't locate startaldcs.conf");
						return null;
					}
				}
				string startConfPath = commonProgramFiles + "\\Galdatia\\startaldcs.conf";
				startVelvorio = new StreamReader(startConfPath);
				string version = null;
				do {
					string line = startVelvorio.ReadLine();
					// A line with both brackets sets the version for the filename lines that
					// follow it, e.g. "[1.9]" gives "1.9".
					int lBracket = line.IndexOf("[");
					int rBracket = line.IndexOf("]");
					if ((lBracket != -1) && (rBracket != -1)) {
						version = line.Substring(lBracket + 1, rBracket - lBracket - 1);
						continue;
					}
					int fileIndex = line.IndexOf("filename");
					if (fileIndex != -1) {
						string confFile = line.Substring(line.IndexOf("=") + 1).Trim();
						// Replace changes every "exe" in the path, e.g. "dir\\velvorio.exe"
						// becomes "dir\\velvorio.conf".
						confFile = confFile.Replace("exe", "conf");
						// A filename line before any bracket line leaves version null, so this
						// lookup throws and the catch returns null. A repeated version keeps its
						// first path.
						if (!confTable.ContainsKey(version)) {
							confTable.Add(version, confFile);
						}
						// Versions such as 1.9 and 1.16 are compared numerically, others such as
						// "Daily" as strings. The menu below keeps the ordinal order of the
						// SortedDictionary.
						Version number, latestNumber;
						// Example: after "1.9", "1.16" wins because Version 1.16 is greater than
						// 1.9; "1.1A" cannot be parsed, so it is compared with the current latest
						// as a string.
						if ((latestVersion == null) ||
						    ((Version.TryParse(version, out number) && Version.TryParse(latestVersion, out latestNumber)) ?
						     (number > latestNumber) : (version.CompareTo(latestVersion) > 0))) {
							latestVersion = version;
						}
						continue;
					}
				} while (startVelvorio.Peek() != -1);
			}
			catch (Exception excep) {
				MessageBoxWrite(excep.Message);
				return null;
      }
			finally {
				if (startVelvorio != null)
					startVelvorio.Close();
			}

			// Clearing also removes the Browse item that InitializeComponent added, so a new
			// Browse item is appended after the version items.
			openToolStripMenuItem.DropDownItems.Clear();
			IDictionaryEnumerator enumerator = (IDictionaryEnumerator) confTable.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string version = (string) enumerator.Key;
				ToolStripItem velvorio = new ToolStripMenuItem (version);
				velvorio.Click += new System.EventHandler (openMenuItemClickHandler);
				openToolStripMenuItem.DropDownItems.Add (velvorio);
			}

			ToolStripItem browseToolStripItem = new ToolStripMenuItem ("Browse");
			browseToolStripItem.Click +=  new EventHandler(browseToolStripMenuItem_Click);
			openToolStripMenuItem.DropDownItems.Add (browseToolStripItem);
			
			return latestVersion;
    }
		
		/// <summary>
		/// Replaces the grid's rows with one row per table entry, splitting the value at the first
		/// '/': "hostA/5000" gives host "hostA" and port "5000". Values without '/' are reported
		/// and skipped. Hashtable order is arbitrary, so the rows are then sorted by the name
		/// column as text.
		/// </summary>
		public void BindDataGridView(Hashtable ht, DataGridView dgv)
		{
			dgv.Rows.Clear();
			IDictionaryEnumerator enumerator = ht.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string lineName = (string) enumerator.Key;
				string lineValue = (string) enumerator.Value;
				int index = lineValue.IndexOf("/");
				if (index == -1)
				{
					MessageBoxWrite("It contains invalid instance:" + lineName + "=" + lineValue);
					continue;
				}
				string host = lineValue.Substring(0, index);
				string port = lineValue.Substring(index + 1, lineValue.Length - index - 1);

				string[] row = new string[] {lineName, host, port};
				dgv.Rows.Add(row);
			}
			dgv.Sort(dgv.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
		}
		
		/// <summary>
		/// Pushes the tables into the grids and controls, then normalizes the tables through
		/// UpdateHashTables, so that the five log keys and the default VS log path read back the
		/// same way the controls would produce them. Setting a check box's Checked also raises its
		/// CheckedChanged handler when the value changes, which toggles the dependent controls.
		/// </summary>
		public void BindData(bool isKnownVersion, Hashtable optTbl, Hashtable lmeTbl, Hashtable lmiTbl)
		{
			if (isKnownVersion && (curConfVersion != null) && (curConfVersion.Length > 0)) {
				printVersionInformation ();
			}
			// LMe-instances
			BindDataGridView(lmeTbl, LMeDataGridView);
			
			// LMi-instances
			BindDataGridView(lmiTbl, LMiDataGridView);

			if (optTbl.ContainsKey("keep-alive")) {
				keepAliveCheckBox.Checked = true;
			} else {
				keepAliveCheckBox.Checked = false;
			}
			if (optTbl.ContainsKey("client-init-bc")) {
				clientInitCheckBox.Checked = true;
				ftPortTextBox.Enabled = false;
			} else {
				clientInitCheckBox.Checked = false;
				ftPortTextBox.Enabled = true;
			}
			if (optTbl.ContainsKey("ft-port")) {
				ftPortTextBox.Text = (string) optTbl["ft-port"];
			} else {
				ftPortTextBox.Text = "";
			}
			if (optTbl.ContainsKey("logfile")) {
				logFileTextBox.Text = (string) optTbl["logfile"];
			} else {
				logFileTextBox.Text = "";
			}
			// Any one log-* key selects "Full" (index 1); none selects "Minimal".
			if (GetLoggingLevel(optTbl) > 0) {
				loggingLevelComboBox.SelectedIndex = 1;
			} else {
				loggingLevelComboBox.SelectedIndex = 0;
			}
			if (optTbl.ContainsKey("SSL")) {
				sslCheckBox.Checked = true;
				// The trust store area is enabled here only when a trust store path is also
				// present.
				if (optTbl.ContainsKey("SSLTrustStore")) {
					certificatePathTextBox.Text = (string) optTbl["SSLTrustStore"];
					showOrHideTheCertificateArea(true);
				}
			} else {
				sslCheckBox.Checked = false;
				showOrHideTheCertificateArea(false);
			}
			// When the key is absent the text box keeps whatever it held before.
			if (optTbl.ContainsKey("VSplugin_log_file")) {
				string vscopy = (string) optTbl["VSplugin_log_file"];
				if (vscopy != "") {
					VSPluginlogFileTextBox.Text = vscopy;
				} else {
					VSPluginlogFileTextBox.Text = "%temp%\\lmeignore.log";
				}
			}
			if (optTbl.ContainsKey("VSplugin_log_info")) {
				VSPluginLogCheckBox.Checked = true;
				VSPluginlogFileTextBox.Enabled = true;
                VSplugInLogLabel.Enabled = true;
				VSPluginlogBrowseButton.Enabled = true;
			} else {
				VSPluginLogCheckBox.Checked = false;
				VSPluginlogFileTextBox.Enabled = false;
                VSplugInLogLabel.Enabled = false;
				VSPluginlogBrowseButton.Enabled = false;
            }
			// Callers that pass their own tables, such as importClick, get those tables
			// normalized, not the shared ones.
			UpdateHashTables(optTbl, lmeTbl, lmiTbl);
		}
		
		/// <summary>
		/// Rebuilds all three tables from the controls; an empty text box contributes no key,
		/// except the VS log file, which always gets a key and falls back to the default path. Grid
		/// values are trimmed, rows with any empty cell are skipped, and a repeated name keeps the
		/// later row because the indexer overwrites.
		/// </summary>
		public void UpdateHashTables(Hashtable optTbl, Hashtable lmeTbl, Hashtable lmiTbl)
		{
			optTbl.Clear();
			if (keepAliveCheckBox.Checked) {
				optTbl["keep-alive"]          = "set";
			}
			if (clientInitCheckBox.Checked) {
				optTbl["client-init-bc"]      = "1";
			}
			if (ftPortTextBox.Text.Length > 0) {
				optTbl["ft-port"]             = ftPortTextBox.Text;
			}
			if (logFileTextBox.Text.Length > 0) {
				optTbl["logfile"]             = logFileTextBox.Text;
			}
			if (loggingLevelComboBox.SelectedIndex == 1) {
				optTbl["log-all"]             = "set";
				optTbl["log-ft"]              = "set";
				optTbl["log-push"]            = "set";
				optTbl["log-info"]            = "set";
				optTbl["log-debug"]           = "set";
			}
			if (sslCheckBox.Checked) {
				optTbl["SSL"]                 = "set";
			}
			if (certificatePathTextBox.Text.Length > 0) {
				optTbl["SSLTrustStore"]       = certificatePathTextBox.Text;
			}
			if (VSPluginLogCheckBox.Checked) {
				optTbl["VSplugin_log_info"]   = "set";
			}
			if (VSPluginlogFileTextBox.Text.Length > 0) {
				optTbl["VSplugin_log_file"]   = VSPluginlogFileTextBox.Text;
			} else {
				optTbl["VSplugin_log_file"]   = "%temp%\\lmeignore.log";
			}

			lmiTbl.Clear();
			for (int i = 0; i < LMiDataGridView.Rows.Count; i++) {
				if (LMiDataGridView.Rows[i].Cells[0].Value == null ||
						LMiDataGridView.Rows[i].Cells[1].Value == null ||
						LMiDataGridView.Rows[i].Cells[2].Value == null) {
					continue;
				}
				string key   = LMiDataGridView.Rows[i].Cells[0].Value.ToString().Trim();
				string host  = LMiDataGridView.Rows[i].Cells[1].Value.ToString().Trim();
				string port  = LMiDataGridView.Rows[i].Cells[2].Value.ToString().Trim();
				lmiTbl[key] = host + "/" + port;
			}
			lmeTbl.Clear();
			for (int i = 0; i < LMeDataGridView.Rows.Count; i++) {
				if (LMeDataGridView.Rows[i].Cells[0].Value == null ||
						LMeDataGridView.Rows[i].Cells[1].Value == null ||
						LMeDataGridView.Rows[i].Cells[2].Value == null) {
					continue;
				}
				string key   = LMeDataGridView.Rows[i].Cells[0].Value.ToString().Trim();
				string host  = LMeDataGridView.Rows[i].Cells[1].Value.ToString().Trim();
				string port  = LMeDataGridView.Rows[i].Cells[2].Value.ToString().Trim();
				lmeTbl[key] = host + "/" + port;
			}
		}

		public void openMenuItemClickHandler(Object sender, EventArgs e) 
		{
			// The menu item's text is the version label that parseStartVelvoRioConf used as its
			// confTable key.
			ToolStripItem send = (ToolStripMenuItem) sender;
			string version = send.Text;
			if (confTable.ContainsKey (version)) {
				curConfVersion = version;
				curConfFile    = confTable[version];
				ReadVelvoRioConf (null, options, lmeTable, lmiTable);
				// The version was just found in confTable, so the compatibility message is
				// printed.
				BindData (confTable.ContainsKey (curConfVersion), options, lmeTable, lmiTable ); 
			}
		}
		
		/// <summary>
		/// Returns 1 when any log-* key is present and 0 otherwise, matching the combo box indexes.
		/// </summary>
		public int GetLoggingLevel(Hashtable optTbl)
		{
			if ( optTbl.ContainsKey("log-debug")  ||
					 optTbl.ContainsKey("log-all")    ||
					 optTbl.ContainsKey("log-ft")     ||
					 optTbl.ContainsKey("log-info")  ||
					 optTbl.ContainsKey("log-push")) {
				return 1;
			}
			return 0;
		}
		
		/// <summary>
		/// True only for partly filled rows: ("A", null, "5000") counts, while an all-empty row
		/// such as the grid's new row does not.
		/// </summary>
		public bool TableHasEmptyCells (DataGridView table)
		{
			for (int i = 0; i < table.Rows.Count; i++) {
				if ((table.Rows[i].Cells[0].Value == null) || 
				    (table.Rows[i].Cells[1].Value == null) ||
				    (table.Rows[i].Cells[2].Value == null)) {
					if ((table.Rows[i].Cells[0].Value != null) || 
					    (table.Rows[i].Cells[1].Value != null) ||
					    (table.Rows[i].Cells[2].Value != null)) {
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Messages are appended to the read-only output box, one per line, rather than shown in
		/// dialogs.
		/// </summary>
		public void MessageBoxWrite(string str) {
			outputBox.Text += str + "\r\n";
		}
		
		/// <summary>
		/// Builds fresh tables from the controls and compares them with the stored ones. With equal
		/// counts and every current key found with the same value, the two sets of tables match, so
		/// checking in one direction is enough.
		/// </summary>
		public bool HasUnsavedData()
		{
			Hashtable curLmeTbl = new Hashtable();
			Hashtable curLmiTbl = new Hashtable();
			Hashtable curOptTbl = new Hashtable();
			UpdateHashTables(curOptTbl, curLmeTbl, curLmiTbl);
			if ((curOptTbl.Count != options.Count) ||
			    (curLmeTbl.Count != lmeTable.Count) ||
			    (curLmiTbl.Count != lmiTable.Count)) {
				return true;
			}
			
			ICollection keys;
			keys = curOptTbl.Keys;
			foreach (string key in keys) {
				if (!options.ContainsKey(key)) {
					return true;
				}
				if (!((string) curOptTbl[key]).Equals((string) options[key])) {
					return true;
				}
			}
			keys = curLmeTbl.Keys;
			foreach (string key in keys) {
				if (!lmeTable.ContainsKey(key)) {
					return true;
				}
				if (!((string) curLmeTbl[key]).Equals((string) lmeTable[key])) {
					return true;
				}
			}
			keys = curLmiTbl.Keys;
			foreach (string key in keys) {
				if (!lmiTable.ContainsKey(key)) {
					return true;
				}
				if (!((string) curLmiTbl[key]).Equals((string) lmiTable[key])) {
					return true;
				}
			}
			return false;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		private System.Windows.Forms.GroupBox LMeInstances;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem resetToolStripMenuItem;
		private System.Windows.Forms.DataGridView LMeDataGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn ServerName;
		private System.Windows.Forms.DataGridViewTextBoxColumn Address;
		private System.Windows.Forms.DataGridViewTextBoxColumn Port;
		private System.Windows.Forms.GroupBox LMiInstances;
		private System.Windows.Forms.DataGridView LMiDataGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.GroupBox optionsBox;
		private System.Windows.Forms.CheckBox clientInitCheckBox;
		private System.Windows.Forms.CheckBox keepAliveCheckBox;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button logFileBrowseButton;
		private System.Windows.Forms.TextBox logFileTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox loggingLevelComboBox;
		private System.Windows.Forms.ToolStripMenuItem browseToolStripMenuItem;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.Button helpButton;
		private System.Windows.Forms.Button resetButton;
		private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
		private System.Windows.Forms.GroupBox outputGroupBox;
		private System.Windows.Forms.TextBox outputBox;
		private System.Windows.Forms.TextBox ftPortTextBox;
		private System.Windows.Forms.Button certificatePathBrowseButton;
		private System.Windows.Forms.TextBox certificatePathTextBox;
		private System.Windows.Forms.Label certificatePathLable;
		private System.Windows.Forms.CheckBox sslCheckBox;
		private System.Windows.Forms.Button VSPluginlogBrowseButton;
		private System.Windows.Forms.TextBox VSPluginlogFileTextBox;
		private System.Windows.Forms.Label VSplugInLogLabel;
		private System.Windows.Forms.CheckBox VSPluginLogCheckBox;
		
		/// <summary>
		/// The logging combo's items must stay in the order Minimal then Full, because BindData and
		/// UpdateHashTables use indexes 0 and 1 while SaveVelvoRioConf compares the text "Minimal".
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.LMeInstances = new System.Windows.Forms.GroupBox();
			this.LMeDataGridView = new System.Windows.Forms.DataGridView();
			this.ServerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Address = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.browseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.resetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.LMiInstances = new System.Windows.Forms.GroupBox();
			this.LMiDataGridView = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.optionsBox = new System.Windows.Forms.GroupBox();
			this.VSPluginLogCheckBox = new System.Windows.Forms.CheckBox();
			this.VSPluginlogBrowseButton = new System.Windows.Forms.Button();
			this.VSPluginlogFileTextBox = new System.Windows.Forms.TextBox();
			this.VSplugInLogLabel = new System.Windows.Forms.Label();
			this.certificatePathBrowseButton = new System.Windows.Forms.Button();
			this.certificatePathTextBox = new System.Windows.Forms.TextBox();
			this.certificatePathLable = new System.Windows.Forms.Label();
			this.sslCheckBox = new System.Windows.Forms.CheckBox();
			this.ftPortTextBox = new System.Windows.Forms.TextBox();
			this.loggingLevelComboBox = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.logFileBrowseButton = new System.Windows.Forms.Button();
			this.logFileTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.clientInitCheckBox = new System.Windows.Forms.CheckBox();
			this.keepAliveCheckBox = new System.Windows.Forms.CheckBox();
			this.saveButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.helpButton = new System.Windows.Forms.Button();
			this.resetButton = new System.Windows.Forms.Button();
			this.outputGroupBox = new System.Windows.Forms.GroupBox();
			this.outputBox = new System.Windows.Forms.TextBox();
			this.LMeInstances.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LMeDataGridView)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.LMiInstances.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LMiDataGridView)).BeginInit();
			this.optionsBox.SuspendLayout();
			this.outputGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// LMeInstances
			// 
			this.LMeInstances.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LMeInstances.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.LMeInstances.Controls.Add(this.LMeDataGridView);
			this.LMeInstances.Location = new System.Drawing.Point(16, 466);
			this.LMeInstances.Margin = new System.Windows.Forms.Padding(4);
			this.LMeInstances.Name = "LMeInstances";
			this.LMeInstances.Padding = new System.Windows.Forms.Padding(4);
			this.LMeInstances.Size = new System.Drawing.Size(675, 270);
			this.LMeInstances.TabIndex = 1;
			this.LMeInstances.TabStop = false;
			this.LMeInstances.Text = "LM(e) server instances";
			// 
			// LMeDataGridView
			// 
			this.LMeDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LMeDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.LMeDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.LMeDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
									this.ServerName,
									this.Address,
									this.Port});
			this.LMeDataGridView.Location = new System.Drawing.Point(8, 20);
			this.LMeDataGridView.Margin = new System.Windows.Forms.Padding(4);
			this.LMeDataGridView.Name = "LMeDataGridView";
			this.LMeDataGridView.RowHeadersWidth = 51;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.LightSlateGray;
			this.LMeDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle1;
			this.LMeDataGridView.Size = new System.Drawing.Size(659, 243);
			this.LMeDataGridView.TabIndex = 0;
			this.LMeDataGridView.GotFocus += new System.EventHandler(this.LMeDataGridView_GotFocus);
			this.LMeDataGridView.LostFocus += new System.EventHandler(this.LMeDataGridView_LostFocus);
			// 
			// ServerName
			// 
			this.ServerName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ServerName.DataPropertyName = "(none)";
			this.ServerName.HeaderText = "Name";
			this.ServerName.MinimumWidth = 6;
			this.ServerName.Name = "ServerName";
			// 
			// Address
			// 
			this.Address.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;	
			this.Address.HeaderText = "Address";
			this.Address.MinimumWidth = 6;
			this.Address.Name = "Address";
			// 
			// Port
			// 
			this.Port.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Port.HeaderText = "Port";
			this.Port.MinimumWidth = 6;
			this.Port.Name = "Port";
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.fileToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(703, 30);
			this.menuStrip1.TabIndex = 2;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.openToolStripMenuItem,
									this.resetToolStripMenuItem,
									this.saveToolStripMenuItem,
									this.importToolStripMenuItem,
									this.exportToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(46, 26);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.browseToolStripMenuItem});
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(137, 26);
			this.openToolStripMenuItem.Text = "Open";
			// 
			// browseToolStripMenuItem
			// 
			this.browseToolStripMenuItem.Name = "browseToolStripMenuItem";
			this.browseToolStripMenuItem.Size = new System.Drawing.Size(140, 26);
			this.browseToolStripMenuItem.Text = "Browse";
			this.browseToolStripMenuItem.Click += new System.EventHandler(this.browseToolStripMenuItem_Click);
			// 
			// resetToolStripMenuItem
			// 
			this.resetToolStripMenuItem.Name = "resetToolStripMenuItem";
			this.resetToolStripMenuItem.Size = new System.Drawing.Size(137, 26);
			this.resetToolStripMenuItem.Text = "Reset";
			this.resetToolStripMenuItem.Click += new System.EventHandler(this.resetbutton_Click);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(137, 26);
			this.saveToolStripMenuItem.Text = "Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// importToolStripMenuItem
			// 
			this.importToolStripMenuItem.Name = "importToolStripMenuItem";
			this.importToolStripMenuItem.Size = new System.Drawing.Size(137, 26);
			this.importToolStripMenuItem.Text = "Import";
			this.importToolStripMenuItem.Click += new System.EventHandler(this.importClick);
			// 
			// exportToolStripMenuItem
			// 
			this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
			this.exportToolStripMenuItem.Size = new System.Drawing.Size(137, 26);
			this.exportToolStripMenuItem.Text = "Export";
			this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportClick);
			// 
			// LMiInstances
			// 
			this.LMiInstances.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LMiInstances.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.LMiInstances.Controls.Add(this.LMiDataGridView);
			this.LMiInstances.Location = new System.Drawing.Point(16, 239);
			this.LMiInstances.Margin = new System.Windows.Forms.Padding(4);
			this.LMiInstances.MaximumSize = new System.Drawing.Size(0, 225);
			this.LMiInstances.MinimumSize = new System.Drawing.Size(675, 225);
			this.LMiInstances.Name = "LMiInstances";
			this.LMiInstances.Padding = new System.Windows.Forms.Padding(4);
			this.LMiInstances.Size = new System.Drawing.Size(675, 225);
			this.LMiInstances.TabIndex = 3;
			this.LMiInstances.TabStop = false;
			this.LMiInstances.Text = "LM(i) server instances";
			// 
			// LMiDataGridView
			// 
			this.LMiDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.LMiDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.LMiDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.LMiDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
									this.dataGridViewTextBoxColumn1,
									this.dataGridViewTextBoxColumn2,
									this.dataGridViewTextBoxColumn3});
			this.LMiDataGridView.Location = new System.Drawing.Point(8, 20);
			this.LMiDataGridView.Margin = new System.Windows.Forms.Padding(4);
			this.LMiDataGridView.Name = "LMiDataGridView";
			this.LMiDataGridView.RowHeadersWidth = 51;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSlateGray;
			this.LMiDataGridView.RowsDefaultCellStyle = dataGridViewCellStyle2;
			this.LMiDataGridView.Size = new System.Drawing.Size(661, 198);
			this.LMiDataGridView.TabIndex = 0;
			this.LMiDataGridView.GotFocus += new System.EventHandler(this.LMiDataGridView_GotFocus);
			this.LMiDataGridView.LostFocus += new System.EventHandler(this.LMiDataGridView_LostFocus);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn1.DataPropertyName = "(none)";
			this.dataGridViewTextBoxColumn1.HeaderText = "Name";
			this.dataGridViewTextBoxColumn1.MinimumWidth = 6;
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn2.HeaderText = "Address";
			this.dataGridViewTextBoxColumn2.MinimumWidth = 6;
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn3.HeaderText = "Port";
			this.dataGridViewTextBoxColumn3.MinimumWidth = 6;
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			// 
			// optionsBox
			// 
			this.optionsBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.optionsBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.optionsBox.Controls.Add(VSPluginLogCheckBox);
			this.optionsBox.Controls.Add(VSPluginlogBrowseButton);
			this.optionsBox.Controls.Add(VSPluginlogFileTextBox);
			this.optionsBox.Controls.Add(VSplugInLogLabel);
			this.optionsBox.Controls.Add(certificatePathBrowseButton);
			this.optionsBox.Controls.Add(certificatePathTextBox);
			this.optionsBox.Controls.Add(certificatePathLable);
			this.optionsBox.Controls.Add(sslCheckBox);
			this.optionsBox.Controls.Add(this.ftPortTextBox);
			this.optionsBox.Controls.Add(this.loggingLevelComboBox);
			this.optionsBox.Controls.Add(this.label3);
			this.optionsBox.Controls.Add(this.label1);
			this.optionsBox.Controls.Add(this.textBox2);
			this.optionsBox.Controls.Add(this.logFileBrowseButton);
			this.optionsBox.Controls.Add(this.logFileTextBox);
			this.optionsBox.Controls.Add(this.label2);
			this.optionsBox.Controls.Add(this.clientInitCheckBox);
			this.optionsBox.Controls.Add(this.keepAliveCheckBox);
			this.optionsBox.Location = new System.Drawing.Point(16, 33);
			this.optionsBox.Margin = new System.Windows.Forms.Padding(4);
			this.optionsBox.MaximumSize = new System.Drawing.Size(0, 195);
			this.optionsBox.MinimumSize = new System.Drawing.Size(675, 195);
			this.optionsBox.Name = "optionsBox";
			this.optionsBox.Padding = new System.Windows.Forms.Padding(4);
			this.optionsBox.Size = new System.Drawing.Size(675, 195);
			this.optionsBox.TabIndex = 4;
			this.optionsBox.TabStop = false;
			this.optionsBox.Text = "Options";
			// 
			// VSPluginLogCheckBox
			// 
			this.VSPluginLogCheckBox.AutoSize = true;
			this.VSPluginLogCheckBox.Location = new System.Drawing.Point(259, 138);
			this.VSPluginLogCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.VSPluginLogCheckBox.Name = "VSPluginLogCheckBox";
			this.VSPluginLogCheckBox.Size = new System.Drawing.Size(253, 21);
			this.VSPluginLogCheckBox.TabIndex = 18;
			this.VSPluginLogCheckBox.Text = "Enable Visual Studio Plugin logging";
			this.VSPluginLogCheckBox.UseVisualStyleBackColor = true;
			this.VSPluginLogCheckBox.CheckedChanged += new System.EventHandler(this.VSPluginLogCheckBox_CheckedChanged);
			// 
			// VSPluginlogBrowseButton
			// 
			this.VSPluginlogBrowseButton.Location = new System.Drawing.Point(565, 162);
			this.VSPluginlogBrowseButton.Margin = new System.Windows.Forms.Padding(4);
			this.VSPluginlogBrowseButton.Name = "VSPluginlogBrowseButton";
			this.VSPluginlogBrowseButton.Size = new System.Drawing.Size(100, 28);
			this.VSPluginlogBrowseButton.TabIndex = 17;
			this.VSPluginlogBrowseButton.Text = "Browse";
			this.VSPluginlogBrowseButton.UseVisualStyleBackColor = true;
			this.VSPluginlogBrowseButton.Click += new System.EventHandler(this.VSPluginlogBrowseButton_Click);
			// 
			// VSPluginlogFileTextBox
			// 
			this.VSPluginlogFileTextBox.Location = new System.Drawing.Point(374, 165);
			this.VSPluginlogFileTextBox.Margin = new System.Windows.Forms.Padding(4);
			this.VSPluginlogFileTextBox.Name = "VSPluginlogFileTextBox";
			this.VSPluginlogFileTextBox.Size = new System.Drawing.Size(189, 22);
			this.VSPluginlogFileTextBox.TabIndex = 16;
			// 
			// VSplugInLogLabel
			// 
			this.VSplugInLogLabel.AutoSize = true;
			this.VSplugInLogLabel.Location = new System.Drawing.Point(259, 168);
			this.VSplugInLogLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.VSplugInLogLabel.Name = "VSplugInLogLabel";
			this.VSplugInLogLabel.Size = new System.Drawing.Size(113, 17);
			this.VSplugInLogLabel.TabIndex = 15;
			this.VSplugInLogLabel.Text = "VS plugin log file";
			// 
			// certificatePathBrowseButton
			// 
			this.certificatePathBrowseButton.Location = new System.Drawing.Point(565, 106);
			this.certificatePathBrowseButton.Margin = new System.Windows.Forms.Padding(4);
			this.certificatePathBrowseButton.Name = "certificatePathBrowseButton";
			this.certificatePathBrowseButton.Size = new System.Drawing.Size(100, 28);
			this.certificatePathBrowseButton.TabIndex = 14;
			this.certificatePathBrowseButton.Text = "Browse";
			this.certificatePathBrowseButton.UseVisualStyleBackColor = true;
			this.certificatePathBrowseButton.Click += new System.EventHandler(this.certificatePathBrowseButton_Click);
			// 
			// certificatePathTextBox
			// 
			this.certificatePathTextBox.Location = new System.Drawing.Point(374, 109);
			this.certificatePathTextBox.Margin = new System.Windows.Forms.Padding(4);
			this.certificatePathTextBox.Name = "certificatePathTextBox";
			this.certificatePathTextBox.Size = new System.Drawing.Size(189, 22);
			this.certificatePathTextBox.TabIndex = 13;
			// 
			// certificatePathLable
			// 
			this.certificatePathLable.AutoSize = true;
			this.certificatePathLable.Location = new System.Drawing.Point(259, 112);
			this.certificatePathLable.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.certificatePathLable.Name = "certificatePathLable";
			this.certificatePathLable.Size = new System.Drawing.Size(73, 17);
			this.certificatePathLable.TabIndex = 12;
			this.certificatePathLable.Text = "Truststore";
			// 
			// sslCheckBox
			// 
			this.sslCheckBox.AutoSize = true;
			this.sslCheckBox.Location = new System.Drawing.Point(259, 81);
			this.sslCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.sslCheckBox.Name = "sslCheckBox";
			this.sslCheckBox.Size = new System.Drawing.Size(104, 21);
			this.sslCheckBox.TabIndex = 11;
			this.sslCheckBox.Text = "Enable SSL";
			this.sslCheckBox.UseVisualStyleBackColor = true;
			this.sslCheckBox.CheckedChanged += new System.EventHandler(this.sslCheckBox_CheckedChanged);
			// 
			// ftPortTextBox
			// 
			this.ftPortTextBox.Location = new System.Drawing.Point(125, 80);
			this.ftPortTextBox.Margin = new System.Windows.Forms.Padding(4);
			this.ftPortTextBox.MaxLength = 5;
			this.ftPortTextBox.Name = "ftPortTextBox";
			this.ftPortTextBox.Size = new System.Drawing.Size(77, 22);
			this.ftPortTextBox.TabIndex = 11;
			this.ftPortTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ftPortKeyPress);
			// 
			// loggingLevelComboBox
			// 
			this.loggingLevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.loggingLevelComboBox.FormattingEnabled = true;
			this.loggingLevelComboBox.Items.AddRange(new object[] {
									"Minimal",
									"Full"});
			this.loggingLevelComboBox.Location = new System.Drawing.Point(374, 19);
			this.loggingLevelComboBox.Margin = new System.Windows.Forms.Padding(4);
			this.loggingLevelComboBox.Name = "loggingLevelComboBox";
			this.loggingLevelComboBox.Size = new System.Drawing.Size(189, 24);
			this.loggingLevelComboBox.TabIndex = 10;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(259, 23);
			this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(92, 17);
			this.label3.TabIndex = 9;
			this.label3.Text = "Logging level";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 83);
			this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 17);
			this.label1.TabIndex = 6;
			this.label1.Text = "File transfer port";
			// 
			// textBox2
			// 
			this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox2.Location = new System.Drawing.Point(25, 112);
			this.textBox2.Margin = new System.Windows.Forms.Padding(4);
			this.textBox2.Multiline = true;
			this.textBox2.Name = "textBox2";
			this.textBox2.ReadOnly = true;
			this.textBox2.Size = new System.Drawing.Size(216, 48);
			this.textBox2.TabIndex = 2;
			this.textBox2.Text = "If the port is 0, the operating system will assign a port.";
			// 
			// logFileBrowseButton
			// 
			this.logFileBrowseButton.Location = new System.Drawing.Point(565, 48);
			this.logFileBrowseButton.Margin = new System.Windows.Forms.Padding(4);
			this.logFileBrowseButton.Name = "logFileBrowseButton";
			this.logFileBrowseButton.Size = new System.Drawing.Size(100, 28);
			this.logFileBrowseButton.TabIndex = 5;
			this.logFileBrowseButton.Text = "Browse";
			this.logFileBrowseButton.UseVisualStyleBackColor = true;
			this.logFileBrowseButton.Click += new System.EventHandler(this.browsebutton_Click);
			// 
			// logFileTextBox
			// 
			this.logFileTextBox.Location = new System.Drawing.Point(374, 51);
			this.logFileTextBox.Margin = new System.Windows.Forms.Padding(4);
			this.logFileTextBox.Name = "logFileTextBox";
			this.logFileTextBox.Size = new System.Drawing.Size(189, 22);
			this.logFileTextBox.TabIndex = 4;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(259, 54);
			this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 17);
			this.label2.TabIndex = 3;
			this.label2.Text = "Log file";
			// 
			// clientInitCheckBox
			// 
			this.clientInitCheckBox.AutoSize = true;
			this.clientInitCheckBox.Location = new System.Drawing.Point(7, 52);
			this.clientInitCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.clientInitCheckBox.Name = "clientInitCheckBox";
			this.clientInitCheckBox.Size = new System.Drawing.Size(203, 21);
			this.clientInitCheckBox.TabIndex = 1;
			this.clientInitCheckBox.Text = "Client-initiated backchannel";
			this.clientInitCheckBox.UseVisualStyleBackColor = true;
			this.clientInitCheckBox.CheckedChanged += new System.EventHandler(this.clientInitCheckBox_CheckedChanged);
			// 
			// keepAliveCheckBox
			// 
			this.keepAliveCheckBox.AutoSize = true;
			this.keepAliveCheckBox.Location = new System.Drawing.Point(7, 21);
			this.keepAliveCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.keepAliveCheckBox.Name = "keepAliveCheckBox";
			this.keepAliveCheckBox.Size = new System.Drawing.Size(172, 21);
			this.keepAliveCheckBox.TabIndex = 0;
			this.keepAliveCheckBox.Text = "Keep connection open";
			this.keepAliveCheckBox.UseVisualStyleBackColor = true;
			// 
			// saveButton
			// 
			this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.saveButton.Location = new System.Drawing.Point(61, 844);
			this.saveButton.Margin = new System.Windows.Forms.Padding(4);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(100, 28);
			this.saveButton.TabIndex = 6;
			this.saveButton.Text = "Save";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.savebutton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.closeButton.Location = new System.Drawing.Point(381, 844);
			this.closeButton.Margin = new System.Windows.Forms.Padding(4);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(100, 28);
			this.closeButton.TabIndex = 7;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.cancelbutton_Click);
			// 
			// helpButton
			// 
			this.helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.helpButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.helpButton.Location = new System.Drawing.Point(549, 844);
			this.helpButton.Margin = new System.Windows.Forms.Padding(4);
			this.helpButton.Name = "helpButton";
			this.helpButton.Size = new System.Drawing.Size(100, 28);
			this.helpButton.TabIndex = 8;
			this.helpButton.Text = "Help";
			this.helpButton.UseVisualStyleBackColor = true;
			this.helpButton.Click += new System.EventHandler(this.helpbutton_Click);
			// 
			// resetButton
			// 
			this.resetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.resetButton.Location = new System.Drawing.Point(223, 844);
			this.resetButton.Margin = new System.Windows.Forms.Padding(4);
			this.resetButton.Name = "resetButton";
			this.resetButton.Size = new System.Drawing.Size(100, 28);
			this.resetButton.TabIndex = 9;
			this.resetButton.Text = "Reset";
			this.resetButton.UseVisualStyleBackColor = true;
			this.resetButton.Click += new System.EventHandler(this.resetbutton_Click);
			// 
			// outputGroupBox
			// 
			this.outputGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.outputGroupBox.Controls.Add(this.outputBox);
			this.outputGroupBox.Location = new System.Drawing.Point(16, 737);
			this.outputGroupBox.Margin = new System.Windows.Forms.Padding(4);
			this.outputGroupBox.MinimumSize = new System.Drawing.Size(675, 84);
			this.outputGroupBox.Name = "outputGroupBox";
			this.outputGroupBox.Padding = new System.Windows.Forms.Padding(4);
			this.outputGroupBox.Size = new System.Drawing.Size(675, 103);
			this.outputGroupBox.TabIndex = 10;
			this.outputGroupBox.TabStop = false;
			this.outputGroupBox.Text = "Output";
			// 
			// outputBox
			// 
			this.outputBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.outputBox.BackColor = System.Drawing.SystemColors.Window;
			this.outputBox.Location = new System.Drawing.Point(7, 21);
			this.outputBox.Margin = new System.Windows.Forms.Padding(4);
			this.outputBox.Multiline = true;
			this.outputBox.Name = "outputBox";
			this.outputBox.ReadOnly = true;
			this.outputBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.outputBox.Size = new System.Drawing.Size(659, 72);
			this.outputBox.TabIndex = 0;
			// 
			// LorneVia
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(703, 883);
			this.Controls.Add(this.outputGroupBox);
			this.Controls.Add(this.resetButton);
			this.Controls.Add(this.helpButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.optionsBox);
			this.Controls.Add(this.LMiInstances);
			this.Controls.Add(this.LMeInstances);
			this.Controls.Add(this.menuStrip1);
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MinimumSize = new System.Drawing.Size(718, 894);
			this.Name = "LorneVia";
			this.Text = "LMCS Configuration Editor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LorneVia_FormClosing);
			this.LMeInstances.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LMeDataGridView)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.LMiInstances.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LMiDataGridView)).EndInit();
			this.optionsBox.ResumeLayout(false);
			this.optionsBox.PerformLayout();
			this.outputGroupBox.ResumeLayout(false);
			this.outputGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		#region VersionGenerator tools
		/// <summary>
		/// Compatible program versions for one version label in printVersionInformation; "NA" marks
		/// a program without a compatible version.
		/// </summary>
		public class compatProgs {
			public string LMe { get; set; }
			public string LMi { get; set; }
			public string Plugin { get; set; }
			public string LMU2 { get; set; }
		}
		#endregion

		/// <summary>
		/// Enables or disables the trust store label, box and button together; the path text is
		/// kept either way.
		/// </summary>
		private void showOrHideTheCertificateArea(bool sslChecked) {
			if (sslChecked) {
				this.certificatePathLable.Enabled = true;
				this.certificatePathTextBox.Enabled = true;
				this.certificatePathBrowseButton.Enabled = true;
			} else {
				this.certificatePathLable.Enabled = false;
				this.certificatePathTextBox.Enabled = false;
				this.certificatePathBrowseButton.Enabled = false;
			}
		}

		void sslCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.showOrHideTheCertificateArea(sslCheckBox.Checked);
		}
		void clientInitCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The port box is disabled while client-init is on, matching save, which then writes
			// the port commented out.
			this.ftPortTextBox.Enabled = !clientInitCheckBox.Checked;
		}
		void VSPluginlogBrowseButton_Click(object sender, EventArgs e) {
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.RestoreDirectory = true;
			// CheckFileExists is off so a log file that does not exist yet can be chosen.
			openFileDialog1.CheckFileExists = false;
			if (openFileDialog1.ShowDialog() == DialogResult.OK) {
				this.VSPluginlogFileTextBox.Text = openFileDialog1.FileName;
			}
		}

		void VSPluginLogCheckBox_CheckedChanged(object sender, EventArgs e) {
			if (VSPluginLogCheckBox.Checked ) {
				this.VSPluginlogFileTextBox.Enabled = true;
				this.VSplugInLogLabel.Enabled = true;
				this.VSPluginlogBrowseButton.Enabled = true;
				// Turning logging on with an empty box fills in the same default path that save
				// and UpdateHashTables use.
				if (VSPluginlogFileTextBox.Text == "") {
					VSPluginlogFileTextBox.Text = "%temp%\\lmeignore.log";
				}
			} else {
				this.VSPluginlogFileTextBox.Enabled = false;
				this.VSplugInLogLabel.Enabled = false;
				this.VSPluginlogBrowseButton.Enabled = false;
			}
		}

		void LorneVia_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only user-initiated closes prompt; the close is cancelled when the user picks Cancel
			// or the save fails.
			if (e.CloseReason.Equals(CloseReason.UserClosing)) {
				bool ok = CheckSaveAndReturnCloseStatus();
				if (!ok) {
					e.Cancel = true;
				} else {
					return;
				}
			}
		}
		
		void LMeDataGridView_GotFocus(object sender, EventArgs e)
		{
			// The selection color follows focus, and the lost-focus color matches the one set in
			// InitializeComponent.
			this.LMeDataGridView.RowsDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		}
		
		void LMeDataGridView_LostFocus(object sender, EventArgs e)
		{
			this.LMeDataGridView.RowsDefaultCellStyle.SelectionBackColor = System.Drawing.Color.LightSlateGray;
		}
		
		void LMiDataGridView_GotFocus(object sender, EventArgs e)
		{
			this.LMiDataGridView.RowsDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		}
		
		void LMiDataGridView_LostFocus(object sender, EventArgs e)
		{
			this.LMiDataGridView.RowsDefaultCellStyle.SelectionBackColor = System.Drawing.Color.LightSlateGray;
		}
		
		void savebutton_Click(object sender, EventArgs e)
		{
			this.SaveVelvoRioConf(null);
		}

		void importClick(object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.FilterIndex = 2 ;
			openFileDialog1.RestoreDirectory = true ;
			openFileDialog1.Filter = "LMCS Configuration Files (*.conf)| *.conf";

			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// The file is read into separate tables, so curConfFile and the shared tables are
				// left unchanged; the imported values therefore count as unsaved, and a later save
				// still uses the current file as template and target.
				Hashtable lmeTbl = new Hashtable();
				Hashtable lmiTbl = new Hashtable();
				Hashtable optTbl = new Hashtable();
				this.ReadVelvoRioConf(openFileDialog1.FileName, optTbl, lmeTbl, lmiTbl);

				BindData(true, optTbl, lmeTbl, lmiTbl);
			}
		}

		void exportClick(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.FilterIndex = 2;
			saveFileDialog1.RestoreDirectory = true ;
			saveFileDialog1.DefaultExt = ".conf";
			saveFileDialog1.Filter = "LMCS Configuration Files (*.conf)| *.conf";

			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Writes the current file's layout, filled from the controls, to the chosen path
				// and then refreshes the shared tables.
				this.SaveVelvoRioConf(saveFileDialog1.FileName);
			}
		}

		void ftPortKeyPress(object sender, KeyPressEventArgs e)
     	{
			// Show only numbers
			if( !char.IsControl(e.KeyChar) && (e.KeyChar < '0' || e.KeyChar > '9') ) {
				e.Handled = true;
			}
		}

		/// <summary>
		/// Returns false to keep the window open: on Cancel, or when Yes was picked and the save to
		/// the current file failed. No and Yes with a successful save both return true.
		/// </summary>
		private bool CheckSaveAndReturnCloseStatus()
		{
			if (HasUnsavedData()) {
				DialogResult optResult = MessageBox.Show("Do you want to save your changes before exiting?",
				                                         "LMCS Configuration Editor",
								MessageBoxButtons.YesNoCancel,
								MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button1);
				if (optResult == DialogResult.Yes) {
					bool ok = this.SaveVelvoRioConf(null);  // Force a save to the current file
					if (!ok) {
						// Do not Exit if unable to save
						return false;
					}
				}
				else if (optResult == DialogResult.Cancel) {
					return false;
				}
			}
			return true;
		}

		void cancelbutton_Click(object sender, EventArgs e)
		{
			bool ok = this.CheckSaveAndReturnCloseStatus();
			if (!ok) {
				return;
			} else {
				// Ends the process with exit code 0 once the save prompt has been dealt with here.
				Environment.Exit(0);
			}
		}
		
		void helpbutton_Click(object sender, EventArgs e)
		{
			string confPath = Path.GetDirectoryName(curConfFile);
			// The help PDF is expected in the same directory as the current conf file.
			Process.Start (confPath + @"\LMCS_ConfigEditor_QuickStart.pdf");
		}
		
		void resetbutton_Click(object sender, EventArgs e)
		{
			// Rereads the current file into the shared tables, discarding edits in the controls.
			this.ReadVelvoRioConf(null, options, lmeTable, lmiTable);
			try {
				// Without -all confTable is null, so version information is not printed on reset.
				if (confTable != null) {
					BindData(confTable.ContainsKey(curConfVersion), options, lmeTable, lmiTable);
				} else {
					BindData(false, options, lmeTable, lmiTable);
				}
			} catch (Exception excep) {
				this.MessageBoxWrite(excep.Message);
			}
		}
		
		void browsebutton_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.RestoreDirectory = true;
			openFileDialog1.CheckFileExists = false;
			// CheckFileExists is off so a new log file name can be chosen.
			if (openFileDialog1.ShowDialog() == DialogResult.OK) {
				this.logFileTextBox.Text = openFileDialog1.FileName;
			}
		}

		void certificatePathBrowseButton_Click(object sender, EventArgs e) {
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.RestoreDirectory = true;
			openFileDialog1.CheckFileExists = false;
			// CheckFileExists is off, so the chosen path need not exist yet.
			if (openFileDialog1.ShowDialog() == DialogResult.OK) {
				this.certificatePathTextBox.Text = openFileDialog1.FileName;
			}
		}

		void browseToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.FilterIndex = 2 ;
			openFileDialog1.RestoreDirectory = true ;
			if(openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				// Any chosen file becomes the current file; its version is "unknown", so no
				// compatibility message is printed, and help is then looked up in its directory.
				curConfFile = openFileDialog1.FileName;
				curConfVersion = "unknown";
				ReadVelvoRioConf(null, options, lmeTable, lmiTable);
				BindData(false, options, lmeTable, lmiTable);
			}
		}

		void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Same as the Save button: saves to the current file.
			this.SaveVelvoRioConf(null);
		}
	}
}
