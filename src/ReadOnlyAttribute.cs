using UnityEngine;

namespace TypingPro
{
    //Inspector 中只读显示的字段
    public class ReadOnlyAttribute : PropertyAttribute { }
}
