/*
 * Drives an Image fill toward the summed level score as a fraction of the maximum, 100 per pear.
 * Each frame it shows GameManager's raw score as text and raises fill by fillRate toward the
 * target.
 */
using UnityEngine;
using UnityEngine.UI;

public class Percentage : MonoBehaviour
{
    public float numberOfPears = 3;
    public float playerScore;
    private float totalPossibleScore = 0;
    public float percentage;
    public float fill;
    public float fillRate = 0.04f;
    public TextMesh percentText;

    void Start()
    {   
        totalPossibleScore = numberOfPears * 100f;
    }

    void Update()
    {
        playerScore = GameManager.Instance.GetScore();
        percentage = playerScore / totalPossibleScore;
        GetComponent<Image>().fillAmount = fill;
        percentText.text = playerScore.ToString();
        // Fill rises gradually but drops at once. With rate 0.04 and target 0.5, it passes 0.48 to
        // 0.52, then snaps to 0.5 the next frame.
        if (fill < percentage)
        {
            fill += fillRate;
        }
        else if (fill > percentage) 
        {
            fill = percentage;
        }
        
    }
}
