/*
 * Each frame, clamps this object's position to the range -0.5 to 0.5 on both axes and moves the
 * camera and a canvas object to the mirrored point. For example, moving this object to x 0.8 puts
 * the camera at x -0.5. The camera is kept at z -10.
 */
using UnityEngine;

public class cameraScroll : MonoBehaviour
{
    public GameObject objCamera;
    public GameObject objInCanvas;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float x = transform.position.x;
        float y = transform.position.y;
        if(x > 0.5f)
        {
            x = 0.5f;
        }else if (x < -0.5f)
        {
            x = -0.5f;
        }

        if (y > 0.5f)
        {
            y = 0.5f;
        }
        else if (y < -0.5f)
        {
            y = -0.5f;
        }
        objCamera.transform.position = new Vector3(-x, -y, -10);
        objInCanvas.transform.position = new Vector2(-x,-y);
    }
}
