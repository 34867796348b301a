/*
 * Holds a message label and a file-name input for a rename window, and set_info writes the given
 * file name into the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiPlanFileRename : MonoBehaviour
{
    [SerializeField]
    public Text text_mes;
    [SerializeField]
    public InputField input_file_name;

    void Start()
    { }

    void Update()
    { }

    public void set_info(string p_file_name)
    {
        text_mes.text = p_file_name;
    }

    public void open_win()
    {
    }

    public void close_win()
    {
    }
}
