using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    #region Singleton pattern
    private static GameManager _instance;
    public static GameManager Instance => _instance;
    private void Awake()
    {
        if(_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }
    #endregion
    //Master manager that holds context



    [HeaderAttribute("Default Pear Spawn Location")]
    public Transform[] pearSpawns;
    public GameObject pearPrefab;

    public AnimationCurve resetCurve;
    public float resetSpeed;

    public bool syncedTime;

    //new pear animation
    public AnimationCurve movementCurveInwards;
    public AnimationCurve movementCurveOutwards;


    #region old Code

    [HeaderAttribute("Spin out settings")]
    public float maxSpinForce = 20;

    //game Settings
    public int playerCount = 2;

    //use packaging and charge settings

    //charge variables
    public float maxChargeTime = 5f;
    public float maxInMovementTime = 0.1f;
    public float maxOutMovementTime = 1f;

    public float minChargeMultiplier = 0.25f;
    public float maxWaitTimeInCentre = 1f;

    //spinoutdelay
    public float spinOutDelay = 10f;

    //rotation reset time
    public float returnSpinoutTime = 1f;

    public float maxSpeed = 100f;
    public float speed = 1.5f;

    #endregion

    //player data per level
    private struct LevelData
    {
        public float percentageCombined;
        public Transform[] pearParts;
        public LevelData(float Percent, Transform[] pears)
        {
            percentageCombined = Percent;
            pearParts = pears;
        }
    }

    //used to hold data
    List<LevelData> levelStats = new List<LevelData>();
    //is level active
    public bool isGameActive = true;

    //checkers
    public void SaveAndExitLevel()
    {
        if (isGameActive)//if game is active
        {
            //test debug line
            Debug.Log("ACTUALLY SAVED AND EXITED!!!!!!!!");
            isGameActive = false;//disable game
            SoundController.Instance.PlaySoundEffect(Vector3.zero, "Interaction", "Positive");//play sound effect;

            //destory all points and cache totals
            GameObject[] pears = GameObject.FindGameObjectsWithTag("Pear");
            PearController temp;
            List<Transform> PearPointList = new List<Transform>();
            float total = 0;
            float connectedPoints = 0;
            for (int i = 0; i < pears.Length; i++)
            {
                temp = pears[i].GetComponent<PearController>();
                total += temp.points.Length;//add to tital

                //add final pear model
                PearPointList.Add(pears[i].transform);
                
                //count connected points
                for (int j = 0; j < temp.points.Length; j++)
                {
                    if(temp.points[j].IsConnected)
                    {
                        connectedPoints++;
                        //hide the connected point
                        temp.points[j].gameObject.SetActive(false);
                    }
                }
                //delete it
                Destroy(pears[i]);
            }
            AddRepearedStat(connectedPoints/total * 100f, PearPointList.ToArray());

            //upon complettation of one level move to next level
            StartNewLevel();
        }
        
    }

    IEnumerator PearOutroAnimation(GameObject go)//animate pear outbro animation
    {
        float time = 2f;
        float elapsedTime = 0;

        while(elapsedTime < time)//for 2 seconds
        {
            go.transform.rotation = Quaternion.Euler(Vector3.Slerp(Vector3.zero, go.transform.position + new Vector3(0,365,0),elapsedTime / time));// lerp rotation
            go.transform.position = Vector3.Lerp(go.transform.position, go.transform.position + new Vector3(0,-0.4f,0), elapsedTime / time);// and lerp position at same time
            elapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        Destroy(go);//destroy the completed model
        
    }

    void AddRepearedStat(float percentage, Transform[] pearParts)
    {
        //add culminative percentage to the list
        levelStats.Add(new LevelData(percentage, pearParts));
    }

    //reseter
    public void StartNewLevel()//reset level 
    {
        //destroy existing pear
        foreach(GameObject i in GameObject.FindGameObjectsWithTag("Pear"))
        {
            Destroy(i);
        }
        //spawn pear at each spawn point
        for (int i = 0; i < pearSpawns.Length; i++)
        {
            Debug.Log("Spawned a new pear : " + i);
            //spawn the pear
            GameObject pear = Instantiate(pearPrefab, pearSpawns[i].position, Quaternion.identity);
            //set its controller
            pear.GetComponent<PearController>().controllerIndex = i;
        }
        
        Debug.Log("NEW GAME HAS STARTED!");
        isGameActive = true;// restart the game;
        
    }

    //summary
    //calculate sum total percentage
    public float GetScore()//gets the score at the end of each level
    {
        float t = 0;
        for (int i = 0; i < levelStats.Count; i++)
        {
            t+= levelStats[i].percentageCombined;
        }
        return t;
    }
}
