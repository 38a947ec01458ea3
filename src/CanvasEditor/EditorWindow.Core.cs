namespace CanvasEditor
{
    internal partial class EditorWindow
    {
    }
}
