/*
 * Names two placement targets, Parent and ParentContainer, with no logic.
 */
namespace LorleVia.Controls
{
    public enum PlacementTargetOption
    {
        Parent,
        ParentContainer
    }
}
