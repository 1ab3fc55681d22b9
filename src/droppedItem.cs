using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class droppedItem : MonoBehaviour
{
    public string type;
    public int ammount;
    public GameObject img;
    public AudioClip clip;
    public ParticleSystem particle;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnMouseDown()
    {
        // The image is hidden by the first click, so a second one before Destroy pays nothing.
        if (!img.activeSelf) return;
        GetComponent<AudioSource>().volume= 0.7f;
        GetComponent<AudioSource>().PlayOneShot(clip);
       PlayerPrefs.SetInt(type, PlayerPrefs.GetInt(type) + ammount);
        particle.Play();
        StartCoroutine(timeManager());

        img.SetActive(false);
    }
    IEnumerator timeManager()
    {
        yield return new WaitForSeconds(0.5f); particle.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f); Destroy(this.gameObject);
    }
}
