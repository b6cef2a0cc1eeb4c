// Stand-in for the plug-in framework (RemObjects.Hydra): the cross-platform interfaces between the
// native host and a managed plug-in.
namespace RemObjects.Hydra.CrossPlatform
{
    /// <summary>The host object a plug-in is given; the host also answers the HydraCommon interfaces.</summary>
    public interface IHYCrossPlatformHost
    {
    }

    public interface IHYCrossPlatformInterface
    {
        IHYCrossPlatformHost Host { get; }
    }
}
