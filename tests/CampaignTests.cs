/*
 * Drives the campaign through the game's own events and home-screen buttons, and checks each
 * level's board against its text file: the count of '4' cells in the rows after the first two
 * lines, plus eight, must equal the Brick objects in the scene. The second test wins the levels in
 * order by firing NextLevel, and it watches the saved unlock count and which level buttons can be
 * clicked, with level 11 wrapping back to board 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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

    [Fact]
    public void WonLevelsUnlockTheNextButtonAndTheLastWrapsToTheFirst()
    {
        Game.Campaign(1);
        Assert.Equal(new[] { true, false }, Unlocked(2));
        for (int level = 2; level <= 11; level++)
        {
            PlayerController old = Scenes.Find<PlayerController>();
            // A nonzero enemy count is set before advancing, so the later check that it reads 0
            // shows the new level reset it.
            GameData.Instate.NumbersEnemy = 7;
            EventHandler.Instance.NextLevel.Send();
            Assert.True(Scenes.Until(() => Scenes.Find<PlayerController>() != null && Scenes.Find<PlayerController>() != old));
            Scenes.Frames(2);
            // Boards wrap after ten: level 11 gives (11 - 1) % 10 + 1 = 1, and nameLevel is one
            // less, 0.
            int number = (level - 1) % 10 + 1;
            Assert.Equal(number - 1, LoadScene.nameLevel);
            Assert.Equal(0, GameData.Instate.NumbersEnemy);
            int bricks = System.IO.File.ReadAllLines("Resources/level" + number + ".txt").Skip(2).Sum(r => r.Count(c => c == '4'));
            Assert.Equal(bricks + 8, EngineHost.FindAll<Brick>().Count);
            // The saved unlock count is level - 1, and it stays at 9 when level 11 wraps back to
            // board 1.
            Assert.Equal(level == 11 ? 9 : level - 1, PlayerPrefs.GetInt("LevelMaxUnlockCategory0"));
            if (level == 2)
            {
                Assert.Equal(new[] { true, true, false }, Unlocked(3));
            }
        }
        Assert.True(Unlocked(10).All(b => b));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>Back to the menu, the campaign panel: whether the first buttons can be clicked; then level 1 again.</summary>
    static bool[] Unlocked(int buttons)
    {
        EventHandler.Instance.BackToMenu.Send();
        Scenes.Until(() => SceneManager.GetActiveScene().name == "HomeScreen" && Scenes.Find<MultiplayerCanvasUI>() != null);
        Scenes.Frames(2);
        Scenes.Find<MultiplayerCanvasUI>().OnClickPlayCampaign();
        Scenes.Frames(2);
        bool[] open = Enumerable.Range(1, buttons).Select(i => Scenes.Find<Button>("Level" + i).interactable).ToArray();
        // This reloads the level that was playing, since nameLevel + 1 names its button (after
        // level 2, nameLevel 1 clicks Level2), so the caller's next NextLevel has a
        // PlayerController to replace.
        Scenes.Find<LoadScene>("Level" + (LoadScene.nameLevel + 1)).ClickLoadGame();
        Scenes.Until(() => Scenes.Find<PlayerController>() != null);
        Scenes.Frames(2);
        return open;
    }
}
