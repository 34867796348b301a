using UnityEngine;
using UnityEngine.UI;

public class FlexiGetPing : MonoBehaviour {
	private Text text_comp;

	// Use this for initialization
	void Start () {
		text_comp = GetComponent<Text>();
	}

	// Update is called once per frame
	void Update () {
		if(FlexiNetworkManager.is_client())
		{
			// Round-trip time is shown only on clients; on a pure server the text keeps its last
			// value.
			text_comp.text = FlexiNetworkManager.SP.client.GetRTT().ToString();
		}
	}
}
