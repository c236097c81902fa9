// Stand-in for the Visual Effect Graph's VisualEffect: keeps the vectors it is given, prints when played.
using System.Collections.Generic;

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        Dictionary<string, Vector3> vectors = new Dictionary<string, Vector3>();

        public void SetVector3(string name, Vector3 value)
        {
            vectors[name] = value;
        }

        public Vector3 GetVector3(string name)
        {
            return vectors.TryGetValue(name, out Vector3 value) ? value : Vector3.zero;
        }

        public void Play()
        {
            Engine.Log(this.name + " VFX played");
        }
    }
}
