namespace Quatemex.Services
{
    /// <summary>
    /// Marks a class as a service.
    /// </summary>
    public interface IService
    {
    }
}
