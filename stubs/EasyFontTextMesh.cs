// Stand-in for the EasyFontTextMesh text plug-in: keeps the text it is given.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class EasyFontTextMesh : MonoBehaviour
{
    public string Text = "";
}
