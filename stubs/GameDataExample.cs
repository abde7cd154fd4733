// Stand-in for GameDataExample, the store's record of purchases. Nothing is bought here: the boost
// stays unpaid unless a test's own call sets it.
public static class GameDataExample
{
    public static bool IsBoostPurchased;
}
