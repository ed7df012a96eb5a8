namespace DevLib.WizardFramework
{
    /// <summary>The wizard that shows the pages.</summary>
    public interface IWizard
    {
    }
}
