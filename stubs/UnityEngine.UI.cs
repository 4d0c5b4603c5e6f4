// Stand-in for UnityEngine.UI, Unity's UI module: the Text and Button members the scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }

    public class Button : Behaviour { }
}
