/*
 * The four suits of the Spanish deck that every card belongs to.
 */
namespace AlreNix
{
    public enum Palo
    {
        Oros,
        Copas,
        Espadas,
        Bastos
    }
}
