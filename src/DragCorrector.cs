/*
 * Scales the EventSystem drag threshold with screen density.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragCorrector : MonoBehaviour
{
	public int dragTH;
	public int baseTH = 6;
	public int basePPI = 210;

	void Start () 
	{

		// Integer math: at 420 dpi, 6 * 420 / 210 = 12 pixels.
		dragTH = baseTH * (int)Screen.dpi / basePPI;

		EventSystem es = GetComponent<EventSystem>();
		if(es) {
			es.pixelDragThreshold = dragTH;
		}

	}


}
