// Stand-in for Unity UI's Image: printed when shown or hidden, and its fill to a tenth.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;

        internal override string shows => "image";

        public float fillAmount
        {
            get => fill;
            set
            {
                if (Engine.Tenth(value) != Engine.Tenth(fill))
                {
                    Engine.Show(name + " fill " + Engine.Tenth(value));
                }
                fill = value;
            }
        }
    }
}
