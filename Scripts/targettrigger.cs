using UnityEngine;

[AddComponentMenu("Targeting/TargetTrigger")]
[RequireComponent(typeof(Collider))]
public class TargetTrigger : MonoBehaviour
{
    //
    // Fields (Inspector)
    //

    // The message sent to indicate the targeted object has entered the collider
    public TargetMessage EnterMessage;

    // The message sent to indicate the target has exited the collider
    public TargetMessage ExitMessage;

    // A sound to play when the object is targeted
    public AudioSource NewTarget;
    public bool is_player_scanner = false;

    //
    // Methods
    //

    private void OnEnable()
    {
        // Forced to be a trigger so the enter and exit handlers fire instead of physical
        // collisions.
        GetComponent<Collider>().enabled = true;
        GetComponent<Collider>().isTrigger = true;
    }

    private void OnDisable()
    {
        GetComponent<Collider>().enabled = false;
    }

    // Broadcasts the "enter" message to indicate the object is targeted and plays
    // a sound effect
    private void OnTriggerEnter( Collider other )
    {
        // Other triggers, such as another scanner, are ignored. Only solid colliders count.
        if ( other.isTrigger )
            return;

        if ( is_player_scanner && other.tag == "titan")
        {
            // transform.parent must exist and handle set_selected_titan. SendMessage requires a
            // receiver by default and logs an error otherwise.
            transform.parent.SendMessage( "set_selected_titan", other.gameObject );

            other.gameObject.SendMessage( "selected_highlight_on" );
        }
        else if ( is_player_scanner && other.tag == "car" )
        {
            // A car's collider sits two levels below the object that is selected, so it needs a
            // grandparent.
            Debug.Log("Collision with car" + other.transform.parent.transform.parent.name );
            transform.parent.SendMessage( "set_selected_titan", other.transform.parent.transform.parent.gameObject );
        }
        else if ( is_player_scanner && other.tag == "npc" )
        {
            transform.parent.SendMessage( "set_selected_titan", other.gameObject );
        }


        // Sent for every non-trigger collider, selected or not. The sound plays only when the
        // message was delivered.
        var success = ObjectMessage<TargetMessage>.SendMessage( other.gameObject, EnterMessage );

        if ( success && NewTarget )
            NewTarget.Play();
    }

    // Broadcasts the "exit" message to indicate the object is no longer targeted
    private void OnTriggerExit( Collider other )
    {
        if ( other.isTrigger )
            return;

        if ( is_player_scanner && (other.tag == "titan" || other.tag == "car" || other.tag == "npc") )
        {
            // Only what OnTriggerEnter selects (a titan, a car, the npc) clears the selection.
            transform.parent.SendMessage( "clear_selected_titan" );
            if(other.tag == "titan")
            {
                other.gameObject.SendMessage("selected_highlight_off");
            }            
        }

        // Sent without conditions so Target's counters balance with the enter message.
        ObjectMessage<TargetMessage>.SendMessage( other.gameObject, ExitMessage );
    }
}
