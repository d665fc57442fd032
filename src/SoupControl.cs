/*
 * On every enable, shows the first soup sprite at level 1 and gives the draggable food id 33.
 */
using DG.Tweening;
using UnityEngine;

public class SoupControl : MonoBehaviour
{
    public int index;
    [SerializeField] private UnityEngine.UI.Image imageSoup;

    private void OnEnable()
    {
        imageSoup.sprite = FoodManage4.instance.GetSPriteAtlas("soup-1", 1);
        gameObject.GetComponent<DragOderFood4>().idFood = 33;
    }
}
