namespace DevLib.Services
{
    public interface IResourceManager
    {
    }

    public class ResourceManager : IResourceManager
    {
    }
}
