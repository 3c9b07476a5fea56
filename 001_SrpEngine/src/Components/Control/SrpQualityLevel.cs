/*
 * Quality tiers for control code, from Perfect at 0 through Low at 3.
 */
namespace SrpEngine.Components.Control
{
    public enum SrpQualityLevel
    {
        Perfect,
        Good,
        Normal,
        Low,
    }
}
