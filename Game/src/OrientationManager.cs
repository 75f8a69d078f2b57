    /*
     * On phones and tablets, checks the device orientation every frame and shows a warning object
     * in portrait, hiding it again in either landscape direction. Other platforms are ignored. The
     * message's active flag is the only state, so each branch only looks for a change out of the
     * current state.
     */
    using UnityEngine;

    public class OrientationManager : MonoBehaviour
    {
        
        public GameObject notSupportedMessage;

        void Update()
        {
            if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                // Flat or unknown orientations match no test, so the message keeps its current
                // state.
                if(notSupportedMessage.activeSelf)
                {
                    //Hide if user rotates to landscape
                    if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft || 
                       Input.deviceOrientation == DeviceOrientation.LandscapeRight)
                    {
                        notSupportedMessage.SetActive(false);
                    }
                }
                else
                {
                    //Show if user rotates to either portrait mode
                    if(Input.deviceOrientation == DeviceOrientation.Portrait)
                    {
                        // Upright portrait uses 90 degrees about the view axis and upside-down
                        // uses 270, so the two cases differ by a half turn.
                        notSupportedMessage.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 90.0f));
                        notSupportedMessage.SetActive(true);
                    }

                    if(Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
                    {
                        notSupportedMessage.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, 270.0f));
                        notSupportedMessage.SetActive(true);
                    }
                }
            }
        }
    }
