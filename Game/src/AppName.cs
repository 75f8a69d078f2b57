/*
 * Writes a fixed title into the Text component on the same object, and does nothing if there is
 * none.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppName : MonoBehaviour
{
    Text myLabel;

    // Use this for initialization
    void Start()
    {
        myLabel = GetComponent<UnityEngine.UI.Text>();
        if (myLabel == null)
        {
            return;
        }

        myLabel.text = "Visual Skeleton Sample";
    }
}
