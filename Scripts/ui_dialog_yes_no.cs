/*
 * Reusable yes/no dialog. A caller fills its texts, names a target object and the message to send
 * for each button, and shows it. Pressing a button sends the matching message name to the target
 * through SendMessage and then hides the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_dialog_yes_no : MonoBehaviour
{

    public Text text_message;
    public Text text_yes;
    public Text text_no;

    GameObject send_obj;

    string yes_mes;
    string no_mes;


    public void set_info_and_show( string p_mes, string p_yes, string p_no, GameObject p_send_obj, string p_yes_mes, string p_no_mes = "" )
    {
        text_message.text = p_mes;
        text_yes.text = p_yes;
        text_no.text = p_no;

	send_obj = p_send_obj;
        yes_mes = p_yes_mes;
        no_mes = p_no_mes;

        this.gameObject.SetActive( true );
    }


    /// <summary>
    /// This one-button form leaves text_no and no_mes untouched, so they keep whatever an earlier
    /// call set.
    /// </summary>
    public void set_info_and_show( string p_mes, string p_yes, GameObject p_send_obj = null, string p_yes_mes = "" )
    {
        text_message.text = p_mes;
        text_yes.text = p_yes;

        send_obj = p_send_obj;
        yes_mes = p_yes_mes;

        this.gameObject.SetActive( true );
    }


    /// <summary>
    /// Nothing is sent when there is no target or the message name is null or empty, but the dialog
    /// still hides. DontRequireReceiver means a target without that method raises no error.
    /// </summary>
    public void push_yes()
    {
        if ( send_obj != null )
        {
            if ( yes_mes != null && yes_mes != string.Empty )
            {
                send_obj.SendMessage( yes_mes, SendMessageOptions.DontRequireReceiver );
            }
        }

        hide_dialog();
    }


    public void push_no()
    {
        if ( send_obj != null )
        {
            if ( no_mes != null && no_mes != string.Empty )
            {
                send_obj.SendMessage( no_mes, SendMessageOptions.DontRequireReceiver );
            }
        }

        hide_dialog();
    }


    public void hide_dialog()
    {
        this.gameObject.SetActive( false );
    }
}
