/*
 * Checks what a first start builds from the tables and writes to the save folder, that edited
 * values come back on the next start, how single rows parse, and that tables keep empty last cells
 * and ignore the culture's decimal separator.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class StartTests
{
    [Fact]
    public void FirstStartLoadsTablesCreatesSavesAndShowsHome()
    {
        string save = Play.Start();
        GameData data = GameData.Instance;
        // Each public GameData field ending in List must be nonempty and have a Dictionary field
        // of the same stem with equal count; a missing partner makes GetField return null and the
        // test throw.
        foreach (var field in typeof(GameData).GetFields().Where(f => f.Name.EndsWith("List")))
        {
            var list = (IList)field.GetValue(data);
            var dictionary = (IDictionary)typeof(GameData).GetField(field.Name.Replace("List", "Dictionary")).GetValue(data);
            Assert.True(list.Count > 0 && dictionary.Count == list.Count, field.Name);
        }
        // Save files are named by kind and id: one profile, one file per item row and per stage
        // row.
        Assert.True(File.Exists(Path.Combine(save, "Profile_0")));
        Assert.All(data.itemDataList, item => Assert.True(File.Exists(Path.Combine(save, "ItemData_" + item.Id))));
        Assert.All(data.stageDataList, stage => Assert.True(File.Exists(Path.Combine(save, "StageData_" + stage.Id))));
        Assert.True(ZendaRaData.Instance != null && StrategyGameData.Instance != null);
        Assert.Equal("500", Play.Find("GoldPanel/GoldText").GetComponent<Text>().text);
    }

    [Fact]
    public void SavedProfileItemAndStageComeBackOnNextStart()
    {
        // The test calls no save itself, so these edits must already be on disk when the restart
        // reads them.
        string save = Play.Start();
        GameData.Instance.profileList[0].Gold = 1234;
        GameData.Instance.itemDataDictionary["100001"].IsUnlock = true;
        GameData.Instance.stageDataDictionary["101"].IsAds = 0;

        Play.Start(save);
        Assert.Equal(1234, GameData.Instance.profileList[0].Gold);
        Assert.True(GameData.Instance.itemDataDictionary["100001"].IsUnlock);
        Assert.Equal(0, GameData.Instance.stageDataDictionary["101"].IsAds);
        Assert.Equal("1234", Play.Find("GoldPanel/GoldText").GetComponent<Text>().text);
    }

    [Fact]
    public void RowRules()
    {
        Play.Start();
        // Enum columns are read as a float, then cut to an int.
        Assert.Equal(ItemType.Character, new ItemData("9\tx\t1.0\t0\t0\t0\tr\t0").ItemObjectType);
        Assert.Equal(SpecialPropertyType.Music, new SpecialPropertyData("9\tx\t9.0\tBossOne").Type);
        Assert.Equal(ZendaRaObjectType.Gold, new IapProduct("9\tkey\t0.99\t$0.99\t1.0\t1000").ObjectType);
        // Any unlock flag but "0" unlocks; once saved, the saved flag wins over the table's.
        Assert.False(new ItemData("7\tx\t0\t0\t0\t0\tr\t0").IsUnlock);
        Assert.True(new ItemData("8\tx\t0\t2\t0\t0\tr\t0").IsUnlock);
        // A repeated id shares its save: the later row takes the first row's flag, not its own.
        Assert.False(new ItemData("7\ty\t0\t1\t0\t0\tr\t0").IsUnlock);
    }

    [Fact]
    public void TablesKeepEmptyLastCellsAndReadDecimalPointsInAnyLocale()
    {
        // The row is appended to the table copy in the test output, which the finally block
        // restores.
        string table = Path.Combine(AppContext.BaseDirectory, "Resources", "GameData", "TableData", "ItemData.txt");
        string text = File.ReadAllText(table);
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            // The new row ends in two tabs, so its last two cells are empty and must still be
            // kept.
            File.WriteAllText(table, text + "100020\tSpare\t1\t0\t0\t0\t\t\n");
            // German culture writes decimals with a comma, so 0.5 in the tables reads right only
            // if parsing ignores the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Play.Start();
            Assert.Equal("", GameData.Instance.itemDataDictionary["100020"].Skin);
            Assert.Equal(0.5f, GameData.Instance.monsterDataDictionary["100"].DelayTimePerWave);
            Assert.Equal(0.5f, GameData.Instance.specialPropertyDataDictionary["2"].GetFloat());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            File.WriteAllText(table, text);
        }
    }
}
