using System.Linq;
using UnityEngine;

public class CampaignTests
{
    [Fact]
    public void CampaignLevelStartsFromTheHomeScreenWithTheBoardOfItsFile()
    {
        PlayerController player = Game.Campaign(1);

        Assert.Equal("Level", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(new Vector2(0f, -6.5f), (Vector2)player.transform.position);
        string[] rows = System.IO.File.ReadAllLines("Resources/level1.txt").Skip(2).ToArray();
        int bricks = rows.Sum(r => r.Count(c => c == '4'));
        Assert.Equal(bricks + 8, EngineHost.FindAll<Brick>().Count);
        Assert.Empty(EngineHost.Exceptions);
    }
}
