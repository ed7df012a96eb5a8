/*
 * Declares a placement-target option enum and a mouse-enter notification interface for
 * hierarchical items.
 */
namespace LorleVia.Controls
{
  using System.Windows;
  using System.Windows.Controls;
	public enum PlacementTargetOption
	{
		Parent,
		ParentContainer
	}

  public interface IHierarchical
	{
    void NotifyMouseEnter(HierarchicalComboBoxItem item);
	}

  
}
