/*
 * Unity component holding only an integer level and a GameObject array, both Inspector-editable.
 */
using UnityEngine;

public class ItemUnlockHandle : MonoBehaviour
{
    public int unlockAtLevel;
    public GameObject[] ingredientItem;
}
