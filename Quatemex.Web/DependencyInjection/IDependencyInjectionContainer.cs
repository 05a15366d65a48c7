namespace Quatemex.DependencyInjection
{
    /// <summary>
    /// The application's container, handed in by the caller.
    /// </summary>
    public interface IDependencyInjectionContainer
    {
        T Resolve<T>();
    }
}
