/*
 * Two map sizes, Small and Big, with implicit values 0 and 1.
 */
namespace ET
{
    public enum EMapSize
    {
        Small,
        Big,
    }
}
