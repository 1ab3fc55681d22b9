/*
 * Keeps the game paused while the guide is shown. Each click hides the current layer and shows the
 * one below it, counting down from layerCount, and the click at layer 0 hides the guide and
 * unpauses the game.
 */
using UnityEngine;

public class gameGuideHandler : MonoBehaviour
{
    public gameController gc;
    public int layerCount;
    public GameObject[] layer;
    bool flag;

    // Update is called once per frame
    void Update()
    {
        if(flag == false)
        {
            gc.paused = true;
        }
    }
    private void OnMouseDown()
    {
        if (layerCount == 0)
        {
            flag = true;
            gameObject.SetActive(false);
            gc.paused = false;

        }
        else
        {
            layer[layerCount].SetActive(false);
            --layerCount;
            layer[layerCount].SetActive(true);
        }
    }

}
