/*
 * Adds Points to a static score in ScoreManager when a collider enters this object's trigger, then
 * destroys the coin.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coin : MonoBehaviour
{
    public int Points;

    private void OnTriggerEnter(Collider other)
    {
        ScoreManager.RoverScore += Points;
        print("Rover Score now is " + ScoreManager.RoverScore);
        Destroy(gameObject);
    }

    /// <summary>
    /// 2D contacts credit StickScore, while 3D contacts above credit RoverScore.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        ScoreManager.StickScore += Points;
        print("Stick Score now is " + ScoreManager.StickScore);
        Destroy(gameObject);
    }
}
