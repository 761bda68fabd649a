/*
 * Main drives one table at a time. ReadRows splits each line with SplitCsv, maps the header cells
 * to the record's public fields and converts each non-empty cell with Parse. Main then puts the
 * rows into the container's ArrayList field, found by ListField, and serialises the container. It
 * reads the bytes back and compares the row count before writing the file. Any error throws and
 * stops the run before the version file is written; the .pb files of earlier tables stay on disk.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Toolkit;

// Data generator: for each table of UIPLoading.cfgList reads data-src/csv/NAME.csv (header = the
// record's field names; an empty cell keeps the field's default), fills one Database record per
// row by reflection, puts the rows in the table's container (Database.Xs, its one list field) and
// writes it with writeObject to Assets/StreamingAssets/pbs/NAME.pb; then writes pbs/version.
// Usage: dotnet run --project data-src/Gen [REPO_ROOT]
static class Program
{
	// table name -> record class (the container is the record class + "s")
	static readonly string[,] Tables = {
		{"townhall_levels","TownhallLevel"}, {"hints","Hint"}, {"characters","Character"},
		{"building_classes","BuildingClasse"}, {"obstacles","Obstacle"}, {"decos","Deco"},
		{"traps","Trap"}, {"spells","Spell"}, {"animations","Animation"},
		{"experience_levels","ExperienceLevel"}, {"alliance_badges","AllianceBadge"},
		{"billing_packages","BillingPackage"}, {"credits","Credit"}, {"effects","Effect"},
		{"faq","Faq"}, {"globals","Global"}, {"locales","Locale"}, {"missions","Mission"},
		{"npcs","Npc"}, {"particle_emitters","ParticleEmitter"}, {"projectiles","Projectile"},
		{"resource_packs","ResourcePack"}, {"resources","Resource"}, {"shields","Shield"},
		{"golden_cup_count","GoldenCupCount"}, {"buildings","Building"},
		{"achievements","Achievement"}, {"texts","Text"}, {"alliance_portal","AlliancePortal"},
		{"newbie_guide","NewbieGuide"}, {"huodong","Huodong"},
	};

	static int Main(string[] args)
	{
		// Without an argument, FindRoot walks up from the working directory to the first folder
		// holding Game.csproj.
		string root = args.Length > 0 ? args[0] : FindRoot();
		string csvDir = Path.Combine(root, "data-src", "csv");
		string outDir = Path.Combine(root, "Assets", "StreamingAssets", "pbs");
		Directory.CreateDirectory(outDir);
		// Passing true to GetType makes a missing record or container class throw instead of
		// returning null.
		Assembly asm = typeof(Database.Building).Assembly;
		StringBuilder version = new StringBuilder();
		for (int t = 0; t < Tables.GetLength(0); t++) {
			string name = Tables[t, 0];
			Type rec = asm.GetType("Database." + Tables[t, 1], true);
			Type cont = asm.GetType("Database." + Tables[t, 1] + "s", true);
			ArrayList rows = ReadRows(Path.Combine(csvDir, name + ".csv"), rec);
			B2Serial table = (B2Serial)Activator.CreateInstance(cont);
			ListField(cont).SetValue(table, rows);
			MemoryStream ms = new MemoryStream();
			table.writeObject(new B2Output(ms));
			byte[] bytes = ms.ToArray();
			// read back through the container's own readInstance, as the client does
			object back = cont.GetMethod("readInstance", new[] { typeof(B2Input) }).Invoke(null, new object[] { new B2Input(bytes) });
			// Only the row count is compared, not the field values.
			int n = ((ArrayList)ListField(cont).GetValue(back)).Count;
			if (n != rows.Count) throw new Exception(name + ": read back " + n + " of " + rows.Count + " rows");
			File.WriteAllBytes(Path.Combine(outDir, name + ".pb"), bytes);
			// Every table gets the same version number 1.
			version.Append(name).Append(" 1\n");
			Console.WriteLine(name + ".pb: " + rows.Count + " rows, " + bytes.Length + " bytes");
		}
		File.WriteAllText(Path.Combine(outDir, "version"), version.ToString());
		return 0;
	}

	static FieldInfo ListField(Type cont)
	{
		// Returns the first public instance ArrayList field. A container with two such fields
		// would get whichever reflection lists first.
		foreach (FieldInfo f in cont.GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(ArrayList)) return f;
		throw new Exception(cont.Name + " has no list field");
	}

	static ArrayList ReadRows(string path, Type rec)
	{
		ArrayList rows = new ArrayList();
		string[] lines = File.ReadAllLines(path, Encoding.UTF8);
		FieldInfo[] cols = null;
		for (int i = 0; i < lines.Length; i++) {
			// Whitespace-only lines are skipped everywhere, including before the header.
			if (lines[i].Trim().Length == 0) continue;
			string[] cells = SplitCsv(lines[i]);
			if (cols == null) {
				cols = new FieldInfo[cells.Length];
				for (int c = 0; c < cells.Length; c++) {
					// Header cells are trimmed but data cells are not. A header name that is not a
					// public instance field of the record throws.
					cols[c] = rec.GetField(cells[c].Trim(), BindingFlags.Public | BindingFlags.Instance);
					if (cols[c] == null) throw new Exception(path + ": " + rec.Name + " has no field " + cells[c]);
				}
				continue;
			}
			// A row may have fewer cells than the header, and its trailing fields keep their
			// defaults. The reported line number is 1-based and counts blank lines.
			if (cells.Length > cols.Length) throw new Exception(path + ":" + (i + 1) + ": more cells than columns");
			object r = Activator.CreateInstance(rec);
			for (int c = 0; c < cells.Length; c++) {
				if (cells[c].Length == 0) continue;
				// Only FormatException is rewrapped with the path and line. An OverflowException,
				// such as an int cell of 99999999999, propagates unwrapped.
				try { cols[c].SetValue(r, Parse(cells[c], cols[c].FieldType)); }
				catch (FormatException) { throw new Exception(path + ":" + (i + 1) + ": bad " + cols[c].Name + " '" + cells[c] + "'"); }
			}
			rows.Add(r);
		}
		if (cols == null) throw new Exception(path + ": no header line");
		return rows;
	}

	static object Parse(string s, Type t)
	{
		CultureInfo ci = CultureInfo.InvariantCulture;
		if (t == typeof(string)) return s;
		if (t == typeof(int)) return int.Parse(s, ci);
		if (t == typeof(long)) return long.Parse(s, ci);
		if (t == typeof(double)) return double.Parse(s, ci);
		// Never fails: "1" or "true" in any case gives true, and anything else gives false.
		if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
		if (t == typeof(ArrayList)) { // a list of ints: a;b;c
			ArrayList l = new ArrayList();
			// For example, "3;5;7" becomes [3, 5, 7]. An empty piece, as in "3;;5", throws
			// FormatException.
			foreach (string p in s.Split(';')) l.Add(int.Parse(p, ci));
			return l;
		}
		throw new Exception("unsupported field type " + t);
	}

	// one CSV line: comma separated, "quoted" cells may hold commas and doubled quotes
	static string[] SplitCsv(string line)
	{
		ArrayList cells = new ArrayList();
		StringBuilder cur = new StringBuilder();
		bool q = false;
		for (int i = 0; i < line.Length; i++) {
			char ch = line[i];
			if (q) {
				// Inside quotes, "" gives one quote, so "a""b" yields a"b. A quote may also open
				// midway through a cell, and the quote marks themselves are dropped.
				if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"') { cur.Append('"'); i++; }
				else if (ch == '"') q = false;
				else cur.Append(ch);
			} else if (ch == '"') q = true;
			else if (ch == ',') { cells.Add(cur.ToString()); cur.Length = 0; }
			else cur.Append(ch);
		}
		// The last cell is always added, so "a,b," gives three cells, the last one empty.
		cells.Add(cur.ToString());
		return (string[])cells.ToArray(typeof(string));
	}

	static string FindRoot()
	{
		string d = Directory.GetCurrentDirectory();
		while (d != null && !File.Exists(Path.Combine(d, "Game.csproj"))) d = Path.GetDirectoryName(d);
		if (d == null) throw new Exception("run inside the repository or pass its root");
		return d;
	}
}
