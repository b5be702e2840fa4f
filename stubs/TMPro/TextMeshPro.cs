// Stand-in for TextMeshPro (TMPro: TMP_Text, TextMeshPro, TextMeshProUGUI): state only, nothing is drawn.
namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        public float fontSize = 36f;
    }

    public class TextMeshPro : TMP_Text { }

    public class TextMeshProUGUI : TMP_Text { }
}
