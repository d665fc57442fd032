/*
 * Toggles an info popup when its bar is clicked and fills the description from localized text. Any
 * Fire1 press hides the popup again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InforDecorate : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private GameObject InfoCurrent;
    [SerializeField]
    private GameObject InfoOther1;
    [SerializeField]
    private Text txtDescription;
    public Text txtPercent;
    private void OnEnable()
    {
        InfoCurrent.SetActive(false);
        LocalizationText.GetLanguage();
    }
    void Start()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The bar is identified by its GameObject name. Any other name keeps the current
        // description unless txtPercent overrides it below.
        if (gameObject.name == "BarWhisk")
        {
            txtDescription.text = string.Format(LocalizationText.GetText("ui_79"), GameSetting.PercentTotalWisk);

        }
        else if (gameObject.name == "BarCoin")
        {
            txtDescription.text = string.Format(LocalizationText.GetText("ui_80"), GameSetting.PercentTotalCoin);

        }
        InfoOther1.SetActive(false);
        if (InfoCurrent.activeInHierarchy)
        {
            InfoCurrent.SetActive(false);
        }
        else
        {
            InfoCurrent.SetActive(true);
        }

        if (txtPercent != null)
        {
            // Drops the last character before parsing, so 45% becomes 45. Empty text, or a
            // remainder that is not an integer, throws.
            string value = txtPercent.text;
            int length = value.Length;
            //remove last
            string result = value.Substring(0, length - 1);
            txtDescription.text = string.Format(LocalizationText.GetText("ui_81"), int.Parse(result));

        }
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            if (InfoCurrent.activeSelf && InfoCurrent.activeInHierarchy)
            {
                InfoCurrent.SetActive(false);
            }
        }
    }
}
