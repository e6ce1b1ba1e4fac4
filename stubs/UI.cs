// A plain stand-in for Unity, not Unity: see UnityEngine.cs.
namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}
