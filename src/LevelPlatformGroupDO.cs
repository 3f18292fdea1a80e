/*
 * Holds one level's platform definitions and hands them out through a CardDeck. CreateShuffler
 * must run after every AddPlatform call, because GetNextPlatform reads the deck it creates and
 * that field is null until then.
 */
using System.Collections.Generic;

public class LevelPlatformGroupDO
{
    public string levelName = string.Empty;

    private List<PlatformDO> _platforms;
    private CardDeck<PlatformDO> _shuffler;

    /* constructor */
    public LevelPlatformGroupDO()
    {
        _platforms = new List<PlatformDO>();
    }

    public void AddPlatform(PlatformDO platform)
    {
        _platforms.Add(platform);
    }

    public List<PlatformDO> GetPlatforms()
    {
        return _platforms;
    }

    public void CreateShuffler()
    {
        _shuffler = new CardDeck<PlatformDO>(_platforms);
    }

    public PlatformDO GetNextPlatform()
    {
        return _shuffler.GetNext(true);
    }
}
