/*
 * Declares a WidgetBase subclass that adds no members of its own.
 */
using UnityEngine;

namespace TypingPro
{
    public class WidgetPractice : WidgetBase
    {
    }
}
