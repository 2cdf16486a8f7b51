/*
 * Starts the looping "AmbientNature" sound through the audio manager when the object starts.
 */
using UnityEngine;

public class AudioBase : MonoBehaviour
{
    private void Start()
    {
        AudioManager.Instance.PlaySound("AmbientNature", true);
    }
}
