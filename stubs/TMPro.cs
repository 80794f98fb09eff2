// Stand-in for the TextMeshPro package: a UI text that keeps its string and font size. Not its code.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text { get; set; } = "";
        public float fontSize { get; set; } = 36;
    }
}
