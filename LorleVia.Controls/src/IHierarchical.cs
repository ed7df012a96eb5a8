/*
 * Declares one callback that receives the HierarchicalComboBoxItem the mouse entered.
 */
namespace LorleVia.Controls
{
    public interface IHierarchical
    {

        #region Methods

        void NotifyMouseEnter(HierarchicalComboBoxItem item);

        #endregion

    }
}
