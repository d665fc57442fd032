using UnityEngine;
using UnityEngine.UI;

// The cupcake machine of the map (from level 8, MapController): shows how many cupcakes (lollipop boosts) the
// player has; the daily bonus, the daily goals and the boost shop refresh it when they give some.
public class CupcakeManage : MonoBehaviour
{
    public static CupcakeManage intance;

    public Text txtNumber;

    private void OnEnable()
    {
        intance = this;
        UpdateCupcake();
    }

    public void UpdateCupcake()
    {
        txtNumber.text = GameConstan.GetNumberCupcake().ToString();
    }
}
