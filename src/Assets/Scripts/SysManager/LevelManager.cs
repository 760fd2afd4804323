/*
 * Splits the 24 levels into pages of 8 and builds fresh Level objects for a page on demand. It
 * remembers the last page returned so that the previous and next calls step from it. SetLevel
 * stores a level as the player's current one only if it exists and is unlocked.
 */
using System.Collections.Generic;

public class LevelManager : Single<LevelManager>
{
    const int LevelCount = 24;
    const int PageSize = 8;
    int page;

    List<Level> Page(int p)
    {
        // Pages 0 to 2 exist; asking past either end gives null and leaves the remembered page
        // unchanged.
        if (p < 0 || p * PageSize >= LevelCount)
        {
            return null;
        }
        page = p;
        List<Level> list = new List<Level>();
        for (int i = 1; i <= PageSize; i++)
        {
            list.Add(new Level(p * PageSize + i));
        }
        return list;
    }

    public List<Level> PageLevels()
    {
        // Current level 9, for example, gives (9-1)/8 = page 1, levels 9 to 16.
        return Page((PlayerManager.Instance.player.curLevel - 1) / PageSize);
    }

    public List<Level> PrePageLevels()
    {
        return Page(page - 1);
    }

    public List<Level> NextPageLevels()
    {
        return Page(page + 1);
    }

    public bool SetLevel(int lev)
    {
        // 0 is accepted without changing the current level.
        if (lev == 0)
        {
            return true;
        }
        if (lev > LevelCount || new Level(lev).Lock)
        {
            return false;
        }
        PlayerManager.Instance.player.curLevel = lev;
        return true;
    }
}
