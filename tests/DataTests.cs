/*
 * Checks profile-prefixed settings, perks stored as ints, and achievements saved to and loaded
 * from PlayerPrefs. Before every test Scene.New empties the level and all settings and selects the
 * default profile, so each test sees only what it sets. Achievement tests build an asset list with
 * Asset and read the saved data back through Loaded, whose asset holds a different list, so the
 * results show whether the saved data or the asset wins. The one file on disk, PlayerPrefs.json,
 * is deleted and rewritten by a single test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this reset runs before every test.
	/// </summary>
	public DataTests() { Scene.New(); }

	[Fact]
	public void SettingsAreKeptPerProfile()
	{
		TPlayerPrefs.SetInt("score", 5);
		// The profile prefix is joined straight onto the key, with no separator of its own.
		Assert.Equal(5, PlayerPrefs.GetInt("DEFAULT_DB=score"));
		TPlayerPrefs.SetDataBase("player2=");
		// Under the new profile "score" is missing, so the given default 7 comes back.
		Assert.Equal(7, TPlayerPrefs.GetInt("score", 7));
		TPlayerPrefs.SetFloat("speed", 1.5f);
		TPlayerPrefs.SetString("name", "ann");
		Assert.Equal(1.5f, TPlayerPrefs.GetFloat("speed"));
		Assert.Equal("ann", TPlayerPrefs.GetString("name"));
		TPlayerPrefs.SetDefaultDataBase();
		Assert.Equal(5, TPlayerPrefs.GetInt("score"));
		// "name" was written only under the player2= profile.
		Assert.False(TPlayerPrefs.HasKey("name"));
		string saved = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
		// The file is deleted first so the check can only pass on what this Save writes.
		File.Delete(saved);
		TPlayerPrefs.Save();
		Assert.Contains("player2=name", File.ReadAllText(saved));
		// The key belongs to the other profile and still goes, so DeleteAll clears every profile,
		// not just the current one.
		TPlayerPrefs.DeleteAll();
		Assert.False(PlayerPrefs.HasKey("player2=name"));
	}

	[Fact]
	public void MissingSettingsGiveTheirDefault()
	{
		PlayerPrefs.SetFloat("speed", 1.5f);
		PlayerPrefs.SetString("name", "ann");
		// These keys were set without a profile prefix, so under "DEFAULT_DB=" they count as
		// missing and the defaults return.
		Assert.Equal(2.5f, TPlayerPrefs.GetFloat("speed", 2.5f));
		Assert.Equal("bob", TPlayerPrefs.GetString("name", "bob"));
	}

	[Fact]
	public void PerksAreStoredAsInts()
	{
		UserData.adsRemoved = true;
		UserData.invulnerable = false;
		UserData.extraLifes = true;
		// The -1 default would show through for any key the setters did not write.
		Assert.Equal(new[] { 1, 0, 1 }, new[] { "ads_removed", "invulnerable", "extra_lifes" }.Select(k => PlayerPrefs.GetInt(k, -1)));
		Assert.Equal(new[] { true, false, true }, new[] { UserData.adsRemoved, UserData.invulnerable, UserData.extraLifes });
	}

	[Fact]
	public void OnlyOneReadsAsAPerk()
	{
		// Neither 2 nor -1 reads as true, and extra_lifes is missing and reads false.
		PlayerPrefs.SetInt("ads_removed", 2);
		PlayerPrefs.SetInt("invulnerable", -1);
		Assert.False(UserData.adsRemoved);
		Assert.False(UserData.invulnerable);
		Assert.False(UserData.extraLifes);
	}

	static TAchievement Ach(string key, TAchievement.ACHIVEMENT_TYPE type = TAchievement.ACHIVEMENT_TYPE.TINT)
	{
		// Every current value differs from its initial value and b_unlocked is set, so a reset is
		// visible: unlocked false, i 1, f 0.5, b false, the last because b_initial is left false.
		return new TAchievement { s_key_name = key, s_title = key + " title", ach_type = type, b_unlocked = true,
			f_initial = 0.5f, f_current = 1.5f, f_target = 2.5f, i_initial = 1, i_current = 2, i_target = 3, b_current = true, b_target = true };
	}

	// As the asset holds it.
	static _achievements_data Asset(params TAchievement[] achievements)
	{
		return new _achievements_data { list_achievements = achievements.ToList() };
	}

	static _achievements_data Loaded()
	{
		// When nothing is saved, "asset only" comes back reset. Otherwise the saved list replaces
		// it.
		_achievements_data data = Asset(Ach("asset only"));
		data.LoadFromXML();
		return data;
	}

	[Fact]
	public void AchievementsAreSavedAndLoadedBackByKey()
	{
		_achievements_data data = Asset();
		Assert.True(data.AddAchievement(Ach("win")));
		data.GetByKey("win").i_current = 3;
		Assert.True(data.AddAchievement(Ach("drift", TAchievement.ACHIVEMENT_TYPE.TFLOAT)));
		Assert.False(data.AddAchievement(Ach("win")));
		Assert.Null(data.GetByKey("jump"));
		Assert.False(data.HayKey("jump"));
		_achievements_data loaded = Loaded();
		// "drift" comes first even though "win" was added first.
		Assert.Equal(new[] { "drift", "win" }, loaded.list_achievements.Select(a => a.s_key_name));
		Assert.Equal(3, loaded.GetByKey("win").i_current);
		Assert.Equal("drift title", loaded.GetByKey("drift").s_title);
		Assert.Equal(TAchievement.ACHIVEMENT_TYPE.TFLOAT, loaded.GetByKey("drift").ach_type);
	}

	[Fact]
	public void FirstLoadSavesTheAssetListReset()
	{
		_achievements_data data = Loaded();
		TAchievement ach = Assert.Single(data.list_achievements);
		Assert.Equal(new object[] { false, 1, 0.5f, false }, new object[] { ach.b_unlocked, ach.i_current, ach.f_current, ach.b_current });
		// The first load writes the reset asset list under this key.
		Assert.True(PlayerPrefs.HasKey("TAchivementsSaveData"));
	}

	[Fact]
	public void ResetAllSavesTheInitialValues()
	{
		// ResetAll stores the reset values, so a later load returns them.
		Asset(Ach("win")).ResetAll();
		TAchievement ach = Loaded().GetByKey("win");
		Assert.Equal(new object[] { false, 1, 0.5f, false }, new object[] { ach.b_unlocked, ach.i_current, ach.f_current, ach.b_current });
	}

	[Fact]
	public void DeletedAchievementsStayDeleted()
	{
		_achievements_data data = Asset(Ach("win"), Ach("drift"));
		data.DeleteAch(data.GetByKey("win"));
		// Deleting one achievement already saves the shortened list.
		Assert.Equal("drift", Assert.Single(Loaded().list_achievements).s_key_name);
		data.DeleteAll();
		Assert.Empty(data.list_achievements);
		Assert.Empty(Loaded().list_achievements);
	}

	static string[] Values(TAchievement.ACHIVEMENT_TYPE type)
	{
		AchievementData view = new AchievementData(Ach("a", type));
		return new[] { view.InitialValue, view.CurrentValue, view.TargetValue };
	}

	[Fact]
	public void AchievementViewShowsTheValuesOfItsType()
	{
		// The floats are formatted with ToString so the expected strings follow the same culture
		// as the view.
		Assert.Equal(new[] { 0.5f.ToString(), 1.5f.ToString(), 2.5f.ToString() }, Values(TAchievement.ACHIVEMENT_TYPE.TFLOAT));
		Assert.Equal(new[] { "1", "2", "3" }, Values(TAchievement.ACHIVEMENT_TYPE.TINT));
		Assert.Equal(new[] { "False", "True", "True" }, Values(TAchievement.ACHIVEMENT_TYPE.TBOOL));
	}
}
