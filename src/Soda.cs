/*
 * Sets the Image on this object to the soda sprite of whichever food manager is present, each time
 * the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Soda : MonoBehaviour
{
    private Image imageSoda;
    /// <summary>
    /// Managers are tested in a fixed order, and only the first one found supplies the sprite. If
    /// none is found, the Image keeps the sprite it already had.
    /// </summary>
    private void OnEnable()
    {
        imageSoda = gameObject.GetComponent<Image>();
        if (FoodManage1.instance)
        {
            imageSoda.sprite = FoodManage1.instance.imgSoda1;
        }
        else if(FoodManage2.instance)
        {
            imageSoda.sprite = FoodManage2.instance.coffe1;
        }
        else if (FoodManage4.instance)
        {
            // This sprite is fetched by the key "tea" together with GameSetting.TeaUp instead of
            // being read from a stored field.
            imageSoda.sprite = FoodManage4.instance.GetSPriteAtlas("tea", GameSetting.TeaUp);
        }
        else if (FoodManager5.instance)
        {
            imageSoda.sprite = FoodManager5.instance.soda1;
        }
        else if (FoodManager6.instance)
        {
            imageSoda.sprite = FoodManager6.instance._soda;
        }
        else if (FoodManager7.intance)
        {
            imageSoda.sprite = FoodManager7.intance.soda1;
        }
    }
    private void Start()
    {
        

    }
}
