/*
 * Plays the reveal after a decoration is unlocked. An overlay fades in, a box shakes and opens, a
 * flash covers the screen, and then the slot image in UIDecorateControl fades in. OnEnable starts
 * the chain, OpenBox hands off to FadeOutImage, and FadeOutImage calls CheckTypeDecorate to pick
 * the target image. For the table slot, LoadImageTable first sets the sprite chosen in the active
 * restaurant. None of these tweens call SetUpdate, so they follow Time.timeScale.
 */
using DG.Tweening;
using GameSupport;
using UnityEngine;
using UnityEngine.UI;

public class OpenDecorateDone : MonoBehaviour
{
    public Decorate_Type _type_decorate;

    Vector2 _position_up_small = Vector3.zero;
    [SerializeField]
    private Image imgFadeIn;
    [SerializeField]
    private Image imgFadeOut;
    [SerializeField]
    private GameObject lightPoin;
    [SerializeField]
    private GameObject upPoinBig;
    [SerializeField]
    private GameObject upPoinSmall;
    [SerializeField]
    private GameObject boxBig;
    [SerializeField]
    private GameObject boxSmall;
    [SerializeField]
    private Sprite boxClose;
    [SerializeField]
    private Sprite boxOpen;
    /// <summary>
    /// imgActive is set by CheckTypeDecorate. indexItem is 0 for the counters and the machine, 1
    /// for the flower and 2 for the table.
    /// </summary>
    private Image imgActive;
    private int indexItem;



    private void OnEnable()
    {
        _position_up_small = Vector3.zero;
        // indexItem must be reset here because CheckTypeDecorate sets it only for the flower and
        // the table.
        indexItem = 0;
        upPoinBig.SetActive(false);
        upPoinSmall.SetActive(false);
        lightPoin.SetActive(true);
        boxSmall.GetComponent<Image>().sprite = boxClose;
        imgFadeIn.gameObject.SetActive(true);
        // Snaps the overlay to transparent, then fades it to 0.8 over 0.2 s. The box appears only
        // after that fade.
        imgFadeIn.DOFade(0, 0.01f);
        imgFadeIn.DOFade(.8f, .2f).OnComplete(delegate
        {
            boxBig.SetActive(true);
            OpenBox();
        });
    }

    private void FadeOutImage()
    {
        CheckTypeDecorate();
        imgFadeOut.DOFade(1, 0.01f);
        imgFadeOut.DOFade(1, .1f).OnComplete(delegate
        {
            boxBig.SetActive(false);
            lightPoin.SetActive(false);
            imgFadeIn.gameObject.SetActive(false);
            // The flower and table get the large burst in place. Other slots get the small burst,
            // moved onto the target image.
            if (indexItem >= 1)
            {
                upPoinBig.SetActive(true);
            }
            else
            {
                upPoinSmall.SetActive(true);
                upPoinSmall.transform.position = imgActive.transform.position;
            }
            if (indexItem == 2)
            {
                LoadImageTable();
            }
            // The target is made transparent before it is enabled, so it fades in over 0.3 s
            // instead of appearing at once.
            imgActive.DOFade(0, 0.01f).OnComplete(delegate
            {
                imgActive.enabled = true;
                imgActive.DOFade(1, 0.3f);
                SoundManager.instance.Sound_Buy_Decorate();
            });
            // The flash fades out over 2 s, and only then is the sequence disabled, ready for the
            // next OnEnable.
            imgFadeOut.DOFade(0, 2f).OnComplete(delegate
            {
                imgFadeOut.gameObject.SetActive(false);
                gameObject.SetActive(false);
            });
        });
    }

