/*
 * Sets z to 3.5 plus y/10 each frame, so higher objects sit deeper.
 */
using UnityEngine;

public class zPosHandler : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        Vector3 tmp = transform.position;
        transform.position = new Vector3(tmp.x, tmp.y, 3.5f + (tmp.y / 10));
    }
}
