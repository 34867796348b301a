/*
 * Places an arrow on a circle of radius rad around the crosshair, at an angle offset by the
 * player's yaw, and hides it again one second after show_signal.
 */
using UnityEngine;

public class damage_arrow : MonoBehaviour 
{
	static public float rad = 60;
	float t;
	float t_rad;
	float c_rad;
	float show_duration;
	float remain_duratioin;
	Transform cash_tran;

    void Start () 
	{
		show_duration = 1;
		remain_duratioin = 0;
		gameObject.SetActive(false);
		cash_tran = vp_FPSPlayer.SP.gameObject.transform;
	}
	
	void Update () 
	{
		remain_duratioin -= Time.deltaTime;
		if(remain_duratioin <= 0)
		{
			remain_duratioin = 0;
			gameObject.SetActive(false);
		}
		update_arrow_deg();
	}

	void update_arrow_deg()
	{
		c_rad = (t + cash_tran.eulerAngles.y) * Mathf.Deg2Rad;
		// With deg 0, t is 90, so at yaw 0 the arrow sits straight above the crosshair at y = rad
		// + c_hair_y.
		transform.localPosition = new Vector3((float)(rad*Mathf.Cos(c_rad)) , (float)(rad*Mathf.Sin(c_rad) + MineGameController.c_hair_y), 0.0f);
		transform.localRotation = Quaternion.Euler(0 , 0 , t-135f + cash_tran.eulerAngles.y);
	}

	void set_deg(float deg)
	{
		t = deg+90;
		t_rad = (t) * Mathf.Deg2Rad;
	}

	public void show_signal(float deg)
	{
		set_deg(deg);
		remain_duratioin = show_duration;
		update_arrow_deg();
		gameObject.SetActive(true);
	}
}
