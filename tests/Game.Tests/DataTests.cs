/*
 * Loads the shipped data tables through GDSMgr's init stages, run to their end on the test thread,
 * and checks sample values; it also checks how CSVParser splits rows, structs and fields.
 */
using System;
using System.Collections;
using System.IO;
using GDSKit;
using Xunit;

public class DataTests
{
    /// <summary>
    /// Steps the coroutine to its end on the calling thread; yielded values are ignored, so any
    /// wait they ask for is skipped.
    /// </summary>
    static void Drain(IEnumerator routine)
    {
        while (routine.MoveNext())
        {
        }
    }

    [Fact]
    public void ShippedTablesLoadThroughGDSMgr()
    {
        // No copies in persistent storage: the packaged files under StreamingAssets are read.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH")))
        {
            // Set only when unset, so a path the runner gives is kept.
            Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH",
                Path.Combine(Path.GetTempPath(), "game-data-tests-" + Guid.NewGuid().ToString("N")));
        }

        // The three stages run in this order: start, data, finish.
        var mgr = new GDSMgr();
        Drain(mgr.StartInit());
        Drain(mgr.InitGDSData());
        Drain(mgr.FinishInit());

        Assert.False(mgr.IsDataCorrupted);
        Assert.Equal("10", parameter.GetInstance("max_timeout").parameter_value);
        city_building farm = mgr.Getcity_building("farm", 1);
        Assert.Equal(3, farm.building_type);
        Assert.Equal("fortress", farm.need_building[0].name);
        Assert.Equal(1, farm.need_building[0].lv);
        Assert.NotNull(mgr.Getbuilding_wall(1));
        // The black market's tab opens at the level its mediator and PlayerItemProxy require.
        Assert.Equal(10, mgr.Getfunction_unlock("mystery_shop").player_level);
    }

    [Fact]
    public void CellsSplitIntoStructsAndFields()
    {
        // Of the four lines, the test expects only the data row back: the header and blank lines
        // are dropped, and the quoted "a,b" stays one cell.
        var rows = CSVParser.ParseRows("name,list\n\"a,b\",x|1;y|2\n\n");

        Assert.Single(rows);
        Assert.Equal("a,b", rows[0][0]);
        // "x|1;y|2" splits on ';' into two elements, and the second splits on '|' into "y" and
        // "2".
        string[] elements = CSVParser.GetAsStructArray(rows[0][1]);
        Assert.Equal(2, elements.Length);
        Assert.Equal(new[] { "y", "2" }, CSVParser.GetAsMetaArray(elements[1]));
        // An empty cell gives no elements and reads as int 0.
        Assert.Empty(CSVParser.GetAsStructArray(""));
        Assert.Equal(0, CSVParser.GetAsInt(""));
    }
}
