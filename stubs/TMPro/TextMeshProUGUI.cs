// Stand-in for TextMeshPro's UI text: printed when its text changes and when shown or hidden.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        string current;

        internal override string shows => "text";

        public string text
        {
            get => current;
            set => current = Engine.Text(this, current, value);
        }
    }
}
