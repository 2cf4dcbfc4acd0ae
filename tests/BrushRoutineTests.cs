using System;
using System.IO;
using App.Resources;
using Xunit;

/// <summary>
/// The joins between drawCard and mouseBrush: which behaviour hosts the brush's routines, and the
/// unite flags that both read.
/// </summary>
public class BrushRoutineTests
{
    [Fact]
    public void PaintingAfterNextTurnKeepsTheTilesAndSpendsPowerOnce()
    {
        TilemapManager tileMan = Play.Founded();
        Play.SelectAndDraw(3, 2, "next_turn");
        Play.Do("call drawCard.ApplyCardEffect", "type TilemapManager.cityInput Capital", "call TilemapManager.NameCity", "call drawCard.ApplyCardEffect");
        Play.SelectAndDraw(3, 2, "brush_think");

        Play.Do("key Alpha1", "mouse 7 0", "down 0");
        float power = Play.Find<mouseBrush>().colorPower;
        Play.Do("wait 3", "up 0");
        Assert.Equal(1, tileMan.tileDataDict[Play.Cell(7, 0)].kingdomIndex);
        Assert.Equal(power, Play.Find<mouseBrush>().colorPower);
    }

    [Fact]
    public void RightClickWhileUnitingKeepsTheSelectedNation()
    {
        Play.TwoNations();
        Play.SelectAndDraw(7, 4, "pick_ally");
        Play.Do("mouse 3 2", "down 1", "up 1");
        Assert.Equal(2, Play.Find<mouseBrush>().selectedNation);
    }

    [Fact]
    public void AfterAUniteReapplyingPickAllyHidesTheUniteButton()
    {
        Play.TwoNations();
        Play.SelectAndDraw(7, 4, "pick_ally");
        Play.Do("mouse 3 2", "down 0", "up 0", "call mouseBrush.uniteNations", "call drawCard.ApplyCardEffect");
        Assert.False(Play.Find<mouseBrush>().uniteButton.activeSelf);

        // Once the next card is drawn, no pick routine from pick_ally is left printing its line.
        Play.Do("mouse 3 2", "down 0", "up 0", "call mouseBrush.uniteNations");
        Play.SelectAndDraw(3, 2, "brush_think");
        TextWriter log = Console.Error;
        StringWriter frame = new StringWriter();
        Console.SetError(frame);
        Play.Do("wait 1");
        Console.SetError(log);
        Assert.DoesNotContain(StringTable.CachedText786(), frame.ToString());
    }
}
