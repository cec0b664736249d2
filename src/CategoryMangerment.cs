using GameUI.SelectLevel;

/// <summary>
/// The level category being played. Its levels run from Id to Id + NumberLevel - 1, and
/// Resources holds a "level" + (level + 1) file for each.
/// </summary>
public class CategoryMangerment
{
    public static Category CurrentCategory = new Category { categoryName = "Campaign", catagoryID = 0, numberLevel = 10 };
}

/// <summary>
/// Level select shows LevelsInPage levels on each page.
/// </summary>
public class CaculatorPage
{
    public const int LevelsInPage = 10;

    /// <summary>
    /// The page, counted from 1, of a level counted from 1 within its category.
    /// </summary>
    public static int CaculatorPageFromLevelNumber(int levelNumber)
    {
        return (levelNumber - 1) / LevelsInPage + 1;
    }
}
