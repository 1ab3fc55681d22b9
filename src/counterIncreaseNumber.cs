/*
 * Counts the displayed integer up toward value in about 1.5 seconds and never counts down.
 */
using UnityEngine;
using UnityEngine.UI;

public class counterIncreaseNumber : MonoBehaviour
{
    public float value;
    private float scoreIncreaseRate,currentScore;
    // Start is called before the first frame update
    void Start()
    {
        value = 0;
        currentScore = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Example: a value of 300 gives a rate of 200 per second, so the counter reaches 300 after
        // about 1.5 seconds and is clamped there.
        scoreIncreaseRate = value / 1.5f;//rekap dalam x detik
        if (value > currentScore)
        {
            float increaseThisFrame = Time.deltaTime * scoreIncreaseRate;
            currentScore += increaseThisFrame;

            if (currentScore > value)
            {
                currentScore = value;
            }

        }
        int intScore = (int)currentScore;
        GetComponent<Text>().text = intScore.ToString();
    }
}
