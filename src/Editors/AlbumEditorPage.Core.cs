namespace Editors
{
    internal partial class AlbumEditorPage
    {
    }
}
