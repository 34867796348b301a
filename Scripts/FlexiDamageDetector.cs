/*
 * Passes Damage messages received by this object up to an ancestor chosen by parent_level, so
 * damage reaches the object that handles it. The target is resolved once in Awake, and a flag
 * stops the forwarding from calling itself again.
 */
using UnityEngine;

public class FlexiDamageDetector : MonoBehaviour {

    public int parent_level;

    private GameObject parent_obj;

    private bool forwarding;

    // ********** **********

    void Awake(){

        // Levels 0 to 3 climb that many transform parents; any other value leaves parent_obj null.
        if(this.parent_level == 0){

            this.parent_obj = this.gameObject;

        }else if(this.parent_level == 1){

            this.parent_obj = this.transform.parent.gameObject;

        }else if(this.parent_level == 2){

            this.parent_obj = this.transform.parent.transform.parent.gameObject;

        }else if(this.parent_level == 3){

            this.parent_obj = this.transform.parent.transform.parent.transform.parent.gameObject;

        }

    }

    public void Damage(BulletMes p_mes){

        // SendMessage runs synchronously, so if the target is this object, the nested Damage call
        // returns here instead of recursing. The finally block clears the flag even when a
        // receiver throws.
        if(this.forwarding){
            return;
        }
        this.forwarding = true;
        try{
            this.parent_obj.SendMessage("Damage", p_mes);
        }finally{
            this.forwarding = false;
        }

    }

}
