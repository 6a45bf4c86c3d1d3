/*
 * Rewrites the Text on this object every frame with both scores from ScoreManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreReader : MonoBehaviour
{
    private Text score;
    private void Start()
    {
        score = GetComponent<Text>();
    }

    void Update()
    {
        score.text = "Stick: " + ScoreManager.StickScore + " / Rover: " + ScoreManager.RoverScore;
    }
}
