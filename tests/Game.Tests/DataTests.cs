/*
 * Checks the shipped data tables against the client's data.D* readers. The static constructor
 * loads every listed table's bytes into SystemDataEntity.dataMap once, before any test reads a D*
 * class. One test parses every table, the other runs the key lookups the game's jobs rely on and
 * checks the rows they return.
 */
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using data;
using Xunit;

// The shipped tables (Assets/StreamingAssets/pbs) read back through the client's data.D* classes,
// and the lookups that the jobs make find their rows.
public class DataTests
{
	/// <summary>
	/// Each name is read as name + ".pb" from the pbs folder; the count must match the tables read
	/// in EveryTableReadsBack.
	/// </summary>
	static readonly string[] cfgList = {"townhall_levels","hints","characters","building_classes","obstacles","decos","traps","spells","animations",
		"experience_levels","alliance_badges","billing_packages","credits","effects","faq","globals","locales","missions",
		"npcs","particle_emitters","projectiles","resource_packs","resources","shields","golden_cup_count","buildings","achievements",
		"texts","alliance_portal","newbie_guide","huodong"};

	static DataTests()
	{
		// The pbs folder sits under the repository root, two levels above this source file.
		string pbs = Path.Combine(RepoRoot(), "Assets", "StreamingAssets", "pbs");
		// Stops before reading if the folder has no version file.
		Assert.True(File.Exists(Path.Combine(pbs, "version")));
		foreach (string name in cfgList)
			SystemDataEntity.dataMap[name] = File.ReadAllBytes(Path.Combine(pbs, name + ".pb"));
	}

	// the repository root, from this source file's own path (the build output may be anywhere)
	static string RepoRoot([CallerFilePath] string self = "")
	{
		// For example .../repo/tests/Game.Tests/DataTests.cs gives .../repo.
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(self), "..", ".."));
	}

	[Fact]
	public void EveryTableReadsBack()
	{
		ArrayList[] tables = {
			DTownhallLevels.getAll(), DHints.getAll(), DCharacters.getAll(), DBuildingClasses.getAll(), DObstacles.getAll(),
			DDecos.getAll(), DTraps.getAll(), DSpells.getAll(), DAnimations.getAll(), DExperienceLevels.getAll(),
			DAllianceBadges.getAll(), DBillingPackages.getAll(), DCredits.getAll(), DEffects.getAll(), DFaqs.getAll(),
			DGlobals.getAll(), DLocales.getAll(), DMissions.getAll(), DNpcs.getAll(), DParticleEmitters.getAll(),
			DProjectiles.getAll(), DResourcePacks.getAll(), DResources.getAll(), DShields.getAll(), DGoldenCupCount.getAll(),
			DBuildings.getAll(), DAchievements.getAll(), DTexts.getAll(), DAlliancePortals.getAll(), DNewbieGuides.getAll(),
			DActivitys.getAll() };
		// Any table added to cfgList must also be read here, or the counts differ.
		Assert.Equal(cfgList.Length, tables.Length);
		foreach (ArrayList t in tables) Assert.NotNull(t);
		// 26 kinds at 2 levels each is 52, and the town hall's third level makes 53.
		Assert.Equal(26 * 2 + 1, DBuildings.getAll().Count); // 26 kinds x 2 levels, town hall 3
		Assert.Equal(20, DCharacters.getAll().Count);
	}

	[Fact]
	public void JobLookupsFindTheirRows()
	{
		for (int gid = 1; gid <= 26; gid++) {
			Database.Building b = DBuildings.getByGidLvl(gid, 1);
			// Level 1 IDs follow 100000000 + (gid - 1) * 100 + 1; for gid 3 that is 100000201, and
			// gid 1 gives 100000101, the Town_Hall checked below.
			Assert.Equal(100000000 + (gid - 1) * 100 + 1, b.ID);
			// Every building kind has a level 2 after level 1.
			Assert.Equal(2, DBuildings.nextLvl(b).Lvl);
			Assert.NotNull(DBuildings.maxLvl(gid));
			Assert.NotNull(DTexts.getByTID(b.TID));
		}
		Assert.Equal("Town_Hall", DBuildings.getById(100000101).Name);
		Assert.Equal("Gold", DBuildings.getByNameLvl(DBuildings.GoldMine, 1).ProducesResource);
		Assert.Equal(2, DCharacters.getByNameAndLvl(DCharacters.Archer, 2).GID);
		Assert.NotNull(DCharacters.getByGidAndLvl(DCharacters.NPEKKA, 2));
		Assert.NotNull(DSpells.getByGidAndLvl(1, 2));
		Assert.Equal(180, DGlobals.getById(37).NumberValue);
		Assert.Equal(30, DGlobals.getById(38).NumberValue);
		Assert.Equal(10, DTownhallLevels.getNumByLvlAndName(1, "AttackCost"));
		Assert.NotNull(DObstacles.getByName("TombStone"));
		Assert.NotNull(DExperienceLevels.getById(2));
		Assert.NotNull(DNewbieGuides.getById(1));
		Assert.NotEmpty(DBillingPackages.getLstByChannel("none"));
	}
}
