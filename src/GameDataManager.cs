/*
 * Holds the one MonkeyPlayerData that Program reads the role's id and name from.
 */
using Assets.MonkeyScript;

public class GameDataManager
{
    public MonkeyPlayerData MActorData = new MonkeyPlayerData();
}
