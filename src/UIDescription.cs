/*
 * Writes strings into child Text components found by name, looking them up on every call;
 * SetTextDouble writes the same string to both the Text and TextSingleDouble children.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDescription : MonoBehaviour
{
    private Text mtext;
    private Text TextDouble;
    public void SetText(string text)
    {
        mtext = transform.Find("Text").GetComponent<Text>();
        mtext.text = text;
    }
    public void SetTextDouble(string text)
    {
        mtext = transform.Find("Text").GetComponent<Text>();
        TextDouble = transform.Find("TextSingleDouble").GetComponent<Text>();
        TextDouble.text = text;
        mtext.text = text;
    }
}
