/*
 * Each frame, checks whether Player is within Margin of this object. If it is, turns on the
 * fireworks and the win text.
 */
using UnityEngine;

public class GameEndTrigger : MonoBehaviour
{
    public GameObject Player;
    public float Margin;
    public GameObject fireworks;
    public GameObject WinText;

    void Start()
    {
    }

    void Update()
    {
        if(Player != null)
        {
            if (Vector3.Distance(transform.position, Player.transform.position) <= Margin)
            {
                print("Distance: " + (Vector3.Distance(transform.position, Player.transform.position)));
                DoWin();
                return;
            }
        }
    }

    public void DoWin()
    {
        // The fireworks object is activated before Play is called, and it needs a ParticleSystem
        // for that call to work.
        fireworks.SetActive(true);
        fireworks.GetComponent<ParticleSystem>().Play();
        WinText.SetActive(true);
    }
}
