/*
 * Enumerates four selection modes, from Add through SelectILanguage.
 */
namespace Languages
{
    enum SelectionMode
    {
        Add,
        Remove,
        Select,
        SelectILanguage
    }
}