    private void CheckTypeDecorate()
    {
        switch (_type_decorate)
        {
            case Decorate_Type.LeftCounter:
                imgActive = UIDecorateControl.instace._leftCounter;
                imgActive.transform.position = UIDecorateControl.instace._leftCounter.transform.position;
                break;
            case Decorate_Type.RightCounter:
                imgActive = UIDecorateControl.instace._rightCounter;
                imgActive.transform.position = UIDecorateControl.instace._rightCounter.transform.position;
                break;
            case Decorate_Type.Machine:
                imgActive = UIDecorateControl.instace._machine;
                imgActive.transform.position = UIDecorateControl.instace._machine.transform.position;
                break;
            case Decorate_Type.Flower:
                imgActive = UIDecorateControl.instace._flower;
                indexItem = 1;
                break;
            case Decorate_Type.Table:
                imgActive = UIDecorateControl.instace._table;
                indexItem = 2;
                break;
        }
    }

    /// <summary>
    /// Uses the first live manager in a fixed order. The sprite name is that restaurant's table
    /// name plus its chosen index, e.g. table2, looked up in its own dictionary. With no live
    /// manager the sprite is left unchanged.
    /// </summary>
    private void LoadImageTable()
    {
        string nameKey = string.Empty;
        if (FoodManage.instance)
        {
            nameKey = DecorateBurgerData._nameTable + "" + DecorateBurgerData.GetImageUse(DecorateBurgerData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listBurger, nameKey);
        }
        else if (FoodManage1.instance)
        {
            nameKey = DecorateMexicanData._nameTable + "" + DecorateMexicanData.GetImageUse(DecorateMexicanData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listMexican, nameKey);
        }
        else if (FoodManage2.instance)
        {
            nameKey = DecorateDonutData._nameTable + "" + DecorateDonutData.GetImageUse(DecorateDonutData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listDonut, nameKey);
        }
        else if (FoodManage4.instance)
        {
            nameKey = DecorateSushiData._nameTable + "" + DecorateSushiData.GetImageUse(DecorateSushiData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listSushi, nameKey);
        }
        else if (FoodManager5.instance)
        {
            nameKey = DecorateSeafoodData._nameTable + "" + DecorateSeafoodData.GetImageUse(DecorateSeafoodData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listSeafood, nameKey);
        }
        else if (FoodManager6.instance)
        {
            nameKey = DecoratePizzaData._nameTable + "" + DecoratePizzaData.GetImageUse(DecoratePizzaData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listPizza, nameKey);
        }
        else if (FoodManager7.intance)
        {
            nameKey = DecorateSubwayData._nameTable + "" + DecorateSubwayData.GetImageUse(DecorateSubwayData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listSubway, nameKey);
        }
        else if (FoodManager8.intance)
        {
            nameKey = DecorateCakeData._nameTable + "" + DecorateCakeData.GetImageUse(DecorateCakeData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listCake, nameKey);
        }
        else if (FoodManager9.instance)
        {
            nameKey = DecorateCreamData._nameTable + "" + DecorateCreamData.GetImageUse(DecorateCreamData._nameTable);
            imgActive.sprite = LoadSprite(GameSetting.listCream, nameKey);
        }
    }

    private void OpenBox()
    {
        // Shakes the closed box for 2 s (strength 20, vibrato 6, randomness 90). It then shows the
        // open sprite and pulses to 1.2 and back before the flash.
        boxSmall.transform.DOShakePosition(2, 20, 6, 90, false).OnComplete(delegate
        {
            boxSmall.GetComponent<Image>().sprite = boxOpen;
            boxSmall.transform.DOScale(new Vector2(1.2f, 1.2f), .3f).OnComplete(delegate
            {
                boxSmall.transform.DOScale(new Vector2(1f, 1f), .1f).OnComplete(delegate
                {
                    imgFadeOut.gameObject.SetActive(true);
                    FadeOutImage();
                });
            });
        });
    }

    /// <summary>
    /// A missing name gives null. A lookup exception, such as from a null dictionary, is swallowed
    /// and also gives null, which leaves the target Image without a sprite.
    /// </summary>
    public Sprite LoadSprite(System.Collections.Generic.Dictionary<string, Sprite> listImage, string name)
    {
        Sprite sprite = null;
        try
        {
            listImage.TryGetValue(name, out sprite);
        }
        catch (System.Exception)
        {
        }
        return sprite;
    }
}
