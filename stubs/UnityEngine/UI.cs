// Stand-in for Unity's UnityEngine.UI.
namespace UnityEngine.UI;

public class Text : Behaviour
{
	public string text;
}
