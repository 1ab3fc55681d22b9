/*
 * Empty behaviour; its Start and Update hooks exist but do nothing.
 */
using UnityEngine;

public class cameraSpanLimit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
