/*
 * Stops the title-screen FMOD emitter and clears isPlaying whenever the assigned scene manager
 * reports the "Game" scene.
 */
using UnityEngine;

public class TitlescreenMusicController : MonoBehaviour
{
    public FMODUnity.StudioEventEmitter titlescreenMusic;
    public SceneManager SceneManager;
    public bool isPlaying = true;
    
    void Update()
    {
        // This runs every frame, so Stop is called again on each frame while the scene stays
        // "Game".
        if (SceneManager.currentScene == "Game")
        {
            titlescreenMusic.Stop();
            isPlaying = false;
        }
    }

}
