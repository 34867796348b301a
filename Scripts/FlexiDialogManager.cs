/*
 * Publishes the scene's yes/no and yes-only dialogs through a static SP set in Awake, so other
 * scripts reach them without a lookup.
 */
using UnityEngine;

public class FlexiDialogManager : MonoBehaviour {
    public static FlexiDialogManager SP;

    // はい・いいえダイアログ
    public ui_dialog_yes_no yes_no_dialog;

    // はいダイアログ
    public ui_dialog_yes_no yes_dialog;

    //----------------------------
    //
    // Awake
    //
    //----------------------------
    private void Awake () {
        SP = this;
    }
}
