using UnityEngine;
using UnityEngine.EventSystems;

public class GoaldInfo : MonoBehaviour, IPointerDownHandler
{
    [SerializeField] GameObject InfoCurrent;// info current popup
    [SerializeField] GameObject InfoOther1; // Info other popup wand popup
    [SerializeField] GameObject InfoOther2; // Info other popup wand popup

    private void OnEnable()
    {
        InfoCurrent.SetActive(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        InfoOther1.SetActive(false); // tru hien thi wand popup
        InfoOther2.SetActive(false); // tru hien thi wand popup
        if (InfoCurrent.activeInHierarchy)
        {
            InfoCurrent.SetActive(false);
        }
        else
        {
            InfoCurrent.SetActive(true);
        }
    }
}
