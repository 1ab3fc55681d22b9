/*
 * Script of the BGM object that plays the music. Awake keeps only the first instance across scene
 * loads, as AchievementAndGlobalVar does, so the music carries on between scenes; BGMChanger
 * switches its clip and AchievementAndGlobalVar sets its volume.
 */
using UnityEngine;

public class musicController : MonoBehaviour
{
    private static musicController instance = null;
    public static musicController Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }
}
