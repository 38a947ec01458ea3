namespace Packaging
{
    internal class PackageManifest
    {
    }
}
