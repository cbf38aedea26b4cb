/*
 * Shows or hides each skin's lock from its saved flag; opening a skin saves the flag at once and
 * hides its lock.
 */
using UnityEngine;

public class Shop_GUI : MonoBehaviour
{
    // The lock of each skin, by the skin's id.
    public GameObject[] skin_locks;

    public void InitShop()
    {
        for (int i = 0; i < skin_locks.Length; i++)
        {
            skin_locks[i].SetActive(!IsSkinOpen(i));
        }
    }

    public bool IsSkinOpen(int _id)
    {
        // Ids never saved read 0, so skins start locked.
        return PlayerPrefs.GetInt("Skin_" + _id, 0) == 1;
    }

    public void OpenSkinAndShow(int _id)
    {
        PlayerPrefs.SetInt("Skin_" + _id, 1);
        PlayerPrefs.Save();
        skin_locks[_id].SetActive(false);
    }
}
