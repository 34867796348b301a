/*
 * A player's health display, made of a name label and a fill gauge that share one color. Awake
 * resets it to a dash, a full gauge and white, so it shows neutral values until the set methods
 * are called.
 */
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

[System.Serializable]
public class hf_player_health : MonoBehaviour
{
    public Text player_name;
    public Image health_gauge;

	public hf_player_health()
	{
	}

	public virtual void  Awake()
	{
      clear_all();
	}
	
	public virtual void  Update()
	{
	}

   public virtual void  set_player_name(string p_name)
   {       
        player_name.text = p_name;
   }   
   
   public virtual void  set_gauge( float p_gauge )
   {       
		// Takes a fraction of the full gauge: for example, 0.25 fills a quarter of it.
		health_gauge.fillAmount = p_gauge;  
   }
   
   public virtual void  set_player_color( Color p_color )
   {   
        player_name.color = p_color;    
        health_gauge.color = p_color;
   }
   
   public virtual void  clear_all()
   {
      set_player_name("-");
      set_gauge( 1.0f );
      set_player_color( Color.white );
   }

	public virtual void  Main()
	{
	}
}
