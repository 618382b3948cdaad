/*
 * Names where assets are loaded from: the project or a bundle.
 */
namespace Dalvovo
{
    public enum LoadAssetsFrom
    {
        PROJECT,
        BUNDLE
    }
}
