/*
 * An enum of game states, whose one value here is Repartiendo.
 */
namespace AlreNix
{
    public enum Estado
    {
        Repartiendo
    }
}
