// Stand-in for UnityEngine.Rendering: SortingGroup keeps the sorting layer name the windows give their sprites.
namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour { public string sortingLayerName; }
}
