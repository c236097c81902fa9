using UnityEngine;

[ExecuteInEditMode]
public class CollisionCaster : MonoBehaviour
{
    //Debugging settings
    [HeaderAttribute("Debug Settings")]
    public Color raycastColor;

    public Color raycastColorComplete;

    //detection settings
    [HeaderAttribute("Detection Settings")]
    public float raycastDistance;

    public LayerMask pearLayer;
    public LayerMask pearSkinLayer;


    [HeaderAttribute("Detection Point settings")]
    public int index;

    [HeaderAttribute("Cached Results")]
    private RaycastHit hit;
    private bool isConnected;
    private bool isSkinConnected;

    //propertys
    //used to get connection result
    public bool IsConnected => isConnected;

    public bool IsSkinConnected => isSkinConnected;


    void Update()
    {//preform a raycast to gater gather results
        if (Physics.Raycast(transform.position, transform.forward, out hit, raycastDistance, pearLayer))//if contact the pear layer
        {
            if (hit.transform.root != transform.root)//if the collisions is not its self
            {
                isConnected = true;//set is connected to true
                Debug.DrawLine(transform.position, transform.position + transform.forward * raycastDistance, raycastColorComplete);
            }
            else
            {
                isConnected = false;//its own half is in the way
            }
        }
        else
        {
            isConnected = false;//set is connected to false
            Debug.DrawLine(transform.position, transform.position + transform.forward * raycastDistance, raycastColor);
        }
        if (Physics.Raycast(transform.position, transform.forward, out hit, raycastDistance, pearSkinLayer))//if contact the pear skin layer
        {
            if (hit.transform.root != transform.root)//if the collisions is not its self
            {
                isSkinConnected = true;//set skin is connected to true
            }
            else
            {
                isSkinConnected = false;
            }
        }
        else//else
        {
            isSkinConnected = false;//set skin is conncected to false
        }
    }
}
