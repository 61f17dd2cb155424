// Stand-in for the Easy Font asset-store text component: the label holds the text that was set.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string Text { get; set; }
}
