/*
 * Each frame, including in the editor, passes the world positions of the pear's first and last
 * points to the VFX graph as a line and draws that line in red. It plays the effect once when the
 * game stops.
 */
using UnityEngine;

[ExecuteInEditMode]

public class Splatter : MonoBehaviour
{
    public Vector3 lineStart;
    public Vector3 lineEnd;
    public Vector3 Direction;

    public int Force;
    public PearController pear;
    public UnityEngine.VFX.VisualEffect vfx;
    /// <summary>
    /// Starts true, so a game that is already inactive on the first frame still triggers one play.
    /// </summary>
    bool wasGameActive = true;
    
    void Start()
    {
    }

    void Update()
    {
        lineStart = pear.points[0].transform.position;
        lineEnd = pear.points[pear.points.Length - 1].transform.position;
        vfx.SetVector3("LineStart", lineStart);
        vfx.SetVector3("LineEnd", lineEnd);

        Debug.DrawLine(lineStart, lineEnd, Color.red);

        if (!GameManager.Instance.isGameActive && wasGameActive)//play once when the game stops
        {
            vfx.Play();
        }
        wasGameActive = GameManager.Instance.isGameActive;

    }
}
