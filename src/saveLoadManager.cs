// The player's gold, static so that it is kept across scenes.
public static class saveLoadManager
{
    public static int gold;
}
