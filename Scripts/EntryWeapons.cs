/*
 * Fills one weapon stats row with an icon, the weapon's name and "KILLS " followed by the given
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class EntryWeapons : MonoBehaviour
{
    public Image icon_obj;
    public Text name_obj;
    public Text kills_obj;

    public void set_info(Sprite p_sprite, string p_key, string p_data)
    {
        icon_obj.sprite = p_sprite;
        name_obj.text = p_key;
        kills_obj.text = "KILLS " + p_data;
    }
}
