// Stand-in for the share plug-in, which is not available here: nothing is shared; it prints the title
// and the text it would share.
using UnityEngine;

public class Demo : MonoBehaviour
{
    public static Demo Instence = null;

    void Awake()
    {
        Instence = this;
    }

    public void SharSdkButtonOnclick(string text, string title)
    {
        Debug.Log("share: " + title + ": " + text);
    }
}
