/// <summary>
/// Holds the player data; GetCoins spends n only if the balance covers it, returning whether it
/// did.
/// </summary>
public class PlayerManager : Single<PlayerManager>
{
    public Player player = new Player();

    public void AddCoins(int n)
    {
        player.coins += n;
    }

    public bool GetCoins(int n)
    {
        if (player.coins < n)
        {
            return false;
        }
        player.coins -= n;
        return true;
    }
}
