/*
 * Saves a PNG screenshot when M is pressed, and only in the editor on macOS or Windows. The
 * coroutine can hide UI canvases and cameras, then waits for the frame to finish rendering. It
 * reads the screen into a texture, rescales it to sc_width by sc_height and writes it under a name
 * built from those sizes and the current time. After one more frame it restores whatever it hid.
 * Camera references are looked up again on each scene load.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable()]
public class test_take_screenshot : MonoBehaviour {
	public int sc_width;
	public int sc_height;
	public GameObject ui_camera;
	public GameObject hand_camera;
	public GameObject joystick_ui_camera_obj;
	public test_take_screenshot() {
		// Default output size is 1136 by 640; the screen is read at its own size and then scaled
		// to this.
		sc_width = 1136;
		sc_height = 640;
	}
	public virtual void Start() {
		// Outside the editor only this component is destroyed, so M does nothing there.
		if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor) {
			UnityEngine.Object.Destroy(this);
		}
	}
	public virtual void OnLevelWasLoaded() {
		// Find returns null for a missing object, and each camera is checked before it is toggled.
		ui_camera = GameObject.Find("UI_zombie/Camera");
		hand_camera = GameObject.Find("HUDCAMERA_zombie");
		joystick_ui_camera_obj = GameObject.Find("LordevanNGUIJoystick/Camera");
	}
	public virtual void Update() {
		if (Input.GetKeyDown(KeyCode.M)) {
			// Passes false, so these shots keep the UI visible.
			StartCoroutine(take_sceenshot(false));
		}
	}
	public virtual System.Collections.IEnumerator take_sceenshot(bool hide_ui) {
		GameObject[] _ui_objs = null;
		GameObject _obj;
		if (hide_ui) {
			// The array found here is reused for restoring, so the same objects are re-enabled.
			_ui_objs = GameObject.FindGameObjectsWithTag("UI");
			_obj = null;
			foreach (var _obj_B in _ui_objs)
			{
				_obj = (GameObject)(_obj_B);
				var _canvas = (Canvas)(_obj.GetComponent(typeof(Canvas)));
				if (_canvas) {
					_canvas.enabled = false;
				}
			}
			if (ui_camera) {
				((Camera)(ui_camera.GetComponent(typeof(Camera)))).enabled = false;
			}
			if (hand_camera) {
				((Camera)(hand_camera.GetComponent(typeof(Camera)))).enabled = false;
			}
			FmStatSharp.is_item_slots_disp = true;
			if (joystick_ui_camera_obj) {
				((Camera)(joystick_ui_camera_obj.GetComponent(typeof(Camera)))).enabled = false;
			}
		}
		// ReadPixels needs the finished frame, so the capture runs after rendering ends.
		yield return new WaitForEndOfFrame();
		// The name is "sc", the width, "x", the height, then the time as -MM-dd-yyyy--hh-mm-ss on
		// a 12-hour clock; Capture2 appends ".png".
		Capture2((((((((("sc" + sc_width.ToString()) + "x") + sc_height.ToString()) + System.DateTime.Now.ToString("-MM-dd-yyyy--hh-mm-ss")))) as string)), sc_width, sc_height);
		// One more frame renders without the UI before it is shown again.
		yield return new WaitForEndOfFrame();
		if (hide_ui) {
			if (ui_camera) {
				((Camera)(ui_camera.GetComponent(typeof(Camera)))).enabled = true;
			}
			if (hand_camera) {
				((Camera)(hand_camera.GetComponent(typeof(Camera)))).enabled = true;
			}
			FmStatSharp.is_item_slots_disp = false;
			if (joystick_ui_camera_obj) {
				((Camera)(joystick_ui_camera_obj.GetComponent(typeof(Camera)))).enabled = true;
			}
			foreach (var _obj_B in _ui_objs)
			{
				_obj = (GameObject)(_obj_B);
				var _canvas = (Canvas)(_obj.GetComponent(typeof(Canvas)));
				if (_canvas) {
					_canvas.enabled = true;
				}
			}
		}
	}
	/// <summary>
	/// Captures at full screen size in ARGB32 and writes to filePath unchanged, destroying the
	/// texture once it is encoded.
	/// </summary>
	public virtual System.Collections.IEnumerator Capture(string filePath) {
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		var tex = new UnityEngine.Texture2D(width, height, TextureFormat.ARGB32, false);
		tex.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		tex.Apply();
		byte[] bytes = tex.EncodeToPNG();
		UnityEngine.Object.Destroy(tex);
		File.WriteAllBytes(filePath, bytes);
	}
	public virtual void Capture2(string filePath) {
		this.Capture2(filePath, sc_width, sc_height);
	}
	public virtual void Capture2(string filePath, int p_width, int p_height) {
		var _texture2D = new UnityEngine.Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		_texture2D.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, false);
		// Rescales the RGB24 texture to the requested size before encoding.
		TextureScale.Bilinear(_texture2D, p_width, p_height);
		_texture2D.Apply();
		var _bytes = _texture2D.EncodeToPNG();
		// The path is passed through FlexiDataManager.get_file_name, and FileMode.Create
		// overwrites any existing file.
		var _file = File.Open(FlexiDataManager.get_file_name((((((((filePath) + ".png")))) as string))), FileMode.Create);
		var _bwrite = new BinaryWriter(((Stream)(_file)));
		_bwrite.Write(_bytes);
		((Stream)(_file)).Close();
	}
	public virtual void Main() {}
}
