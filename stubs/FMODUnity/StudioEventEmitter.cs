// Stand-in for FMOD for Unity's event emitter: its event plays from the start, and stopping it prints
// once.
using UnityEngine;

namespace FMODUnity
{
    public class StudioEventEmitter : MonoBehaviour
    {
        bool playing = true;

        public void Stop()
        {
            if (playing)
            {
                Engine.Show(name + " stopped");
            }
            playing = false;
        }
    }
}
