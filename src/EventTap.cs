/*
 * Sets the shared timecount on TapMenu.intance to zero whenever this object's collider is clicked.
 */
using UnityEngine;

public class EventTap : MonoBehaviour
{
    void Start()
    {
        
    }
    private void OnMouseDown()
    {
        // TapMenu.intance must be assigned before the first click.
        TapMenu.intance.timecount = 0;
    }
}
