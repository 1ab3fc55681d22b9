/*
 * On scene start, finds the object named BGM and switches its AudioSource to otherClip. Playback
 * restarts only when the clip differs, so the same track carries on across scenes without a break.
 */
using UnityEngine;

public class BGMChanger : MonoBehaviour
{
    public GameObject BGM;
    public AudioClip otherClip;
    public bool tutorial;
    // Start is called before the first frame update
    void Start()
    {
        BGM = GameObject.Find("BGM");
        if (BGM.GetComponent<AudioSource>().clip != otherClip)
        {
            BGM.GetComponent<AudioSource>().Stop();
            BGM.GetComponent<AudioSource>().clip = otherClip;
            BGM.GetComponent<AudioSource>().Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
